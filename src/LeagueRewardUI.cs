/*
 * Drives the league reward popup. Show parses the reward string held by PlayerInfomation into
 * LeagueReward's Ace and Involve lists, then sets up the tabs. OnTab clears the grid and starts a
 * coroutine that adds one row prefab per entry, one per frame, each filled by
 * LeagueRewardListItem. ShowGP skips the tabs and lists contribution rewards from the data table,
 * sorted by ContributionOrder. The Ace and Involve coroutines read the count that OnTab stores in
 * iLeagueRewardListItemCnt. OnTab stops running coroutines before it clears the grid and fills it
 * again.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class LeagueRewardUI : MonoBehaviour
{
	/// <summary>
	/// Parses a text format. Entries are split on '|'; an entry containing "Ace" becomes an Ace
	/// reward and any other entry becomes an Involve reward. Inside an entry, space-separated
	/// tokens carry "Key:Value" fields, and the rank and item tokens hold comma-separated pairs.
	/// </summary>
	public class LeagueReward
	{
		public List<AceLeagueRewardInfo> AceLeagueInfos = new List<AceLeagueRewardInfo>();
		public List<InvolveRewardInfo> InvolveLeagueInfos = new List<InvolveRewardInfo>();

		public class RewardItem
		{
			public int ItemIDX;
			public int Count;
		}

		public class LeagueRewardInfo
		{
			public string LeagueName;
			public int LeagueIDX;
			
			/// <summary>
			/// The initializer is overwritten by the protected constructor, so each subclass fixes
			/// its own type.
			/// </summary>
			public LeagueRewardType Type = LeagueRewardType.LeagueRewardType_Ace;
			public List<RewardItem> RewardItems = new List<RewardItem>();
			
			protected LeagueRewardInfo(LeagueRewardType type)
			{
				Type = type;
			}
		};

		public class AceLeagueRewardInfo : LeagueRewardInfo
		{
			public int BeginRank;
			public int EndRank;
			
			public AceLeagueRewardInfo() : base(LeagueRewardType.LeagueRewardType_Ace)
			{
				
			}
		};

		public class InvolveRewardInfo : LeagueRewardInfo
		{
			public string LeagueSatate;
			
			public InvolveRewardInfo() : base(LeagueRewardType.LeagueRewardType_Involve)
			{
				
			}
		};

		public void Clear()
		{
			// Called before each parse so that a repeated Show replaces the lists rather than
			// appending to them.
			if(AceLeagueInfos != null)
			{
				AceLeagueInfos.Clear();
			}
			
			if(InvolveLeagueInfos != null)
			{
				InvolveLeagueInfos.Clear();
			}
		}
		
		string[] Parse(string data, char separator)
		{
			// Empty pieces are dropped, so "a||b" yields ["a","b"] and a doubled separator never
			// produces an empty field.
			return data.Split(new char[]{separator}, System.StringSplitOptions.RemoveEmptyEntries);
			
		}
		
		bool ParseLeagueName (string data, ref string leagueName, ref string errorCode)
		{
			if(data.IndexOf("LeagueName") == -1)
			{
				return false;
			}

			// Takes the text after the first ':', e.g. "LeagueName:Gold" gives "Gold"; any further
			// ':' cuts the name short.
			var parsedData = Parse(data, (':'));
			if(2 <= parsedData.Length)
			{		
				leagueName = parsedData[1];
			}
			else
			{
				return false;
			}
			return true;
		}
		
		bool ParseRankInfo (string data, ref int beginRank, ref int endRank, ref string errorCode)
		{
			// 포함되어 있는지 체크
			if(data.IndexOf("BeginRank") == -1)
			{
				return false;
			}		
			
			// Fields are taken by position, not by key: "BeginRank:11,EndRank:50" gives 11 and 50.
			// The first pair always sets beginRank, and each later pair overwrites endRank. A
			// non-numeric value makes int.Parse throw instead of returning false.
			var updateData = Parse(data, ',');
			
			for(int i =0; i < updateData.Length; i++)
			{
				var parsedData = Parse(updateData[i], (':'));
				if(2 <= parsedData.Length)
				{		
					if( i == 0 )
						beginRank = int.Parse(parsedData[1]);
					else 
						endRank = int.Parse(parsedData[1]);
				}
				else
				{
					return false;
				}
			}
			
			return true;
		}
		
		bool ParseLeagueState (string data, ref string leagueState, ref string errorCode)
		{
			// 포함되어 있는지 체크
			if(data.IndexOf("LeagueState") == -1)
			{
				return false;
			}
			
			var parsedData = Parse(data, (':'));
			if(2 <= parsedData.Length)
			{		
				leagueState = parsedData[1];						
			}
			else
			{
				return false;
			}
			return true;
		}
		
		bool ParseRewardItems(string data, ref List<RewardItem> items, ref string errorCode)
		{
			// 포함되어 있는지 체크
			if(data.IndexOf("ItemA") == -1)
			{
				return false;
			}
			
			int index = 0;
			int count = 0;
			
			// Item and count fields alternate. "ItemA:Medal,CountA:5,ItemB:1234,CountB:2" adds
			// (100,5), then (1234,2). Each key containing "Count" closes one item and resets index
			// and count to 0.
			var updateData = Parse(data, ',');
			for(int i =0; i < updateData.Length; i++)
			{
				var parsedData = Parse(updateData[i], (':'));
				if(2 <= parsedData.Length)
				{		
					if(parsedData[0].IndexOf("Count") != -1)
					{
						count = int.Parse(parsedData[1]);

						RewardItem item = new RewardItem();
						item.ItemIDX = index;
						item.Count = count;
						items.Add(item);
						index = 0;
						count = 0;
					}
					else
					{
						// Built-in reward names are matched as substrings of the value and mapped
						// to 100, 200 and 400; any other value must parse as an integer id.
						if(parsedData[1].IndexOf("Medal") != -1)
						{
							index = 100;
						}
						else if(parsedData[1].IndexOf("Gold") != -1)
						{
							index = 200;
						}
						else if(parsedData[1].IndexOf("Life") != -1)
						{
							index = 400;
						}
						else
						{
							index = int.Parse(parsedData[1]);
						}
					}
				}
				else
				{
					return false;
				}
			}
			
			return true;
		}
		
		AceLeagueRewardInfo ParseAceLeagueReward(string data, ref string errorCode)
		{
			AceLeagueRewardInfo leagueAceReward = new AceLeagueRewardInfo();
			
			// For each token, the name check runs first, then rank, then items. A token that
			// matches none sets errorCode but parsing goes on, so only the last unmatched token is
			// reported.
			var parsedDatas8 = Parse(data, ' ');
			for(int j = 0; j < parsedDatas8.Length; j++)
			{
				if(ParseLeagueName(parsedDatas8[j], ref leagueAceReward.LeagueName, ref errorCode))
				{
					continue;
				}
				
				if(ParseRankInfo(parsedDatas8[j], ref leagueAceReward.BeginRank, ref leagueAceReward.EndRank, ref errorCode))
				{
					continue;
				}
				
				if(ParseRewardItems(parsedDatas8[j], ref leagueAceReward.RewardItems, ref errorCode))
				{
					continue;
				}
				
				errorCode = "empty Type : " + parsedDatas8[j];
			}

			return leagueAceReward;
		}
		InvolveRewardInfo ParseInvolveLeagueReward(string data, ref string errorCode)
		{
			InvolveRewardInfo leagueInvolveReward = new InvolveRewardInfo();
			
			var parsedDatas8 = Parse(data, ' ');
			for(int j = 0; j < parsedDatas8.Length; j++)
			{
				if(ParseLeagueName(parsedDatas8[j], ref leagueInvolveReward.LeagueName, ref errorCode))
				{
					continue;
				}
				
				if(ParseLeagueState(parsedDatas8[j], ref leagueInvolveReward.LeagueSatate, ref errorCode))
				{
					continue;
				}
				
				if(ParseRewardItems(parsedDatas8[j], ref leagueInvolveReward.RewardItems, ref errorCode))
				{
					continue;
				}
				
				errorCode = "empty Type : " + parsedDatas8[j];
			}

			return leagueInvolveReward;
		}

		bool ParseLeagueReward(string data, ref string errorCode)
		{
			var parsedData1 = Parse(data, '|');
			
			for(int i = 0; i < parsedData1.Length; i++)
			{
				string leaguename = parsedData1[i];
				
				if(leaguename.Length > 0)
				{
					if(leaguename.IndexOf("Ace") != -1)
					{
						var reward = ParseAceLeagueReward(parsedData1[i], ref errorCode);

						AceLeagueInfos.Add(reward);
					}
					else
					{
						var reward = ParseInvolveLeagueReward(parsedData1[i], ref errorCode);
						
						InvolveLeagueInfos.Add(reward);
					}
				}
				else
				{
					errorCode = "empty leagueName : " + leaguename;
				}
			}

			// Success depends only on errorCode being empty at the end, so the caller must pass in
			// an empty string.
			return errorCode.Length == 0;
		}
		
		public void SetLeagueReward(string data, ref string errorCode)
		{
			// Clear first, so a failed parse still leaves only this call's partial results in the
			// lists.
			Clear();

			var result = ParseLeagueReward(data, ref errorCode);
			
			if(!result)
			{
				GameManager.Instance.DisplayLog("SetLeagueReward( => errorCode : " + errorCode + " )");
			}
		}
	}

	public bool		GameObjectActivity;
	private LeagueReward LeagueRewardData = new LeagueReward();

	//Ace, Involve
	private LeagueRewardType eRewardType = LeagueRewardType.LeagueRewardType_Ace;
	LeagueRewardListItem[]	aLeagueRewardListItems = null;
	/// <summary>
	/// Number of rows the Ace or Involve coroutine will add, set by OnTab from the chosen list's
	/// count.
	/// </summary>
	int						iLeagueRewardListItemCnt = 0;

	public UIPanel			ListViewPanel;
	public UIGrid		LeagueRewardUIGrid;
	public UIScrollBar		ListViewScrollBar;
	
	public GameObject		CheckBoxObject;
	public GameObject		WarNameObject;
	public UILabel			WarNameLabel;
	public UICheckbox 		cbAce, cbInvolve;
	public UILabel[]		TapLabelSet;
	public UILabel 			TitleLabel;

	public Tapmode 			CurrTapmode;
	public enum Tapmode
	{
		Ace,
		Join,	
	};
	/// <summary>
	/// Tab captions indexed the same way as Tapmode: 0 for Ace, 1 for Join.
	/// </summary>
	string[] labelarr = new string[4];

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Resets barSize every frame, so any change made elsewhere lasts at most one frame.
		if(ListViewScrollBar != null && ListViewScrollBar.barSize != 0.1f)
		{
			ListViewScrollBar.barSize = 0.1f;
		}
	}

	// 리그 보상 팝업 보여주는 함수
	public void Show()
	{
		string leaguerewarddata = PlayerInfomation.Instance.RegularLeagueRewardData;
		// With no reward data, or with any parse error below, the popup stays hidden even if the
		// lists were partly filled.
		if(leaguerewarddata.Length == 0)
			return;
		
		string errorCode = string.Empty;
		
		LeagueRewardData.SetLeagueReward(leaguerewarddata, ref errorCode);
		
		if(errorCode.Length != 0)
			return;
												
		GameObjectActivity = true;
		this.gameObject.SetActive(GameObjectActivity);  
                
		//if 에이스 체크 -> 에이스&참가자 체크 
		if(CheckBoxObject != null)
		{
			CheckBoxObject.gameObject.SetActive(true);

			foreach(UILabel a in TapLabelSet)
			{
				// Tab labels follow the checkbox object's activeInHierarchy, so they stay hidden
				// while the popup's parents are inactive.
				a.gameObject.SetActive(CheckBoxObject.gameObject.activeInHierarchy);
			}
		}

		if(WarNameObject != null)
		{
			WarNameObject.gameObject.SetActive(false);
		}

		if(TitleLabel != null)
		{
			TitleLabel.text = StringDictionary.GetString("리그보상");
		}

		labelarr[0] = StringDictionary.GetString("에이스");
		labelarr[1] = StringDictionary.GetString("참가보상");

		// Show checks the Ace tab but adds no rows itself; rows appear once OnTab runs.
		cbAce.isChecked = true;
		cbInvolve.isChecked = false;
		CurrTapmode = Tapmode.Ace;
		SetMenuLabel();
	}

	public void ShowGP()
	{
		// Clears old rows directly because this path never goes through OnTab.
		ClearLeagueRewardList();
		GameObjectActivity = true;
		this.gameObject.SetActive(GameObjectActivity);  
		
		if(CheckBoxObject != null)
		{
			CheckBoxObject.gameObject.SetActive(false);
			
			foreach(UILabel a in TapLabelSet)
			{
				a.gameObject.SetActive(CheckBoxObject.gameObject.activeInHierarchy);
			}
		}

		if(TitleLabel != null)
		{
			TitleLabel.text = StringDictionary.GetString("공헌도보상");
		}


		if(WarNameObject != null)
		{
			WarNameObject.gameObject.SetActive(true);
		}

		if(WarNameLabel != null)
		{
			string title = DataTable.Instance.m_RandomBattleData.SName.Get();
			title += " " + StringDictionary.GetString("공헌도");

			WarNameLabel.text = title;
		}

		StartCoroutine(AddItemListGP());

		BackButtonManager.Register((int)ReserveListWindowType.eLeagueReward,this);
	}
	
	// 리그 보상 팝업 닫기(키는 동일)
	public void Close()
	{
		GameObjectActivity = false;
		this.gameObject.SetActive(GameObjectActivity);
	}
	
	// 리그 보상 팝업 숨기기
	public void Hide()
	{
		// Unlike Close, Hide also tells BackButtonManager, which ShowGP registered with.
		BackButtonManager.OnHide();
		GameObjectActivity = false;
		this.gameObject.SetActive(GameObjectActivity);
	}
	
	// 팝업 닫기 버튼
	public void PushCancelButton()
	{
		Hide();
	}

	public void OnTab()
	{
		// Every checked child checkbox clears the list. Only "Tab_Ace" and "Tab_Join" refill it,
		// and if both are checked the later one wins because each stops the coroutines the other
		// started.
		UICheckbox[] a = this.gameObject.GetComponentsInChildren<UICheckbox>();
		foreach(UICheckbox r in a)
		{
			if(r.isChecked)
			{
				// Stopping first keeps a half-finished coroutine from the previous tab from adding
				// rows after the clear.
				StopAllCoroutines();
				ClearLeagueRewardList();

				switch(r.gameObject.name)
				{
				case "Tab_Ace":
					//에이스
					eRewardType = LeagueRewardType.LeagueRewardType_Ace;
					iLeagueRewardListItemCnt = LeagueRewardData.AceLeagueInfos.Count;
					CurrTapmode = Tapmode.Ace;
					StartCoroutine(AddItemListAce());
					break;
				case "Tab_Join":
					//참가보상
					eRewardType = LeagueRewardType.LeagueRewardType_Involve;
					iLeagueRewardListItemCnt = LeagueRewardData.InvolveLeagueInfos.Count;
					CurrTapmode = Tapmode.Join;
					StartCoroutine(AddItemListInvolve());
					break;
				}
			}
		}
		SetMenuLabel();
	}

	private void SetMenuLabel()
	{
		for(int i = 0; i < TapLabelSet.Length; i++)
		{
			if(i == (int)(CurrTapmode))
			{
				// NGUI color markup: the selected tab gets the lighter color. For Join,
				// TapLabelSet[1] gets FCF8E8 and every other label gets D2B9A1.
				TapLabelSet[i].text = "[FCF8E8]" + labelarr[i] + "[-]";
			}
			else
			{
				TapLabelSet[i].text = "[D2B9A1]" + labelarr[i] + "[-]";
			}
		}
	}

	//////////////////////////// 리스트 아이템 OBJECT 컨트롤
	public void ClearLeagueRewardList()
	{
		// Unity destroys objects at the end of the frame, so GetChild(i) still reaches every
		// original child while this loop runs.
		int iLeagueRewardUIGridChildCount = LeagueRewardUIGrid.gameObject.transform.childCount;
		for (int i = 0; i < iLeagueRewardUIGridChildCount; i++)
		{
			Transform lrtransform = LeagueRewardUIGrid.gameObject.transform.GetChild(i);
			
			if (null != lrtransform)
			{
				GameObject.DestroyObject(lrtransform.gameObject);
			}
		}
	}

	private IEnumerator AddItemListAce()
	{
		// Static widgets are turned off while rows are being added, and the saved setting is
		// restored after the last row.
		bool bWidgetsAreStatic = ListViewPanel.widgetsAreStatic;
		ListViewPanel.widgetsAreStatic = false;

		Vector3 kUnitScale;
		kUnitScale.x = kUnitScale.y = kUnitScale.z = 1f;

		// Outside Diamond grade iMyRank stays 0, so an Ace row lights only if its range includes
		// 0.
		int iMyRank = 0;

		if(PlayerInfomation.Instance.RegularLeagueGrade == (int)LEAGUE_GRADE.DIAMOND)
		{
			iMyRank = PlayerInfomation.Instance.RegularLeagueMyRank;
		}

		for(int i = 0; i < iLeagueRewardListItemCnt; ++i)
		{
			LeagueReward.AceLeagueRewardInfo kInfo = LeagueRewardData.AceLeagueInfos[i];

			Object kViewItemResource = Resources.Load("LeagueRewardUI_Ace");
			GameObject kListViewItem = (GameObject)GameObject.Instantiate(kViewItemResource, Vector3.zero, Quaternion.identity);
			
			kListViewItem.transform.parent = LeagueRewardUIGrid.gameObject.transform;
			kListViewItem.transform.localScale = kUnitScale;
			kListViewItem.transform.localPosition = Vector3.zero;

			var kLeagueRewardListItemScript = kListViewItem.GetComponent<LeagueRewardListItem>();
			if (kLeagueRewardListItemScript != null)
			{
				kLeagueRewardListItemScript.SetRewardListItem_Ace(kInfo, iMyRank);
			}
			
			// Layout and panel are refreshed after each row, so the grid stays arranged while rows
			// appear one per frame.
			LeagueRewardUIGrid.Reposition();
			ListViewPanel.Refresh();
			
			yield return null;
		}

		ListViewPanel.widgetsAreStatic = bWidgetsAreStatic;
	}

	private IEnumerator AddItemListInvolve()
	{
		bool bWidgetsAreStatic = ListViewPanel.widgetsAreStatic;
		ListViewPanel.widgetsAreStatic = false;
		
		Vector3 kUnitScale;
		kUnitScale.x = kUnitScale.y = kUnitScale.z = 1f;

		for(int i = 0; i < iLeagueRewardListItemCnt; ++i)
		{
			LeagueReward.InvolveRewardInfo kInfo = LeagueRewardData.InvolveLeagueInfos[i];
			
			Object kViewItemResource = Resources.Load("LeagueRewardUI_Join");
			GameObject kListViewItem = (GameObject)GameObject.Instantiate(kViewItemResource, Vector3.zero, Quaternion.identity);
			
			kListViewItem.transform.parent = LeagueRewardUIGrid.gameObject.transform;
			kListViewItem.transform.localScale = kUnitScale;
			kListViewItem.transform.localPosition = Vector3.zero;
			
			var kLeagueRewardListItemScript = kListViewItem.GetComponent<LeagueRewardListItem>();
			if (kLeagueRewardListItemScript != null)
			{
				kLeagueRewardListItemScript.SetRewardListItem_Involve(kInfo);
			}
			
			LeagueRewardUIGrid.Reposition();
			ListViewPanel.Refresh();

			yield return null;
		}

		ListViewPanel.widgetsAreStatic = bWidgetsAreStatic;
	}

	private IEnumerator	AddItemListGP()
	{
		bool bWidgetsAreStatic = ListViewPanel.widgetsAreStatic;
		ListViewPanel.widgetsAreStatic = false;

		// This 90 stays on the grid after ShowGP; nothing here sets it back for the Ace or Involve
		// rows.
		LeagueRewardUIGrid.cellHeight = 90;

		Vector3 kUnitScale;
		kUnitScale.x = kUnitScale.y = kUnitScale.z = 1f;

		int iMyRBattleSeasonPoint = PlayerInfomation.Instance.RBattleSeasonPoint;
		
		Dictionary<int, REWARD_CONTRIBUTION> dicRC = DataTable.Instance.m_mapRewardContribution;
		List<REWARD_CONTRIBUTION> lstRC = new List<REWARD_CONTRIBUTION>();

		foreach (KeyValuePair<int, REWARD_CONTRIBUTION> data in dicRC)
		{
			lstRC.Add(data.Value);
		}
		// Sorts ascending, so orders 3, 1, 2 display as 1, 2, 3 whatever the dictionary order;
		// rows with equal orders have no fixed order.
		lstRC.Sort((REWARD_CONTRIBUTION p1, REWARD_CONTRIBUTION p2) => p1.ContributionOrder.CompareTo(p2.ContributionOrder));

		for(int i = 0; i < lstRC.Count; ++i)
		{
			Object kViewItemResource = Resources.Load("LeagueRewardUI_GP");
			GameObject kListViewItem = (GameObject)GameObject.Instantiate(kViewItemResource, Vector3.zero, Quaternion.identity);
			
			kListViewItem.transform.parent = LeagueRewardUIGrid.gameObject.transform;
			kListViewItem.transform.localScale = kUnitScale;
			kListViewItem.transform.localPosition = Vector3.zero;
			
			var kLeagueRewardListItemScript = kListViewItem.GetComponent<LeagueRewardListItem>();
			if (kLeagueRewardListItemScript != null)
			{
				kLeagueRewardListItemScript.SetRewardListItem_GP(lstRC[i], iMyRBattleSeasonPoint );
			}
			
			LeagueRewardUIGrid.Reposition();
			ListViewPanel.Refresh();
			
			yield return null;
		}
		
		ListViewPanel.widgetsAreStatic = bWidgetsAreStatic;
	}
}
