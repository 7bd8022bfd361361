using UnityEngine;


/// <summary>
/// Hangar screen controller; requests from other code are queued as flags and run on the next
/// Update, on the main thread.
/// </summary>
public class Hangar : MonoBehaviour
{
	public enum HangarType
	{
		Fighter = 0,
		Turret = 1
	}

	public HangarWindow CurrHangarWindow;
	public bool GameObjectActivity = false;

	private int CurrIndex = 0;
	private bool bRefreshHangarState = false;
	private bool bEquipItem = false;
	private bool bSuccessBuyItem = false;
	public HangarType CurrHargarType;

	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// The order within a frame is equip, then refresh, then purchase handling.
	/// </summary>
	void Update()
	{
		if (bEquipItem)
		{
			bEquipItem = false;
			OnEquipItem();
		}
		
		if (bRefreshHangarState)
		{
			bRefreshHangarState = false;
			OnRefreshHangarState();
		}
		
		if (bSuccessBuyItem)
		{
			bSuccessBuyItem = false;
			OnSuccessBuyItem();
		}
	}

	/// <summary>
	/// Chooses the fighter or turret start state from CurrHargarType, which must be set before
	/// Show.
	/// </summary>
	public void Show()
	{
		GameObjectActivity = true;
		this.gameObject.SetActive(true);

		//장착 상태에 따른 
		switch(CurrHargarType)
		{
		case HangarType.Fighter:
			InitFighterState();
			break;
		case HangarType.Turret:
			InitTurretState();
			break;
		}
	}
	
	public void Hide()
	{
		StopAllCoroutines();
		GameObjectActivity = false;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 전투기 장착 상태로 초기화
	/// </summary>
	private void InitFighterState()
	{
		//Item Index 0 = 파일럿
		int ItemIndex = 0;
		
		//Equip Casting
		ItemIndex = PlayerInfomation.Instance.EquipAircraft;
		
		// The fighter turntable and turret stage are switched as a pair so only one 3D preview
		// shows.
		if (GameManager.Instance.MainUI.Main3DUI)
		{
			GameManager.Instance.MainUI.Main3DUI.TurnTable.SetActive(true);
			GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.gameObject.SetActive(false);
		}

		SetWindow(ItemIndex);
	}

	/// <summary>
	/// 터렛 장착 상태로 초기화
	/// </summary>
	private void InitTurretState()
	{
		//Turret 장착 상태로 시작은 Index가 0이지만 방어에 관한 정보를 가져오게 한다.
		int ItemIndex = 0;
		
		//Item Index
		ItemIndex = PlayerInfomation.Instance.EquipTurret;

		//Main3DUI로 가서
		//Turret Display Stage를 켜고 Fighter Stage를 끈다.
		if (GameManager.Instance.MainUI.Main3DUI)
		{
			GameManager.Instance.MainUI.Main3DUI.TurnTable.SetActive(false);
			GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.gameObject.SetActive(true);
		}

		SetWindow(ItemIndex);
	}

	/// <summary>
	/// An index of 0 keeps the previous CurrIndex, so opening without an item reopens the last
	/// selection.
	/// </summary>
	public void SetWindow(int itemindex = 0)
	{
		//Item Index가 0이면(파일럿 or Equip 상태로 여는 경우라면) 초기 셋팅만 하고 그것을 사용하지는 않아야 한다.
		if (itemindex != 0) {
			CurrIndex = itemindex;
		}
		
		CurrHangarWindow.HideUpgradePanel();
		CurrHangarWindow.Show();
		CurrHangarWindow.Reset(this.CurrIndex);
	}

	public void SetCurrIndex(int index)
	{
		CurrIndex = index;
	}

	public void RefreshHangarState()
	{
		bRefreshHangarState = true;
	}

	public void OnRefreshHangarState()
	{
		bRefreshHangarState = false;
		//Set FighterWindow_Other_Table_Switch(Alert) ==
		CurrHangarWindow.SetWindowImage(0);					// Set low image
		CurrHangarWindow.SetTapEach();						// 다른 화면에 가면 탭을 업그레이드가 가능한 것이 있는지 확인

		//Set UpgradeWindow_TextUpLabel_sprite,_sprite2 == 
		CurrHangarWindow.UpgradeWindow.RefreshUpdateWindowState();
	}

	public void EquipItem()
	{
		bEquipItem = true;
	}

	public void OnEquipItem()
	{
		bEquipItem = false;
		CurrHangarWindow.EquipItem();
	}

	public void SuccessBuyItem()
	{
		bSuccessBuyItem = true;
	}

	/// <summary>
	/// Equips through the flag, so the window equip runs on the next Update after this method.
	/// </summary>
	public void OnSuccessBuyItem()
	{
		//Reset
		bSuccessBuyItem = false;

		//Toast
		GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString(2905));

		//Equip
		EquipItem();

		//Equip Item	: 현재 장비 장착 상태
		if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrIndex))
			PlayerInfomation.Instance.EquipAircraft = CurrIndex;
		else
			PlayerInfomation.Instance.EquipTurret = CurrIndex;

		//Window
		SetWindow();

		RefreshList(false);

		//Main UI Menu Set
		GameManager.Instance.MainUI.MenuUI.Show(GameManager.Instance.MainUI.CurrentActiveUI);

	}

	public void RefreshList(bool IsAll = true)
	{
		CurrHangarWindow.SetTapEach();
		CurrHangarWindow.SetWindowImage(0);
	}
}
