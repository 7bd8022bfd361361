/*
 * Sends web-server requests for the friend, invitation, purchase, cross-promotion and random-box
 * features, and turns the replies into player state, data-table entries and UI updates. Each
 * request method starts a fresh string list with ClearRequest, appends the opcode, device id, SP
 * code and access token with AddRequest, adds any extra fields, and posts the list through
 * ConvertPostRequestString. Most of them send with HttpRequestAsync, while SendPurchase blocks on
 * HttpRequest and checks its own reply. Handler methods take the reply as a string array, read
 * named fields with GetResultInt and GetResultString, and split nested lists with Explode on '|',
 * ',' and ':'. The server time fields m_tmCurrentTime and m_tmCurrentWeek and the random-box event
 * map in DataTable are shared: OnRefreshMyInfoTry and SetRandomBoxEventInfo both overwrite the
 * times, and random-box expiry stamps are computed from the server time read from the same reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Nettention.Proud;
using System;

public partial class ServerManager : MonoBehaviour
{
    /// <summary>
    /// Builds the search-list request from the four standard fields and sends it without waiting.
    /// The opcode goes both into the body and in as the first argument of HttpRequestAsync.
    /// ClearRequest has to run before the AddRequest calls so that the body holds only this
    /// request's fields.
    /// </summary>
    public void RefreshSentListTry()
    {
        GameManager.Instance.DisplayLog("RefreshSentListTry()");

        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.SEARCH_LIST, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);

        HttpRequestAsync(RECV_PROTOCOL.SEARCH_LIST, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));
    }

    /// <summary>
    /// Reads "sentlist" as comma-separated "user:seconds" entries, so "abc:120,def:30" becomes
    /// {abc:120, def:30}. A time that does not parse is stored as 0. User ids must not repeat in
    /// the reply, because Dictionary.Add throws on a duplicate key. The lobby social view always
    /// receives the dictionary, which is empty when nothing could be parsed.
    /// </summary>
    void OnRefreshSentListTry(ref string[] arResult)
    {
        Dictionary<string, long> sentList = new Dictionary<string, long>();

        //여기서 검색했던 유저 목록을 보여줌
        string[] arTempStrings = null;
        Explode(",", GetResultString("sentlist", ref arResult), ref arTempStrings);
        if (arTempStrings != null)
        {
            for (int i = 0; i < arTempStrings.Length; ++i)
            {
                string[] arTempList = null;
                Explode(":", arTempStrings[i], ref arTempList);

                //이부분에서 사용자는 스트링이온다
                if (arTempList != null)
                {
                    // Only entries that split into exactly two parts are kept. An entry with a
                    // missing or extra ':' is skipped, and a debug line is added to GameMessage.
                    if (arTempList.Length == 2)
                    {
                        long elapsedTime = 0;
                        long.TryParse(arTempList[1], out elapsedTime);              

                        sentList.Add(arTempList[0], elapsedTime);

                        // Appends a readable debug line per accepted entry to SocialMessage. The
                        // line is separate from the dictionary that is sent to the UI.
                        SocialManager.Instance.SocialMessage += " UserID : " + arTempList[0] + "  Time " + elapsedTime + "\n";
                    }
                    else
                    {
                        GameManager.Instance.GameMessage += "Empty RefreshSentListTry::arTempList \n";
                    }
                }
            }
        }

        GameManager.Instance.MainUI.LobbyUI.LobbySocialUI.SetSentList(sentList);
    }


    /// <summary>
    /// "pinf" is a '|'-separated block of player fields and is handed whole to SetPlayerInfo. The
    /// inventory is then looked up by name inside that same block, using ':' as the name/value
    /// separator, and its comma list goes to SetInven.
    /// </summary>
    void OnRefreshMyInfoTry(ref string[] arResult)
    {
        GameManager.Instance.DisplayLog("OnRefreshMyInfoTry()");

        string[] arTempStrings = null;
        Explode("|", GetResultString("pinf", ref arResult), ref arTempStrings);
        if (arTempStrings != null) SetPlayerInfo(ref arTempStrings);

        string[] arInven = null;
        Explode(",", GetResultString("Inven", ref arTempStrings, ":"), ref arInven);
        if (arInven != null) SetInven(ref arInven);

        // The victory reset time and the life use time are stored as unsigned values. The life
        // charge time keeps the plain int result.
        m_tmVicResetTime = (ulong)GetResultInt("cvt", ref arResult);
        PlayerInfo.LifeUseDateTime = (ulong)GetResultInt("lifeusetime", ref arResult);
        m_tmChargeLifeTime = GetResultInt("lifechargelefttime", ref arResult);

        // These two fields are also rewritten by SetRandomBoxEventInfo. RefreshServerTime is
        // called only after both have been updated from this reply.
        m_tmCurrentTime = (ulong)GetResultInt("servertime", ref arResult);
        m_tmCurrentWeek = (float)GetResultInt("serverweek", ref arResult);

        RefreshServerTime(m_tmCurrentTime);
        
    }

    /// <summary>
    /// Reports an in-app purchase result to the server. It uses the blocking HttpRequest so that it
    /// can return a bool to the caller. False means that no usable reply arrived or that
    /// DefaultErrorProcess rejected the reply; a popup is shown in both cases. True means only that
    /// the reply was processed, whatever RetCode says. The offer-package arguments matter only when
    /// bIsOfferPackage is true.
    /// </summary>
    public bool SendPurchase(string orderID, int productID, long purchaseTime, string originalData, string price, string currnecy, bool purchaseSuccess,
                            string purchaseErrorCode, bool bIsOfferPackage = false , int nBeginnersOfferId = -1)
    {
        // The breadcrumb holds the product, price, currency and offer details. The order id and
        // the original data appear only in the second debug log below.
        string strCrittLog =  "Pruchase In App Purchase Item  _ SendPurchase( ProductID: " + productID.ToString() + ", Price: " + price + "currnecy:" + currnecy +
                                                                                                                            "IsOfferPack :" + bIsOfferPackage + "OfferId" + nBeginnersOfferId.ToString() + " )";
        CrittercismInit.SetLeaveBreadcrumb(strCrittLog);

         GameManager.Instance.DisplayLog("SendPurchase( ProductID: " + productID.ToString() + ", Price: " + price +  "IsOfferPack :" + bIsOfferPackage + "OfferId" + nBeginnersOfferId.ToString() + " )");


        GameManager.Instance.DisplayLog(@"SendPurchase(" + orderID + "," + productID  +
                  "," + purchaseTime + "," + originalData + "," + price + "," + currnecy + "," + purchaseSuccess + "," + purchaseErrorCode + ",bIsOfferPackage" + bIsOfferPackage + "OfferIdx : " + nBeginnersOfferId + " )");

        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.PURCHASE_ITEM, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);
        AddRequest("oif", SystemInfo.operatingSystem, dataList);  //기기정보
        AddRequest("odid", orderID, dataList);
        AddRequest("dtid", productID, dataList);
        AddRequest("putm", purchaseTime, dataList);
        AddRequest("pusc", purchaseSuccess ? 1 : 0, dataList);
        // The error code and the original data are URL-escaped as UTF-8 before they are added. The
        // ids, time, price and currency are added as they are.
        AddRequest("puec", WWW.EscapeURL(purchaseErrorCode, Encoding.UTF8), dataList);
        AddRequest("ogdt", WWW.EscapeURL(originalData, Encoding.UTF8), dataList);
        AddRequest("pupr", price, dataList);
        AddRequest("pucr", currnecy, dataList);
        
        // The "isso" flag and the offer id are sent only for offer packages. With the defaults,
        // the -1 offer id is never sent.
        if (bIsOfferPackage)
        {
            AddRequest("isso" , "1", dataList);
            AddRequest("oid", nBeginnersOfferId, dataList);
        }

        #region PASS
        string strResult = null;
        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));

        // A null reply, an empty reply, or a reply containing ".php" counts as a server failure.
        // phperror is set, and strphperrorResult records the opcode and the raw reply in the form
        // "opc:<opcode>|strResult:<reply>".
        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            GameManager.Instance.DisplayLog(strResult);
            phperror = true;
            strphperrorResult = "opc:"+RECV_PROTOCOL.PURCHASE_ITEM + "|strResult:"+strResult;

            GameManager.Instance.MainUI.StartSmallopupUI("SendPurchaseFail", StringDictionary.GetString(STRING_INDEX.PURCHASE_CONFIRMATION), true);
            return false;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);
        if (DefaultErrorProcess(ref arResult, RECV_PROTOCOL.PURCHASE_ITEM) == false)
        {
            GameManager.Instance.MainUI.StartSmallopupUI("SendPurchaseFail", StringDictionary.GetString(STRING_INDEX.PURCHASE_CONFIRMATION), true);
            return false;
        }

        // The medal balance is taken from the reply before RetCode is checked. The balance is
        // therefore updated even when the code reports a failure.
        int medal = GetResultInt("medal", ref arResult);
        PlayerInfo.Medal = medal;

        int retCode = GetResultInt("RetCode", ref arResult);
        // Every RetCode value shows a popup. Code 0 and any unlisted code share one message, and
        // codes 1, 2 and 3 each have their own.
        switch (retCode)
        {
            case 0:
            default:
                GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("훈장구매에실패하였습니다"));
                break;
            case 1:
                GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(STRING_INDEX.PURCHASE_CANCEL));
                break;
            case 2:
                GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("이미처리된훈장구매내역입니다"));
                break;
            case 3:
                GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("정상적인기기에서결재진행을해주시기바랍니다"));
                break;
        }

        // The purchased-offer refresh runs after the popup, only for offer packages, and for every
        // RetCode.
        if (bIsOfferPackage)
        {
            OfferPackageUtil.RefreshPurchasedOfferPackByServerManager();
        }

        return true;
        #endregion
    }

    //회원탈퇴
    public void Unregister()
    {
        // Sends only the four standard fields. Unlike the plain calls in this file, it passes two
        // extra true arguments to HttpRequestAsync.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.UNREGISTER, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);
        HttpRequestAsync(RECV_PROTOCOL.UNREGISTER, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList), true, true);
    }

    /// <summary>
    /// Takes a list rather than the string array the other handlers use, and does not read it. It
    /// only shows the success popup tagged "UnregisterSuccess".
    /// </summary>
    public void OnUnregister(List<string> arResult)
    {
        GameManager.Instance.MainUI.StartSmallpopupUIByServerManager("UnregisterSuccess", StringDictionary.GetString(STRING_INDEX.UNREGISTER_SUCCESS), false);
    }
    /// <summary>
    /// Takes the user id, SP code and token as parameters instead of reading DeviceUniqueId and
    /// PlayerInfo, then forwards them to GetInvitationRejectListTry.
    /// </summary>
    public void RefreshInvitationRejectList(string UserID, int SPCode, string AccessToken)
    {
        GameManager.Instance.DisplayLog("RefreshInvitationRejectList()");
        GetInvitationRejectListTry(UserID, SPCode, AccessToken);
    }
    /// <summary>
    /// Receives the raw reply string, not a pre-split array. Splitting and the error check happen
    /// in ParseInvitationRejectList, so InvitationUI receives an empty dictionary when the reply is
    /// rejected.
    /// </summary>
    public void OnRefreshInvitationRejectList(string sRecv)
    {
        GameManager.Instance.DisplayLog("OnRefreshInvitationRejectList()");
        Dictionary<string, long> invitationRejectList = ParseInvitationRejectList(sRecv);
        
        GameManager.Instance.MainUI.InvitationUI.OnRefreshInvitationRejectList(invitationRejectList);
    }
    /// <summary>
    /// Same four standard fields, but sent with the caller's identity and with both trailing
    /// HttpRequestAsync arguments set to false.
    /// </summary>
    void GetInvitationRejectListTry(string UserID, int SPCode, string AccessToken)
    {
        GameManager.Instance.DisplayLog("GetInvitationRejectListTry()");

        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.GET_INVITATION_REJECTLIST, dataList);
        AddRequest("uid", UserID, dataList);
        AddRequest("spc", SPCode, dataList);
        AddRequest("cat", AccessToken, dataList);
        HttpRequestAsync(RECV_PROTOCOL.GET_INVITATION_REJECTLIST, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList) ,false ,false);
    }
    


    public string GetInvitationRejectListUpdate(string UserID, int SPCode, string strAccessTocken)
    {
        string strResult = string.Empty;

        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        return strResult;
    }

    /// <summary>
    /// Returns an empty dictionary when DefaultErrorProcess fails or when "invcnt" is zero or less.
    /// Otherwise it reads "invlst" as comma-separated, colon-split entries.
    /// </summary>
    Dictionary<string, long> ParseInvitationRejectList(string strRecv)
    {
        string[] arResult = null;
        Dictionary<string, long> invitationRejectList = new Dictionary<string, long>();
        this.ConvertResultString(strRecv, ref arResult);

        if (DefaultErrorProcess(ref arResult, RECV_PROTOCOL.GET_INVITATION_REJECTLIST) == false)
        {
            return invitationRejectList;
        }

        int count = GetResultInt("invcnt", ref arResult);
        GameManager.Instance.DisplayLog("invitationRejectCount : " + count);
        if ( count > 0)
        {
            string rejectListString = GetResultString("invlst", ref arResult);
            string[] rejectListArray = null;
            Explode(",", rejectListString, ref rejectListArray);
            if (rejectListArray != null)
            {
                foreach (string rejectListData in rejectListArray)
                {
                    GameManager.Instance.DisplayLog("invitationRejectList : " + rejectListData);
                    string[] rejectListSeparator = null;
                    Explode(":", rejectListData, ref rejectListSeparator);
                    // An entry needs more than two ':' parts to be used. "123:45:x" gives the key
                    // "KAKAO_123" with time 45, while "123:45" is skipped. A time that does not
                    // parse becomes 0. Ids must not repeat, because Dictionary.Add throws on a
                    // duplicate key.
                    if (rejectListSeparator != null && rejectListSeparator.Length > 2)
                    {

                        string targetUserID = "KAKAO_" + rejectListSeparator[0];
                        long elapsedTime = 0;
                        long.TryParse(rejectListSeparator[1], out elapsedTime);
                        invitationRejectList.Add(targetUserID, elapsedTime);
                    }
                }
            }
        }

        return invitationRejectList;
    }



    #region 초대

    //유저를 초대함
    public void InviteFriend(string TargetUserId)
    {
        // Forwards to InviteFriendTry without adding anything.
        InviteFriendTry(TargetUserId);
    }

    public void InviteFriendTry(string TargetId)
    {
        // Once TodayInvitedCount reaches 20, no invite is sent. The limit popup is shown and the
        // target's row is reset to white with an elapsed time of 0.
        if (PlayerInfo.TodayInvitedCount >= 20)
        {
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(STRING_INDEX.INVITED_MAX));
            GameManager.Instance.MainUI.InvitationUI.UpdateInvation(TargetId, Color.white, 0);
            return;
        }

        string strTargetID = TargetId;
        // The message text is looked up by the "Invitemsg" key. Only SocialManager is called here;
        // no server request is made from this method.
        string strInvitationMessage = StringDictionary.GetString("Invitemsg");

        SocialManager.Instance.RequestInviteFriend(strInvitationMessage, strTargetID);

    }
#endregion

    #region KakaoFriend 서버프로세스
    //카카오 초대 메시지가 성공적으로 보내왔을 때 콜백 함수, 이후 서버 과정 진행
    public void KakaoInviteSuccessAndServerProcess()
    {

        // Sends the four standard fields plus "tuid". The target is read from
        // SocialManager.Instance.TargetID when this runs, not passed in, so that field must still
        // hold the invited user at that point.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.KAKAO_INVITE_SUCCESS_PROCESS, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);
        string strTargetID = SocialManager.Instance.TargetID;
        AddRequest("tuid", strTargetID, dataList);

        HttpRequestAsync(RECV_PROTOCOL.KAKAO_INVITE_SUCCESS_PROCESS, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList) ,false ,false);

    }


    void OnKakaoInviteSuccessAndServerProcess(ref string[] arResult)
    {

        // Only the counts and "InvitePlayerInfo" are applied below.
        int retCode = GetResultInt("RetCode", ref arResult);
        int invitedCount = GetResultInt("InvitedCount", ref arResult);
        int FriendshipPoint = GetResultInt("FriendshipPoint", ref arResult);
        int todayInvitedCount = GetResultInt("TodayInvitedCount", ref arResult);
        string validInviteUserInfo = GetResultString("InvitePlayerInfo", ref arResult);

        //정상적으로 초대가 성공적으로 되어 프로세스 과정을 끝낸 유저만 새로갱신
        string[] arTempList = null;
        Explode(":", validInviteUserInfo, ref arTempList);
        // "InvitePlayerInfo" is "id:seconds". "777:60" turns the row "KAKAO_777" gray with time
        // 60; a bare "777" uses time 0. An empty field still yields one element under the Length >
        // 0 check, as long as Explode returns a non-null array.
        if (arTempList != null && arTempList.Length > 0)
        {
            string targetUserID = "KAKAO_" + arTempList[0];
            long elapsedTime = 0;
            if (arTempList.Length > 1) long.TryParse(arTempList[1], out elapsedTime);
            GameManager.Instance.MainUI.InvitationUI.UpdateInvationByServerManager(targetUserID, Color.gray, elapsedTime);

        }


        // The counts are stored before the count display is refreshed and before the reward check,
        // which compares the updated InvitedCount.
        PlayerInfo.InvitedCount = invitedCount;
        PlayerInfo.TodayInvitedCount = todayInvitedCount;
        GameManager.Instance.MainUI.InvitationUI.RefreshDisplayCountByServerManager();


        bool isRewardCondition = false;

        // A reward is claimed only when InvitedCount equals some table entry's InviteCount
        // exactly. With thresholds 5 and 10, a count of 10 sends InvitedRewardCall instead of
        // showing the success popup, and a count of 7 shows the popup.
        foreach (REWARD_INVITE temp in DataTable.Instance.m_mapRewardInvite.Values)
        {
            if (PlayerInfo.InvitedCount == temp.InviteCount)
            {
                isRewardCondition = true;
                break;
            }
        }

        if (isRewardCondition)
        {
            InvitedRewardCall();
        }
        else
        {
            GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, StringDictionary.GetString(STRING_INDEX.INVITE_SUCCESS), false);
        }


        // RefreshMyInfo runs on both the reward path and the popup path.
        RefreshMyInfo();


    }


    public void InvitedRewardCall()
    {
        // Sends only the four standard fields; what the reward is comes back in the reply.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.INVITED_REWARD, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);

        HttpRequestAsync(RECV_PROTOCOL.INVITED_REWARD, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));

    }

    public void OnInvitedRewardCall(ref string[] arResult)
    {
        // "G" and "M" go straight to the reward UI with ItemAmount. Any other ItemType must parse
        // as an item index.
        string itemtype = GetResultString("ItemType", ref arResult);
        int itemCount = GetResultInt("ItemAmount", ref arResult);
        int remainGold = GetResultInt("RemainGold", ref arResult);
        int remainMedal = GetResultInt("RemainMedal", ref arResult);
        string inven = GetResultString("Inven", ref arResult);
        
        if ( itemtype == "G")
        {
            GameManager.Instance.MainUI.StartRewardUI(itemtype ,itemCount , StringDictionary.GetString(STRING_INDEX.REWARD_COUPON)  , true);
        }
        else if (itemtype == "M")
        {

            GameManager.Instance.MainUI.StartRewardUI(itemtype ,itemCount , StringDictionary.GetString(STRING_INDEX.REWARD_COUPON)  , true);
        }
        else
        {

            int itemIndex = 0 ;
            // A non-numeric type logs an error and shows nothing.
            if (int.TryParse(itemtype, out itemIndex ) == false)
            {
                GameManager.Instance.DisplayLog(" Item Index Parsing Error");
                return;
            }

            // A numeric index that is not in m_mapItemBase also shows nothing.
            if (DataTable.Instance.m_mapItemBase.ContainsKey(itemIndex))
            {
               GameManager.Instance.MainUI.StartRewardUI(itemtype, itemCount, StringDictionary.GetString(STRING_INDEX.REWARD_COUPON), true);
            }   
        
        }

    }

    #endregion KakaoFriend 서버프로세스

    #region 교차 프로모션
    public void RewardCrosspromotion()
    {
        GameManager.Instance.DisplayLog("RewardCrosspromotion()");
        // Sends the four standard fields, with both trailing HttpRequestAsync arguments set to
        // false.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.REWARD_CROSSPROMOTION, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);

        HttpRequestAsync(RECV_PROTOCOL.REWARD_CROSSPROMOTION, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList), false, false);

    }

    public void OnRewardCrosspromotion(ref string[] arResult)
    {

        GameManager.Instance.DisplayLog("OnRewardCrosspromotion()");

        string rewardgame = GetResultString("rewardgame", ref arResult);
        string rewardtype = GetResultString("rewardtype", ref arResult);
		int rewardamount = GetResultInt("rewardamount", ref arResult);

        int result = GetResultInt("result", ref arResult);

        if (result == 1)
        {
        }
        else if (result == 2)
        {
        }
    }
    #endregion 교차 프로모션

    #region RandomBox

    public void RandomBoxEventInfo()
    {
        // Sends the four standard fields. The reply carries server time and the limit and sale
        // event lists.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.REQ_RANDOMBOX_EVENT_INFO, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);

        HttpRequestAsync(RECV_PROTOCOL.REQ_RANDOMBOX_EVENT_INFO, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));
    }

    /// <summary>
    /// Rebuilds DataTable's random-box event map from the reply and updates the shared server time
    /// that the expiry stamps are based on.
    /// </summary>
    void SetRandomBoxEventInfo(ref string[] arResult)
    {
        // When the map is null, the method returns before the server time fields are touched.
        if (DataTable.Instance.m_mapRandomBoxEventInfo == null)
        {
            return;
        }
        // The map is cleared first, so events missing from the reply disappear, and a reply with
        // no event lists leaves the map empty.
        DataTable.Instance.m_mapRandomBoxEventInfo.Clear();

        m_tmCurrentTime = (ulong)GetResultInt("servertime", ref arResult);
        m_tmCurrentWeek = (float)GetResultInt("serverweek", ref arResult);

        RefreshServerTime(m_tmCurrentTime);

        string[] arTempStrings = null;
        // Each '|'-separated limit record is a comma list of NAME:value pairs, for example
        // "RIDX:5,PRICE:300,KEY:k,LTYPE:d,REMAINSEC:3600,MAXCNT:10,MYCNT:2".
        Explode("|", GetResultString("rbox_limit_data", ref arResult), ref arTempStrings);
        if (arTempStrings != null)
        {
            for (int i = 0; i < arTempStrings.Length; ++i)
            {
                string rboxEventData = arTempStrings[i];
                string[] arTempList = null;
                Explode(",", rboxEventData, ref arTempList);
                if (arTempList != null)
                {
                    RandomBoxEventInfo rboxEvent = new RandomBoxEventInfo();
                    rboxEvent.RandomBoxEventType = "limit";
                    rboxEvent.RandomBoxItemIndex = GetResultInt("RIDX", ref arTempList, ":");
                    rboxEvent.RandomBoxItemPrice = GetResultInt("PRICE", ref arTempList, ":");
                    rboxEvent.RandomBoxItemKey = GetResultString("KEY", ref arTempList, ":");
                    // A missing key is stored as an empty string rather than null.
                    if (rboxEvent.RandomBoxItemKey == null)
                    {
                        rboxEvent.RandomBoxItemKey = string.Empty;
                    }
                    rboxEvent.ReMainDateTimeType = GetResultString("LTYPE", ref arTempList, ":");
                    // Remaining seconds become an absolute stamp by adding the server time read
                    // above: servertime 1000 plus REMAINSEC 3600 gives 4600.
                    rboxEvent.ReMainUnixTimeStamp = m_tmCurrentTime + (ulong)GetResultInt("REMAINSEC", ref arTempList, ":");
                    rboxEvent.MaxItemCount = GetResultInt("MAXCNT", ref arTempList, ":");
                    rboxEvent.CurrentItemCount = GetResultInt("MYCNT", ref arTempList, ":");

                    // Only the first record for each RIDX is kept. Limit records are parsed before
                    // sale records, so a limit record wins over a sale record with the same RIDX.
                    if (DataTable.Instance.m_mapRandomBoxEventInfo.ContainsKey(rboxEvent.RandomBoxItemIndex) == false)
                        DataTable.Instance.m_mapRandomBoxEventInfo.Add(rboxEvent.RandomBoxItemIndex, rboxEvent);
                }
            }
        }

        arTempStrings = null;
        // Sale records set only the index, price, time type and expiry. The key and the max and
        // current counts are not assigned here.
        Explode("|", GetResultString("rbox_sale_data", ref arResult), ref arTempStrings);
        if (arTempStrings != null)
        {
            for (int i = 0; i < arTempStrings.Length; ++i)
            {
                string rboxEventData = arTempStrings[i];
                string[] arTempList = null;
                Explode(",", rboxEventData, ref arTempList);
                if (arTempList != null)
                {
                    RandomBoxEventInfo rboxEvent = new RandomBoxEventInfo();
                    rboxEvent.RandomBoxEventType = "sale";
                    rboxEvent.RandomBoxItemIndex = GetResultInt("RIDX", ref arTempList, ":");
                    rboxEvent.RandomBoxItemPrice = GetResultInt("PRICE", ref arTempList, ":");
                    rboxEvent.ReMainDateTimeType = GetResultString("LTYPE", ref arTempList, ":");
                    rboxEvent.ReMainUnixTimeStamp = m_tmCurrentTime + (ulong)GetResultInt("REMAINSEC", ref arTempList, ":");

                    if (DataTable.Instance.m_mapRandomBoxEventInfo.ContainsKey(rboxEvent.RandomBoxItemIndex) == false)
                        DataTable.Instance.m_mapRandomBoxEventInfo.Add(rboxEvent.RandomBoxItemIndex, rboxEvent);
                }
            }
        }

    }


    public void OnRandomBoxEventInfo(ref string[] arResult)
    {
        // The event map is rebuilt before SetStartShopUI is called.
        SetRandomBoxEventInfo(ref arResult);
        GameManager.Instance.MainUI.SetStartShopUI();
    }

    public void RandomBoxDetailInfo( int rboxItemIDX ,string rboxKey , int rboxPrice )
    {
        
        // Asks for a box's contents by index, key and price. The reply goes to
        // SetRandomBoxDetailInfo.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.GET_RANDOMBOX_DETIAL_INFO, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);
        AddRequest("rbox_idx", rboxItemIDX, dataList);
        AddRequest("rbox_key" , rboxKey, dataList);
        AddRequest("rbox_price" , rboxPrice, dataList);
        HttpRequestAsync(RECV_PROTOCOL.GET_RANDOMBOX_DETIAL_INFO, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));
    }

    public void RandomBoxDetailInfo(int rboxItemIDX, Msgdata msgData)
    {

        // This overload sends an empty key and a price of 0. It adds "rom", which joins six
        // message fields with ':': sender, send time, type, amount, message type and the original
        // custom message text.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.GET_RANDOMBOX_DETIAL_INFO, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);
        AddRequest("rbox_idx", rboxItemIDX, dataList);
		AddRequest("rbox_key" , string.Empty, dataList);
		AddRequest("rbox_price" , 0, dataList);
        string dataString = msgData.senderId + ":" + msgData.sendDateTime + ":" + msgData.type + ":" + msgData.amount + ":" + msgData.msgtype + ":" + msgData.customMsg.GetOriginalString();
        AddRequest("rom", dataString, dataList);
        HttpRequestAsync(RECV_PROTOCOL.GET_RANDOMBOX_DETIAL_INFO, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));
    }

    /// <summary>
    /// Fills info from the "rbox_detail_*" fields; a null key or mail message becomes an empty
    /// string.
    /// </summary>
    private void SetRandomBoxDetailInfo( ref string[] arResult , ref DetailRandomBoxInfo info )
    {
        info.RandomBoxItemIndex = GetResultInt("rbox_detail_idx", ref arResult);
        info.ItemKey = GetResultString("rbox_detail_key", ref arResult);
        if (info.ItemKey == null)
        {
            info.ItemKey = string.Empty;
        }
        info.ItemPrice = GetResultInt("rbox_detail_price", ref arResult);
        info.MailMsg = GetResultString("rbox_detail_rom", ref arResult);

        if (info.MailMsg == null)
        {
            info.MailMsg = string.Empty;
        }

        string[] arInvenList = null;
        // Each '|'-separated record is a comma list with "IDX" and "CNT" pairs.
        Explode("|", GetResultString("rbox_detail_data", ref arResult), ref arInvenList);
        if (arInvenList != null)
        {
            for(int i=0; i<arInvenList.Length; ++i)
            {
                string item = arInvenList[i];
                string[] arItem = null;
                Explode(",", item, ref arItem);
                if (arItem != null)
                {
                    InRandomBoxItemInfo invenItem = new InRandomBoxItemInfo();
                    invenItem.ItemIndex = 0;
                    invenItem.ItemType = GetResultString("IDX", ref arItem, ":");
                    int invenItemIndex = 0;
                    // A numeric IDX becomes ItemIndex and ItemType is cleared; otherwise the text
                    // stays in ItemType and ItemIndex stays 0. "1203" gives index 1203 with type
                    // "", and "G" gives index 0 with type "G".
                    if (int.TryParse(invenItem.ItemType, out invenItemIndex))
                    {
                        invenItem.ItemType = string.Empty;
                        invenItem.ItemIndex = invenItemIndex;
                    }
                    invenItem.ItemCount = GetResultInt("CNT", ref arItem, ":");
                    info.ItemInfoList.Add(invenItem);
                }
            }
        }
    }

    public void OnRandomBoxDetailInfo(ref string[] arResult)
    {
        DetailRandomBoxInfo info = new DetailRandomBoxInfo();
        SetRandomBoxDetailInfo(ref arResult , ref info);
        GameManager.Instance.MainUI.SetStartRandomBoxBuyItemUI(info);
    }


    public void RandomBoxOpenInfo( int rboxItemIDX ,string rboxKey , int rboxPrice)
    {
        
        // Same fields as the detail request, sent with one extra true argument to
        // HttpRequestAsync.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.GET_RANDOMBOX_OPEN_INFO, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);
        AddRequest("rbox_idx", rboxItemIDX, dataList);
        AddRequest("rbox_key" , rboxKey, dataList);
        AddRequest("rbox_price" , rboxPrice, dataList);
        HttpRequestAsync(RECV_PROTOCOL.GET_RANDOMBOX_OPEN_INFO, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList) , true);
    }

    /// <summary>
    /// Builds the opened-box item list from "rbox_open_data", then merges the pilot card records
    /// from "pcardgetdata" into it by position. The Nth pilot card record is attached to the Nth
    /// item whose index is a pilot card; surplus records are appended only if they pass CheckValid.
    /// </summary>
    private void SetRandomBoxOpenInfo( ref string[] arResult , ref OpenRandomBoxInfo info )
    {
        info.RandomBoxItemIndex = GetResultInt("rbox_open_idx", ref arResult);
        // Maps the ordinal of each pilot-card item (0, 1, 2, ...) to its position in
        // info.ItemInfoList.
        Dictionary<int, int> map_emptyPilotCardIndex = new Dictionary<int, int>();
        string[] arInvenList = null;
        Explode("|", GetResultString("rbox_open_data", ref arResult), ref arInvenList);
        if (arInvenList != null)
        {
            for (int i = 0; i < arInvenList.Length; ++i)
            {
                string item = arInvenList[i];
                string[] arItem = null;
                Explode(",", item, ref arItem);
                if (arItem != null)
                {
                    InRandomBoxItemInfo invenItem = new InRandomBoxItemInfo();
                    invenItem.ItemIndex = 0;
                    invenItem.ItemType = GetResultString("IDX", ref arItem, ":");
                    int invenItemIndex = 0;
                    if (int.TryParse(invenItem.ItemType, out invenItemIndex))
                    {
                        invenItem.ItemType = string.Empty;
                        invenItem.ItemIndex = invenItemIndex;
                    }

                    // The lookup uses invenItemIndex, which stays 0 when IDX is not numeric.
                    if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(invenItemIndex))
                    {
                        map_emptyPilotCardIndex.Add(map_emptyPilotCardIndex.Count, i);
                    }

                    invenItem.ItemCount = GetResultInt("CNT", ref arItem, ":");
                    invenItem.OverItemCount = GetResultInt("OVER", ref arItem, ":");
                    invenItem.DuplicateGold = GetResultInt("DUPG", ref arItem, ":");
                    invenItem.DuplicateMedal = GetResultInt("DUPM", ref arItem, ":");

                    // Any nonzero gold or medal compensation marks the item as a duplicate.
                    if (invenItem.DuplicateGold != 0 || invenItem.DuplicateMedal != 0)
                    {
                        invenItem.IsDuplicated = true;
                    }
                    invenItem.EnchantLvBegin = GetResultInt("ENCLVB", ref arItem, ":");
                    invenItem.EnchantLvEnd = GetResultInt("ENCLVE", ref arItem, ":");
                    invenItem.EnchantExpBegin = GetResultInt("ENCXPB", ref arItem, ":");
                    invenItem.EnchantExpEnd = GetResultInt("ENCXPE", ref arItem, ":");

                    // The item counts as enchanted when its level or its experience rose between
                    // the begin and end values.
                    if (invenItem.EnchantLvBegin < invenItem.EnchantLvEnd ||
                        invenItem.EnchantExpBegin < invenItem.EnchantExpEnd)
                    {
                        invenItem.IsEnchanted = true;
                    }

                    info.ItemInfoList.Add(invenItem);
                }
            }
        }

        int pilotCardIndex = 0;
        string[] arPilotCardList = null;
        // Each '|'-separated record is a comma list of NAME:value pairs, read in the same order as
        // the items collected in map_emptyPilotCardIndex.
        Explode("|", GetResultString("pcardgetdata", ref arResult), ref arPilotCardList);
        if (arPilotCardList != null)
        {
            for (int i = 0; i < arPilotCardList.Length; ++i)
            {
                string pilotcardItem = arPilotCardList[i];
                string[] arPilotCardItem = null;
                Explode(",", pilotcardItem, ref arPilotCardItem);
                if (arPilotCardItem != null)
                {
                    InRandomBoxItemInfo invenItem = new InRandomBoxItemInfo();
                    ReceviedPilotCardInfo pilotCardData = new ReceviedPilotCardInfo();
                    string removePcardList = GetResultString("DIDX" , ref arPilotCardItem, ":");

                    // DIDX is a '#'-separated list of card indexes. "12#x#7" gives [12, 7], and if
                    // none parse the list is set back to null. An empty DIDX leaves
                    // RemovePCardIndex unassigned.
                    if (string.IsNullOrEmpty(removePcardList) == false)
                    {
                        pilotCardData.RemovePCardIndex = new List<int>();
                        string[] itemlist = removePcardList.Split('#');
                        foreach (string itemIdx in itemlist)
                        {
                           int itemindex =  0;
                           if (int.TryParse(itemIdx, out itemindex))
                           {
                                pilotCardData.RemovePCardIndex.Add(itemindex);
                           }
                        }

                        if (pilotCardData.RemovePCardIndex.Count == 0)
                        {
                            pilotCardData.RemovePCardIndex = null;
                        }
                    }

                    pilotCardData.Index = GetResultInt("IDX", ref arPilotCardItem, ":");
                    pilotCardData.TargetIndex = GetResultInt("TIDX", ref arPilotCardItem, ":");
                    invenItem.ItemIndex = pilotCardData.Index;
                    pilotCardData.LvUpExpBegin = GetResultInt("LUPXPB", ref arPilotCardItem, ":");
                    pilotCardData.LvUpExpEnd = GetResultInt("LUPXPE", ref arPilotCardItem, ":");
                    pilotCardData.LvUpBegin = GetResultInt("LUPLVB", ref arPilotCardItem, ":");
                    pilotCardData.LvUpEnd = GetResultInt("LUPLVE", ref arPilotCardItem, ":");
                    pilotCardData.EnchantLvBegin = GetResultInt("ENCLVB", ref arPilotCardItem, ":");
                    pilotCardData.EnchantLvEnd = GetResultInt("ENCLVE", ref arPilotCardItem, ":");
                    pilotCardData.DuplicateGold = GetResultInt("DUPG", ref arPilotCardItem, ":");
                    pilotCardData.DuplicateMedal = GetResultInt("DUPM", ref arPilotCardItem, ":");

                    bool isDuplicated = false;
                    if (pilotCardData.DuplicateMedal != 0 || pilotCardData.DuplicateGold != 0)
                    {
                        isDuplicated = true;
                    }
                    // The card counts as enchanted when it turned into another card (TargetIndex
                    // differs from Index) or when its enchant level rose.
                    if (pilotCardData.TargetIndex != pilotCardData.Index ||
                        pilotCardData.EnchantLvBegin < pilotCardData.EnchantLvEnd)
                    {
                        invenItem.IsEnchanted = true;
                    }

                    if (pilotCardData.LvUpBegin < pilotCardData.LvUpEnd)
                    {
                        invenItem.IsLvExpUp = true;
                    }

                    // For example, with items A (card), B and C (card), the map is {0:0, 1:2}.
                    // Card record 0 fills A, record 1 fills C, and record 2 is appended as a new
                    // item if valid. An invalid record fills a matching slot if one exists but is
                    // never appended.
                    if (PilotCardAnimationPopUpUI.CheckValid(ref pilotCardData))
                    {
                        if (map_emptyPilotCardIndex.Count > pilotCardIndex)
                        {
                            int invenindex = map_emptyPilotCardIndex[pilotCardIndex];
                            info.ItemInfoList[invenindex].IsPilotCardData = true;
                            info.ItemInfoList[invenindex].PilotData = pilotCardData;
                            info.ItemInfoList[invenindex].DuplicateGold = pilotCardData.DuplicateGold;
                            info.ItemInfoList[invenindex].DuplicateMedal = pilotCardData.DuplicateMedal;
                            info.ItemInfoList[invenindex].IsDuplicated = isDuplicated;
                            info.ItemInfoList[invenindex].IsLvExpUp = invenItem.IsLvExpUp;
                            info.ItemInfoList[invenindex].IsEnchanted = invenItem.IsEnchanted;
                        }
                        else
                        {
                            invenItem.IsPilotCardData = true;
                            invenItem.PilotData = pilotCardData;
                            invenItem.DuplicateGold = pilotCardData.DuplicateGold;
                            invenItem.DuplicateMedal = pilotCardData.DuplicateMedal;
                            invenItem.IsDuplicated = isDuplicated;
                            info.ItemInfoList.Add(invenItem);
                        }
                    }
                    else
                    {
                        if (map_emptyPilotCardIndex.Count > pilotCardIndex)
                        {
                            int invenindex = map_emptyPilotCardIndex[pilotCardIndex];
                            info.ItemInfoList[invenindex].IsPilotCardData = true;
                            info.ItemInfoList[invenindex].PilotData = pilotCardData;
                            info.ItemInfoList[invenindex].DuplicateGold = pilotCardData.DuplicateGold;
                            info.ItemInfoList[invenindex].DuplicateMedal = pilotCardData.DuplicateMedal;
                            info.ItemInfoList[invenindex].IsDuplicated = isDuplicated;
                            info.ItemInfoList[invenindex].IsLvExpUp = invenItem.IsLvExpUp;
                            info.ItemInfoList[invenindex].IsEnchanted = invenItem.IsEnchanted;
                        }
                    }
                    // The counter advances for every parsed record, valid or not, so matching
                    // stays strictly by position.
                    pilotCardIndex++;
                }
            }
        }
        map_emptyPilotCardIndex.Clear();
        map_emptyPilotCardIndex = null;
 
    }

    /// <summary>
    /// Handles both a purchased box and, when isBuyRandomBox is false, a box received another way.
    /// The items are parsed first, then the event map and server time are rebuilt from the same
    /// reply, and the equipment list is applied on both paths.
    /// </summary>
    public void OnRandomBoxOpenInfo(ref string[] arResult , bool isBuyRandomBox = true)
    {
        OpenRandomBoxInfo info = new OpenRandomBoxInfo();
        SetRandomBoxOpenInfo(ref arResult, ref info);
        SetRandomBoxEventInfo(ref arResult);
        string strEquip = GetResultString("Equip", ref arResult);
        string[] arEquip = null;
        Explode(",", strEquip, ref arEquip);
        if (arEquip != null)
        {
            SetEquip(ref arEquip);
        }

        // On the purchase path, gold, medal and life are replaced with the remaining values from
        // the reply.
        if (isBuyRandomBox == true)
        {
            PlayerInfo.Money = GetResultInt("rbox_open_remain_gold", ref arResult);
            PlayerInfo.Medal = GetResultInt("rbox_open_remain_medal", ref arResult);
            PlayerInfo.Life = GetResultInt("rbox_open_remain_life", ref arResult);
        }
        else
        {
            // Otherwise CantRecvCount is the number of comma entries in "cantrecv". RecvCount is
            // set only when that field produced an array.
            string cantRevStr = GetResultString("cantrecv", ref arResult);
            string[] cantRev = null;
            Explode(",", cantRevStr, ref cantRev);
            if (cantRev != null)
            {
                info.CantRecvCount = cantRev.Length;
                info.RecvCount = GetResultInt("recvcnt", ref arResult);
            }
        }

        if (isBuyRandomBox == true)
        {
            // The inventory is replaced only on the purchase path, and only when "Inven" is
            // non-empty.
            string strInven = GetResultString("Inven", ref arResult);
            if (strInven != null && strInven.Length > 0)
            {
                string[] arInven = null;
                Explode(",", strInven, ref arInven);
                if (arInven != null)
                {
                    SetInven(ref arInven);
                }
            }
        }
        // The shop is refreshed before the reward UI opens with the parsed items.
        GameManager.Instance.MainUI.RefreshShopUI();
        GameManager.Instance.MainUI.SetStartRandomBoxRewardItemUI(info);
    }

    #endregion   
    
        #region 랭크 포인트 증가
    public void AddBragPoint()
    {
        // Sends the four standard fields under the victory-bonus opcode.
        List<string> dataList = new List<string>();
        ClearRequest(dataList);
        AddRequest("opc", RECV_PROTOCOL.GET_VICTORY_BONUS, dataList);
        AddRequest("uid", this.DeviceUniqueId, dataList);
        AddRequest("spc", PlayerInfo.SPCode, dataList);
        AddRequest("cat", PlayerInfo.AccessToken, dataList);

        HttpRequestAsync(RECV_PROTOCOL.GET_VICTORY_BONUS, NetworkManager.Instance.WebServerURL, this.ConvertPostRequestString(dataList));
    }

    void OnAddRankupPoint(ref string[] arResult)
    {
        // Friendship is updated from "RemainFriendship" only when PlusPoint is above 0; zero or
        // negative leaves it unchanged.
        int plusPoint = GetResultInt("PlusPoint", ref arResult);
		
		if (plusPoint > 0)
		{
			int nFriendShipPoint = GetResultInt("RemainFriendship", ref arResult);
			PlayerInfo.Friendship = nFriendShipPoint;
		}
    }
    #endregion 랭크 포인트 증가
}
