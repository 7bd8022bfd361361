/*
 * Talks to the game's web server about service flags, victory messages, coupons, stage entry, skip
 * alarms, the HTTP timeout, and error and battle reports. Each request builds a fresh parameter
 * list with ClearRequest and AddRequest, putting opc first; most requests then add uid, spc and
 * cat from DeviceUniqueId and PlayerInfo. Blocking calls go through HttpRequest,
 * ConvertResultString, DefaultErrorProcess and then GetResultInt or GetResultString, and write the
 * results into DataTable.Instance, PlayerInfo or GameManager.Instance. Other calls use
 * HttpRequestAsync and return at once. A null, empty or ".php"-containing reply sets phperror and
 * strphperrorResult, and SendphpErrorToServer later reports that text and clears the flag.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using UnityEngine;
using LitJson;

public partial class ServerManager : MonoBehaviour
{
    //********************************************
    public void CheckServiceFlag()
    {
        // Fetches server-wide feature switches with a blocking request that carries only the
        // opcode, and copies them into DataTable.Instance.m_Surviceflag. On a failed call or a
        // DefaultErrorProcess rejection it returns early, so every flag keeps the value it had
        // before.
        GameManager.Instance.DisplayLog("CheckServiceFlag()");

        string strResult;

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_GETSERVICEFLAG, vecParam);
	    
        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        // A null or empty reply, or one containing ".php", counts as a failed call. phperror and
        // strphperrorResult record the opcode and raw reply in the form
        // "opc:<code>|strResult:<reply>" for SendphpErrorToServer to report.
        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_GETSERVICEFLAG + "|strResult:" + strResult;
            return;
        }

        string[] arResult = null;
        // ConvertResultString fills arResult from the raw reply. The GetResult calls below look
        // values up in that array by field name.
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_GETSERVICEFLAG) == false)
        {
            return;
        }

        // Each purchase bonus comes as three fields: an enable value, an OS string and a group
        // number. The enable value is stored as the int the server sent, not as a bool.
        DataTable.Instance.m_Surviceflag.bFuelPurchaseEnable = GetResultInt("lifebonus", ref arResult);
        DataTable.Instance.m_Surviceflag.strFuelPurchaseOS = GetResultString("lifebonus_os", ref arResult);
        DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup = GetResultInt("lifebonus_group", ref arResult);

        DataTable.Instance.m_Surviceflag.bGoldPurchaseEnable = GetResultInt("goldbonus", ref arResult);
        DataTable.Instance.m_Surviceflag.strGoldPurchaseOS = GetResultString("goldbonus_os", ref arResult);
        DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup = GetResultInt("goldbonus_group", ref arResult);

        DataTable.Instance.m_Surviceflag.bMedalPurchaseEnable = GetResultInt("medalbonus", ref arResult);
        DataTable.Instance.m_Surviceflag.strMedalPurchaseOS = GetResultString("medalbonus_os", ref arResult);
        DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup = GetResultInt("medalbonus_group", ref arResult);

        DataTable.Instance.m_Surviceflag.bEnableGlobalRanking = GetResultInt("globalrankswitch", ref arResult);
        DataTable.Instance.m_Surviceflag.tos = GetResultInt("tos", ref arResult);
        DataTable.Instance.m_Surviceflag.maxfuel = GetResultInt("maxfuel", ref arResult);

        // Only a value of exactly 1 turns brefreshlevel on; 0, 2 or any other number leaves it
        // false.
        int isrefreshlevel = GetResultInt("refreshlevel", ref arResult);
        bool refreshlevel = false;

        if (isrefreshlevel == 1)
            refreshlevel = true;

        DataTable.Instance.m_Surviceflag.brefreshlevel = refreshlevel;

        // 플레이 가능 레벨 초기화
        DataTable.Instance.m_Surviceflag.MissionLvlimit = GetResultInt("lvlimit_missionstage", ref arResult);
        DataTable.Instance.m_Surviceflag.TopgunLvlimit = GetResultInt("lvlimit_preleague", ref arResult);
        DataTable.Instance.m_Surviceflag.RegularLvlimit = GetResultInt("lvlimit_regularleague", ref arResult);
        DataTable.Instance.m_Surviceflag.CvcLvlimit = GetResultInt("lvlimit_randombattle", ref arResult);

        // 게임이용평가창 노출레벨
        Explode(",", GetResultString("req_review_lvs", ref arResult), ref DataTable.Instance.m_Surviceflag.ApprateLvs);
        LogManager.ShowLog("req_review_lvs :" + GetResultString("req_review_lvs", ref arResult));

        // The levels are only logged here. A null field is reported instead of being iterated,
        // because iterating it would throw.
        if ( DataTable.Instance.m_Surviceflag.ApprateLvs != null )
        {
            foreach( string Value in DataTable.Instance.m_Surviceflag.ApprateLvs )
            {
                LogManager.ShowLog( "m_Surviceflag.ApprateLvs:" + Value );
            }
        }
        else
        {
            LogManager.ShowLog( "m_Surviceflag.ApprateLvs Is null" );
        }
    }

    public void OnCheckServiceFlag(ref string[] arResult)
    {
        // Applies the same purchase-bonus and level-limit fields as CheckServiceFlag to a reply
        // that has already been parsed. It leaves globalrankswitch, tos, maxfuel, refreshlevel and
        // the review levels untouched, and makes no request or error check of its own, so arResult
        // is used as given.
        GameManager.Instance.DisplayLog("OnCheckServiceFlag()");
        DataTable.Instance.m_Surviceflag.bFuelPurchaseEnable = GetResultInt("lifebonus", ref arResult);
        DataTable.Instance.m_Surviceflag.strFuelPurchaseOS = GetResultString("lifebonus_os", ref arResult);
        DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup = GetResultInt("lifebonus_group", ref arResult);

        DataTable.Instance.m_Surviceflag.bGoldPurchaseEnable = GetResultInt("goldbonus", ref arResult);
        DataTable.Instance.m_Surviceflag.strGoldPurchaseOS = GetResultString("goldbonus_os", ref arResult);
        DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup = GetResultInt("goldbonus_group", ref arResult);

        DataTable.Instance.m_Surviceflag.bMedalPurchaseEnable = GetResultInt("medalbonus", ref arResult);
        DataTable.Instance.m_Surviceflag.strMedalPurchaseOS = GetResultString("medalbonus_os", ref arResult);
        DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup = GetResultInt("medalbonus_group", ref arResult);

        // 플레이 가능 레벨 초기화
        DataTable.Instance.m_Surviceflag.MissionLvlimit = GetResultInt("lvlimit_missionstage", ref arResult);
        DataTable.Instance.m_Surviceflag.TopgunLvlimit = GetResultInt("lvlimit_preleague", ref arResult);
        DataTable.Instance.m_Surviceflag.RegularLvlimit = GetResultInt("lvlimit_regularleague", ref arResult);
        DataTable.Instance.m_Surviceflag.CvcLvlimit = GetResultInt("lvlimit_randombattle", ref arResult);       
    }

    public bool RegisterVictoryMessage(ref string victoryMessage)
    {
        // Sends victoryMessage to be stored under capture id "1". On success it replaces
        // victoryMessage with the server's capmsg field after URL-unescaping. On any failure the
        // ref argument is overwritten with an English failure text and false is returned, so
        // callers must check the return value before showing victoryMessage as the player's
        // message.
        string strResult;

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_REGISTERCAPTURE, vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);
        // Capture id "1" is the same id that RequestVictoryMessage looks for when it reads
        // messages back.
        AddRequest("capid", "1", vecParam);
        AddRequest("capmsg", victoryMessage, vecParam);

        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_REGISTERCAPTURE + "|strResult:" + strResult;
            victoryMessage = "Failed to Register Victory Message!";
            return false;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        // A rejection by DefaultErrorProcess is handled like a transport failure: the same failure
        // text and a false result.
        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_REGISTERCAPTURE) == false)
        {
            victoryMessage = "Failed to Register Victory Message!";
            return false;
        }

        victoryMessage = WWW.UnEscapeURL(GetResultString("capmsg", ref arResult));

        return true;
    }

    public bool RequestVictoryMessage(ref string victoryMessage)
    {
        // Reads the stored capture messages back and picks the one with id 1. It returns false
        // only on transport or server errors. When no entry has id 1 it still returns true and
        // puts a placeholder text in victoryMessage.
        string strResult;

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_GETCAPTUREMESSAGE, vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);

        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_GETCAPTUREMESSAGE + "|strResult:" + strResult;
            victoryMessage = "Failed to Request Victory Message!";
            return false;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_GETCAPTUREMESSAGE) == false)
        {
            victoryMessage = "Failed to Request Victory Message!";
            return false;
        }

        bool hasRegistered = false;
        // The whole capmsg field is unescaped before it is split, so the id and message inside
        // each entry are already plain text.
        string result = WWW.UnEscapeURL(GetResultString("capmsg", ref arResult));
        string[] captures = null;
        Explode(",", result, ref captures);
        if(captures != null)
        {
            foreach(string capture in captures)
            {
                // Each entry must split on '|' into exactly two parts, a numeric id and the
                // message. For example, "1|Good game" gives id 1 and the message "Good game";
                // "3|x" is skipped by the id check; "1|a|b" has three parts and is ignored.
                string[] data = capture.Split('|');
                if(data.Length == 2)
                {
                    int usrid = 0;
                    if(Int32.TryParse(data[0], out usrid))
                    {
                        // The first entry with id 1 wins and the loop stops, so any later id-1
                        // entries are never read.
                        if(usrid == 1)
                        {
                            victoryMessage = data[1];
                            hasRegistered = true;
                            break;
                        }
                    }
                }
            }
        }

        // With no match, victoryMessage gets the placeholder text while the method still reports
        // success.
        if(hasRegistered == false)
        {
            victoryMessage = "No Registered Victory Message!";
        }
        return true;
    }

    public void RegisterCouponTry(string CouponSerial)
    {
        // Submits a coupon serial with a blocking request and responds in the UI: a reward screen
        // on success, or a small popup chosen by the server's RetCode. A failed call only logs the
        // raw reply, and a DefaultErrorProcess rejection returns without a popup from this method.
        GameManager.Instance.DisplayLog("RegisterCouponTry(" + CouponSerial +")");

        string strResult;

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_REGISTERCOUPONAPPLY , vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);
        AddRequest("cupn", CouponSerial, vecParam);

        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_REGISTERCOUPONAPPLY + "|strResult:" + strResult;
            // Besides setting phperror, the raw reply is logged so a failed coupon call can be
            // traced. No popup is shown on this path.
            GameManager.Instance.DisplayLog("sRecv" + strResult);
            return;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_REGISTERCOUPONAPPLY) == false)
        {
            return;
        }

        // RetCode is compared as text. Any code not listed below, including an empty one, falls
        // through every branch and shows nothing.
        string RetCode  = GetResultString("RetCode", ref arResult);
		GameManager.Instance.DisplayLog("strRetCode :" + RetCode);

        if( RetCode == "200" )
        {
            // On success the reward item code and count come from rewardItem and itemAmount and
            // are passed to StartRewardUI together with the localized success message.
            string sItemCode        = GetResultString("rewardItem", ref arResult);
            int nItemCount         = GetResultInt("itemAmount", ref arResult);

            string sMsg = StringDictionary.GetString("쿠폰등록성공");

            GameManager.Instance.MainUI.StartRewardUI(sItemCode, nItemCount, sMsg, true);

        }
        else if( RetCode == "ERR-1000" )
        {
            // Each error code maps to one StringDictionary key shown in a small popup with an
            // empty title. Some codes share a key: ERR-1000 with ERR-2002, and ERR-1005 with
            // ERR-2001.
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("하루에사용할수있는쿠폰개수를초과하였습니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-1001" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("사용기간이만료된쿠폰입니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-1002" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("삭제된쿠폰입니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-1003" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("이미등록된쿠폰입니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-1004" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("쿠폰사용횟수를초과하였습니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-1005" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("잘못된쿠폰번호입니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-2001" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("잘못된쿠폰번호입니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-2002" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("하루에사용할수있는쿠폰개수를초과하였습니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-2003" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("쿠폰사용등록에실패하였습니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-9000" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("게스트유저는쿠폰을사용할수없습니다"), false, null, null, string.Empty );
        }
        else if( RetCode == "ERR-9001" )
        {
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("아이템지급을실패하였습니다"), false, null, null, string.Empty );
        }

    }

    public void SetPPISwitch(bool Switch)
    {
		// The switch is sent as "1" or "0" in arg1.
		int int_Switch = Switch ? 1 : 0;

        List<string> vecParam = new List<string>();
        ClearRequest( vecParam );
        AddRequest( "opc", (int)REQUEST.EVENTSCOMMON_SETPPISWITCH, vecParam );
        AddRequest( "uid", DeviceUniqueId, vecParam );
        AddRequest( "spc", PlayerInfo.SPCode, vecParam );
        AddRequest( "cat", PlayerInfo.AccessToken, vecParam );
        AddRequest( "arg1", int_Switch.ToString(), vecParam );

        // HttpRequestAsync returns at once, so PlayerInfo.PPISwitch is not changed here.
        HttpRequestAsync((int)REQUEST.EVENTSCOMMON_SETPPISWITCH, NetworkManager.Instance.WebServerURL, ConvertPostRequestString( vecParam ), true, false, 99);
    }

    void OnSetPPISwitch(ref string[] arResult)
    {
        GameManager.Instance.DisplayLog("OnSetPPISwitch()");

        // Only a response of exactly 1 sets PlayerInfo.PPISwitch to true; 0 or any other value
        // sets it false.
        int nPPISwitch = GetResultInt( "response", ref arResult );

        PlayerInfo.PPISwitch = ( nPPISwitch == 1 ) ? true : false;
    }

    public string RequestGuestUserID()
    {
        // Asks the server for a new guest id with a request that carries only the opcode, with no
        // uid, spc or cat. It returns null on a failed call or a DefaultErrorProcess rejection and
        // the uuid field otherwise, so callers need to check for null.
        string strResult;

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_GUESTLOGIN, vecParam);

        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_GUESTLOGIN + "|strResult:" + strResult;
            return null;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_GUESTLOGIN) == false)
        {
            return null;
        }

        return GetResultString("uuid", ref arResult);
    }

    public void SendDetailBattleInfo(   string enemyType,
                                        int userGearScore,
                                        int enemyGearScore,
                                        int turretDamage,
                                        int turretAccuracy,
                                        int turretOverheatCount,
                                        int turretBodyHitCount,
                                        int turretWingHitCount,
                                        int missileDamage,
                                        int missileLaunchCount,
                                        int missileDodgeCount,
                                        int missile2LevelLaunchCount,
                                        int missile3LevelLaunchCount)
    {
        // Reports one battle's turret and missile statistics with a fire-and-forget request.
        // Nothing is read back and no local state changes. Each argument goes under a fixed field
        // name; for example, turretAccuracy is sent as logthp and missileDamage as logmd.
        List<string> vecParam = new List<string>();
        ClearRequest( vecParam );
        AddRequest( "opc",   (int)REQUEST.EVENTSCOMMON_RBBLOG, vecParam );
        AddRequest( "uid",   DeviceUniqueId, vecParam );
        AddRequest( "spc",   PlayerInfo.SPCode, vecParam );
        AddRequest( "cat",   PlayerInfo.AccessToken, vecParam );

        AddRequest( "logtut", enemyType, vecParam );
        AddRequest( "logmgs", userGearScore, vecParam );
        AddRequest( "logtgs", enemyGearScore, vecParam );
        AddRequest( "logtd", turretDamage, vecParam );
        AddRequest( "logthp", turretAccuracy, vecParam );
        AddRequest( "logtoc", turretOverheatCount, vecParam );
        AddRequest( "logtbhc", turretBodyHitCount, vecParam );
        AddRequest( "logtwhc", turretWingHitCount, vecParam );
        AddRequest( "logmfc", missileLaunchCount, vecParam );
        AddRequest( "logmec", missileDodgeCount, vecParam );
        AddRequest( "logmtsc", missile2LevelLaunchCount, vecParam );
        AddRequest( "logmhsc", missile3LevelLaunchCount, vecParam );
        AddRequest( "logmd", missileDamage, vecParam );

        HttpRequestAsync( (int)REQUEST.EVENTSCOMMON_RBBLOG, NetworkManager.Instance.WebServerURL, ConvertPostRequestString( vecParam ), false, false, 99 );
    }

    public void SendOnKeepHoleMissingTime(string userID, float playTime, float onKeepHoleMissingTime, bool hasCheated)
    {
        // Sends play-time figures under the same opcode used for PHP error reports, with no uid,
        // spc or cat. arg1 joins userID, playTime and onKeepHoleMissingTime with '|', formatting
        // the floats with the current culture. For example, "u1", 12.5 and 0.3 give "u1|12.5|0.3"
        // where '.' is the decimal separator.
        List<string> vecParam = new List<string>();
        ClearRequest( vecParam );
        AddRequest( "opc",   (int)REQUEST.EVENTSCOMMON_PHPERROR_TO_SERVER, vecParam );
        if(SocialManager.Instance)
        {
            AddRequest( "arg1", userID + "|" + playTime.ToString() +"|" + onKeepHoleMissingTime.ToString(), vecParam );
        }
        else
        {
            AddRequest( "arg1", userID + "|" + playTime.ToString() +"|" + onKeepHoleMissingTime.ToString(), vecParam );
        }

        HttpRequestAsync( (int)REQUEST.EVENTSCOMMON_PHPERROR_TO_SERVER, NetworkManager.Instance.WebServerURL, ConvertPostRequestString( vecParam ), false, false, 99 );
    }

    public bool IsPlayable(bool AppointBattle = false, int isStage = 0, int iStageIdx = 0 )
    {
        // Asks the server whether the player may enter a stage and turns the answer into a bool.
        // It reads the current stats from PlayerInfomation and passes them to OnPlayable, and
        // returns true only when OnPlayable yields 1; every other result returns false.
        int money = PlayerInfomation.Instance.Money;
        int medal = PlayerInfomation.Instance.Medal;
        int level = PlayerInfomation.Instance.Level;
        int exp = PlayerInfomation.Instance.Exp;
        int hp = PlayerInfomation.Instance.HP;
        int turret = PlayerInfomation.Instance.EquipTurret;
        int aircraft = PlayerInfomation.Instance.EquipAircraft;

        // OnPlayable blocks on the network. It returns 0 when the server says the stage is not
        // playable, 1 when it is playable, and 3 when the request or its error check failed.
        int returnvalue = OnPlayable(money, medal, level, exp, hp, turret, aircraft, isStage, iStageIdx);

				//Defines 
				//RT_STAGE_PLAY_OIL_SHORTAGE = 0;
				//RT_STAGE_PLAY_SUCCEED = 1;
				//RT_STAGE_PLAY_ERROR = 3;

        if ( returnvalue == 0 )
        {
            // When entry is refused, the oil check only decides whether to show the low-fuel
            // popup. Every path in this branch returns false.
            DogPlayerCnt = 0;

            // 미션/원정에서 확인
            int Count_Oil = -1;       // 1 : 오일부족

            // With a stage index, the stage's iEntryOil is compared with PlayerInfo.Life, which
            // OnPlayable has just updated from the reply. For example, iEntryOil 3 with Life 2
            // gives Count_Oil 1 and the popup, while Life 3 gives 0 and no popup. The dictionary
            // indexer throws if iStageIdx has no entry.
            if( 0 < iStageIdx )
            {
                MissionStageData currentData = DataTable.Instance.m_dicMissionStageData[ iStageIdx ];
                if( currentData.iEntryOil <= PlayerInfo.Life )
                {
                    Count_Oil = 0;
                }
                else
                {
                    //오일부족 
                    Count_Oil = 1;
                }
            }
            else if( 0 < PlayerInfo.Life )
            {
                // Without a stage index, any Life above 0 counts as enough oil.
                Count_Oil = 0;
            }
            else if( AppointBattle == false)
            {
                // With Life 0 and AppointBattle set to true, Count_Oil stays -1, so no popup is
                // shown before the final false.
                Count_Oil = 1;
            }


				    if ( Count_Oil == 0 )
            {                
                return false;
            }

            if ( Count_Oil == 1 )
            {
                // The popup goes to the battle UI's popup when a BattleUI exists and to the main
                // UI otherwise. Both use the key "LowFuel" and StringDictionary entry 2907.
                if (GameManager.Instance.BattleUI)
                {
                    GameManager.Instance.BattleUI.BattlePopupUI.gameObject.SetActive(true);
                    GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup(
            								"LowFuel",
            								StringDictionary.GetString(2907), true);
                } else {
                    GameManager.Instance.MainUI.StartSmallopupUI("LowFuel", StringDictionary.GetString(2907), true, null, null, string.Empty);
                }
            }

            return false;
        }
        else if ( returnvalue == 1 )
        {
            DogPlayerCnt = 0;
            return true;
        }
        else if ( returnvalue == 3 )
        {
            // An error result adds one to DogPlayerCnt, so repeated failures accumulate, while
            // every other result resets it to 0. RefreshMyInfo is then called before entry is
            // refused.
            DogPlayerCnt += 1;
            RefreshMyInfo ();
            return false;
        }
        else
        {
            // Any other result resets the counter and refuses entry.
            DogPlayerCnt = 0;
            return false;
        }
    }

    int OnPlayable(int pmoney, int pmedal, int plevel, int pexp, int php, int pturret, int pfighter,int isStage, int iStageIdx)
    {
        // Player stats are shifted by the XmanKey values before being sent: the offsets are added
        // for money, medal, level, exp and hp and subtracted for the equipment ids. For example,
        // money 100 with XmanKeypmoney 7 gives 107.
        int money = pmoney + XmanKeypmoney;
        int medal = pmedal + XmanKeypmedal;
        int level = plevel + XmanKeyplevel;
        int exp = pexp + XmanKeypexp;
        int hp = php + XmanKeyphp;
        int turret = pturret - XmanKeyptur;
        int fighter = pfighter - XmanKeypair;

        // The xcv field joins money, medal, level, exp, turret and fighter with '|' in that order,
        // for example "107|5|12|340|2|1".
        string key = money + "|" + medal + "|" + level + "|" + exp + "|" + turret +"|" + fighter;

        string strResult;
        List<string> vecParam = new List<string>();

        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_ENTERSTAGE, vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);
        AddRequest("xcv", key, vecParam);
        AddRequest("is_stage", isStage, vecParam);
        AddRequest("stage_idx", iStageIdx, vecParam);
        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        // A transport or server-side error returns 3, which IsPlayable counts in DogPlayerCnt. No
        // player state is changed in that case.
        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_ENTERSTAGE + "|strResult:" + strResult;
            return 3;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_ENTERSTAGE) == false)
        {
            return 3;
        }

        // All the fields below are applied before isplayable is acted on, so life, league and
        // legion data are refreshed even when entry is refused.
        int isplayable = GetResultInt("isplayable", ref arResult);

        int life = GetResultInt("life", ref arResult);
        PlayerInfo.Life = life;

        int lifeusetime = GetResultInt("lifeusetime", ref arResult);
        // lifeusetime is read as an int and cast to ulong for PlayerInfo.LifeUseDateTime;
        // lifechargelefttime goes into m_tmChargeLifeTime unchanged.
        PlayerInfo.LifeUseDateTime = (ulong)lifeusetime;

        int lifechargelefttime = GetResultInt("lifechargelefttime", ref arResult);
        m_tmChargeLifeTime = lifechargelefttime;


        DataTable.Instance.m_RandomBattleData.rbattle_joinlegion = GetResultInt("rbattle_joinlegion", ref arResult);

        // Legion 1 or 2 sets PlayerInfo.RBattleLegion and resets RBattleWarPoint to 0. Any other
        // value leaves both as they were.
        if (DataTable.Instance.m_RandomBattleData.rbattle_joinlegion == 1)
        {
            PlayerInfo.RBattleLegion = 1;
            PlayerInfo.RBattleWarPoint = 0;
        }
        else if (DataTable.Instance.m_RandomBattleData.rbattle_joinlegion == 2)
        {
            PlayerInfo.RBattleLegion = 2;
            PlayerInfo.RBattleWarPoint = 0;
        }

        DataTable.Instance.m_RandomBattleData.rbattle_legionscore1 = GetResultInt("rbattle_legionscore1", ref arResult);
        DataTable.Instance.m_RandomBattleData.rbattle_legionscore2 = GetResultInt("rbattle_legionscore2", ref arResult);


        int preleague_myrank = 0;
        // Int32.TryParse leaves 0 in the out variable when the text does not parse, so a
        // non-numeric league field becomes 0 instead of throwing.
        Int32.TryParse(GetResultString("preleague_myrank", ref arResult), out preleague_myrank);
        PlayerInfo.PreLeagueMyRank = preleague_myrank;

        int preleague_myscore = 0;
        Int32.TryParse(GetResultString("preleague_myscore", ref arResult), out preleague_myscore);
        PlayerInfo.PreLeagueAccumulateScore = preleague_myscore;

        int regularleague_id = 0;
        Int32.TryParse(GetResultString("regularleague_id", ref arResult), out regularleague_id);
        PlayerInfo.RegularLeagueUniqueId = regularleague_id;

        int regularleague_myrating = 0;
        Int32.TryParse(GetResultString("regularleague_myrating", ref arResult), out regularleague_myrating);
        PlayerInfo.RegularLeagueMyRating = regularleague_myrating;

        int regularleague_myrank = 0;
        Int32.TryParse(GetResultString("regularleague_myrank", ref arResult), out regularleague_myrank);
        PlayerInfo.RegularLeagueMyRank = regularleague_myrank;

        int regularleague_grade = 0;
        Int32.TryParse(GetResultString("regularleague_grade", ref arResult), out regularleague_grade);
        PlayerInfo.RegularLeagueGrade = regularleague_grade;

        // Grades 0 to 4 map to a league name. Any other grade keeps the previous
        // RegularLeagueName.
        switch (PlayerInfo.RegularLeagueGrade)
        {
            case 0:
                PlayerInfo.RegularLeagueName = "Rookie";
                break;
            case 1:
                PlayerInfo.RegularLeagueName = "Junior";
                break;
            case 2:
                PlayerInfo.RegularLeagueName = "Senior";
                break;
            case 3:
                PlayerInfo.RegularLeagueName = "Veteran";
                break;
            case 4:
                PlayerInfo.RegularLeagueName = "Ace";
                break;
        }
        int iPreLeagueIsplayable = 0;
        Int32.TryParse(GetResultString("preleague_isplayable", ref arResult), out iPreLeagueIsplayable);
        // Any value above 0 allows Topgun play, while 0, negative numbers or unparsable text
        // disallow it. The regular league flag below follows the same rule.
        GameManager.Instance.IsTopgunPlayable = (iPreLeagueIsplayable > 0) ? true : false;
        GameManager.Instance.DisplayLog("GameManager.Instance.IsTopgunPlayable : " + GetResultString("preleague_isplayable", ref arResult));


        int iRegularLeagueIsplayable = 0;
        Int32.TryParse(GetResultString("regularleague_isplayable", ref arResult), out iRegularLeagueIsplayable);
        GameManager.Instance.IsRegularPlayable = (iRegularLeagueIsplayable > 0) ? true : false;

        // Only isplayable equal to 0 means refusal. Any other number, such as 2 or -1, is reported
        // as playable (1).
        if (isplayable == 0)
            return 0;

        return 1;
    }

    public void NoticeSkipAlarm()
    {
        // Tells the server to skip the notice alarm by sending arg1 "1", and stores the returned
        // response, cast to ulong, in PlayerInfo.SkipNoticeAlarm. Failures return without touching
        // that value.
        string strResult;
        string arg1 = "1";
        List<string> vecParam = new List<string>();

        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_SKIPNOTICE, vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);
        AddRequest("arg1", arg1, vecParam);
        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_SKIPNOTICE + "|strResult:" + strResult;
            return;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_SKIPNOTICE) == false)
        {
            return;
        }

        int response = GetResultInt("response", ref arResult);

        PlayerInfo.SkipNoticeAlarm = (ulong)response;
    }

    public void EventSkipAlarm()
    {
        // Follows the same flow as NoticeSkipAlarm, but uses the skip-event opcode and writes
        // PlayerInfo.SkipEventAlarm.
        string strResult;
        string arg1 = "1";
        List<string> vecParam = new List<string>();

        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_SKIPEVENT, vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);
        AddRequest("arg1", arg1, vecParam);
        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_SKIPEVENT + "|strResult:" + strResult;
            return;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_SKIPEVENT) == false)
        {
            return;
        }

        int response = GetResultInt("response", ref arResult);

        PlayerInfo.SkipEventAlarm = (ulong)response;
    }

    public void CheckMessageBlock(string strUserId)
    {
    }
    private bool GetHttpRequestTimeOut()
    {
        // Fetches the HTTP request timeout with an opcode-only request and stores httpreqtimeout,
        // cast to ulong, in nHttpReqTimeout. It returns false and keeps the previous timeout when
        // the call or DefaultErrorProcess fails.
        string strResult;

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_GETHTTPTIMEOUT, vecParam);

        strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam));

        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            phperror = true;
            strphperrorResult = "opc:" + (int)REQUEST.EVENTSCOMMON_GETHTTPTIMEOUT + "|strResult:" + strResult;
            return false;
        }

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult);

        if (DefaultErrorProcess(ref arResult, (int)REQUEST.EVENTSCOMMON_GETHTTPTIMEOUT) == false)
        {
            return false;
        }

        nHttpReqTimeout = (ulong)GetResultInt("httpreqtimeout", ref arResult);

        return true;
    }
    private void SendphpErrorToServer()
    {
        // phperror is cleared before sending, so the flag no longer marks a pending report even if
        // this send fails; the async reply is not checked here. arg1 is "phpError|" followed by
        // the local user's unique id and strphperrorResult. SocialManager.Instance.LocalUserInfo
        // is dereferenced, so it must exist when this runs.
        phperror = false;
        List<string> vecParam = new List<string>();

        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_PHPERROR_TO_SERVER, vecParam);
        AddRequest("arg1", "phpError|" + SocialManager.Instance.LocalUserInfo.UserUniqueID + "|" + strphperrorResult, vecParam);
        GameManager.Instance.DisplayLog(SocialManager.Instance.LocalUserInfo.UserUniqueID + "|" + strphperrorResult);

        HttpRequestAsync((int)REQUEST.EVENTSCOMMON_PHPERROR_TO_SERVER, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam), false, false, 99);
    }

    private void SendDefaultErrorToServer()
    {
        // Works like SendphpErrorToServer with the same opcode, but clears defaulterror and sends
        // strdefaulterrorResult under a "DefaultError|" prefix.
        defaulterror = false;
        List<string> vecParam = new List<string>();

        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.EVENTSCOMMON_PHPERROR_TO_SERVER, vecParam);
        AddRequest("arg1", "DefaultError|" + SocialManager.Instance.LocalUserInfo.UserUniqueID + "|" + strdefaulterrorResult, vecParam);
        GameManager.Instance.DisplayLog(SocialManager.Instance.LocalUserInfo.UserUniqueID + "|" + strdefaulterrorResult);

        HttpRequestAsync((int)REQUEST.EVENTSCOMMON_PHPERROR_TO_SERVER, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam), false, false, 99);
    }

    public void RefreshGameInfo()
    {
        // Starts a polling request with the player's uid, spc and cat, and returns without waiting
        // for the reply. OfferPackageUtil.DelayRequestOfferPackage is called right after, without
        // waiting for the polling reply.
        GameManager.Instance.DisplayLog("RefreshGameInfo()");

        List<string> vecParam = new List<string>();
        ClearRequest(vecParam);
        AddRequest("opc", (int)REQUEST.RUNPOLLING, vecParam);
        AddRequest("uid", DeviceUniqueId, vecParam);
        AddRequest("spc", PlayerInfo.SPCode, vecParam);
        AddRequest("cat", PlayerInfo.AccessToken, vecParam);

        HttpRequestAsync((int)REQUEST.RUNPOLLING, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(vecParam), false, false, 99);
        OfferPackageUtil.DelayRequestOfferPackage();
    }
}
