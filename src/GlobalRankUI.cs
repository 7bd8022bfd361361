/*
 * Runs the global ranking screen. Show clears old rows, fills the player's own row from local
 * data, starts a per-frame countdown label and asks ServerManager for ranks 1 to 100.
 * AddGlobalRankItemList turns entries of DataTable's global rank list into rows, one instantiated
 * prefab per frame. It reads from ListCurrindex, so a second call resumes after rows already
 * built. Hide stops the coroutines and destroys the screen object.
 */
using UnityEngine;
using System.Collections;

public class GlobalRankUI : MonoBehaviour
{
	public UIPanel panel;
	public UIDraggablePanel DragablePanel;
	public UIGrid GlobalListViewGridUI;
	public GlobalRankListItem PlayerGlobalRankInfo;
	public bool GameObjectActivity;	
	public UIScrollBar GlobalRankScrollBar;

	//Remain Time
	//===============
	public UILabel RemainTimeLabel;
	//===============

	private int ListCurrindex = 0;
	private int ListStartindex = 1;
	private int ListEndindex = 100;

	void Start()
	{
	}

	void Update()
	{
		// The scrollbar thumb size is forced to a tenth of the track every frame, overriding
		// whatever the panel sets.
		if (GlobalRankScrollBar && (GlobalRankScrollBar.barSize != 0.1f))
		{
			GlobalRankScrollBar.barSize = 0.1f;
		}
	}

	public void Show()
	{
        ListCurrindex = 0;

		//================
		LogManager.ShowLog("GlobalRankUI_Show()");
		GameObjectActivity = true;
		this.gameObject.SetActive(true);

		ClearGlobalRankingList();
		ListStartindex = 1;
		ListEndindex = 100;
		ResetUI();
		StartCoroutine(DisplayGlobalRankReSetTime());

		ServerManager.Instance.SetGlobalRankList(ListStartindex, ListEndindex);
	}

	IEnumerator DisplayGlobalRankReSetTime()
	{
		// Refreshes the countdown every frame until Hide clears GameObjectActivity or stops the
		// coroutine.
		while(GameObjectActivity == true) {
			if(RemainTimeLabel != null) {
				RemainTimeLabel.text = GetGlobalRankReSetTime();
			}
			yield return null;
		}
	}

	public void Hide()
	{
		StopAllCoroutines();
		GameObjectActivity = false;
		this.gameObject.SetActive(false);
		DestroyObject(this.gameObject);
	}

	public void ResetUI()
	{
		string UserUniqueID = string.Empty;
		string UserNickName = string.Empty;
		int Level = 0;
		int Rank = 0;
		int Score = 0;
		
		UserUniqueID = SocialManager.Instance.LocalUserInfo.UserUniqueID;
		UserNickName = PlayerInfomation.Instance.Nickname;
		Level = PlayerInfomation.Instance.Level;

		// The stored rank is a string; anything that does not parse becomes 0, which the row shows
		// as a dash.
		if(int.TryParse(PlayerInfomation.Instance.GlobalRank, out  Rank) == false) {
			Rank = 0;
		}

		// Score comes from the player's own entry in the friends data if there is one; otherwise,
		// or if negative, it is 0.
		if(DataTable.Instance.m_FriendsData.ContainsKey(SocialManager.Instance.LocalUserInfo.UserUniqueID) == true) {
			
			Score = DataTable.Instance.m_FriendsData[SocialManager.Instance.LocalUserInfo.UserUniqueID].TopScore;
		}
		if(Score < 0) {
			Score = 0;
		}
		
		this.PlayerGlobalRankInfo.SetRankListItem(UserUniqueID, UserNickName, Rank, Level, Score, false);
	}

	public void AddGlobalRankItemList()
	{
		ResetUI();

		if (DataTable.Instance.m_GlobalRankList.Count > 0)
		{
			StartCoroutine(AddGlobalRankItemListProcess());
		}
	}

	IEnumerator AddGlobalRankItemListProcess()
	{
		LogManager.ShowLog("AddGlobalRankItemListProcess()");
		// widgetsAreStatic is switched off while rows are added so the panel picks up the new
		// widgets, and restored when the loop ends.
		bool bWidgetsAreStatic = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;

		Vector3 UnitScale = new Vector3();
		UnitScale.x = UnitScale.y = UnitScale.z = 1.0f;
		
		LogManager.ShowLog("DataTable.Instance.m_GlobalRankList.Count(" + DataTable.Instance.m_GlobalRankList.Count + ")");
		while (ListCurrindex < DataTable.Instance.m_GlobalRankList.Count && GameObjectActivity == true)
		{
			FriendData element = DataTable.Instance.m_GlobalRankList[ListCurrindex];

			//Get_Resource
			//Item 생성
			//================
			Object globalrankListViewItemResource = Resources.Load("GlobalRankViewItem");
			GameObject globalListViewItem = (GameObject)Instantiate(globalrankListViewItemResource, Vector3.zero, Quaternion.identity);
			GlobalRankListItem GlobalrankListViewItemScript = globalListViewItem.GetComponent<GlobalRankListItem>();
			
			//Set Parent
			globalListViewItem.transform.parent = GlobalListViewGridUI.gameObject.transform;

			globalListViewItem.transform.localScale = UnitScale;
			globalListViewItem.transform.localPosition = Vector3.zero;
			
			GlobalrankListViewItemScript.SetRankListItem(element.UserUniqueID, element.UserNickname, element.GRank, element.Level, element.GScore);
			//================

			GlobalListViewGridUI.Reposition();
			panel.Refresh();
			
			ListCurrindex++;
			yield return null;
		}
		panel.widgetsAreStatic = bWidgetsAreStatic;
	}

	public void ClearGlobalRankingList()
	{
		LogManager.ShowLog("ClearGlobalRankingList()");
		// The count is taken once, and Unity destroys objects at the end of the frame, so GetChild
		// indices stay valid throughout the loop.
		int nChildCount = GlobalListViewGridUI.gameObject.transform.childCount;
		for (int nLoop = 0; nLoop < nChildCount; nLoop++)
		{
			Transform pTransform = GlobalListViewGridUI.gameObject.transform.GetChild(nLoop);
			if (pTransform)
			{
				DestroyObject(pTransform.gameObject);
			}
		}
	}
	
	public string GetGlobalRankReSetTime() {
		
		// The remaining time is split as seconds: 90061 gives 1 day (86400), 1 hour (3661 / 3600)
		// and 1 minute (61 / 60), with leftover seconds dropped.
		ulong tmRemain = ServerManager.Instance.m_tmRankResetRemainTime;
		ulong tmDay = tmRemain / (60 * 60 * 24);
		ulong tmHour = (tmRemain - (tmDay * 60 * 60 * 24)) / (60 * 60);
		ulong tmMin = (tmRemain - (tmDay * 60 * 60 * 24) - tmHour * 60 * 60) / (60);
		
		string str = string.Format(StringDictionary.GetString(13038), tmDay.ToString(), tmHour.ToString(), tmMin.ToString());//13038   {0} Day {1} Hour {2} Min     남았습니다
		
		return str;
	}
}
