/*
 * Builds the weekly ranking reward popup. Show fills in the local player's rank, score, picture
 * and reward. It then shows either the player one place above with their reward or a first-place
 * message. Last, it clears the list and starts SetRewardList, which adds one row per frame. Ranks
 * not in m_mapRewardWeekly fall back to the entry at key 0, so that key must exist. Update keeps
 * the scroll bar size fixed and turns its colliders off for short lists. Hide stops the build and
 * destroys the whole popup.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class WeeklyRewardUI : MonoBehaviour {
    #region MyrankInfo
    public UILabel MyrankLabel;
    public UILabel MyScoreLabel;
    public UITexture MyProfileImage;

    public UISprite MyrankRewardSprite;
    public UILabel MyrankRewardLabel;
    public UILabel MyrankRewardAmount;
    #endregion
    #region FriendInfo
    public GameObject FriendInfoObject;
    public UITexture FriendProfileImage;
    public UILabel FriendRank;
    public UILabel Friendname;
    public UILabel FriendScore;

    public UISprite NextRewardSprite;
    public UILabel NextRewardLabel;
    public UILabel NextRewardAmount;
    #endregion
    public GameObject FirstRankObject;
    public UILabel FirstRankLabel;
    Texture DefaultProfileImage;
    public UIScrollBar ListViewScrollBar;
    public UIPanel panel;
    public UIDraggablePanel DragablePanel;
    public UIGrid RewardListViewGridUI;

    void Awake()
    {
        DefaultProfileImage = (Texture)Resources.Load("common_faceslot_big");
    }
    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {

        if (ListViewScrollBar)
        {
            // Forced back to 0.2 every frame, so the bar handle keeps that size whatever the list
            // length.
            if (ListViewScrollBar.barSize != 0.2f)
            {
                ListViewScrollBar.barSize = 0.2f;
            }

            // With three or fewer entries in the rank list, the bar's colliders are disabled so it
            // cannot be dragged.
            if (GameManager.Instance.m_RankListViewItemList.Count <= 3)
            {
                ListViewScrollBar.background.collider.enabled = false;
                ListViewScrollBar.foreground.collider.enabled = false;
            }
            else
            {
                ListViewScrollBar.background.collider.enabled = true;
                ListViewScrollBar.foreground.collider.enabled = true;
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // 정보 업데이트....
        ClearRewardList();

        // Rank and best score come from the local player's entry in the lobby ranking list.
        int myrank = GameManager.Instance.MainUI.LobbyUI.LobbySocialUI.PlayerRankListViewItem.UserInfo.Rank;
        int CurrentScore = GameManager.Instance.MainUI.LobbyUI.LobbySocialUI.PlayerRankListViewItem.UserInfo.BestScore;
        //My랭킹 데이터 맵핑하기 
        if(MyrankLabel)
        {
            // The n0 format adds group separators, so 1234 is shown as 1,234 under a culture that
            // groups with commas.
            MyrankLabel.text = string.Format("{0:n0} 위", myrank);
        }

        if(MyScoreLabel)
        {
            MyScoreLabel.text = string.Format("{0:n0} 점", CurrentScore);
        }
      
        if(MyrankRewardSprite)
        {
            REWARD_WEEKLY rankinforreward = new REWARD_WEEKLY();
            
            // Ranks missing from the table, such as one past the last listed rank, use the
            // participation entry at key 0.
            if (DataTable.Instance.m_mapRewardWeekly.ContainsKey(myrank))
            {
                rankinforreward = DataTable.Instance.m_mapRewardWeekly[myrank];
                MyrankRewardSprite.spriteName = GetRawardResourceName(rankinforreward.WRReward);
            }
            else
            {
                // 데이터 테이블에 없는 순위라면 참가상
                rankinforreward = DataTable.Instance.m_mapRewardWeekly[0];
                MyrankRewardSprite.spriteName = GetRawardResourceName(rankinforreward.WRReward);
            }

            if (MyrankRewardAmount)
            {
                MyrankRewardAmount.text = "X" + string.Format("{0:n0}",rankinforreward.WRRewardAmount);
            }

            if(MyrankRewardLabel)
            {
                MyrankRewardLabel.text = rankinforreward.WRRewardTitle;
            }
        }

        if(MyProfileImage)
        {
            if (SocialManager.Instance.LocalUserInfo.UserProfileImage != null)
            {
                MyProfileImage.mainTexture = SocialManager.Instance.LocalUserInfo.UserProfileImage;
            }
            else
            {
                MyProfileImage.mainTexture = DefaultProfileImage;
            }
        }
       


        #region FriendInfo
        // Rank 1, and any rank below 1, shows the first-place message. Otherwise the entry at
        // index myrank - 2 is shown; for rank 5 that is index 3, the fourth entry, which is the
        // player above when the list runs from rank 1.
        if (myrank > 1)
        {
            //자기위에 있는 친구 정보 입력 하기 
            FriendInfoObject.SetActive(true);
            FirstRankObject.SetActive(false);
            RankUserInfo UpperFriendInfo= new RankUserInfo();
            UpperFriendInfo = GameManager.Instance.m_RankListViewItemList[myrank -2];

            if (UpperFriendInfo.UserProfileImageTexture != null)
            {
                if (FriendProfileImage)
                {
                    FriendProfileImage.mainTexture = UpperFriendInfo.UserProfileImageTexture;
                }
            }
            else
            {
                FriendProfileImage.mainTexture = DefaultProfileImage;
            }

            if(Friendname)
            {
                Friendname.text = UpperFriendInfo.UserNickName;
            }

            if(FriendScore)
            {
                FriendScore.text = string.Format("{0:n0} 점", UpperFriendInfo.BestScore);
            }

            if(NextRewardSprite)
            {
                REWARD_WEEKLY UpperUserRewardinfo = new REWARD_WEEKLY();
                // Looked up by that entry's own stored Rank, not by myrank - 1.
                if (DataTable.Instance.m_mapRewardWeekly.ContainsKey(UpperFriendInfo.Rank))
                { 
                    UpperUserRewardinfo = DataTable.Instance.m_mapRewardWeekly[UpperFriendInfo.Rank];
                }
                else
                {
                    // 데이터 테이블에 없는 순위라면 참가상
                    UpperUserRewardinfo = DataTable.Instance.m_mapRewardWeekly[0];
                }

                NextRewardSprite.spriteName = GetRawardResourceName(UpperUserRewardinfo.WRReward);
                
                if(NextRewardAmount)
                {
                    NextRewardAmount.text = "X" + string.Format("{0:n0}",UpperUserRewardinfo.WRRewardAmount);
                }

                if(NextRewardLabel)
                {
                    NextRewardLabel.text = UpperUserRewardinfo.WRRewardTitle;
                }
            }

        }
        else
        {
            // 자기위에 있는 사람이 없다면 1위 축하 메시지 출력
            FriendInfoObject.SetActive(false);
            FirstRankObject.SetActive(true);

            if(FirstRankLabel)
            {
                FirstRankLabel.text = StringDictionary.GetString("축하합니다1위입니다");
            }
        }
        #endregion


        StartCoroutine(SetRewardList());
    }


    /// <summary>
    /// Turns off the panel's widgetsAreStatic while rows are added and restores the saved value at
    /// the end.
    /// </summary>
    IEnumerator SetRewardList()
    {
        var widgetsAre = panel.widgetsAreStatic;
        panel.widgetsAreStatic = false;
        Vector3 unitScale;
        unitScale.x = unitScale.y = unitScale.z = 1.0f;

        bool IsfirstItem = true;
        int myrank = 1;
        
        // One step past the ranked entries lets the participation row be reached; each even step
        // builds one row holding two consecutive ranks, and the rank after the highest in the table
        // gets the participation reward.
        for (int i = 0; i < DataTable.Instance.m_mapRewardWeekly.Count;i ++ )
        {
            // Example with keys 0 to 3 (Count 4). Step 0 builds a row for ranks 1 and 2. Step 1 is
            // odd and builds nothing. Step 2 builds a row for rank 3 and, because 4 equals Count,
            // the key 0 participation reward shown as rank 0. At step 3 myrank is 5, which fails
            // both tests, so the loop ends without another row.
            if (DataTable.Instance.m_mapRewardWeekly.ContainsKey(myrank) || myrank == DataTable.Instance.m_mapRewardWeekly.Count)
            {
                if ((i % 2) == 0)
                {
                    UnityEngine.Object newObjectResource = Resources.Load("WeeklyRewardListItem");
                    GameObject newObject = (GameObject)Instantiate(newObjectResource, Vector3.zero, Quaternion.identity);
                    WeeklyRewardListItem newListItem = newObject.GetComponent<WeeklyRewardListItem>();
                    newObject.transform.parent = RewardListViewGridUI.gameObject.transform;
                    newObject.transform.localScale = unitScale;
                    newObject.transform.localPosition = Vector3.zero;

                    for (int k = 0; k < 2; k++)
                    {
                        REWARD_WEEKLY rewardItem = new REWARD_WEEKLY();

                        if (DataTable.Instance.m_mapRewardWeekly.ContainsKey(myrank))
                        {
                            rewardItem = DataTable.Instance.m_mapRewardWeekly[myrank];

                            newListItem.SetItem(IsfirstItem, GetRawardResourceName(rewardItem.WRReward), myrank, rewardItem.WRRewardAmount);
                            //참가순위는 재일 마지막 
                            IsfirstItem = !IsfirstItem;
                        }
                        else if(myrank == DataTable.Instance.m_mapRewardWeekly.Count)
                        {
                            rewardItem = DataTable.Instance.m_mapRewardWeekly[0];
                            newListItem.SetItem(IsfirstItem, GetRawardResourceName(rewardItem.WRReward), 0, rewardItem.WRRewardAmount);
                            IsfirstItem = !IsfirstItem;
                        }
                        else
                        {
                            // A rank past the table that is not equal to Count gets an empty slot,
                            // which SetItem hides; IsfirstItem is not toggled in this branch.
                            newListItem.SetItem(IsfirstItem, null, 0, 0);
                        }
                        myrank++;
                    }
                }
               
                // Reposition and Refresh run at every step that passes the test, including odd
                // steps that add no row; then the coroutine waits one frame.
                RewardListViewGridUI.Reposition();
                panel.Refresh();
                yield return null;
            }
        }
        panel.widgetsAreStatic = widgetsAre;
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children stay in place while this loop
    /// reads them by index up to the captured count.
    /// </summary>
    public void ClearRewardList()
    {
        int childCount = RewardListViewGridUI.gameObject.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = RewardListViewGridUI.gameObject.transform.GetChild(i);
            if (child)
            {
                DestroyObject(child.gameObject);
            }
        }
    }
    /// <summary>
    /// StopAllCoroutines halts a list build still in progress before the popup is deactivated and
    /// destroyed.
    /// </summary>
    public void Hide()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);

        DestroyObject(this.gameObject); // 닫을때는 지운다.
    }

    /// <summary>
    /// Maps a reward code to a sprite name: G, M, X and S name shop sprites, so G gives
    /// shop_item_money. A numeric code is looked up in m_mapItemBase and uses that item's
    /// Sresource. Any other code, or a number not in the item table, gives an empty string.
    /// </summary>
    string GetRawardResourceName(string strrewarditem)
    {
        string rewardItemResorcePathName = string.Empty;

        switch (strrewarditem)
        {
            case "G":
                rewardItemResorcePathName = "shop_item_money";
                break;
            case "M":
                rewardItemResorcePathName = "shop_item_medal";
                break;
            case "X":
                rewardItemResorcePathName = "shop_item_xp";
                break;
            case "S":
                rewardItemResorcePathName = "shop_item_score";
                break;
        }

        int itemindex = 0;

        if (int.TryParse(strrewarditem, out itemindex))
        {
            if (DataTable.Instance.m_mapItemBase.ContainsKey(itemindex))
            {
                rewardItemResorcePathName = DataTable.Instance.m_mapItemBase[itemindex].Sresource;;
            }
        }

        return rewardItemResorcePathName;
    }
}
