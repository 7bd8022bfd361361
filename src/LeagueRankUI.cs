/*
 * Shows one league's ranking. The title and the player's own line are filled at once in Show from
 * PlayerInfomation. The other rows are built by a coroutine from a copy of
 * DataTable.m_LeagueRankList, one per frame. Top gun reads the pre-league rank and accumulated
 * score, and any other mode reads the regular league rank and rating. Hide stops the coroutine and
 * destroys the rows it made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ranking of a league (regular or top gun) from DataTable.m_LeagueRankList, with the player's own
/// line on top; the lines are GlobalRankListItem rows.
/// </summary>
public class LeagueRankUI : MonoBehaviour
{
	public UILabel TitleLabel;
	public UIGrid LeagueRankGrid;
	public UIPanel LeagueRankPanel;
	public GlobalRankListItem PlayerRankInfo;

	public bool GameObjectActivity = false;
	public GameMode CurrGameMode = GameMode.GameMode_None;

	List<GameObject> m_RankItems = new List<GameObject>();

	public void Show(GameMode eGameMode)
	{
		CurrGameMode = eGameMode;
		GameObjectActivity = true;
		gameObject.SetActive(true);

		if (TitleLabel)
		{
			TitleLabel.text = (eGameMode == GameMode.GameMode_TopgunLeagueBattle) ? StringDictionary.GetString("탑건리그") : PlayerInfomation.Instance.RegularLeagueName;
		}

		if (PlayerRankInfo)
		{
			bool bTopgun = eGameMode == GameMode.GameMode_TopgunLeagueBattle;
			int nRank = bTopgun ? PlayerInfomation.Instance.PreLeagueMyRank : PlayerInfomation.Instance.RegularLeagueMyRank;
			int nScore = bTopgun ? PlayerInfomation.Instance.PreLeagueAccumulateScore : PlayerInfomation.Instance.RegularLeagueMyRating;
			PlayerRankInfo.SetRankListItem(SocialManager.Instance.LocalUserInfo.UserUniqueID, PlayerInfomation.Instance.Nickname, nRank, PlayerInfomation.Instance.Level, nScore, false);
		}

		// Stopping first keeps a repeated Show from running two builders at once. AddRankItemList
		// clears the previous rows itself.
		StopAllCoroutines();
		StartCoroutine(AddRankItemList());
		BackButtonManager.Register(14, this);
	}

	public void Hide()
	{
		StopAllCoroutines();
		ClearRankItemList();
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The back button's step 14: back to the lobby.
	/// </summary>
	public void Close()
	{
		// Close only opens the lobby. It does not call Hide itself.
		GameManager.Instance.MainUI.StartLobbyUI();
	}

	void PushCloseButton()
	{
		BackButtonManager.OnHideId(14);
		Close();
	}

	IEnumerator AddRankItemList()
	{
		ClearRankItemList();
		if (LeagueRankGrid == null)
		{
			yield break;
		}
		// The list is copied so that changes to the shared table while the coroutine yields do not
		// affect this loop.
		List<FriendData> rankList = new List<FriendData>(DataTable.Instance.m_LeagueRankList);
		foreach (FriendData element in rankList)
		{
			Object resource = Resources.Load("GlobalRankViewItem");
			if (resource == null)
			{
				yield break;
			}
			GameObject itemObject = (GameObject)Instantiate(resource, Vector3.zero, Quaternion.identity);
			itemObject.transform.parent = LeagueRankGrid.gameObject.transform;
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localPosition = Vector3.zero;
			m_RankItems.Add(itemObject);

			GlobalRankListItem item = itemObject.GetComponent<GlobalRankListItem>();
			if (item)
			{
				item.SetRankListItem(element.UserUniqueID, element.UserNickname, element.LeagueRank, element.Level, element.LeagueScore);
			}
			// The grid is repositioned and the panel refreshed after every row, not once at the
			// end.
			LeagueRankGrid.Reposition();
			if (LeagueRankPanel)
			{
				LeagueRankPanel.Refresh();
			}
			yield return null;
		}
	}

	void ClearRankItemList()
	{
		foreach (GameObject item in m_RankItems)
		{
			if (item)
			{
				Destroy(item);
			}
		}
		m_RankItems.Clear();
	}
}
