using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rank tab in the hangar; it groups fighters or turrets of one rank and shows open, lock, sale and
/// new state.
/// </summary>
public class HangarTabButton : MonoBehaviour
{
	//=== PUBLIC ===
	//Tap Enum상수
	public enum RankTAG
	{
		/// <summary>
		/// The numeric value is sent to the hangar window as the tab's rank in OnClick.
		/// </summary>
		C = 0,
		B = 1,
		A = 2,
		S = 3,
		SS = 4,
		U = 5
	}

	//Window
	public enum HangarWindowType
	{
		Fighter = 0,	//전투기 창
		Turret = 1		//터렛 창
	}

	//현재 탭 Enum상수값
	public HangarTabButton.RankTAG CurrRankTap;     // Rank (C,B,A,S,SB,V)
	public bool IsMax;								// Status max체크
    
	/// <summary>
	/// Becomes true once any item of the tab is owned, or for turret tabs on any item; nothing
	/// shown resets it.
	/// </summary>
	private bool IsOpen = false;                    //접근 가능한가
	
	//State
	public UIButton Button;							//버튼
	public UISprite ButtonBG;						//버튼 뒷 배경
	public UISprite ArrowSprite;					//닫기, 열기
	public GameObject ButtonFocusObject;
	public GameObject SaleMarkObj;					// Sale Mark
	public GameObject newMarkObj;					// New Mark
	public GameObject LockMarkObject;				// 보이는 자물쇠
	public bool IsEnable;							// Tap을 Enable게 만들 것인지

	private float SliderValue = 0.0f;
	//==============

	
	//현재 내가 등록된 Window의 Enum상수값 (Hangar_Fighter, Hangar_Turret)
	public HangarTabButton.HangarWindowType CurrHangarWindowType;

	
	//Attribute Max, Attribute, Max값 만들기 - Status에 적용됨
	private int SumAttributeValue = 0;


	//Tap 밑에 링크된 Item들
	public List<CItemFighter> FighterList = new List<CItemFighter>();
	/// <summary>
	/// Filled from FighterList in SetTab for lookups by item index; duplicate indices are added
	/// once.
	/// </summary>
	public Dictionary<int,  CItemFighter> FighterDic = new Dictionary<int, CItemFighter>();
	
	//Tap 밑에 link 된 터렛					
	public List<CItemTurret> TurretList = new List<CItemTurret>();				
	public Dictionary<int,  CItemTurret> TurretDic = new Dictionary<int, CItemTurret>();	
	
	// 연결된 windows
	public HangarWindow ParentHangarWindow = new HangarWindow();            //부모 Hangar Window
	
	/// <summary>
	/// Same priority order as the list item marks: a lower value wins.
	/// </summary>
	private enum MarkState
	{
		Event = 0,		// 이벤트 (예약됨)
		Sale = 1,		// 세일
		New = 2,		// 신능
		None = 3		// 표시없음
	};
	
	//Tab 검사
	void Start()
	{
		if (SaleMarkObj)
		{
			SaleMarkObj.gameObject.SetActive(false);
		}
		
		if (newMarkObj)
		{
			newMarkObj.gameObject.SetActive(false);
		}
	}

	void Update()
	{
	}

	/*
		타입에 따라서 탭 안에 열린 아이템이 있는지 체크
		아이템은 2개 이상이지만 오픈 1이다 
	*/
	public void SetOpen()
	{
		//아직 오픈된 앵커가 없다면
		if (IsOpen == false)
		{
			//오픈		
			IsOpen = true;
			//Button Color 초록색 출력
			SetButtonGreen();
		}
	}
	
	//Tab 세팅 ===========
	public void SetTab()
    {
		//Fighter List정보의 MarkState값 (Sale, New)
		MarkState markState = MarkState.None;

		// IsEnable is set only from the list for the current window type; the other list is
		// ignored.
		switch(CurrHangarWindowType)
		{
		//전투기 창 -> 해당 Tab에 연결된 item들을 FighterList에 넣고 Deck형으로 변환 map
		case HangarTabButton.HangarWindowType.Fighter:
			
			//전투기가 몇대 리스트에 등록되어 있는가?
			IsEnable = (FighterList.Count > 0) ? true : false;
			
			//이 Tap에 연결된 각각의 Item에 대하여 반복
			foreach (CItemFighter fighter in FighterList)                                                                        
			{       
                // Owned items never count toward the tab's sale or new mark.
                bool bContaineditem = false;

                //이 Tap에 연결된 각각의 Item을 보유하고 있는지
                bContaineditem = PlayerInfomation.Instance.Inven.ContainsKey(fighter.Index);	// 보유 여부 체크
                																				//세일 중인 전투기의 Index가 있는지 확인 && 제품 Index가 없음 && 할인 표시가 아님
				if (DataTable.Instance.m_SaleData.ContainsKey(fighter.Index) && !bContaineditem && markState > MarkState.Sale)
                {                                                                                                               
                    // Sale is checked before New in each pass, and a later New never replaces an
                    // earlier Sale.
                    markState = MarkState.Sale;                                                                                 
                }
                
                //새로 나온 전투기의 경우 && 제품 Index가 없음 && 새로운 제품 표식 아님
                if (fighter.ProductType == 1 && !bContaineditem && markState > MarkState.New)
                {
                    markState = MarkState.New;
                }
            
                //전투기 리스트에 할당된 FighterList의 Item을 Fighter Dictionary에서도 만든다.
				if (!FighterDic.ContainsKey(fighter.Index))
				{
					FighterDic.Add(fighter.Index, fighter);
					LogManager.ShowLog("SetTab("+CurrRankTap+")_FighterDic.ADD(" + fighter.Index + ")");
				}

				//전투기를 가지고 있다면 -> 장착불가능(OPEN = false)에서 장착가능(OPEN = true)로 만든다.
		        if (PlayerInfomation.Instance.Inven.ContainsKey(fighter.Index))
		        {
		           //Item 정보값 모음
				   Invenitem InvenItem = new Invenitem();
				   InvenItem = PlayerInfomation.Instance.Inven[fighter.Index];
	            
	               //전투기 장착 가능 Open상태로 만들기
					SetOpen();
                
	                //SumAttributeValue : 각각 Fighter에 상관 없이 Player에 할당된 능력치들의 합 -> 화면 하단 업그레이드 UIBar Show에서 사용중
	                //중간값 1 = 해당 전투기의 Milage 성능 수치 && 해당 전투기의 체력 수치
					int tempValue = InvenItem.MOVLevel + InvenItem.HPLevel;
					
					//중간값 2 = 해당 전투기의 Milage 성능 수치 최대치 && 해당 전투기의 체력 수치 최대치
					int tempValue2 = (int)fighter.MMaxLV + (int)fighter.HpMaxLV;
					
					// SumAttributeValue keeps the highest level sum among owned items and is kept
					// across SetTab calls.
					if (tempValue > SumAttributeValue)
					{
						SumAttributeValue = tempValue;
					}
					
					//중간값 2 와 합계가 같으면 최대 상태로 저장
					if (tempValue2 == SumAttributeValue)
					{
						// IsMax is set when the max level sum equals the best sum so far, and is
						// never set back to false.
						IsMax = true;
					}
		        }
			}
			break;
			
		//터렛 창 -> 해당 Tab에 연결된 item들을 TurretList에 넣고 Deck형으로 변환 map
		case HangarTabButton.HangarWindowType.Turret:
			
			//포탑이 몇대 리스트에 등록되어 있는가?
			IsEnable = (TurretList.Count > 0) ? true : false;
			
			//이 Tap에 연결된 각각의 Item에 대하여 반복
			foreach (CItemTurret turret in TurretList)
            {
                bool bContaineditem = false;
                
                //이 Tap에 연결된 각각의 Item을 보유하고 있는지
                bContaineditem = PlayerInfomation.Instance.Inven.ContainsKey(turret.Index); // 보유 여부 체크

				//세일 중인 포탑의 Index가 있는지 확인 &&  할인 표시가 아님
				if (DataTable.Instance.m_SaleData.ContainsKey(turret.Index) && !bContaineditem && markState > MarkState.Sale)
				{
					markState = MarkState.Sale;
				}
				
				//새로 나온 터렛의 경우 && 제품 Index가 없음 && 새로운 제품 표식 아님
				if (turret.ProductType == 1 && !bContaineditem && markState > MarkState.New)
				{
					markState = MarkState.New;
				}

				//터렛 리스트에 할당된 TurretList의 Item을 Turret Dictionary에서도 만든다.
				if (!TurretDic.ContainsKey(turret.Index))
				{
					TurretDic.Add(turret.Index, turret);
				}
				
				// Turret tabs open for any listed turret, owned or not, unlike fighter tabs, which
				// open only on ownership.
				SetOpen();
				
				//터렛을 가지고 있다면 능력치 합계를 계산한다.
				if (PlayerInfomation.Instance.Inven.ContainsKey(turret.Index))
				{
					//Item 정보값 모음
					Invenitem InvenItem = new Invenitem();
					InvenItem = PlayerInfomation.Instance.Inven[turret.Index];
					
					//SumAttributeValue : 각각 Fighter에 상관 없이 Player에 할당된 능력치들의 합 -> 화면 하단 업그레이드 UIBar Show에서 사용중
					//중간값 1 : 해당 터렛의 공격력/ 주포 성능 && 해당 포탑의 연사력/ 내외장 성능
					int tempValue = InvenItem.TDDMGLevel + InvenItem.CDGLevel;
					
					//중간값 2 : 해당 터렛의 공격력(최대 수치) / 주포 성능 && 해당 포탑의 연사력(최대 수치)/ 내외장 성능
					int tempValue2 = (int)turret.TDMaxLv + (int)turret.CDGMaxLv;
					
					if (tempValue > SumAttributeValue)
					{
						SumAttributeValue = tempValue;
					}
					
					if (tempValue2 == SumAttributeValue)
					{
						IsMax = true;
					}
				}
			}
			break;
		}
		
		//Button Activity
		SetButtonDisplay(IsEnable, markState);
    }
	
	/// <summary>
	/// An enabled tab that is not yet open stays clickable but has the closed look.
	/// </summary>
	void SetButtonDisplay(bool enable, MarkState markstate)
	{
		//Tap Use Available
		if (enable)
		{
			//Button Enabled 설정
			SetTapEnable();
			//Button 색상 초록/회식 변경
			if (IsOpen == true)	{ SetButtonGreen(); }
			else {	SetButtonBlack(); }
		}
		//Element가 없거나 0개인 (Tap 아이템 부족) = Disabled화
		else
		{
			//Button Enabled 해제
			SetTapDisable();
			//Button 색상 회색으로 변경
			SetButtonBlack();
		}
		//markstate Sale, New, None에 따른 Mark들 나타나기
		SetMark(markstate);
	}

	//Set CurrRank, Item
	public void OnClick()  //Tab
	{
		//---------------------------

		//CurrIndex
		int CurrIndex = 0; 
		
		//Tap에 따른 Currindex 값 변경 = Tap에 연결된 첫 Item의 Index 가져오기
		switch(CurrHangarWindowType)
		{
		// Clicking selects the tab's first item, or index 0 when its list is empty.
		case HangarWindowType.Fighter:
			if (FighterList.Count > 0)
				CurrIndex = FighterList[0].Index;
			break;
		case HangarWindowType.Turret:
			if (TurretList.Count > 0)
				CurrIndex = TurretList[0].Index;
			break;
		}
		
		//Hangar Windows에 Tap에 연결된 카탈로그의 Rank값 보내기
		ParentHangarWindow.SetCurrTabState((int)CurrRankTap, CurrIndex);
	}
	
	//Tab Enable
	void SetTapEnable()
	{
		if (LockMarkObject)
		{
			LockMarkObject.SetActive(false);
		}
		UILabel[] LabelsArray = base.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in LabelsArray) {
		}
		
		//Button Enable
		if (Button)
		{
			// Click handling depends on the collider; the lock mark only shows the state.
			Button.collider.enabled = true;
		}
	}
	
	//Tab Disable
	void SetTapDisable()
	{
		if (LockMarkObject)
		{
			LockMarkObject.SetActive(true);
		}
		
		//Button Disable
		if (Button)
		{
			Button.collider.enabled = false;
		}
	}
	
	//TurretDic, FighterDic에 index있는지 확인
	public bool IsContainKey(int index)
	{
		// Looks only in the dictionary for this tab's window type.
		switch(CurrHangarWindowType)
		{
		case HangarWindowType.Fighter:
			if (FighterDic.ContainsKey(index))
				return true;
			break;
		
		case HangarWindowType.Turret:
			if (TurretDic.ContainsKey(index))
				return true;
			break;
		}
		
		return false;
	}
	
	//Tab Enum상수 형태로 값 리턴
	public int GetCurrRankTap()
	{
		return (int)CurrRankTap;
	}

	
	public void SetButtonGreen()
	{
		if (ButtonBG)
		{
		}
		
		if (ArrowSprite)
		{
		}
	}
	
	public void SetButtonRed()
	{
		if (ButtonBG)
		{
		}
	}
	
	public void SetButtonBlack()
	{
		if (ButtonBG)
		{
		}
		
		if (ArrowSprite)
		{ 
		}
	}
	
	public void SetInitButtonBG()
	{
		//Tap 내용이 있다.
		if (IsEnable)
		{
			//Tap 접근 가능
			if (IsOpen)
				SetButtonGreen();
			//접근 불가능
			else
				SetButtonBlack();
		}
		//Tap 내용 없다.
		else
		{
			SetButtonBlack();
		}
	}
	
	//tab에 mark할 것인지 check
	private void SetMark(MarkState state)
	{
		switch(state)
		{
		//Tap에 연결된 Item들중 할인, new가 없으면	
		case MarkState.None:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(false);
			if (newMarkObj)
				newMarkObj.gameObject.SetActive(false);
			break;
			
		//Tap에 연결된 Item들중 new가 있으면
		case MarkState.New:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(false);
			if (newMarkObj)
			{
				newMarkObj.gameObject.SetActive(true);
				// The mark label gets a fixed outline and scale each time the mark is shown.
				UILabel TempLabel = newMarkObj.GetComponentInChildren<UILabel>();
				if (TempLabel)
				{
					TempLabel.effectStyle = UILabel.Effect.Outline;
					TempLabel.effectDistance = new Vector2(2.0f, 2.0f);
					
					//Font의 크기가 맞지 않아서...
					TempLabel.transform.localScale = new Vector3(22.0f, 22.0f, 0.0f);
				}
			}
			break;
			
		//Tap에 연결된 Item들중 할인이 있으면
		case MarkState.Sale:
			if (SaleMarkObj)
			{
				SaleMarkObj.gameObject.SetActive(true);
				
				UILabel TempLabel = SaleMarkObj.GetComponentInChildren<UILabel>();
				if (TempLabel)
				{
					TempLabel.effectStyle = UILabel.Effect.Outline;
					TempLabel.effectDistance = new Vector2(2.0f, 2.0f);
					
					//Font의 크기가 맞지 않아서...
					TempLabel.transform.localScale = new Vector3(22.0f, 22.0f, 0.0f);
				}
			}
			if (newMarkObj)
				newMarkObj.gameObject.SetActive(false);
			break;
		default:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(false);
			if (newMarkObj)
				newMarkObj.gameObject.SetActive(false);
			break;
		}
	}
}
