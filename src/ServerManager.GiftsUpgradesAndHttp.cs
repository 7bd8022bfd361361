/*
 * Builds form requests for the game web server and applies the parsed replies to PlayerInfo,
 * GameManager and the main UI. The requests cover gift timing, terms consent, social id
 * registration, gift receipt, equipping, battle start and upgrades. Every request is built as a
 * key/value list through ClearRequest and AddRequest, flattened by ConvertPostRequestString, and
 * sent as the single form field "req" through the shared post_data collection. Blocking calls go
 * through HttpRequest on WClientSync and check the reply text themselves. HttpRequestAsync posts
 * on WClientAsync and records, through SetOPC, an opcode, a state number, an item index and a stat
 * name; the state numbers used here (1–3 for gifts, 0–2 for upgrades) are the ones OnGetGift and
 * OnUpgrade branch on. DeCompression separately inflates a gzip byte array, by way of a temporary
 * file, into UTF-8 text.
 */
using UnityEngine;
using System;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.GZip;

public partial class ServerManager : MonoBehaviour
{
    #region 기프팅
    /// <summary>
    /// Blocking request that returns the server's "LeftTime" value. It returns -1 when the reply is
    /// null, empty or contains ".php", which this file treats as a server error page. In that case
    /// it also sets phperror and stores the opcode with the raw reply in strphperrorResult; for a
    /// null reply that is "opc:&lt;code&gt;|strResult:".
    /// </summary>
    public int CheckGiftingTime()
    {
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_GPT_TI, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);
		AddRequest("arg1", "gpg", lstvalue);

        // IsgZip is false and the post message is non-empty, so HttpRequest decodes the reply as
        // UTF-8 text instead of handing the bytes to CreateZipFile.
        string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), false);

        // The null test has to be evaluated before Contains, or a failed request would throw
        // instead of being reported through phperror.
        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)OPC.GPG_GPT_TI + "|strResult:" + strResult;
            return -1;
        }

        string[] Result = null;
        // ConvertResultString splits the reply into key/value entries, and GetResultInt then reads
        // one named key from them.
        ConvertResultString(strResult, ref Result);

        int strTime = GetResultInt("LeftTime", ref Result);

        return strTime;
    }

    /// <summary>
    /// Fire-and-forget variant: the GPG_GPT_UT post is queued asynchronously with the communication
    /// overlay shown and the default state 99, and nothing is returned to the caller.
    /// </summary>
    public void SetgiftingTime(string id)
    {
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_GPT_UT, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);
        AddRequest("arg1", "gpg", lstvalue);

        HttpRequestAsync((int)OPC.GPG_GPT_UT, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true);
    }

    // 서약서 동의 
    public void Confirm_Tos()
    {
        // Blocking post of the terms-consent opcode with the same uid/spc/cat credential triple
        // that the other gift requests send; the caller waits until HttpRequest returns.
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_TOS, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);

        string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), false);
    }

    /// <summary>
    /// Registers the social user id for this device, with the uid built from the package manager's
    /// device id plus an "A_" prefix (device "X1" gives "A_X1") instead of DeviceUniqueId. No spc
    /// or cat is sent. An error reply sets phperror and returns before GuestLogin; any other reply
    /// is split and then followed by GuestLogin.
    /// </summary>
    public void SetFaceBookID()
    {
        string temp = PrivetorPackageManager.Instance.DeviceID;
        temp = "A_" + temp;

		List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.IPBI, lstvalue);
        AddRequest("uid", temp, lstvalue);
        AddRequest("fbid ", SocialManager.Instance.LocalUserInfo.UserUniqueID, lstvalue);
		
        string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), false);

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)OPC.IPBI + "|strResult:" + strResult;
            return;
        }

        string[] Result = null;
        ConvertResultString(strResult, ref Result);
        SocialManager.Instance.GuestLogin();
    }

    public void OnSetFaceBookID(ref string[] arResult)
    {

    }

    #endregion
    #region 선물 수령

    /// <summary>
    /// Asks for every receivable gift at once: GPG_ERG without a "rom" field, posted with state 1,
    /// which OnGetGift handles as receive-all. The individual and random-box requests send the same
    /// opcode but add "rom".
    /// </summary>
    public void GetGift()
    {
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_ERG, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);

        HttpRequestAsync((int)OPC.GPG_ERG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true, false, 1);

    }

    // 받을 수 있는 선물 전체를 받는 부분
    private void OnGetGift(ref string[] arResult, int state)
    {
        // The comma list of gifts that could not be received. A non-null array here is what later
        // selects result code 2 instead of 1 in both the receive-all and individual branches.
        string[] strcantrecv = null;
        Explode(",", GetResultString("cantrecv", ref arResult), ref strcantrecv);

        if (strcantrecv != null)
        {
            int recvcnt = GetResultInt("recvcnt", ref arResult);
		}

        // The reply's player info (pipe-separated), inventory and equipment (comma-separated) are
        // applied before any UI step. Each is applied only when its array came back non-null, so a
        // reply that lacks one keeps the local copy.
        string[] strPlayerInfo = null;
        Explode("|", GetResultString("pinf", ref arResult), ref strPlayerInfo);

        if (strPlayerInfo != null)
        {
            SetPlayerInfo(ref strPlayerInfo);
        }

        string[] strInven = null;
        Explode(",", GetResultString("inven", ref arResult), ref strInven);

        if (strInven != null)
        {
            SetInven(ref strInven);
        }

        string[] strEquip = null;
        Explode(",", GetResultString("Equip", ref arResult), ref strEquip);

        if (strEquip != null)
        {
            SetEquip(ref strEquip);
        }

        // State 1 (receive-all) reports 2 to the mail UI when a cantrecv array exists and 1
        // otherwise; no animation data is read on this path.
        if (state == 1)
        {
            GameManager.Instance.DisplayLog("모두 받기");
            if (strcantrecv != null)
            {
				GameManager.Instance.MainUI.MailUI.OnGetAllGift(2);
            }
            else
            {
                GameManager.Instance.MainUI.MailUI.OnGetAllGift(1);
            }
        }
        else if (state == 2)
        {
            // State 2 (single gift) first looks for a skin enchant result. Only the first
            // pipe-separated record is used, read as comma-separated "KEY:value" pairs.
            string[] strFighterdata = null;
            Explode("|", GetResultString("skin_data", ref arResult), ref strFighterdata);
            if (strFighterdata != null && strFighterdata.Length > 0)
            {
                string strData = strFighterdata[0];

                string[] strFighterInfo = null;
                Explode(",", strData, ref strFighterInfo);

                if (strFighterInfo != null)
                {
                    int findex = GetResultInt("IDX", ref strFighterInfo, ":");
                    int ENCLVB = GetResultInt("ENCLVB", ref strFighterInfo, ":");
                    int ENCLVE = GetResultInt("ENCLVE", ref strFighterInfo, ":");
                    int ENCXPB = GetResultInt("ENCXPB", ref strFighterInfo, ":");
                    int ENCXPE = GetResultInt("ENCXPE", ref strFighterInfo, ":");

                    // Acts only when the skin index is in m_AllSkinData and is already in the
                    // inventory. A nonzero DUPM and then a nonzero DUPG each show the duplicate
                    // popup with that number and stop. Otherwise any change between the begin and
                    // end enchant level or XP starts the enchant animation and returns, skipping
                    // the mail callback below. Example: ENCLVB 3, ENCLVE 3, ENCXPB 10, ENCXPE 40
                    // differs in XP, so EnchantFighterItem(idx, 3, 3, 10, 40) runs.
                    if (DataTable.Instance.m_AllSkinData.ContainsKey(findex)
                        && PlayerInfo.Inven.ContainsKey(findex))
                    {
                        if (GetResultInt("DUPM", ref strFighterInfo, ":") != 0)
                        {
                            GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, string.Format(StringDictionary.GetString((int)StringIDGlobal.GIFT_DUPLICATE_TYPE), GetResultInt("DUPM", ref strFighterInfo, ":")));
                            return;
                        }

                        if (GetResultInt("DUPG", ref strFighterInfo, ":") != 0)
                        {
                            GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty,
                                string.Format(StringDictionary.GetString((int)StringIDGlobal.GIFT_DUPLICATE_TYPE), GetResultInt("DUPG", ref strFighterInfo, ":")));
                            return;
                        }

                        if (ENCLVB != ENCLVE || ENCXPB != ENCXPE)
                        {
                            GameManager.Instance.MainUI.MailUI.EnchantFighterItem(findex, ENCLVB, ENCLVE, ENCXPB, ENCXPE);
                            return;
                        }
                    }
                }
            }

            //파일럿 카드 보상
            string[] strPCardata = null;
            // Pilot card rewards follow the same pattern: only the first record is used, read as
            // "KEY:value" pairs.
            Explode("|", GetResultString("pcardgetdata", ref arResult), ref strPCardata);
            if (strPCardata != null && strPCardata.Length > 0)  // 파일럿카드 연출 데이터가 들어오면!
            {
                string strData = strPCardata[0];

                string[] strPCardInfo = null;
                Explode(",", strData, ref strPCardInfo);

                if (strPCardInfo != null)
                {
                    ReceviedPilotCardInfo ReceviedPCardinfo = new ReceviedPilotCardInfo();
                    ReceviedPCardinfo.RemovePCardIndex = new List<int>();

                    // DIDX lists card indices to remove, separated by '#'. Entries that do not
                    // parse as integers are dropped, so "12#x#30" yields [12, 30], and an empty or
                    // missing DIDX leaves the list empty.
                    string strremove = GetResultString("DIDX", ref strPCardInfo, ":");
                    if (!string.IsNullOrEmpty(strremove))
                    {
                        string[] strremovelist = strremove.Split("#".ToCharArray());

                        foreach (var items in strremovelist)
                        {
                            int id = 0;
                            if (int.TryParse(items, out id))
                            {
                                ReceviedPCardinfo.RemovePCardIndex.Add(id);
                            }
                        }
                    }

                    // 파일럿카드 인덱스
                    ReceviedPCardinfo.Index = GetResultInt("IDX", ref strPCardInfo, ":");
                    ReceviedPCardinfo.TargetIndex = GetResultInt("TIDX", ref strPCardInfo, ":");
                    ReceviedPCardinfo.LvUpExpBegin = GetResultInt("LUPXPB", ref strPCardInfo, ":");
                    ReceviedPCardinfo.LvUpExpEnd = GetResultInt("LUPXPE", ref strPCardInfo, ":");
                    ReceviedPCardinfo.LvUpBegin = GetResultInt("LUPLVB", ref strPCardInfo, ":");
                    ReceviedPCardinfo.LvUpEnd = GetResultInt("LUPLVE", ref strPCardInfo, ":");
                    ReceviedPCardinfo.EnchantLvBegin = GetResultInt("ENCLVB", ref strPCardInfo, ":");
                    ReceviedPCardinfo.EnchantLvEnd = GetResultInt("ENCLVE", ref strPCardInfo, ":");

                    // A card index missing from m_mapItemPilotCardData skips both the duplicate
                    // checks and the animation. Duplicate popups apply only to cards already
                    // owned; the DUPG popup here uses the GIFT_DUPLICATE_ITEM text.
                    if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(ReceviedPCardinfo.Index))
                    {
                        if (PlayerInfo.Inven.ContainsKey(ReceviedPCardinfo.Index))
                        {
                            if (GetResultInt("DUPM", ref strPCardInfo, ":") != 0)
                            {
                                GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, string.Format(StringDictionary.GetString((int)StringIDGlobal.GIFT_DUPLICATE_TYPE), GetResultInt("DUPM", ref strPCardInfo, ":")));
                                return;
                            }

                            if (GetResultInt("DUPG", ref strPCardInfo, ":") != 0)
                            {
                                GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty,
                                    string.Format(StringDictionary.GetString((int)StringIDGlobal.GIFT_DUPLICATE_ITEM), GetResultInt("DUPG", ref strPCardInfo, ":")));
                                return;
                            }
                        }

                        // CheckValid receives the info by ref. When it passes, the animation is
                        // set up and the final mail callback is not sent from here.
                        if (PilotCardAnimationPopUpUI.CheckValid(ref ReceviedPCardinfo)) // 받는 카드랑 가지고 있는 파일럿 카드를 체크해서 유효한 결과일경우만
                        {
                            GameManager.Instance.MainUI.MailUI.SetupPilotCardAnimation(ReceviedPCardinfo);
                            return; // 다른 연출 팝업이 있으면 연출 대기
                        }
                    }
                }
            }

            // Reached only when no popup or animation returned earlier. A cantrecv array with
            // entries gives 2, an empty non-null array sends nothing, and a null array gives 1.
            if (strcantrecv != null)
            {
                if (strcantrecv.Length > 0)
                {
                    GameManager.Instance.MainUI.MailUI.OnGetIndividualGift(2);
                }
            }
            else
            {
                GameManager.Instance.MainUI.MailUI.OnGetIndividualGift(1); // 끝
            }
        }
        else
        {
            // Any other state goes to the random-box result handler; that includes 3 from
            // RandomBoxGetGift and the default 99.
            GameManager.Instance.DisplayLog("개별 받기(랜덤 박스 열기)");
            OnRandomBoxOpenInfo(ref arResult, false);
        }
    }

    /// <summary>
    /// Receives one mail. "rom" joins six message fields with ':' in a fixed order, e.g. sender
    /// "s", time "t", type 1, amount 5, msgtype 2, custom "hi" gives "s:t:1:5:2:hi". The post uses
    /// state 2 and shows the communication overlay.
    /// </summary>
    public void IndividualGetGift(Msgdata msg)
    {
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_ERG, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);
        string sendmsg = string.Format("{0}:{1}:{2}:{3}:{4}:{5}",
            msg.senderId, msg.sendDateTime, msg.type, msg.amount, msg.msgtype, msg.customMsg.GetOriginalString());

        AddRequest("rom", sendmsg, lstvalue);
        //개별 받기 (2)
        HttpRequestAsync((int)OPC.GPG_ERG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true, false, 2);
    }

    /// <summary>
    /// 랜덤상자를 개봉했을때 결과 기쁨메세지
    /// </summary>
    /// <param name="sendMsg">보낼 메세지</param>
    public void RandomBoxGetGift(string sendMsg)
    {
        // The caller supplies the "rom" text already formatted; state 3 sends the reply to the
        // random-box branch of OnGetGift.
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_ERG, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);

        AddRequest("rom", sendMsg, lstvalue);
        //랜덤 박스 열기(3)
        HttpRequestAsync((int)OPC.GPG_ERG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true, false, 3);
    }

    #endregion

    #region 아이템 장착

    /// <summary>
    /// Negative ids in the first group are raised to 0, and ids in the second group below 5000000
    /// are raised to 5000000; each group is then joined with ':'. Example: (-1, 7, 9, 0, 5000012,
    /// 3) sends eqi1 "0:7:9" and eqi2 "5000000:5000012:5000000".
    /// </summary>
    public void EquipItem(int EquipItem1, int EquipItem2, int EquipItem3, int EquipItem41, int EquipItem42, int EquipItem43)
    {
        if (EquipItem1 < 0)
            EquipItem1 = 0;
        if (EquipItem2 < 0)
            EquipItem2 = 0;
        if (EquipItem3 < 0)
            EquipItem3 = 0;
        if (EquipItem41 < 5000000)
            EquipItem41 = 5000000;
        if (EquipItem42 < 5000000)
            EquipItem42 = 5000000;
        if (EquipItem43 < 5000000)
            EquipItem43 = 5000000;

        // 주무장, 보조무장, 패시브스킬
        string EquipGroup1 = EquipItem1.ToString() + ":" + EquipItem2.ToString() + ":" + EquipItem3.ToString();
        // 전투기, 포탑, 파일럿카드
        string EquipGroup2 = EquipItem41.ToString() + ":" + EquipItem42.ToString() + ":" + EquipItem43.ToString();

        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_INE, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);
        AddRequest("eqt", "Item", lstvalue);
        AddRequest("eqi1", EquipGroup1, lstvalue);
        AddRequest("eqi2", EquipGroup2, lstvalue);

        // Uses the defaults: no communication overlay, no gzip, state 99.
        HttpRequestAsync((int)OPC.GPG_INE, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue));
    }

    /// <summary>
    /// Refreshes the local inventory and equipment from the reply's comma lists; a list that fails
    /// to split leaves the current data in place.
    /// </summary>
    private void OnEquip(ref string[] arResult)
    {
        string strType = GetResultString("Type", ref arResult);
        int strIndex = GetResultInt("ItemIdx", ref arResult);

        string Inven = GetResultString("Inven", ref arResult);
        string Equip = GetResultString("Equip", ref arResult);
        string[] strInven = null;
        Explode(",", Inven, ref strInven);

        if (strInven != null)
        {
            SetInven(ref strInven);
        }

        string[] strEquip = null;
        Explode(",", Equip, ref strEquip);

        if (strEquip != null)
        {
            SetEquip(ref strEquip);
        }
    }

   #endregion

    #region 통신 UI

    /// <summary>
    /// Passes the optional caption straight to GameManager's overlay; an empty string is the
    /// default.
    /// </summary>
    public void ShowCommunicationUI(string strText = "")
    {
        GameManager.Instance.ShowServerCommunicationUI(strText);
    }

    /// <summary>
    /// Locked Off 해준다.
    /// </summary>
    public void HideCommunicationUI(bool IsLoginState = false)
    {
        // Outside login the overlay is always hidden. While LoginStart is set it is hidden only
        // when the caller passes IsLoginState true, so ordinary replies during login leave it
        // showing.
        if (!this.LoginStart)
        {
            GameManager.Instance.HideServerCommunicationUI();
            return;
        }
        else
        {
            if (IsLoginState)
            {
                GameManager.Instance.HideServerCommunicationUI();
                return;
            }
            else
                return;
        }
    }

    #endregion

    #region Game

    /// <summary>
    /// Starts a battle on the server: game type, equipped-item string and target user id go as
    /// text, and stage_idx is added as an int (0 unless given). The post uses the async defaults,
    /// without the overlay.
    /// </summary>
    public void GameStart(string strGameType, string strEquipItems, string strTargetUserID, int iStageIndex = 0)
    {
        GameManager.Instance.DisplayLog("Servermanager-GameStart : StageIndex = " + iStageIndex); 
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.PBB_GST, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);
        AddRequest("gst", strGameType, lstvalue);
        AddRequest("gse", strEquipItems, lstvalue);
        AddRequest("tid", strTargetUserID, lstvalue);
        AddRequest("stage_idx", iStageIndex, lstvalue);

        HttpRequestAsync((int)OPC.PBB_GST, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue));
    }

    /// <summary>
    /// 배틀준비가 끝나면 별 정보에 대한 데이터를 갱신해서 받도록
    /// </summary>
    /// <param name="arResult"></param>
    private void OnGameStart(ref string[] arResult)
    {
        // For mission stages the NPC list is cleared before parsing, so no index from a previous
        // battle survives. int.Parse throws on a non-numeric entry, entries of 0 or below are
        // skipped, and EnemyLifeCount becomes the count kept. Example: "101,0,102" keeps [101,
        // 102] and sets the count to 2.
        GameManager.Instance.DisplayLog("OnGameStart");
        // 매치메이킹의 정보를 가지고온다.
        if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
        {
            GameManager.Instance.CurrentEnemyLevel = GetResultInt("npclv", ref arResult);

            GameManager.Instance.lstNPCIndex.Clear();
            string[] temp = null;

            // 몇명인지 받아서 나온 인덱스를 넣어주고 List<T> 유닛몇개만큼 넣어주기
            Explode(",",GetResultString("npcs", ref arResult), ref temp);
            if (temp != null)
            {
                for (int iMatch = 0; iMatch < temp.Length; iMatch++)
                {
                    int npcIndex = int.Parse(temp[iMatch]);
                    if (npcIndex <= 0)
                        continue;
                    else
                        GameManager.Instance.lstNPCIndex.Add(npcIndex);
                }
            }
            GameManager.Instance.EnemyLifeCount = GameManager.Instance.lstNPCIndex.Count;
        }

        GameManager.Instance.MainUI.MatchingUI.SetEnemyJoinUIByServerManager(true);

        // Server time is read through GetResultInt and cast to ulong, and the week value is read
        // as an int and stored as float. The time is pushed into RefreshServerTime before the
        // game-end info is saved.
        m_tmCurrentTime = (ulong)GetResultInt("servertime", ref arResult);
        m_tmCurrentWeek = (float)GetResultInt("serverweek", ref arResult);

        RefreshServerTime(m_tmCurrentTime);

        GameManager.Instance.SaveGameEndInfo(true);
    }

    #endregion

    #region Upgrade

    /// <summary>
    /// Fighter upgrade, guarded by IsUpgradeProcessing against re-entry. "utu" is added only for
    /// Istutorial == 1, and "uci" carries the change id. The item id must parse as an integer or
    /// nothing is posted; the parsed index, state 0 and the stat name travel with the async request
    /// for OnUpgrade.
    /// </summary>
    public void UpgradeFighter(string strUpgradePrice, string strUpgradeStats, string strUpgradeItemId, string strUpgradeStatsNextLevel, string strUpgradeChangeId, string strUpgradeType, int Istutorial)
    {
        if (IsUpgradeProcessing)
        {
            GameManager.Instance.DisplayLog("IsUpgradeProcessing");
            return;
        }
        IsUpgradeProcessing = true;
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_IUG, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);

        AddRequest("ugt", strUpgradeType, lstvalue);
        AddRequest("ugi", strUpgradeItemId, lstvalue);
        AddRequest("uci", strUpgradeChangeId, lstvalue);
        AddRequest("ugp", strUpgradePrice, lstvalue);
        AddRequest("ugs", strUpgradeStats, lstvalue);
        AddRequest("ugl", strUpgradeStatsNextLevel, lstvalue);
        if (Istutorial == 1)
        {
            AddRequest("utu", Istutorial, lstvalue);
        }

        int itemindex = 0;

        if (!int.TryParse(strUpgradeItemId, out itemindex))
        {
            return;
        }

        HttpRequestAsync((int)OPC.GPG_IUG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true, false, 0, itemindex, strUpgradeStats);
        IsUpgradeProcessing = false;
    }

    /// <summary>
    /// Turret variant of the same request: it sends no "uci", uses state 1, and otherwise follows
    /// the same guard, tutorial flag and item-id parsing.
    /// </summary>
    public void UpgradeTurret(string strUpgradePrice, string strUpgradeStats, string strUpgradeItemId, string strUpgradeStatsNextLevel, string strUpgradeType, int Istutorial)
    {
        if (IsUpgradeProcessing)
        {
            GameManager.Instance.DisplayLog("IsUpgradeProcessing");
            return;
        }
        IsUpgradeProcessing = true;
        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_IUG, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);

        AddRequest("ugt", strUpgradeType, lstvalue);
        AddRequest("ugi", strUpgradeItemId, lstvalue);
        AddRequest("ugp", strUpgradePrice, lstvalue);
        AddRequest("ugs", strUpgradeStats, lstvalue);
        AddRequest("ugl", strUpgradeStatsNextLevel, lstvalue);
        if (Istutorial == 1)
        {
            AddRequest("utu", Istutorial, lstvalue);
        }

        int itemindex = 0;

        if (!int.TryParse(strUpgradeItemId, out itemindex))
        {
            return;
        }

        HttpRequestAsync((int)OPC.GPG_IUG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true, false, 1, itemindex, strUpgradeStats);
        IsUpgradeProcessing = false;
    }

    /// <summary>
    /// Pilot variant: it sends neither "uci" nor "utu" and uses state 2.
    /// </summary>
    public void UpgradePilot(string strUpgradePrice, string strUpgradeStats, string strUpgradeItemId, string strUpgradeStatsNextLevel, string strUpgradeType)
    {
        if (IsUpgradeProcessing)
        {
            GameManager.Instance.DisplayLog("IsUpgradeProcessing");
            return;
        }
        IsUpgradeProcessing = true;

        List<string> lstvalue = new List<string>();
        ClearRequest(lstvalue);
        AddRequest("opc", (int)OPC.GPG_IUG, lstvalue);
        AddRequest("uid", DeviceUniqueId, lstvalue);
        AddRequest("spc", PlayerInfo.SPCode, lstvalue);
        AddRequest("cat", PlayerInfo.AccessToken, lstvalue);

        AddRequest("ugt", strUpgradeType, lstvalue);
        AddRequest("ugi", strUpgradeItemId, lstvalue);
        AddRequest("ugp", strUpgradePrice, lstvalue);
        AddRequest("ugs", strUpgradeStats, lstvalue);
        AddRequest("ugl", strUpgradeStatsNextLevel, lstvalue);

        int itemindex = 0;

        if (!int.TryParse(strUpgradeItemId, out itemindex))
        {
            return;
        }

        HttpRequestAsync((int)OPC.GPG_IUG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(lstvalue), true, false, 2, itemindex, strUpgradeStats);
        IsUpgradeProcessing = false;
    }

    /// <summary>
    /// Common part of every upgrade reply: remaining gold overwrites PlayerInfo.Money, and then the
    /// inventory and equipment lists are applied when they parse.
    /// </summary>
    private void OnUpgrade(ref string[] arResult, int state, int Itemindex, string strUpgradeStats)
    {
        string Inven = GetResultString("Inven", ref arResult);
        string Equip = GetResultString("Equip", ref arResult);
        int RemainGold = GetResultInt("RemainGold", ref arResult);

        PlayerInfo.Money = RemainGold;

        string[] strInven = null;
        Explode(",", Inven, ref strInven);

        if (strInven != null)
        {
            SetInven(ref strInven);
        }

        string[] strEquip = null;
        Explode(",", Equip, ref strEquip);

        if (strEquip != null)
        {
            SetEquip(ref strEquip);
        }

        // State 0 does nothing more when the fighter is not in the table or not owned; in that
        // second case it returns before the level-refresh check at the end.
        if (state == 0)
        {
            Invenitem item = new Invenitem();

            if (DataTable.Instance.m_mapItemFighter.ContainsKey(Itemindex) == true)
            {
                CItemFighter fighter = (CItemFighter)DataTable.Instance.m_mapItemFighter[Itemindex];

                if (PlayerInfo.Inven.ContainsKey(fighter.Index) == false)
                {
                    return;
                }

                item = PlayerInfo.Inven[fighter.Index];

                bool maxcondition = false;

                // For MOV or HP, maxcondition is set only when both MOV and HP are at their
                // maxima. Otherwise a toast shows the upgraded stat's level, or the max-level text
                // once that stat is capped. Example: MMaxLV 10, MOVLevel 10, HpMaxLV 10, HPLevel 4
                // gives the max-level text for MOV and no completion message.
                if (strUpgradeStats == "MOV")
                {
                    if (item.MOVLevel >= fighter.MMaxLV && item.HPLevel >= fighter.HpMaxLV)
                    {
                        maxcondition = true;
                    }
                    else
                    {
                        string strlevel = item.MOVLevel.ToString();
                        if (item.MOVLevel >= fighter.MMaxLV)
                        {
                            strlevel = StringDictionary.GetString((int)StringIDGlobal.ACTSKILL_MAX_LEVEL);
                        }
                        else
                        {
                            strlevel = item.MOVLevel.ToString();
                        }

                        GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(StringDictionary.GetString(13199), strlevel));
                    }
                }
                else if (strUpgradeStats == "HP")
                {
                    if (item.MOVLevel >= fighter.MMaxLV && item.HPLevel >= fighter.HpMaxLV)
                    {
                        maxcondition = true;
                    }
                    else
                    {
                        string strlevel = item.HPLevel.ToString();
                        if (item.HPLevel >= fighter.HpMaxLV)
                        {
                            strlevel = StringDictionary.GetString((int)StringIDGlobal.ACTSKILL_MAX_LEVEL);
                        }
                        else
                        {
                            strlevel = item.HPLevel.ToString();
                        }

                        GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(StringDictionary.GetString(13199), strlevel));
                    }
                }

                if (maxcondition)
                {
					//  CItemFighter fighter 는 이동/체력 강화를 다 마친 상태임
					//  등급은 U, SS, S, A, B, C 임, 기본 레벨은 C 임
					//  다음 등급의 기체가 있으면, 강화 완료로 구매 가능하다는 텍스트를
					//  다음 등급의 기체가 없으면, 모든 강화 완료 텍스트를 출력한다.
					string strGrade = string.Empty;

					// Maps the rank to the label of the next grade: C→B, B→A, A→S, S→SS, SS→U. U
					// gives null, meaning no higher grade exists. An unlisted rank leaves
					// string.Empty, which is non-null, so the "can buy" text is shown with an
					// empty grade.
					switch (fighter.Rank)
					{
					case "C":
						// B
						strGrade = StringDictionary.GetString("B급"); 
						break; 
					case "B":
						// A
						strGrade = StringDictionary.GetString("A급");
						break;
					case "A":
						// S
						strGrade = StringDictionary.GetString("S급");
						break;
					case "S":
						// SS
						strGrade = StringDictionary.GetString("SS급");
						break;
					case "SS":
						// U
						strGrade = StringDictionary.GetString("U급");
						break;
					case "U":
						strGrade = null;
						break;
					}

					// When the id-based upgrade string is present in the dictionary, the id-keyed
					// texts are used; otherwise the key-string lookups below are the fallback.
					if (StringDictionary.IsContain((int)StringIDGlobal.UPGRADE_CAN_DNEW_FIGHTER) == true)
					{
						// StringID = 13200 = {강화}로 {등급}의 새로운 전투기를 구매할 수 있습니다
						// StringID = 13201 = 모든 강화를 완료하였습니다
						if (strGrade != null)
							GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(StringDictionary.GetString((int)StringIDGlobal.UPGRADE_CAN_DNEW_FIGHTER), strGrade));
						else
							GameManager.Instance.MainUI.StartToastUIByServerManager(StringDictionary.GetString((int)StringIDGlobal.UPGRADE_FINISH));
					}
					else
					{
						if (strGrade != null)
							GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(StringDictionary.GetString("업그레이드를완료하여등급의기체를구매할수있습니다"), strGrade));
						else
							GameManager.Instance.MainUI.StartToastUIByServerManager(StringDictionary.GetString("모든업그레이드를완료했습니다"));
					}
                }

                // Refreshed only when the fighter was found in the table and owned, whether or not
                // any toast was shown.
                GameManager.Instance.MainUI.HangarFighterUI.RefreshHangarState();
                GameManager.Instance.MainUI.MenuUI.OnShow();
            }
        }
        else if (state == 1)
        {
            Invenitem item = new Invenitem();

            if (DataTable.Instance.m_mapTurretData.ContainsKey(Itemindex) == true)
            {
                CItemTurret turret = (CItemTurret)DataTable.Instance.m_mapTurretData[Itemindex];

                if (PlayerInfo.Inven.ContainsKey(turret.Index) == false)
                {
                    return;
                }

                item = PlayerInfo.Inven[turret.Index];

                // CDG compares CDGLevel with CDGMaxLv and TDDMG compares TDDMGLevel with TDMaxLv.
                // Either way strlevel is reassigned before use, and any other stat name produces
                // no toast.
                if (strUpgradeStats == "CDG")
                {
                    string strlevel = item.TDDMGLevel.ToString();
                    if (item.CDGLevel >= turret.CDGMaxLv)
                    {
                        strlevel = StringDictionary.GetString((int)StringIDGlobal.ACTSKILL_MAX_LEVEL);
                    }
                    else
                    {
                        strlevel = item.CDGLevel.ToString();
                    }
                    GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(StringDictionary.GetString(13199), strlevel));

                }
                else if (strUpgradeStats == "TDDMG")
                {
                    string strlevel = item.TDDMGLevel.ToString();
                    if (item.TDDMGLevel >= turret.TDMaxLv)
                    {
                        strlevel = StringDictionary.GetString((int)StringIDGlobal.ACTSKILL_MAX_LEVEL);
                    }
                    else
                    {
                        strlevel = item.TDDMGLevel.ToString();
                    }
                    GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(StringDictionary.GetString(13199), strlevel));

                }

                GameManager.Instance.MainUI.HangarTurretUI.RefreshHangarState();
                GameManager.Instance.MainUI.MenuUI.OnShow();
            }
        }
        else if (state == 2)
        {


            // State 2 reads the currently equipped pilot from the inventory and uses its evade
            // level to index m_Evasion for the name id shown in the toast.
            Invenitem item = new Invenitem();


            item = PlayerInfo.Inven[PlayerInfo.EquipPilot];


            string strlevel = StringDictionary.GetString(DataTable.Instance.m_Evasion[item.EvadeLevel].NameID);
            GameManager.Instance.MainUI.StartToastUIByServerManager(string.Format(strlevel + StringDictionary.GetString("강화를완료하였습니다")));

        }
        // Applies to all three states: when the table's refresh flag is set, player info is
        // re-requested after the upgrade.
        if (DataTable.Instance.m_Surviceflag.brefreshlevel == true)
        {
            RefreshMyInfo();
        }
    }

    #endregion

    #region Zlibe


    /// <summary>
    /// 바이트 배열로 받아온 Gzip형식을 임시 파일에 쓰고 Gzip의 압축을 풀어 문자형 스트링으로 리턴해줌
    /// </summary>
    /// <returns>문자형 스트링으로 리턴</returns>

    public static string DeCompression(byte[] arData, string strTempFileName)
    {
        // The data is written byte by byte to TableDataPath plus the given name; FileMode.Create
        // truncates any file already at that path. The stream is closed before the file is
        // reopened for reading.
        string strTempFilePath = GameManager.Instance.TableDataPath + strTempFileName;
        FileStream fs = new FileStream(strTempFilePath, FileMode.Create);

        foreach (byte listdata in arData)
            fs.WriteByte(listdata);

        fs.Close();
        string strResult = null;

        // strResult stays null only when the file is not found. Otherwise null concatenated with
        // the decoded text gives that text, and an empty inflated stream yields "" rather than
        // null.
        FileInfo fi = new FileInfo(strTempFilePath);
        if (fi.Exists)
        {
            using (FileStream fileStream = new FileStream(strTempFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                using (GZipInputStream stream = new GZipInputStream(fileStream))
                {
                    int readsize = 0;
                    byte[] data = new byte[1048576];

                    // Reads of at most 1048576 bytes are repeated until the stream ends, and the
                    // inflated bytes are decoded together.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        while ((readsize = stream.Read(data, 0, data.Length)) > 0)
                            ms.Write(data, 0, readsize);

                        strResult += System.Text.Encoding.UTF8.GetString(ms.ToArray());
                    }
                }
            }
        }
        return strResult;
    }

    #endregion

    #region Http


    /// <summary>
    /// UTF8형식으로 처리,
    /// IsgZip이면, 또는 post 없이 받는 테이블 파일이면, 받은 데이터를 CreateZipFile로 넘김
    /// </summary>
    private string HttpRequest(string URL, string sPostMsg = null, bool IsgZip = false)
    {
        //비동기 방식으로 데이터를 받을때 IOS크리티컬 섹션 보호차원
        while (WClientSync.IsBusy)
        {
        }
        // A post message goes as the single form field "req" through UploadValues. Without one,
        // the URL is fetched with DownloadData and the bytes are treated as a table file.
        string response = string.Empty;
        byte[] response1 = null;

        Uri address;

        try
        {
            address = new Uri(URL);

            // post_data is shared with HttpRequestAsync and cleared first, so no field from an
            // earlier request is sent again.
            if (sPostMsg != null && sPostMsg != string.Empty)
            {
                post_data.Clear();
                post_data["req"] = sPostMsg;

                if (post_data.Count > 0)
                {
                    response1 = WClientSync.UploadValues(address, post_data);
                }
            }
            else
            {
                response1 = WClientSync.DownloadData(address);
            }
        }
        catch (WebException ex)
        {
            // A WebException is logged to GameMessage and left as a breadcrumb, with status code
            // and description when a response exists, and the method returns null. Other exception
            // types, such as a malformed URI, are not caught here.
            if (ex != null)
            {
                GameManager.Instance.GameMessage += ("Http Exception Message :" + ex.Message) + "\n";

                HttpWebResponse exResponse = (HttpWebResponse)ex.Response;
                if (exResponse != null)
                {
                    CrittercismInit.SetLeaveBreadcrumb("Http Exception Status Code :" + exResponse.StatusCode);
                    GameManager.Instance.GameMessage += ("Http Exception Status Code :" + exResponse.StatusCode) + "\n";

                    if (exResponse.StatusDescription != null)
                    {
                        CrittercismInit.SetLeaveBreadcrumb("Http Exception Status Description  :" + exResponse.StatusDescription);
                        GameManager.Instance.GameMessage += ("Http Exception Status Description  :" + exResponse.StatusDescription) + "\n";
                    }
                }
            }
            return null;
        }

        if (response1 == null) return null;
        // With gzip requested or no post message, the bytes go to CreateZipFile. Success returns
        // the marker "Create"; failure leaves the response empty.
        if (IsgZip || string.IsNullOrEmpty(sPostMsg))
        {
            if (CreateZipFile(response1))
            {
                response = "Create";
            }
            else
            {
                GameManager.Instance.GameMessage += ("Table Receive Byte : " + response1) + "\n";
            }
        }
        else
        {
            response = System.Text.Encoding.UTF8.GetString(response1);
        }

        // UPGRADE : encrpytion 
        if (IsUsingEncrypt && IsEncryptedPart && !IsgZip)
        {
            string resultWWWResponse = string.Empty;

            resultWWWResponse = WWW.UnEscapeURL(response);

            string finealResponse = string.Empty;
            if (resultWWWResponse == null || resultWWWResponse == string.Empty)
            {
                return null;
            }
            else if (resultWWWResponse.Contains(".php"))
            {
                finealResponse = resultWWWResponse;
            }
            else
            {
                finealResponse = GameManager.Instance.Decrypt(resultWWWResponse);
            }
            return finealResponse;
        }
        else
        {
            return response;
        }
    }

    /// <summary>
    /// Queues a form-encoded POST on the shared async client and returns true only when the upload
    /// was started. While the client is busy or its last answer is due, the call is kept in
    /// HttpRequestAsyncPending, in turn after the ones kept before it, and false is returned.
    /// </summary>
    private bool HttpRequestAsync(int opc, string URL, string sPostMsg, bool IsShowCommunicationUI = false, bool IsgZip = false, int State = 99, int ItemIndex = 0, string UPgradestate = null)
    {
        //비동기 방식으로 데이터를 받을때 IOS크리티컬 섹션 보호차원
        if (WClientAsync.IsBusy || WClientAsync.IsAnswerDue)
        {
            // The closure captures every argument, so a replay reissues the identical request; if
            // the client is still busy when it replays, the request is queued again.
            HttpRequestAsyncPending.Enqueue(() => HttpRequestAsync(opc, URL, sPostMsg, IsShowCommunicationUI, IsgZip, State, ItemIndex, UPgradestate));
            return false;
        }


        // The overlay is shown only after the busy check, so a queued request shows it when it is
        // actually replayed.
        if (IsShowCommunicationUI)
            ShowCommunicationUI();

        Uri address;
        try
        {
            // An empty URL or post message sends nothing and returns false without queueing,
            // although the overlay may already be showing.
            if (!string.IsNullOrEmpty(URL) && !string.IsNullOrEmpty(sPostMsg))
            {
                // SetOPC runs before UploadValuesAsync so that the stored opcode, state, item
                // index and stat belong to this upload when its answer arrives.
                WClientAsync.SetOPC(opc, IsgZip, State, ItemIndex, UPgradestate);

                address = new Uri(URL);
                post_data.Clear();
                post_data["req"] = sPostMsg;

                if (post_data.Count > 0)
                {
                    WClientAsync.UploadValuesAsync(address, post_data);

                    return true;
                }
            }
        }
        catch (WebException ex)
        {
            LogManager.ShowLog("WebException");
            if (ex != null)
            {
                GameManager.Instance.GameMessage += ("Http Exception Message :" + ex.Message) + "\n";

                HttpWebResponse exResponse = (HttpWebResponse)ex.Response;
                if (exResponse != null)
                {
                    GameManager.Instance.GameMessage += ("Http Exception Status Code :" + exResponse.StatusCode) + "\n";
                    if (exResponse.StatusDescription != null)
                    {
                        GameManager.Instance.GameMessage += ("Http Exception Status Description  :" + exResponse.StatusDescription) + "\n";
                    }
                }
            }

            // A WebException clears the answer-due flag and queues the same call again, so it is
            // retried instead of dropped; the caller still gets false.
            WClientAsync.IsAnswerDue = false;
            HttpRequestAsyncPending.Enqueue(() => HttpRequestAsync(opc, URL, sPostMsg, IsShowCommunicationUI, IsgZip, State, ItemIndex, UPgradestate));
            return false;
        }
        return false;
    }
    #endregion
}
