/*
 * Runs a reward popup in two layouts: a single box, or three boxes of which the player picks one.
 * Show picks the layout, resets labels, sprites and buttons, sets RewardProcess and
 * InitTextureSetting, then starts a per-frame coroutine on GameManager.Instance. A tap handler
 * sets GetReward, and in three-box mode also SelectBoxIndex. On its next frame the coroutine sees
 * the flag and calls the matching DisplayReward method, which clears the flag, fills sprites and
 * texts from ItemName and ItemnAmount, and plays the open animations and effects. Hide clears
 * RewardProcess so the coroutine loop ends, then disables or destroys the object.
 */
using UnityEngine;
using System.Collections;

public class RewardUI : MonoBehaviour
{
	/// <summary>
	/// Set by the tap handlers and polled every frame by the reward coroutines. Each DisplayReward
	/// method resets it to false first, so one tap triggers one reveal.
	/// </summary>
	public bool GetReward = false;
	
	/// <summary>
	/// Amount shown with the reward, using n0 grouping: 1500 shows as "+1,500". In three-box mode
	/// it is also matched against the victory table to tell which table entry was won.
	/// </summary>
	public int ItemnAmount = 0;
	
	/// <summary>
	/// Inspector test switches. Update clears each one on the frame it is seen and calls Show with
	/// a fixed "G" reward of 100, so ticking one runs a single demo.
	/// </summary>
	public bool TestOneBox = false;
	public bool TestThreeBox = false;
	
	public UILabel OneBoxTitleText = null;
	public UILabel OneBoxDescriptionText = null;
	public UILabel OneBoxItemnAmountLabel = null;
	public UISprite OneBoxItemSprite = null;
	public UIButton OneBoxButton1 = null;
	public UIButton OneBoxConfirmButton = null;
	public Animator OneBoxDisplayObject = null;
	
	public UILabel ThreeBoxTitleText = null;
	public UILabel ThreeBoxDescriptionText = null;
	public UILabel ThreeBoxItemnAmountLabel1 = null;
	public UILabel ThreeBoxItemnAmountLabel2 = null;
	public UILabel ThreeBoxItemnAmountLabel3 = null;
	public UISprite ThreeBoxItemSprite1 = null;
	public UISprite ThreeBoxItemSprite2 = null;
	public UISprite ThreeBoxItemSprite3 = null;
	public UISprite HighLightItemSelectTexture = null;
	public UIButton ThreeBoxConfirmButton = null;
	public UIButton ThreeBoxButton1 = null;
	public UIButton ThreeBoxButton2 = null;
	public UIButton ThreeBoxButton3 = null;
	public Animator ThreeBoxDisplayObject1 = null;
	public Animator ThreeBoxDisplayObject2 = null;
	public Animator ThreeBoxDisplayObject3 = null;
	
	/// <summary>
	/// Set by Show. The running coroutine then restarts the box display objects once by toggling
	/// them off and on, and clears this flag.
	/// </summary>
	public bool InitTextureSetting;
	
	public GameObject 		OneBoxObject;
	public GameObject 		ThreeBoxObject;
	
	public GameObject  		NextRewardItemObject;
	public UILabel     		NextRewardItemLabel;
	public UISprite			NextRewardItemSprite;
	
	/// <summary>
	/// Loop condition for both reward coroutines. Show sets it and Hide clears it, so the coroutine
	/// ends on its next frame after Hide.
	/// </summary>
	bool			RewardProcess = false;
	/// <summary>
	/// Reward key: one of Gold, Medal, G, M, X or S, or an integer string that is looked up as an
	/// item index in DataTable.Instance.m_mapItemBase.
	/// </summary>
	public string 	ItemName = "Gold";
	
	bool			OneBoxmode = true;
	/// <summary>
	/// Holds 1 to 3 once a TabThreeBoxImage handler runs. It picks the slot that shows the won
	/// reward, gets the success effect and opens without delay.
	/// </summary>
	int				SelectBoxIndex;
	
	public bool 	GameObjectActive;
	
	/// <summary>
	/// Show resets it; the DisplayReward methods set it true when ItemName parses as an integer.
	/// </summary>
	bool			bCItemBase = false;	//상세 장착 리스트 아이템.
	/// <summary>
	/// Fallback sprite name, used when an item has an empty resource name or an unchosen slot has
	/// no item string.
	/// </summary>
	string			strDefaultItemImage = "common_faceslot_big";
	//effects
	Object			BoxOpenSuccessEffect;
	/// <summary>
	/// Loaded in Start. The success effect plays on the revealed box in one-box mode and on the
	/// chosen box in three-box mode; this one plays on the two unchosen boxes.
	/// </summary>
	Object			BoxOpenFailEffect;
	
	// Use this for initialization
	void Start ()
	{
		// Both effect prefabs come from the "Effect" asset bundle. If either load yields nothing,
		// the reveal steps that need it skip spawning effects instead of failing.
		BoxOpenSuccessEffect = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "FX_P_Victory_001");
		BoxOpenFailEffect = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "FX_P_Victory_002");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(TestOneBox)
		{
			TestOneBox = false;
			Show("G",100,"Test");
		}
		if(TestThreeBox)
		{
			TestThreeBox = false;
			Show("G",100,"Test",false);
		}
	}
	
	
	/// <summary>
	/// Opens the popup. IsoneBox picks the layout and deactivates the other one. A null _ItemName
	/// only switches layouts: nothing is filled in and no coroutine starts. When Title is given it
	/// replaces the default dictionary title.
	/// </summary>
	public void Show(string _ItemName,int _ItemnAmount,string Title = null,bool IsoneBox = true)
	{
		bCItemBase = false;
		
		if(IsoneBox)
		{
			if(OneBoxObject)
			{
				OneBoxObject.SetActive(true);
			}
			if(ThreeBoxObject)
			{
				ThreeBoxObject.SetActive(false);
			}
			OneBoxmode = true;
		}
		else
		{
			if(OneBoxObject)
			{
				OneBoxObject.SetActive(false);
			}
			if(ThreeBoxObject)
			{
				ThreeBoxObject.SetActive(true);
			}
			OneBoxmode = false;
		}
		
		if(_ItemName != null)
		{	
			GameObjectActive = true;
			gameObject.SetActive(true);
			this.ItemName = _ItemName;
			this.ItemnAmount = _ItemnAmount;
			
			if(OneBoxmode)
			{
				//one box mode
				string strTitleText = StringDictionary.GetString("보상"); 
				// The title labels are null-checked, but the other one-box references below are
				// used without checks, so they have to be assigned in the inspector.
				if(Title != null)
				{
					if(OneBoxTitleText)
					{
						OneBoxTitleText.text = Title;
					}
				}
				else
				{
					if(OneBoxTitleText)
					{
						OneBoxTitleText.text = strTitleText;
					}
				}			
				
				// Before the reveal only the teaser label and the closed box are visible. The
				// description, item sprite and confirm button stay hidden until
				// OneBoxModeDisplayReward turns them on.
				OneBoxDescriptionText.gameObject.SetActive(false);
				OneBoxItemnAmountLabel.gameObject.SetActive(true);
				OneBoxItemSprite.gameObject.SetActive(false);
				
				OneBoxDisplayObject.gameObject.SetActive(true);
				if(NextRewardItemObject)
				{
					NextRewardItemObject.gameObject.SetActive(false);
				}
				// The amount label shows the teaser text until the reveal replaces it with the
				// amount.
				OneBoxItemnAmountLabel.text =
					string.Format(StringDictionary.GetString(1068)); // 출현!

				OneBoxConfirmButton.gameObject.SetActive(false);
				
				// Both flags have to be set before the coroutine starts. Otherwise its while loop
				// exits at once, or the display reset is skipped.
				RewardProcess = true;
				InitTextureSetting = true;

				OneBoxButton1.gameObject.SetActive(true);
				
				// The coroutine runs on GameManager.Instance, not on this component. Its loop is
				// ended by Hide clearing RewardProcess, not by this object being disabled.
				GameManager.Instance.StartCoroutine(StartOneBoxModeRewadProcess());
				
				// Pop-in effect when a TweenScale is attached: the scale is set to 0.85, then
				// tweened to 1.0 over 0.1 seconds.
				TweenScale tweenScale = gameObject.GetComponent(typeof(TweenScale)) as TweenScale;
				if(tweenScale)
				{
					tweenScale.scale = new Vector3(0.85f,0.85f,0.85f);
					TweenScale.Begin(gameObject,0.1f,new Vector3(1.0f,1.0f,1.0f));	
				}
			}
			else
			{
				//three box mode
				string strTitleText = StringDictionary.GetString("보상"); 
				if(Title != null)
				{
					if(ThreeBoxTitleText)
					{
						ThreeBoxTitleText.text = Title;
					}
				}
				else
				{
					if(ThreeBoxTitleText)
					{
						ThreeBoxTitleText.text = strTitleText;
					}
				}
				
				// Unlike one-box mode, the teaser goes into the description label, which stays
				// visible. The amount labels and item sprites stay hidden until the reveal.
				ThreeBoxDescriptionText.gameObject.SetActive(true);
				ThreeBoxDescriptionText.text =
					string.Format(StringDictionary.GetString(1068)); // 출현!

				ThreeBoxItemnAmountLabel1.gameObject.SetActive(false);
				ThreeBoxItemnAmountLabel2.gameObject.SetActive(false);
				ThreeBoxItemnAmountLabel3.gameObject.SetActive(false);
				
				ThreeBoxItemSprite1.gameObject.SetActive(false);
				ThreeBoxItemSprite2.gameObject.SetActive(false);
				ThreeBoxItemSprite3.gameObject.SetActive(false);
				
				ThreeBoxDisplayObject1.gameObject.SetActive(true);
				ThreeBoxDisplayObject2.gameObject.SetActive(true);
				ThreeBoxDisplayObject3.gameObject.SetActive(true);

				ThreeBoxItemnAmountLabel1.text =
					string.Format(StringDictionary.GetString(1068)); // 출현!
				ThreeBoxItemnAmountLabel2.text =
					string.Format(StringDictionary.GetString(1068)); // 출현!
				ThreeBoxItemnAmountLabel3.text =
					string.Format(StringDictionary.GetString(1068)); // 출현!
				
				// All three box buttons become tappable. Any tap hides all three, so only the
				// first pick is taken.
				ThreeBoxButton1.gameObject.SetActive(true);
				ThreeBoxButton2.gameObject.SetActive(true);
				ThreeBoxButton3.gameObject.SetActive(true);
				
				if(NextRewardItemObject)
				{
					NextRewardItemObject.gameObject.SetActive(false);
				}
				
				ThreeBoxConfirmButton.gameObject.SetActive(false);
				// The highlight stays hidden until ThreeBoxModeDisplayReward moves it onto the
				// chosen slot and shows it.
				HighLightItemSelectTexture.gameObject.SetActive(false);
				
				RewardProcess = true;
				InitTextureSetting = true;
				GameManager.Instance.StartCoroutine(StartThreeBoxModeRewadProcess());
				
				TweenScale tweenScale = gameObject.GetComponent(typeof(TweenScale)) as TweenScale;
				if(tweenScale)
				{
					tweenScale.scale = new Vector3(0.85f,0.85f,0.85f);
					TweenScale.Begin(gameObject,0.1f,new Vector3(1.0f,1.0f,1.0f));	
				}
			}
		}
	}
	
	/// <summary>
	/// Per-frame poll that runs while RewardProcess is true. Toggling the display object off and on
	/// resets its Animator, so a box left open by an earlier reward shows closed again.
	/// </summary>
	IEnumerator StartOneBoxModeRewadProcess()
	{
		while(RewardProcess)
		{
			if(InitTextureSetting)
			{
				OneBoxDisplayObject.gameObject.SetActive(false);
				OneBoxDisplayObject.gameObject.SetActive(true);
				
				InitTextureSetting = false;
			}
			
			// Checked every frame. The display method clears the flag, so the reveal runs once per
			// tap.
			if(GetReward)
			{
				OneBoxModeDisplayReward();
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Same poll as the one-box version. On reset it also hides the three item sprites before
	/// restarting the three box Animators.
	/// </summary>
	IEnumerator StartThreeBoxModeRewadProcess()
	{
		while(RewardProcess)
		{
			if(InitTextureSetting)
			{
				ThreeBoxItemSprite1.gameObject.SetActive(false);
				ThreeBoxItemSprite2.gameObject.SetActive(false);
				ThreeBoxItemSprite3.gameObject.SetActive(false);
				
				ThreeBoxDisplayObject1.gameObject.SetActive(false);
				ThreeBoxDisplayObject2.gameObject.SetActive(false);
				ThreeBoxDisplayObject3.gameObject.SetActive(false);
				
				ThreeBoxDisplayObject1.gameObject.SetActive(true);
				ThreeBoxDisplayObject2.gameObject.SetActive(true);
				ThreeBoxDisplayObject3.gameObject.SetActive(true);
				
				InitTextureSetting = false;
			}
			
			if(GetReward)
			{
				ThreeBoxModeDisplayReward();
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Order matters: RewardProcess is cleared before the object is disabled or destroyed. The
	/// coroutine running on GameManager then leaves its loop on its next frame and touches no more
	/// box references.
	/// </summary>
	public void Hide()
	{
		LogManager.ShowLog("ReWardUI_Hide");
		GameObjectActive = false;
		RewardProcess = false;
		InitTextureSetting = false;
		
		gameObject.SetActive(false);
		
		if(GameManager.Instance.MainUI.RewardUI)
		{
			//Destroy 않고 재활용은 하지만 Mission 모드에서 임의로 RewardUI Instans를 생성하고 StartOneBoxModeRewadProcess 을 실행해서 2중으로 뜨기에 Destroy 처리
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Shows the item-limit message in the popup that fits the current scene. It then yields each
	/// frame until that popup reports itself inactive, so a caller yielding on this coroutine waits
	/// until the player closes it.
	/// </summary>
	IEnumerator ItemMaxPopup()
	{
		if(GameManager.Instance.IsPlayingBattleScene)
		{
			GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup(string.Empty,StringDictionary.GetString("아이템보유수량이999개를넘어보상을받지못했습니다"),
																	   false);
			if(GameManager.Instance.BattleUI.BattlePopupUI)
			{
				while(GameManager.Instance.BattleUI.BattlePopupUI.GameObjectActivity)
				{
					yield return null;
				}
			}	
		}
		else
		{
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,StringDictionary.GetString("아이템보유수량이999개를넘어보상을받지못했습니다"),
															   false);
			if(GameManager.Instance.MainUI.PopupUI)
			{
				while(GameManager.Instance.MainUI.PopupUI.GameObjectActivity)
				{
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Button handler: flags the reward for the coroutine and hides the box button so it cannot be
	/// tapped again.
	/// </summary>
	public void TabOneBoxImage()
	{
		GetReward = true;
		OneBoxButton1.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each of the three handlers records its own slot and hides all three buttons, so the first
	/// tap fixes the choice.
	/// </summary>
	public void TabThreeBoxImage1()
	{
		GetReward = true;
		SelectBoxIndex = 1;
		
		ThreeBoxButton1.gameObject.SetActive(false);
		ThreeBoxButton2.gameObject.SetActive(false);
		ThreeBoxButton3.gameObject.SetActive(false);
	}
	
	public void TabThreeBoxImage2()
	{
		GetReward = true;
		SelectBoxIndex = 2;
		
		ThreeBoxButton1.gameObject.SetActive(false);
		ThreeBoxButton2.gameObject.SetActive(false);
		ThreeBoxButton3.gameObject.SetActive(false);
	}
	
	public void TabThreeBoxImage3()
	{
		GetReward = true;
		SelectBoxIndex = 3;
		
		ThreeBoxButton1.gameObject.SetActive(false);
		ThreeBoxButton2.gameObject.SetActive(false);
		ThreeBoxButton3.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Reveal for one box, called from the coroutine. It clears GetReward, refreshes player info
	/// through ServerManager, and shows the sprite, description and confirm button. It then sets
	/// the Animator's IsOpenState to play the open, spawns the success effect, and fills the sprite
	/// and texts from ItemName.
	/// </summary>
	public void OneBoxModeDisplayReward()
	{
		GetReward = false;
		int Index = 0;
		
		if(int.TryParse(ItemName,out Index))
		{
			//Item Base
			bCItemBase = true;
		}
		else
		{
			bCItemBase = false;
		}
		
		ServerManager.Instance.RefreshMyInfo();
		
		
		OneBoxDescriptionText.gameObject.SetActive(true);
		OneBoxConfirmButton.gameObject.SetActive(true);
		OneBoxItemSprite.gameObject.SetActive(true);
		
		OneBoxDisplayObject.SetBool("IsOpenState",true);
		
		if(BoxOpenSuccessEffect)
		{
			// The effect is created at the sprite's world position, then reparented under the
			// sprite's parent. It gets the sprite's local position and unit local scale, so it
			// sits on the sprite inside the UI hierarchy.
			GameObject boxOpenEffect = (GameObject)Instantiate(BoxOpenSuccessEffect,OneBoxItemSprite.transform.position,Quaternion.identity);
			boxOpenEffect.transform.parent = OneBoxItemSprite.transform.parent;
			boxOpenEffect.transform.localPosition = OneBoxItemSprite.transform.localPosition;
			boxOpenEffect.transform.localScale = Vector3.one;
		}
		
		// Gold and G share one sprite and text, and so do Medal and M; X and S each have their
		// own. Any other name has to be an integer item index: for example, "1205" looks up item
		// 1205.
		switch(ItemName)
		{
		case "Gold": 
			OneBoxItemSprite.spriteName = "shop_item_money";
			OneBoxDescriptionText.text = StringDictionary.GetString(13041);
			// {0} is string.Empty, so the label is two spaces followed by the amount: 2500 gives "
			// +2,500", with the current culture's group separator.
			OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			break;
		case "Medal": 
			OneBoxItemSprite.spriteName = "shop_item_medal";
			OneBoxDescriptionText.text = StringDictionary.GetString(13042);
			OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			break;
		case "G":
			OneBoxItemSprite.spriteName = "shop_item_money";
			OneBoxDescriptionText.text = StringDictionary.GetString(13041);
			OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			break;
		case "M":
			OneBoxItemSprite.spriteName = "shop_item_medal";
			OneBoxDescriptionText.text = StringDictionary.GetString(13042);
			OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			break;
		case "X":
			OneBoxItemSprite.spriteName = "shop_item_xp";
			OneBoxDescriptionText.text = StringDictionary.GetString(13043);
			OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			break;
		case "S":
			OneBoxItemSprite.spriteName = "shop_item_score";
			OneBoxDescriptionText.text = StringDictionary.GetString(13044);
			OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			break;
		default:
			{
				Index = 0;
				
				// An unknown name that is not numeric logs a parsing error and returns. The box is
				// already open at that point, and the earlier description and sprite stay in
				// place.
				if(int.TryParse(ItemName,out Index) == false)
				{
					GameManager.Instance.DisplayLog(" Item Index Parsing Error");
					return;	
				}
				
				
				// An index missing from the table leaves the teaser amount text and the previous
				// sprite and description in place.
				if(DataTable.Instance.m_mapItemBase.ContainsKey(Index))
				{
					// A set Sresource serves as the sprite name. The description puts the item's
					// localized name into the format string from dictionary entry 13045.
					if(DataTable.Instance.m_mapItemBase[Index].Sresource != null)
					{
						string strItemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[Index].NameID);
	
						Object m_objTexture = Resources.Load(DataTable.Instance.m_mapItemBase[Index].Sresource);
	
						OneBoxDescriptionText.text = string.Format(StringDictionary.GetString(13045),strItemName);
						
						// Sresource is already known to be non-null here, so only an empty string
						// falls back to strDefaultItemImage.
						if(DataTable.Instance.m_mapItemBase[Index].Sresource != null 
						   && DataTable.Instance.m_mapItemBase[Index].Sresource != string.Empty)
						{
							if(OneBoxItemSprite)
							{
								OneBoxItemSprite.spriteName = DataTable.Instance.m_mapItemBase[Index].Sresource;
							}
						}
						else
						{
							if(OneBoxItemSprite)
							{
								OneBoxItemSprite.spriteName = strDefaultItemImage;
							}
						}
						
						OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
					}
					else
					{
						string strItemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[Index].NameID);
						if(OneBoxItemSprite)
						{
							OneBoxItemSprite.spriteName = strDefaultItemImage;
						}
						OneBoxDescriptionText.text = string.Format(StringDictionary.GetString(13045),strItemName);
						OneBoxItemnAmountLabel.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount); //가져간 아이템 갯수
					}
				}
				else
				{
					//Item Base Can,t Find
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Reveal for three boxes. It shows all labels, sprites and the highlight, and puts the won
	/// item in the selected slot. SetEtcThreeBoxRewardItemInfo fills the other two slots from the
	/// victory table, and outside MissionStage battles the next streak reward is shown as well.
	/// </summary>
	public void ThreeBoxModeDisplayReward()
	{
		LogManager.ShowLogWarning("ThreeBoxModeDisplayReward()");
		GetReward = false;
		int Index = 0;
		
		if(int.TryParse(ItemName,out Index))
		{
			//Item Base
			bCItemBase = true;
		}
		else
		{
			bCItemBase = false;
		}
		
		ServerManager.Instance.RefreshMyInfo();
				
		
		ThreeBoxDescriptionText.gameObject.SetActive(true);
		ThreeBoxConfirmButton.gameObject.SetActive(true);
		
		ThreeBoxItemnAmountLabel1.gameObject.SetActive(true);
		ThreeBoxItemnAmountLabel2.gameObject.SetActive(true);
		ThreeBoxItemnAmountLabel3.gameObject.SetActive(true);
		
		ThreeBoxItemSprite1.gameObject.SetActive(true);
		ThreeBoxItemSprite2.gameObject.SetActive(true);
		ThreeBoxItemSprite3.gameObject.SetActive(true);
		
		HighLightItemSelectTexture.gameObject.SetActive(true);

		
		if(GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			SetNextRewardItem();
		}
		
		// If SelectBoxIndex is not 1 to 3, no slot is filled and the highlight does not move. The
		// three open coroutines still start, each with a one-second delay.
		switch(SelectBoxIndex)
		{
		case 1: 
			ThreeBoxItemSprite1.spriteName = GetItemSpriteName(ItemName);
			HighLightItemSelectTexture.gameObject.transform.position = ThreeBoxItemSprite1.gameObject.transform.position;
			ThreeBoxItemnAmountLabel1.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			SetEtcThreeBoxRewardItemInfo(ThreeBoxItemSprite2,ThreeBoxItemSprite3,
										 ThreeBoxItemnAmountLabel2,ThreeBoxItemnAmountLabel3);
			break;
			
		case 2:
			ThreeBoxItemSprite2.spriteName = GetItemSpriteName(ItemName);
			HighLightItemSelectTexture.gameObject.transform.position = ThreeBoxItemSprite2.gameObject.transform.position;
			ThreeBoxItemnAmountLabel2.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			SetEtcThreeBoxRewardItemInfo(ThreeBoxItemSprite1,ThreeBoxItemSprite3,
										 ThreeBoxItemnAmountLabel1,ThreeBoxItemnAmountLabel3);
			break;
			
		case 3:
			ThreeBoxItemSprite3.spriteName = GetItemSpriteName(ItemName);
			HighLightItemSelectTexture.gameObject.transform.position = ThreeBoxItemSprite3.gameObject.transform.position;
			ThreeBoxItemnAmountLabel3.text = string.Format("{0}  +{1:n0}",string.Empty,ItemnAmount);
			SetEtcThreeBoxRewardItemInfo(ThreeBoxItemSprite1,ThreeBoxItemSprite2,
										 ThreeBoxItemnAmountLabel1,ThreeBoxItemnAmountLabel2);
			break;
		}
		
		// The chosen box opens at once and the other two open one second later, so the won box is
		// seen first. These coroutines run on this component, so disabling it stops any pending
		// opens.
		StartCoroutine(OpenThreeBox1(SelectBoxIndex == 1? 0.0f: 1.0f));
		StartCoroutine(OpenThreeBox2(SelectBoxIndex == 2? 0.0f: 1.0f));
		StartCoroutine(OpenThreeBox3(SelectBoxIndex == 3? 0.0f: 1.0f));
		
	}
	
	/// <summary>
	/// Waits delayTime, then plays box 1's open animation. It spawns the success effect if box 1
	/// was chosen and the fail effect otherwise, and spawns nothing unless both prefabs loaded.
	/// OpenThreeBox2 and OpenThreeBox3 do the same for their slots.
	/// </summary>
	IEnumerator OpenThreeBox1(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		ThreeBoxDisplayObject1.SetBool("IsOpenState",true);
		
		if(BoxOpenSuccessEffect && BoxOpenFailEffect)
		{
			GameObject boxOpenEffect1 = (GameObject)Instantiate((SelectBoxIndex == 1? BoxOpenSuccessEffect: BoxOpenFailEffect),
															   ThreeBoxItemSprite1.transform.position,Quaternion.identity);
			boxOpenEffect1.transform.parent = ThreeBoxItemSprite1.transform.parent;
			boxOpenEffect1.transform.localPosition = ThreeBoxItemSprite1.transform.localPosition;
			boxOpenEffect1.transform.localScale = Vector3.one;
		}
	}
	
	IEnumerator OpenThreeBox2(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		ThreeBoxDisplayObject2.SetBool("IsOpenState",true);
		
		if(BoxOpenSuccessEffect && BoxOpenFailEffect)
		{
			GameObject boxOpenEffect2 = (GameObject)Instantiate((SelectBoxIndex == 2? BoxOpenSuccessEffect: BoxOpenFailEffect),
															   ThreeBoxItemSprite2.transform.position,Quaternion.identity);
			boxOpenEffect2.transform.parent = ThreeBoxItemSprite2.transform.parent;
			boxOpenEffect2.transform.localPosition = ThreeBoxItemSprite2.transform.localPosition;
			boxOpenEffect2.transform.localScale = Vector3.one;
		}
	}
	
	IEnumerator OpenThreeBox3(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		ThreeBoxDisplayObject3.SetBool("IsOpenState",true);
		
		if(BoxOpenSuccessEffect && BoxOpenFailEffect)
		{
			GameObject boxOpenEffect3 = (GameObject)Instantiate((SelectBoxIndex == 3? BoxOpenSuccessEffect: BoxOpenFailEffect),
															   ThreeBoxItemSprite3.transform.position,Quaternion.identity);
			boxOpenEffect3.transform.parent = ThreeBoxItemSprite3.transform.parent;
			boxOpenEffect3.transform.localPosition = ThreeBoxItemSprite3.transform.localPosition;
			boxOpenEffect3.transform.localScale = Vector3.one;
		}
	}
	
	
	/// <summary>
	/// Fills the two unchosen slots with the two table rewards the player did not get. b1/n1 takes
	/// the lower slot and b2/n2 the higher one. The row is keyed by the PVP consecutive-victory
	/// count, falling back to row 3 when that count has no row. In mission stages the row is built
	/// from the stage's reward lists instead.
	/// </summary>
	void SetEtcThreeBoxRewardItemInfo(UISprite b1,UISprite b2,UILabel n1,UILabel n2)
	{
		LogManager.ShowLogWarning("SetEtcThreeBoxRewardItemInfo()");
		REWARD_VICTORY reward_victory = null;
		if(GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			//PVP 리워드.
			if(DataTable.Instance.m_mapRewardVictory.ContainsKey(PlayerInfomation.Instance.PVP_ConsecutiveVictory))
			{
				reward_victory = DataTable.Instance.m_mapRewardVictory[PlayerInfomation.Instance.PVP_ConsecutiveVictory];
			}
			else
			{
				reward_victory = DataTable.Instance.m_mapRewardVictory[3];
			}
		}
		else
		{
			//MissionMode 리워드
			if(DataTable.Instance.m_dicMissionStageData.ContainsKey(GameManager.Instance.iStageIndex))
			{
				MissionStageData missionStrageData = DataTable.Instance.m_dicMissionStageData[GameManager.Instance.iStageIndex];
				
				//** 처음 클리어 리워드인지 확인 
				reward_victory = new REWARD_VICTORY();
				
				// An iPlayCount above 1 selects the repeat-clear lists. A count of 0 or 1 selects
				// the first-clear lists, and the first three entries of each are used.
				if(1 < GameManager.Instance.iPlayCount)
				{
					//2번째 클리어 이후
					reward_victory.VicRewardItem1 = missionStrageData.strRReward[0];
					reward_victory.VicRewardItem2 = missionStrageData.strRReward[1];
					reward_victory.VicRewardItem3 = missionStrageData.strRReward[2];
					
					reward_victory.VicRewardAmount1 = missionStrageData.iRRValue[0];
					reward_victory.VicRewardAmount2 = missionStrageData.iRRValue[1];
					reward_victory.VicRewardAmount3 = missionStrageData.iRRValue[2];
				}
				else
				{
					//처음 클리어시 리워드
					reward_victory.VicRewardItem1 = missionStrageData.strFReward[0];
					reward_victory.VicRewardItem2 = missionStrageData.strFReward[1];
					reward_victory.VicRewardItem3 = missionStrageData.strFReward[2];
					
					reward_victory.VicRewardAmount1 = missionStrageData.iFRValue[0];
					reward_victory.VicRewardAmount2 = missionStrageData.iFRValue[1];
					reward_victory.VicRewardAmount3 = missionStrageData.iFRValue[2];
				}
			}
		}
		
		string strb1 = null;
		string strb2 = null;
		
		// The won entry is found by matching both name and amount, and the other two go out in
		// table order. For example, entries (G,100), (M,5), (X,30) with a win of M 5 put "+100" in
		// n1 and "+30" in n2. If nothing matches, the labels keep the teaser text and both sprites
		// get the default image.
		if (reward_victory.VicRewardItem1 == ItemName &&
		    reward_victory.VicRewardAmount1 == ItemnAmount) 
		{
			strb1 = reward_victory.VicRewardItem2;
			strb2 = reward_victory.VicRewardItem3;
			n1.text = string.Format("+{0:n0}", reward_victory.VicRewardAmount2);
			n2.text = string.Format("+{0:n0}", reward_victory.VicRewardAmount3);
		} 
		else if (reward_victory.VicRewardItem2 == ItemName &&
		         reward_victory.VicRewardAmount2 == ItemnAmount) 
		{
			strb1 = reward_victory.VicRewardItem1;
			strb2 = reward_victory.VicRewardItem3;
			n1.text = string.Format("+{0:n0}", reward_victory.VicRewardAmount1);
			n2.text = string.Format("+{0:n0}", reward_victory.VicRewardAmount3);
		} 
		else if (reward_victory.VicRewardItem3 == ItemName &&
		         reward_victory.VicRewardAmount3 == ItemnAmount) 
		{
			strb1 = reward_victory.VicRewardItem1;
			strb2 = reward_victory.VicRewardItem2;
			n1.text = string.Format("+{0:n0}", reward_victory.VicRewardAmount1);
			n2.text = string.Format("+{0:n0}", reward_victory.VicRewardAmount2);
		}
        else
        {
			LogManager.ShowLogWarning("SetEtcThreeBoxRewardItemInfo ==not found");
        }

		LogManager.ShowLogWarning("strb1:" + strb1);
		LogManager.ShowLogWarning("strb2:" + strb2);
		
		// An unset or empty item string shows the default image instead of looking up a sprite.
		if(strb1 != null && strb1 != string.Empty)
		{
			b1.spriteName = GetItemSpriteName(strb1);
		}
		else
		{
			b1.spriteName = strDefaultItemImage;
		}
		
		
		if(strb2 != null && strb2 != string.Empty)
		{
			b2.spriteName = GetItemSpriteName(strb2);
		}
		else
		{
			b2.spriteName = strDefaultItemImage;
		}
	}
	
	/// <summary>
	/// Maps a reward key to a sprite name using the same names as OneBoxModeDisplayReward. A
	/// numeric key returns the item's Sresource, or the empty-slot sprite when the item or its
	/// resource is missing. An unknown key that is not numeric logs an error and returns null.
	/// </summary>
	string GetItemSpriteName(string strItemIndex)
	{
		LogManager.ShowLogWarning("GetItemSpriteName(" + strItemIndex + ")");
		switch(strItemIndex)
		{
		case "Gold":
			return "shop_item_money";
		case "Medal":
			return "shop_item_medal";
		case "G":
			return "shop_item_money";
		case "M":
			return "shop_item_medal";
		case "X":
			return "shop_item_xp";
		case "S":
			return "shop_item_score";
		default:
			{
				int Index = 0;
				
				if(int.TryParse(strItemIndex,out Index) == false)
				{
					GameManager.Instance.DisplayLog(" Item Index Parsing Error");
					return null;	
				}
				
				if(DataTable.Instance.m_mapItemBase.ContainsKey(Index))
				{
					if(DataTable.Instance.m_mapItemBase[Index].Sresource != null)
					{
						return DataTable.Instance.m_mapItemBase[Index].Sresource;
					}
					else
					{
						//없다.
						return "shop_button_equip_empty";
					}
				}
				else
				{
					//Item Base Can,t Find
					return "shop_button_equip_empty";
				}
			}
		}
	}
	
	/// <summary>
	/// Looks ahead in the victory table for the next streak row with a first item, and shows that
	/// item's sprite with a label naming the row's streak number. It runs only when the current
	/// streak is above 1 and has its own row. Otherwise nothing changes, and the next-reward object
	/// stays hidden as Show left it.
	/// </summary>
	void SetNextRewardItem()
	{
		bool bNextMyReward = false;
		int IforCCount = 0;
		
		REWARD_VICTORY   NextReward	= new REWARD_VICTORY();
		
		if(PlayerInfomation.Instance.PVP_ConsecutiveVictory > 1 && DataTable.Instance.m_mapRewardVictory.Count > 0
		   && DataTable.Instance.m_mapRewardVictory.ContainsKey(PlayerInfomation.Instance.PVP_ConsecutiveVictory))
		{
			// The scan reads rows by consecutive key, from one past the current streak up to just
			// below the table's Count. With streak 4 and 10 rows it checks rows 5 to 9 and stops
			// at the first one whose first item is set.
			for(int i=(PlayerInfomation.Instance.PVP_ConsecutiveVictory + 1);i<DataTable.Instance.m_mapRewardVictory.Count;i++)
			{
				if(DataTable.Instance.m_mapRewardVictory[i].VicRewardItem1 != null)
				{
					NextReward = DataTable.Instance.m_mapRewardVictory[i];
					IforCCount = i;
					bNextMyReward = true;
					break;
				}
			}
		}
		
		if(bNextMyReward)
		{
			if(NextRewardItemObject)
			{
				NextRewardItemObject.SetActive(true);
			}
			
			if(NextRewardItemSprite)
			{
				NextRewardItemSprite.gameObject.SetActive(true);
				NextRewardItemSprite.spriteName = GetItemSpriteName(NextReward.VicRewardItem1);
			}
			
			if(NextRewardItemLabel)
			{
				NextRewardItemLabel.gameObject.SetActive(true);
				// The label joins two dictionary texts around the found row's streak number: for
				// row 5, the number 5 sits between them, separated by spaces.
				NextRewardItemLabel.text = StringDictionary.GetString("다음") + " " +
											       IforCCount +" " +
												   StringDictionary.GetString("연승보상아이템");
			}
		}
	}
}
