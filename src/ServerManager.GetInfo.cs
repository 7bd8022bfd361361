/*
 * Reads the login reply in one pass and spreads it over shared singletons: GameManager and its
 * MainUI, DataTable, StringDictionary, SocialManager, PlayerInfo, and this manager's own time and
 * interval fields. Top-level values are pulled from arResult by key with GetResultInt and
 * GetResultString. Nested records are split with Explode on ",", ":", "|", "*" and "@". Each data
 * table is taken from its cache file when the server hash matches, or otherwise downloaded through
 * TempTable.cache, then parsed into DataTable maps that mostly keep the first row per key. Every
 * return path clears LoginStart and calls HideCommunicationUI(false).
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System;

using Nettention.Proud;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;



public partial class ServerManager : MonoBehaviour
{

    /// <summary>
    /// Handles the login info reply. The order is fixed: account state, then mail, notices and
    /// events, then the data tables (cache first, download second), then the player. Any table that
    /// fails to load ends the method early, after PlayerInfo.Reset().
    /// </summary>
    private void OnGetInfo(ref string[] arResult)
    {
        // The trace log is the first call, so it is written even when the account turns out to be
        // deleted or a table fails to load later. Nothing has been read from arResult yet at this
        // point.
        GameManager.Instance.DisplayLog("OnGetInfo()");

        // 1. 서버 시간 
        m_tmCurrentTime     =   (ulong)GetResultInt( "servertime", ref arResult );

        // 2. 계정 삭제 상태 여부 
        int iAtwd   =   GetResultInt("atwd", ref arResult);
        // A positive "atwd" means the account is deleted. The popup is shown and the method
        // returns before any table or player data is touched.
        if (0 < iAtwd) {
            // Both instants use the same 1970-01-01 09:00 base, so the fixed offset cancels out in
            // the difference below. Only the gap between "atwd" and "servertime" matters.
            System.DateTime dt     =   ServerTime   =   System.DateTime.Parse("1970-01-01 09:00:00") + System.TimeSpan.FromSeconds(iAtwd);
            // ServerTime is assigned on both lines, so after this one it holds the current server
            // time, not the deletion time. dt and dtCur keep the two values apart for the
            // subtraction below, and ServerTime is left at the current time even though this
            // branch returns early.
            System.DateTime dtCur  =   ServerTime   =   System.DateTime.Parse("1970-01-01 09:00:00") + System.TimeSpan.FromSeconds(this.m_tmCurrentTime);
            
            // The wait is measured from the server's clock, not the device clock. If "atwd" is
            // already past, the message carries only the base text with no time part.
            System.TimeSpan timeDiff    =   dt - dtCur;
            string  strMsg  =   StringDictionary.GetString("로그인실패_삭제된계정입니다_해당계정은");
            if (0 < timeDiff.TotalSeconds)
            {
                // Set when no day, hour or minute part was added. Seconds are appended only in
                // that case. For example, 45 s remaining prints seconds only, while 90 s prints 1
                // minute and drops the leftover 30 s.
                bool    bValue    =   true;
                
                // Uses the Days, Hours and Minutes components, not the totals. A gap of 1 day 2
                // hours prints "1" with the day unit and "2" with the hour unit, and zero parts
                // are skipped.
                if( 0 < timeDiff.Days ) {
                    // Days has no upper cap. A wait of 40 days, 3 hours and 0 minutes appends 40
                    // with the day unit and 3 with the hour unit and skips minutes. Because parts
                    // were added, the seconds are left out too. A wait of exactly 2 hours appends
                    // only the hour part.
                    strMsg    +=  timeDiff.Days + StringDictionary.GetString("시간_일");
                    bValue    =   false;
                }
                if( 0 < timeDiff.Hours ) {
                    strMsg    +=  timeDiff.Hours + StringDictionary.GetString("시간_시");
                    bValue    =   false;
                }
                if( 0 < timeDiff.Minutes ) {
                    strMsg    +=  timeDiff.Minutes + StringDictionary.GetString("시간_분");
                    bValue    =   false;
                }
                if( bValue ) {
                    // Both instants are built from whole seconds, so a positive gap under one
                    // minute has Seconds between 1 and 59 here and never prints 0 seconds. For a
                    // gap of one minute or more this branch is skipped, because bValue is already
                    // false.
                    strMsg    +=  timeDiff.Seconds + StringDictionary.GetString("시간_초");
                }
                // The closing text sits inside the positive branch, so it is appended only when
                // some time part came before it. The message then reads base text, then numbers
                // with units, then closing text, with nothing between the pieces except what the
                // string table entries contain.
                strMsg  +=  StringDictionary.GetString("후에_재가입이_가능합니다");
            }

            // The popup's title key is "DeletedUserID". The false argument is passed through
            // unchanged from the caller's convention.
            GameManager.Instance.MainUI.StartSmallpopupUIByServerManager("DeletedUserID", strMsg, false);
            
            // Clears the login flag and hides the communication UI here, because the early return
            // skips the same two calls at the end of the method.
            LoginStart      =   false;
            HideCommunicationUI(false);
            
            return;
        }

        // "inp" equal to 1 marks a new player. The raw value is kept in nInp because the last-week
        // ranking popup check near the end reads it again.
        int nInp = GetResultInt("inp", ref arResult);
        if (nInp == 1)
            GameManager.Instance.NewPlayer = true;
        else
            GameManager.Instance.NewPlayer = false;


        // Only a "salmon" value of exactly 1 sets LongtimeNoSeePlayer. A value of 0, 2 or a
        // negative number clears it, so the flag from any previous login is always overwritten
        // here.
        GameManager.Instance.LongtimeNoSeePlayer = (GetResultInt("salmon", ref arResult) == 1) ? true : false;
        // The attendance count and its reward type and amount are copied onto MainUI as read, with
        // no range checks. They are set before any table is loaded, and a table failure later in
        // the method does not undo them.
        GameManager.Instance.MainUI.Attendence = GetResultInt("atd", ref arResult);
        GameManager.Instance.MainUI.AttendenceItemType = GetResultString("atdrewardtype", ref arResult);
        GameManager.Instance.MainUI.AttendencenAmount = GetResultInt("atdrewardamount", ref arResult);

        // 4. UNKNOWN값 LifeRecharge 시간 
        m_LifeRechargeIntervalSec   =   (ulong)GetResultInt( "rli", ref arResult );

        // The server sends this interval in milliseconds. It is stored in seconds as a float, so
        // 1500 becomes 1.5f.
        int nSwitchInterval = GetResultInt("switchinterval", ref arResult);
        m_switchInterval = nSwitchInterval / 1000.0f;

        int nGiftfuelInterval = GetResultInt("gifti", ref arResult);
        // Unlike switchinterval, gifti is stored without conversion, in whatever unit the server
        // sends. A value of 1500 stays 1500 here, while the same number as switchinterval becomes
        // 1.5.
        m_giftfuelInterval =  nGiftfuelInterval;
        
        // 5. 랭킹 초기화시간
        m_tmRankResetTime   =   (ulong)GetResultInt( "rrs", ref arResult );
        // "servertime" is read a second time here. RefreshServerTime and the rank countdown below
        // use this value.
        m_tmCurrentTime     =   (ulong)GetResultInt( "servertime", ref arResult );
        // serverweek stays an int. The last-week popup check at the end of the method compares it
        // with PlayerInfo.LastWeekRankConfirm after SetPlayerInfo has run.
        m_tmCurrentWeek     =   GetResultInt("serverweek", ref arResult);

        // This runs only after the deletion check has passed, so a deleted account returns before
        // the server time is refreshed here. Both servertime reads take the same key from the same
        // reply.
        RefreshServerTime(m_tmCurrentTime);

        
        // Both operands are ulong. The result is the seconds left until the rank reset, provided
        // "rrs" is not earlier than "servertime".
        m_tmRankResetRemainTime =   m_tmRankResetTime - m_tmCurrentTime;
        
        // cvt is stored as-is. Nothing else in this method reads m_tmVicResetTime, and unlike the
        // rank reset time, no remaining time is derived from it here.
        m_tmVicResetTime    =   (ulong)GetResultInt( "cvt", ref arResult);
        
        // These life and pilot-card values are written onto PlayerInfo before any table is loaded,
        // and before SetPlayerInfo applies the player record at the end of the method.
        PlayerInfo.LifeUseDateTime =   (ulong)GetResultInt( "lifeusetime", ref arResult );
        m_tmChargeLifeTime  =   GetResultInt( "lifechargelefttime", ref arResult );
        
        PlayerInfo.CanIUsePCardReward       =   GetResultInt("pcardre", ref arResult);
        // 3. 메세지 갯수 
        int iMsgCount   =   GetResultInt( "lmcnt", ref arResult );
        // Mail is parsed only when the server reports a positive count. The count is not compared
        // with the number of entries actually found.
        if ( 0 < iMsgCount ) {
            // 4. 메세지 
            string[]    arrStringMessage        =   null;
            // Entries are separated by ",". Each entry holds six ":" fields in this order: sender,
            // send time, type, amount, message type, message text.
            Explode( ",", GetResultString("lmsg", ref arResult ), ref arrStringMessage);
        
            // A null array from Explode is treated as no mail, even when the count was positive.
            // Entries are appended to DataTable.Instance.m_MsgData, which this method never
            // clears, so the list keeps whatever it held before this reply.
            if( null != arrStringMessage ) {
                for( int i = 0; i < arrStringMessage.Length; ++i ) {
                    string      strMessageSet   =   arrStringMessage[i];
    
                    string[]    strMessage      =   null;
                    Explode( ":", strMessageSet, ref strMessage );

                    if( null != strMessage ) {
                        Msgdata     newMsgdata  =   new Msgdata();
                        newMsgdata.senderId     =   strMessage[0];
                        newMsgdata.sendDateTime =   0;
                        // An entry whose send time does not parse as ulong is skipped whole, so a
                        // mail with a bad date never reaches m_MsgData.
                        if( ulong.TryParse( strMessage[1], out newMsgdata.sendDateTime ) == false ) {
                            continue;
                        }
                            
                        newMsgdata.type         =   strMessage[2];
                        // Likewise, an entry is dropped if its amount is not an int.
                        if( int.TryParse( strMessage[3], out newMsgdata.amount ) == false ) {
                            continue;
                        }
                        newMsgdata.msgtype      =   strMessage[4];
                        // Only the message text goes through Localize. Sender, type and message
                        // type are stored as raw strings, and no mail field is URL-unescaped,
                        // unlike the notice and event texts below. For an entry
                        // "a:1700:G:50:sys:hi", the sender is a, the time 1700, the type G, the
                        // amount 50, the message type sys and the text hi.
                        newMsgdata.customMsg.Localize( strMessage[5] );
                        // Appended without any duplicate check, so the same mail sent twice in the
                        // list is added twice.
                        DataTable.Instance.m_MsgData.Add(newMsgdata);
                    }
                }
            }
        }

        // 1. NoticeCount(unknown) Value  
        int nNoticeCount    =   GetResultInt("noticecnt", ref arResult);
        // Notices follow the same pattern: a positive count gates parsing a ","-separated list of
        // ":"-separated records.
        if ( 0 < nNoticeCount ) {
            // 2. NoticeData Value
            string[]    arrayStringNoticeData      =   null;
            // The count and the "notice" list are not cross-checked. With a positive count,
            // whatever records parse are stored, whether there are more or fewer than the count.
            // m_NoticeData is not cleared in this method, so a number stored by an earlier fill
            // keeps its earlier record.
            Explode( ",", GetResultString("notice", ref arResult), ref arrayStringNoticeData);

            if( null != arrayStringNoticeData ) {
                for( int i = 0; i < arrayStringNoticeData.Length; ++i ) {
                    string      strNoticeSet   =   arrayStringNoticeData[i];
            
                    string[]    arrayNoticeData   =   null;
                    Explode( ":", strNoticeSet, ref arrayNoticeData );

                    if( null != arrayNoticeData ) {
                        NoticeData     newNoticeData  =   new NoticeData();
                        // Field order in a notice record: 0 number, 1 platform, 2 enable, 3 title,
                        // 4 type, 5 contents, 6 link. Text fields are URL-escaped UTF-8.
                        int.TryParse( arrayNoticeData[0], out newNoticeData.Number);
                        
                        // Type and platform are unescaped but not localized. Title and contents
                        // are unescaped first and then passed to Localize, so Localize receives
                        // plain UTF-8 text. The link is unescaped and stored as it is.
                        newNoticeData.Type      =   WWW.UnEscapeURL(arrayNoticeData[4], System.Text.Encoding.UTF8);
                        newNoticeData.platform  =   WWW.UnEscapeURL(arrayNoticeData[1], System.Text.Encoding.UTF8);
                        newNoticeData.Title.Localize(   WWW.UnEscapeURL(arrayNoticeData[3], System.Text.Encoding.UTF8)   );
                        newNoticeData.Contents.Localize(    WWW.UnEscapeURL(arrayNoticeData[5], System.Text.Encoding.UTF8)   );
                        newNoticeData.Link      =   WWW.UnEscapeURL(arrayNoticeData[6], System.Text.Encoding.UTF8);
                        // If Number or Enable fails to parse, it stays 0. An Enable of 0 means the
                        // notice is not stored below.
                        int.TryParse( arrayNoticeData[2], out newNoticeData.Enable);
                        
                        // Only enabled notices are kept. The first record with a given number
                        // wins, and later ones with the same number are ignored.
                        if( DataTable.Instance.m_NoticeData.ContainsKey(newNoticeData.Number) == false
                            && newNoticeData.Enable == 1) {
                            DataTable.Instance.m_NoticeData.Add(newNoticeData.Number , newNoticeData);
                        }
                    }
                }
            }
        }


        // 이벤트 데이터
        string[]    arrayStringEventData        =   null;
        // Events are separated by "|". Each event is a ","-list of "Name:Value" pairs, looked up
        // by name, so field order inside an event does not matter.
        Explode( "|", GetResultString("event", ref arResult), ref arrayStringEventData);
        
        // Events have no count gate: the list is parsed whenever the "event" value splits into
        // anything. m_Event is not cleared in this method.
        if( null != arrayStringEventData ) {
            for( int i = 0; i < arrayStringEventData.Length; ++i ) {
                string      strEventSet   =   arrayStringEventData[i];
                
                string[]    arrayEventData   =   null;
                Explode( ",", strEventSet, ref arrayEventData );
                
                if( null != arrayEventData ) {
                    EventData     newEventData  =   new EventData();
                    
                    // The same GetResultString and GetResultInt used on arResult read each event
                    // field by name, here with ":" as the name-value separator. An event missing a
                    // field gets whatever those helpers return for an absent name. No event is
                    // rejected for a missing field, and Enable is stored without being checked.
                    newEventData.Event_Type      =   GetResultString("EventType", ref arrayEventData, ":");
                    newEventData.Enable      =   GetResultInt("Enable", ref arrayEventData, ":");
                    newEventData.OS      =   GetResultString("OS", ref arrayEventData, ":");
                    
                    // Display texts and the guide URL are URL-escaped UTF-8 and are unescaped
                    // before they are stored.
                    string strEventName  =   WWW.UnEscapeURL(GetResultString("EventName", ref arrayEventData, ":"), System.Text.Encoding.UTF8);
                    newEventData.EventName.Localize(strEventName);
                    
                    newEventData.NoticeType      =   WWW.UnEscapeURL(GetResultString("NoticeType", ref arrayEventData, ":"), System.Text.Encoding.UTF8);
                    
                    string strNoticeContent  =   WWW.UnEscapeURL(GetResultString("NoticeContent", ref arrayEventData, ":"), System.Text.Encoding.UTF8);
                    newEventData.NoticeContent.Localize(strNoticeContent);
                    
                    newEventData.TargetURL      =   WWW.UnEscapeURL(GetResultString("EventGuidePageURL", ref arrayEventData, ":"), System.Text.Encoding.UTF8);
                    // Dates and times are kept as raw strings. Nothing in this method parses or
                    // validates them, so a malformed date is stored as it came.
                    newEventData.StartDate      =   GetResultString("StartDate", ref arrayEventData, ":");
                    newEventData.EndDate      =   GetResultString("EndDate", ref arrayEventData, ":");
                    newEventData.PeakStartTime_1st      =   GetResultString("PeakStartTime_1st", ref arrayEventData, ":");
                    newEventData.PeakEndTime_1st      =   GetResultString("PeakEndTime_1st", ref arrayEventData, ":");
                    newEventData.RewardItemType_1st      =   GetResultString("RewardItemType_1st", ref arrayEventData, ":");
                    // Besides Enable, only the two peak reward amounts, PlayCount and RewardAmount
                    // are read as ints. Every other event field, including the reward item types,
                    // is kept as a string.
                    newEventData.RewardItemAmount_1st      =   GetResultInt("RewardItemAmount_1st", ref arrayEventData, ":");
                    newEventData.PeakStartTime_2nd      =   GetResultString("PeakStartTime_2nd", ref arrayEventData, ":");
                    newEventData.PeakEndTime_2nd      =   GetResultString("PeakEndTime_2nd", ref arrayEventData, ":");
                    newEventData.RewardItemType_2nd      =   GetResultString("RewardItemType_2nd", ref arrayEventData, ":");
                    newEventData.RewardItemAmount_2nd      =   GetResultInt("RewardItemAmount_2nd", ref arrayEventData, ":");
                    newEventData.StartTime      =   GetResultString("StartTime", ref arrayEventData, ":");
                    newEventData.EndTime      =   GetResultString("EndTime", ref arrayEventData, ":");
                    newEventData.PlayCount      =   GetResultInt("PlayCount", ref arrayEventData, ":");
                    newEventData.RewardType      =   GetResultString("RewardType", ref arrayEventData, ":");
                    newEventData.RewardAmount      =   GetResultInt("RewardAmount", ref arrayEventData, ":");
                    newEventData.StartTime_1st      =   GetResultString("StartTime_1st", ref arrayEventData, ":");
                    newEventData.EndTime_1st      =   GetResultString("EndTime_1st", ref arrayEventData, ":");
                    newEventData.StartTime_2nd      =   GetResultString("StartTime_2nd", ref arrayEventData, ":");
                    newEventData.EndTime_2nd      =   GetResultString("EndTime_2nd", ref arrayEventData, ":");
                    newEventData.TimeType      =   GetResultString("TimeType", ref arrayEventData, ":");
                    newEventData.SaleData      =   GetResultString("SaleData", ref arrayEventData, ":");
                    
                    // Events are keyed by their position in the list, not by any id. The first
                    // event is key 0, and a key already present from an earlier fill is left
                    // unchanged.
                    if( DataTable.Instance.m_Event.ContainsKey(i) == false ) {
                        DataTable.Instance.m_Event.Add(i , newEventData);
                    }
                }
            }
        }

        // 1. 
        m_strItemDataFileHash   =   GetResultString( "ithf", ref arResult);         // 3. Item data hash
        
        // 2. 
        m_strStringDataFileHash =   GetResultString( "sthf", ref arResult);         // 4. String data hash
        
        // 3. 
        m_strRewardDataFileHash =   GetResultString( "rthf", ref arResult);         // 5. Reward data hash
        
        // 4.
        m_strSceneDataFileHash  =   GetResultString( "snthf", ref arResult);        // 6. Scene data hash
        
        // 5.
        m_strMatchingControlDataFileHash =   GetResultString( "mcthf", ref arResult); // 7. matchingcontroll data hash
        
        // 6.
        m_strGlobalMessageDataFileHash   =   GetResultString( "gmthf", ref arResult); // 8. Global Message data hash

        // 7.
        m_strSkinDataFileHash   =   GetResultString( "skthf", ref arResult);        // 9. Skin data hash

        // 8.
        m_strStageDataFileHash  =   GetResultString( "stthf", ref arResult);        // 10. Stage data hash

        // 9.
        m_strPilotCardDataFileHash  =   GetResultString( "pcardthf", ref arResult); // 11. Pilotcard data hash

        // 10.
        m_strNpcDataFileHash    =   GetResultString( "npthf", ref arResult); // 12. Npc data hash


        // 5. 스트링
        // 5_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 5_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        //  - ReservedWordArray <GetString()함수연결> 에 테이블 저장

        string strCachePath =   GameManager.Instance.TableDataPath;
        // The string dictionary is emptied before loading, so string lookups made during the load
        // see only the new table.
        StringDictionary.ClearDictionary();     // 8
        
        // Every table uses the same flow. It is read from its own cache file if the file matches
        // the hash sent by the server. Otherwise it is downloaded, read back from TempTable.cache
        // against the same hash, and rewritten under the table's own cache name, so the next login
        // reads the cache.
        string strTemp         =   ReadDataTableFromFile(strCachePath + "/StringTable.cache", m_strStringDataFileHash);
        // A null or empty read counts as a miss whatever the cause and leads to the download
        // below. When the cache matches, both the download and the cache rewrite are skipped, and
        // strTemp holds the cached text.
        if (string.IsNullOrEmpty(strTemp))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =   GetResultString( "sth", ref arResult);
            strFileName.Trim();
            // The file name comes from the "sth" key while the hash came from "sthf". Every table
            // pairs a name key with the same key plus "f", for example "snth" and "snthf" for
            // scenes or "ith" and "ithf" for items. The URL is the server base, then /automake/,
            // then that name.
            string  strDLPath   =   m_strServerURL + "/automake/"+ strFileName;

            // IsEncryptedPart is false only around the download request and is set back to true
            // right after, before the downloaded table is read.
            IsEncryptedPart     =   false;
            strTemp             =   HttpRequest(strDLPath);
            IsEncryptedPart     =   true;
            // The return value of HttpRequest is replaced here. Only the hash-checked content of
            // TempTable.cache counts as a successful download.
            strTemp             =   ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strStringDataFileHash);
            // If the download is missing or does not match the hash, login stops here with the
            // player reset. All later tables stay unloaded.
            if (string.IsNullOrEmpty(strTemp))  // 문자열 받아오기 실패
            {
                // GameMessage is appended to, not replaced, so text from earlier failures stays in
                // it. This path clears LoginStart and hides the communication UI itself, because
                // the two final calls at the end of the method are never reached.
                GameManager.Instance.GameMessage += "stringData is Empty";
                // Only PlayerInfo is reset on this path. The string dictionary was already cleared
                // above and nothing has been added, so it is left empty. None of the later tables
                // have been touched, so they keep whatever an earlier successful login put there.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/StringTable.cache");
            }
        }

        string[]    arrayStringData        =   null;
		// String records are separated by "*", and each record is "id@text".
		Explode( "*", strTemp, ref arrayStringData); 
        if ((arrayStringData != null)) {
            // arrayStringData 요소에 stringID와 텍스트가 포함되어 있으니 이를 분리하여 StringData에 추가
            int iArrSLen = arrayStringData.Length;
            for (int i = 0; i < iArrSLen; ++i) {
                string[] pairSTemp = null;
                Explode( "@", arrayStringData[i], ref pairSTemp);
                if ((pairSTemp != null)) {
                    int iID = 0;
                    // For example, "120@Hello" stores Hello under the int key 120, and "TITLE@Hi"
                    // stores Hi under the string key "TITLE". "0@Zero" goes to the string key "0"
                    // because the parsed id is 0. A negative id such as "-5" parses as -5 and is
                    // stored under that int key.
                    int.TryParse( pairSTemp[0], out iID);
                    // A numeric id is stored under an int key. A non-numeric id, or the literal
                    // "0", is stored under its string key. An empty id is dropped.
                    if (iID != 0) {
                        StringDictionary.SetDicDictionary( iID, pairSTemp[1]);
                    }else if( !string.IsNullOrEmpty( pairSTemp[0] ) ) {
                        StringDictionary.SetDicDictionary( pairSTemp[0], pairSTemp[1]);
                    }
                }
            }
        }

        // 9. SceneTable 저장
        // 9_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 9_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        //  - SceneData <GetString()함수연결> 에 테이블 저장

        DataTable.Instance.m_SceneData.Clear();
        
        // The scene table uses the same cache-or-download flow, checked against the scene hash.
        string      strTempScene        =   ReadDataTableFromFile(strCachePath + "/SceneTable.cache", m_strSceneDataFileHash);
        if (string.IsNullOrEmpty(strTempScene))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "snth", ref arResult);
            strFileName.Trim();
            string  strDLPath   =       m_strServerURL + "/automake/" + strFileName;

            IsEncryptedPart     =       false;
            // Here HttpRequest's return value is not kept at all. As with the string table, only
            // the TempTable.cache read-back counts, checked against the scene hash.
            HttpRequest(strDLPath);
            IsEncryptedPart     =       true;
            strTempScene        =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strSceneDataFileHash);
            if (string.IsNullOrEmpty(strTempScene))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::SceneDataTable IsNullOREmpty : Line 2720\n";
                // By this point the string dictionary has been loaded, and it stays loaded. The
                // scene map was cleared before the cache read, so this path returns with
                // m_SceneData empty.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/SceneTable.cache");
            }
        }
        
        DataTable.Instance.m_SceneData.Clear();
        string[]    arrayStrSceneData       =    null;
        // Scene records are "key@fields", where fields is a "|"-list of "Name:Value" pairs. A
        // record with no "@" part is parsed from "NO_DATA" instead.
        Explode("*", strTempScene, ref arrayStrSceneData);
        
        if ((arrayStrSceneData != null)) {
            for (int i = 0; i < arrayStrSceneData.Length; ++i) {
                string[]    arraySceneData  =   null;
                Explode("@", arrayStrSceneData[i], ref arraySceneData);
                
                if ((arraySceneData != null)) {
                    string strSceneData =   ((arraySceneData.Length > 1)    ?   arraySceneData[1]   :   "NO_DATA");
                    string[]    arrSceneDataSplit   =   null;
                    // For a record "7@Index:7|Name:Intro|Speech:2", the part after "@" splits into
                    // "Index:7", "Name:Intro" and "Speech:2", which the GetResult calls below
                    // search by name with ":". The text before "@" is not used, and the key is the
                    // Index field.
                    Explode("|", strSceneData, ref arrSceneDataSplit);

                    if (arrSceneDataSplit != null) {
                        SceneData scs = new SceneData();

                        // No row is rejected for a missing column. Each field takes whatever the
                        // GetResult helpers return for an absent name, and the row is still stored
                        // if its Index is new.
                        scs.Index                   =   GetResultInt( "Index", ref arrSceneDataSplit, ":" );
                        scs.Name                    =   GetResultString( "Name", ref arrSceneDataSplit, ":" );
                        scs.PilotType               =   GetResultInt( "PilotType", ref arrSceneDataSplit, ":" );
                        scs.ConversationState       =   GetResultInt( "ConversationState", ref arrSceneDataSplit, ":" );
                        scs.Condition               =   GetResultString( "Condition", ref arrSceneDataSplit, ":" );
                        scs.CharacterIndex          =   GetResultInt( "CharacterIndex", ref arrSceneDataSplit, ":" );
                        scs.SceneType               =   GetResultString( "SceneType", ref arrSceneDataSplit, ":" );
                        scs.SceneOrder              =   GetResultInt( "SceneOrder", ref arrSceneDataSplit, ":" );
                        scs.BResource               =   GetResultString( "BResource", ref arrSceneDataSplit, ":" );
                        // The scene resource is read from the "AOSSreource" column, spelled
                        // exactly as the table header is spelled.
                        scs.Sresource               =   GetResultString( "AOSSreource", ref arrSceneDataSplit, ":" );
                        scs.Speech                  =   GetResultInt( "Speech", ref arrSceneDataSplit, ":" );

                        // The first record for a scene Index wins, and later duplicates are
                        // ignored.
                        if (!DataTable.Instance.m_SceneData.ContainsKey(scs.Index)) {
                            DataTable.Instance.m_SceneData.Add(scs.Index , scs);
                        }
                    }
                }
            }
        }

        // 16. MatchingRule 저장
        // 10_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 10_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        
        DataTable.Instance.m_MatchinRuleData.Clear();
        
        // The matching rules are cached in GearCostTable.cache and checked against the
        // matching-control hash.
        string      strTempMatching =   ReadDataTableFromFile(strCachePath + "/GearCostTable.cache", m_strMatchingControlDataFileHash);
        if (string.IsNullOrEmpty(strTempMatching))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "mcth", ref arResult);
            strFileName.Trim();
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            // This download passes string.Empty as a second argument. The string, scene and NPC
            // downloads use the one-argument form. Matching, global message, reward, item, skin,
            // stage and pilot card use this two-argument form.
            HttpRequest(strDLPath,string.Empty);
            IsEncryptedPart     =       true;
            strTempMatching     =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strMatchingControlDataFileHash);
            if (string.IsNullOrEmpty(strTempMatching))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::GearCost IsNullOREmpty : Line 2826\n";
                // Strings and scenes are already loaded when this path returns. m_MatchinRuleData
                // was cleared above and stays empty, while BossFighter keeps whatever it held,
                // since this method never clears it.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/GearCostTable.cache");
            }
        }

        string[]    arrayStrMatching        =   null;

        // Matching rules use the same "*", "@", "|" and ":" layout as the scene table.
        Explode("*", strTempMatching, ref arrayStrMatching);
        
        if ((arrayStrMatching != null)) {
            for (int i = 0; i < arrayStrMatching.Length; ++i) {
                string[]    arrayMatchingData   =   null;
                Explode("@", arrayStrMatching[i], ref arrayMatchingData);
                
                if ((arrayMatchingData != null)) {
                    // Unlike the scene and global message tables, there is no "NO_DATA" fallback
                    // here. Every record must contain an "@".
                    string strMatchingData   =   arrayMatchingData[1];
                    string[]    arrMatchingSplit   =   null;
                    Explode("|", strMatchingData, ref arrMatchingSplit);

                    if (arrMatchingSplit != null) {
                        MatchingRule mtrs = new MatchingRule();

                        mtrs.Index                  =   GetResultInt( "Index", ref arrMatchingSplit, ":" );
                        mtrs.Type                   =   GetResultInt( "Type", ref arrMatchingSplit, ":" );
                        mtrs.MinWinCnt              =   GetResultInt( "MinWinCnt", ref arrMatchingSplit, ":" );
                        mtrs.MaxWinCnt              =   GetResultInt( "MaxWinCnt", ref arrMatchingSplit, ":" );
                        mtrs.NpcIndex               =   GetResultInt( "NpcIndex", ref arrMatchingSplit, ":" );
                        mtrs.LevelWidth             =   GetResultInt( "LevelWidth", ref arrMatchingSplit, ":" );
                        mtrs.SkinDisplayType        =   GetResultInt( "SkinDisplayType", ref arrMatchingSplit, ":" );
                        mtrs.PilotResource          =   GetResultString( "PilotResource", ref arrMatchingSplit, ":" );
                        mtrs.UserIncountPct         =   GetResultInt( "UserIncountPct", ref arrMatchingSplit, ":" );
                        mtrs.AOSMatchingGearCoastMin =   GetResultInt( "AOSMatchingGearCoastMin", ref arrMatchingSplit, ":" );
                        mtrs.AOSMatchingGearCoastMax =   GetResultInt( "AOSMatchingGearCoastMax", ref arrMatchingSplit, ":" );

                        // Type 2 rows go to BossFighter, keyed by MaxWinCnt. All other types go to
                        // m_MatchinRuleData, keyed by Index. BossFighter is not cleared in this
                        // method, so keys left from an earlier login keep their old entry.
                        if(mtrs.Type == 2) {
                            // For example, two Type 2 rows with MaxWinCnt 10 keep only the first
                            // in BossFighter. A Type 1 row with Index 10 still enters
                            // m_MatchinRuleData, because the two maps are separate. Type 2 rows
                            // never enter m_MatchinRuleData, even when their Index is free.
                            if (!DataTable.Instance.BossFighter.ContainsKey(mtrs.MaxWinCnt)) {
                                DataTable.Instance.BossFighter.Add(mtrs.MaxWinCnt , mtrs);
                            }
                        }
                        else {
                            if (!DataTable.Instance.m_MatchinRuleData.ContainsKey(mtrs.Index)) {
                                DataTable.Instance.m_MatchinRuleData.Add(mtrs.Index , mtrs);
                            }
                        }
                    }
                }
            }
        }

        // 18. GlobalMessage 데이터 저장
        // 10_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 10_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        //  - GlobalMessage <GetString()함수연결> 에 테이블 저장
        
        string      strTempGM   =   ReadDataTableFromFile(strCachePath + "/GlobalMessageTable.cache", m_strGlobalMessageDataFileHash);
        if (string.IsNullOrEmpty(strTempGM))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "gmth", ref arResult);
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            HttpRequest(strDLPath,string.Empty);
            // Here the read-back happens before IsEncryptedPart is restored. The string, scene and
            // matching tables restore the flag first. The same ordering difference appears in the
            // reward and item tables.
            strTempGM           =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strGlobalMessageDataFileHash);
            IsEncryptedPart     =       true;

            if (string.IsNullOrEmpty(strTempGM))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::GlobalMessage IsNullOREmpty : Line 3171\n";
                // When this path returns, the string, scene and matching tables are loaded. The
                // global message buckets still hold their previous contents, because they are
                // cleared only after a successful read.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/GlobalMessageTable.cache");
            }
        }
         
        // All global message buckets are cleared before refilling. The array holds one dictionary
        // for each EGlobalMessageType.
        for ( int index = 0 ; index <  DataTable.Instance.m_GlobalMessageData.Length ; index++ )
        {
			// Each bucket is emptied in place rather than replaced, so the same dictionary objects
			// are refilled below.
			DataTable.Instance.m_GlobalMessageData[index].Clear();
        }

        string[]    arrayStrGM        =   null;

        Explode("*", strTempGM, ref arrayStrGM);
        
        if ((arrayStrGM != null)) {
            for (int i = 0; i < arrayStrGM.Length; ++i) {
                string[]    arrayGMData   =   null;
                Explode("@", arrayStrGM[i], ref arrayGMData);
                
                if ((arrayGMData != null)) {
                    string strGMData   =   ((arrayGMData.Length > 1)    ?   arrayGMData[1]  :   "NO_DATA");
                    string[]    arrGMSplit  =   null;
                    Explode("|", strGMData, ref arrGMSplit);

                    if (arrGMSplit != null) {
                        GlobalMessageData gdg = new GlobalMessageData();

                        gdg.Messagetype            =   GetResultString( "Messagetype", ref arrGMSplit, ":" );
                        gdg.Index            =   GetResultInt( "Index", ref arrGMSplit, ":" );
                        gdg.TypeCount            =   GetResultInt( "TypeCount", ref arrGMSplit, ":" );
                        gdg.StringNum            =   GetResultInt( "StringNum", ref arrGMSplit, ":" );

                        string strOutputType =   GetResultString( "OutputType", ref arrGMSplit, ":");

                        // Rows whose OutputType is not IN, OUT or INOUT are skipped before any
                        // bucket is touched.
                        if (strOutputType == "IN") {
                            // Only the exact uppercase strings match. "in" or "Inout" fall through
                            // to the skip, and the row is dropped even though its other fields
                            // were already read.
                            gdg.eOutputType         =   EGlobalMessageOutputType.IN;
                        }
                        else if (strOutputType == "OUT") {
                            gdg.eOutputType         =   EGlobalMessageOutputType.OUT;
                        }
                        else if (strOutputType == "INOUT") {
                            gdg.eOutputType         =   EGlobalMessageOutputType.INOUT;
                        }
                        else {
                            continue;
                        }
                        
                        // The Messagetype letter selects the bucket: L level, V victory, F
                        // aircraft, W turret, S skin, P pilot card. Within a bucket the first row
                        // for a TypeCount wins, and unknown letters are dropped.
                        if ( gdg.Messagetype == "L" ) {
                            // eType is set only when the row is stored, so each stored entry's
                            // eType matches its bucket. For example, an "L" row with TypeCount 10
                            // lands in LEVEL under 10, and a later "L" row with TypeCount 10 is
                            // ignored. A "V" row with TypeCount 10 is still stored in VICTORY.
                            if (!DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.LEVEL].ContainsKey(gdg.TypeCount)) {
                                gdg.eType           =   EGlobalMessageType.LEVEL;
                                DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.LEVEL].Add(gdg.TypeCount , gdg);
                            }
                        }
                        else if ( gdg.Messagetype == "V" ) {
                            if (!DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.VICTORY].ContainsKey(gdg.TypeCount)) {
                                gdg.eType           =   EGlobalMessageType.VICTORY;
                                DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.VICTORY].Add(gdg.TypeCount , gdg);
                            }
                        }
                        else if ( gdg.Messagetype == "F" ) {
                            if (!DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.AIRCRAFTE].ContainsKey(gdg.TypeCount)) {
                                gdg.eType           =   EGlobalMessageType.AIRCRAFTE;
                                DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.AIRCRAFTE].Add(gdg.TypeCount , gdg);
                            }
                        }
                        else if ( gdg.Messagetype == "W" ) {
                            if (!DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.TURRET].ContainsKey(gdg.TypeCount)) {
                                gdg.eType           =   EGlobalMessageType.TURRET;
                                DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.TURRET].Add(gdg.TypeCount , gdg);
                            }
                        }
                        else if ( gdg.Messagetype == "S" ) {
                            if (!DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.SKIN].ContainsKey(gdg.TypeCount)) {
                                gdg.eType           =   EGlobalMessageType.SKIN;
                                DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.SKIN].Add(gdg.TypeCount , gdg);
                            }
                        }
                        else if ( gdg.Messagetype == "P" ) {
                            if (!DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.PILOTCARD].ContainsKey(gdg.TypeCount)) {
                                gdg.eType           =   EGlobalMessageType.PILOTCARD;
                                DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.PILOTCARD].Add(gdg.TypeCount , gdg);
                            }
                        }
                        else {
                        }
                    }
                }
            }
        }

        // 20. VictoryReward 데이터 저장
        // 11_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 11_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        //  - RewardData <GetString()함수연결> 에 테이블 저장
        
        string      strTempReward       =   ReadDataTableFromFile(strCachePath + "/RewardTable.cache", m_strRewardDataFileHash);
        if (string.IsNullOrEmpty(strTempReward))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName     =       GetResultString( "rth", ref arResult);
            string  strDLPath       =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart         =       false;
            HttpRequest(strDLPath,string.Empty);
            strTempReward           =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strRewardDataFileHash);
            IsEncryptedPart         =       true;

            if (string.IsNullOrEmpty(strTempReward))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::Reward IsNullOREmpty : Line 2923\n";
                // When this path returns, the reward maps have not been cleared yet, since their
                // Clear calls come after the read. Every reward map keeps its previous contents.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/RewardTable.cache");
            }
        }
        
        // Only the victory, rank and level reward maps are cleared here. The invite, mission,
        // survival, weekly and contribution maps keep earlier keys, and the ContainsKey checks
        // below leave those entries in place.
        DataTable.Instance.m_mapRewardVictory.Clear();
        DataTable.Instance.m_mapRewardRank.Clear();
        DataTable.Instance.m_mapRewardLevel.Clear();
        
        string[]    arrayStrReward          =   null;
        
        Explode("*", strTempReward, ref arrayStrReward);
        
        // One dictionary serves every record. The reward objects receive ints and strings read out
        // of it, so clearing it for the next record does not change rows already stored.
        Dictionary<string, string> dicRd = new Dictionary<string, string>();

        if ((arrayStrReward != null)) {
            int iAtS2dLen = arrayStrReward.Length;
            // Starts at 1 on each run of this method and is shared across the whole reward table,
            // but only SURVIVAL rows advance it.
            int iRewardSeq = 1;
            for (int i = 0; i < iAtS2dLen; ++i) {
                // Parsing starts just after the first "@". Each GetNextString2 call yields one
                // field name and value and advances iLoopValue. A value of -1 ends the record.
                int iLoopValue = arrayStrReward[i].IndexOf('@') + 1;
                // The reused dictionary is cleared for each record, so a field missing from a
                // record cannot inherit the previous record's value.
                dicRd.Clear();
                // If a record has no "@", IndexOf returns -1 and iLoopValue starts at 0, so
                // parsing begins at the record's first character instead of the record being
                // skipped. For a record whose first "@" is at position 2, parsing begins at
                // position 3.
                while (iLoopValue != -1) {
                    // 문자열 변수 X 2개가 필요
                    string strU2DField = string.Empty; // 골뱅이(@) 앞
                    string strU2DValue = GetNextString2( ref arrayStrReward[i], ref iLoopValue, ref strU2DField); //골뱅이(@) 뒤
                    // A repeated field name in one record overwrites the earlier value, so the
                    // last occurrence wins.
                    dicRd[strU2DField] = strU2DValue;
                    // Checking after the store keeps the last pair, the one returned together with
                    // -1, before the loop ends.
                    if (iLoopValue == -1) {
                        break;
                    }
                }

                // The reward "Type" column selects the target map. Each map uses its own key:
                // VicCount, Index, Level, Index, Index, a sequence number, WRRank and Index.
                string strU2DValue2  = GetMapString( "Type", ref dicRd);
                // Type matching is case-sensitive. The reward types are uppercase except
                // "Contribution". A row whose Type matches no branch, or an ATTANDANCE row, is
                // read into dicRd and then dropped without error.
                if (strU2DValue2 == "VICTORY") {

                    REWARD_VICTORY rdv = new REWARD_VICTORY();
                    rdv.Index           =   GetMapInt("Index", ref dicRd);
                    rdv.Name            =   GetMapString("Name", ref dicRd);
                    rdv.Type            =   GetMapString("Type", ref dicRd);
                    rdv.VicCount        =   GetMapInt("VicCount", ref dicRd);
                    rdv.VicOnOff        =   GetMapInt("VicOnOff", ref dicRd);
                    rdv.VicGPrice       =   GetMapInt("VicGPrice", ref dicRd);
                    rdv.VicMPrice       =   GetMapInt("VicMPrice", ref dicRd);
                    rdv.VicAddScore     =   GetMapInt("VicAddScore", ref dicRd);
                    rdv.VicRewardItem1  =   GetMapString("VicRewardItem1", ref dicRd);
                    rdv.VicRewardAmount1    =   GetMapInt("VicRewardAmount1", ref dicRd);
                    rdv.VicRewardItem2  =   GetMapString("VicRewardItem2", ref dicRd);
                    rdv.VicRewardAmount2    =   GetMapInt("VicRewardAmount2", ref dicRd);
                    rdv.VicRewardItem3  =   GetMapString("VicRewardItem3", ref dicRd);
                    rdv.VicRewardAmount3    =   GetMapInt("VicRewardAmount3", ref dicRd);
                    rdv.BossRewardItem  =   GetMapInt("BossRewardItem", ref dicRd);
                    rdv.BossRewardItemValue =   GetMapInt("BossRewardItemValue", ref dicRd);
                    rdv.BossRewardMailBoxString =   GetMapInt("BossRewardMailBoxString", ref dicRd);
                    rdv.BossRewardPopupString   =   GetMapInt("BossRewardPopupString", ref dicRd);

                    // For example, two rows with VicCount 5 store only the first. A third row with
                    // VicCount 6 gets its own entry even if its Index repeats an earlier row's.
                    if (!DataTable.Instance.m_mapRewardVictory.ContainsKey(rdv.VicCount)) {
                        DataTable.Instance.m_mapRewardVictory.Add(rdv.VicCount, rdv);
                    }

                }
                else if (strU2DValue2 == "RANK") {

                    REWARD_RANK rdr = new REWARD_RANK();
                    rdr.Index       =   GetMapInt("Index", ref dicRd);
                    rdr.Name        =   GetMapString("Name", ref dicRd);
                    rdr.Type        =   GetMapString("Type", ref dicRd);
                    rdr.HPRange     =   GetMapString("HPRange", ref dicRd);
                    rdr.RankText    =   GetMapString("RankText", ref dicRd);
                    rdr.RankAddScoreRage    =   GetMapString("RankAddScoreRage", ref dicRd);

                    if (!DataTable.Instance.m_mapRewardRank.ContainsKey(rdr.Index)) {
                        DataTable.Instance.m_mapRewardRank.Add(rdr.Index, rdr);
                    }

                }
                else if (strU2DValue2 == "LEVEL") {

                    REWARD_LEVEL rdl = new REWARD_LEVEL();
                    rdl.Index               =   GetMapInt("Index", ref dicRd);
                    rdl.Name                =   GetMapString("Name", ref dicRd);
                    rdl.Type                =   GetMapString("Type", ref dicRd);
                    rdl.Level               =   GetMapInt("Level", ref dicRd);
                    rdl.LevelAddScore       =   GetMapInt("LevelAddScore", ref dicRd);
                    rdl.NewRewardTextIndex  =   GetMapInt("NewRewardTextIndex", ref dicRd);

                    // Keyed by Level rather than Index. Two rows sharing an Index but with
                    // different levels are both kept, and two rows for the same level keep only
                    // the first.
                    if (!DataTable.Instance.m_mapRewardLevel.ContainsKey(rdl.Level)) {
                        DataTable.Instance.m_mapRewardLevel.Add(rdl.Level, rdl);
                    }

                }
                else if (strU2DValue2 == "INVITEEVENT") {

                    REWARD_INVITE rin = new REWARD_INVITE();
                    rin.Index       =   GetMapInt("Index", ref dicRd);
                    rin.Name        =   GetMapString("Name", ref dicRd);
                    rin.Type        =   GetMapString("Type", ref dicRd);
                    rin.InviteCount =   GetMapInt("InviteCount", ref dicRd);
                    rin.InviteRewardItem    =   GetMapString("InviteRewardItem", ref dicRd);
                    rin.InviteRewardAmount  =   GetMapInt("InviteRewardAmount", ref dicRd);

                    if (!DataTable.Instance.m_mapRewardInvite.ContainsKey(rin.Index)) {
                        DataTable.Instance.m_mapRewardInvite.Add(rin.Index, rin);
                    }

                }
                else if (strU2DValue2 == "ATTANDANCE") {

                }
                else if (strU2DValue2 == "MISSION") {

                    REWARD_MISSION rarm = new REWARD_MISSION();
                    rarm.Index          =   GetMapInt("Index", ref dicRd);
                    rarm.Name           =   GetMapString("Name", ref dicRd);
                    rarm.Type           =   GetMapString("Type", ref dicRd);
                    // Gold and experience come from the MsGRewardAmount and MsXRewardAmount
                    // columns.
                    rarm.MissionGoldReward   =   GetMapInt("MsGRewardAmount", ref dicRd);
                    rarm.MissionExpReward   =   GetMapInt("MsXRewardAmount", ref dicRd);

                    if (!DataTable.Instance.m_mapRewardMission.ContainsKey(rarm.Index)) {
                        DataTable.Instance.m_mapRewardMission.Add(rarm.Index, rarm);
                    }

                }
                else if (strU2DValue2 == "SURVIVAL") {

                    REWARD_SURVIVAL rmrl = new REWARD_SURVIVAL();
                    rmrl.Index                      =   GetMapInt("Index", ref dicRd);
                    rmrl.Name                       =   GetMapString("Name", ref dicRd);
                    rmrl.Type                       =   GetMapString("Type", ref dicRd);
                    rmrl.SurvivalRewardItem    =   GetMapString("SurvivalRewardItem", ref dicRd);
                    rmrl.SurvivalRewardAmount  =   GetMapInt("SurvivalRewardAmount", ref dicRd);
                    rmrl.SurvivalAddScore       =   GetMapInt("SurvivalAddScore", ref dicRd);

                    // Survival rewards are keyed by load order starting at 1, not by Index. The
                    // counter moves only when a row is added, so the keys stay 1, 2, 3 and so on
                    // with no gaps.
                    if (!DataTable.Instance.m_mapRewardSurvival.ContainsKey(iRewardSeq)) {
                        DataTable.Instance.m_mapRewardSurvival.Add(iRewardSeq, rmrl);
                        iRewardSeq++;
                    }
                }
                else if (strU2DValue2 ==  "WEEKLY") {

                    REWARD_WEEKLY rw = new REWARD_WEEKLY();
                    rw.Index                =   GetMapInt("Index", ref dicRd);
                    rw.WRRank               =   GetMapInt("WRRank", ref dicRd);
                    rw.WRReward             =   GetMapString("WRReward", ref dicRd);
                    rw.WRRewardTitle        =   GetMapString("WRRewardTitle", ref dicRd);
                    rw.WRRewardAmount    =   GetMapInt("WRRewardAmount", ref dicRd);

                    // Weekly rows read no Name or Type column. They are keyed by WRRank, so a
                    // rank-1 row and a rank-2 row are separate entries, while a repeated rank
                    // keeps the first.
                    if (!DataTable.Instance.m_mapRewardWeekly.ContainsKey(rw.WRRank)) {
                        DataTable.Instance.m_mapRewardWeekly.Add(rw.WRRank, rw);
                    }
                }
                else if (strU2DValue2 == "Contribution")  {

                    // Contribution rows read no Type column, unlike the other reward kinds, and
                    // they are keyed by Index.
                    REWARD_CONTRIBUTION rc = new REWARD_CONTRIBUTION();
                    rc.Index                    =   GetMapInt("Index", ref dicRd);
                    rc.Name                     =   GetMapString("Name", ref dicRd);
                    rc.ContributionOrder        =   GetMapInt("ContributionOrder", ref dicRd);
                    rc.MinContributionValue     =   GetMapInt("MinContributionValue", ref dicRd);
                    rc.MaxContributionValue     =   GetMapInt("MaxContributionValue", ref dicRd);
                    rc.ContributionTitle        =   GetMapString("ContributionTitle", ref dicRd);
                    rc.ContributionTitleID      =   GetMapInt("ContributionTitleID", ref dicRd);
                    rc.ContributionRewardIndex  =   GetMapInt("ContributionRewardIndex", ref dicRd);

                    if (!DataTable.Instance.m_mapRewardContribution.ContainsKey(rc.Index)) {
                        DataTable.Instance.m_mapRewardContribution.Add(rc.Index, rc);
                    }
                }
            }
        }

        // Npc 저장
        DataTable.Instance.m_mapNpcData.Clear();
        
        // The NPC table is cleared above, before its cache or download is read, so a failed load
        // leaves it empty.
        string strTempNpc = ReadDataTableFromFile(strCachePath + "/NpcTable.cache", m_strNpcDataFileHash);
        if (string.IsNullOrEmpty(strTempNpc))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "npth", ref arResult);
            strFileName.Trim();
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            // As in the string table, the HTTP result is discarded in favour of the hash-checked
            // TempTable.cache. This failure path adds no GameMessage text.
            strTempNpc          =       HttpRequest(strDLPath);
            IsEncryptedPart     =       true;

            strTempNpc          =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strNpcDataFileHash);
            if (string.IsNullOrEmpty(strTempNpc))  // 문자열 받아오기 실패
            {
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/NpcTable.cache");
            }
        }
        
        string[]    arrayStrNpcData        =   null;

        Explode("*", strTempNpc, ref arrayStrNpcData);
        Dictionary<string, string> dicNpcData = new Dictionary<string, string>();
        
        if ((arrayStrNpcData != null)) {
            for (int i = 0; i < arrayStrNpcData.Length; ++i) {
                int iLoopValue = arrayStrNpcData[i].IndexOf('@') + 1;
                dicNpcData.Clear();
                
                while (iLoopValue != -1) { // -1이 아니라면 골뱅이가 더 있음. 처음 문자열의 끝에 골뱅이가 있으므로 현재 while문 한번에 1개의 데이터 처리
                    string strU2DField = string.Empty; // 골뱅이(@) 앞
                    string strU2DValue = GetNextString2( ref arrayStrNpcData[i], ref iLoopValue, ref strU2DField); //골뱅이(@) 뒤
                    dicNpcData[strU2DField] = strU2DValue;
                    if (iLoopValue == -1) {
                        break;
                    }
                }

                // Unlike the reward and item tables, there is no Type switch. Every record becomes
                // an NPCData keyed by its Index.
                NPCData npd = new NPCData();
                npd.Index       =   GetMapInt("Index", ref dicNpcData);
                npd.Name        =   GetMapString("Name", ref dicNpcData);
                npd.NameID        =   GetMapInt("NameID", ref dicNpcData);
                npd.NPCType     =   GetMapString("NPCType", ref dicNpcData);
                npd.NPCSubType   =   GetMapString("NPCSubType", ref dicNpcData);
                npd.RaidType    =   GetMapString("RaidType", ref dicNpcData);
                npd.NPCLevel     =   GetMapInt("NPCLevel", ref dicNpcData);
                npd.MINUBHPPCT  =   GetMapInt("MINUBHPPCT", ref dicNpcData);
                npd.MAXUBHPPCT   =   GetMapInt("MAXUBHPPCT", ref dicNpcData);
                npd.MINUBMOVPCT  =   GetMapInt("MINUBMOVPCT", ref dicNpcData);
                npd.MAXUBMOVPCT  =   GetMapInt("MAXUBMOVPCT", ref dicNpcData);
                npd.MINUBATPCT    =   GetMapInt("MINUBATPCT", ref dicNpcData);
                npd.MAXUBATPCT   =   GetMapInt("MAXUBATPCT", ref dicNpcData);
                npd.FaceslotResource =   GetMapString("FaceslotResource", ref dicNpcData);
                npd.Cresource    =   GetMapString("Cresource", ref dicNpcData);
                npd.FighterSkinIndex =   GetMapInt("FighterSkinIndex", ref dicNpcData);
                npd.FighterUp    =   GetMapInt("FighterUp", ref dicNpcData);
                npd.Hp          =   GetMapInt("Hp", ref dicNpcData);
                npd.SubHp       =   GetMapInt("SubHp", ref dicNpcData);
                npd.Movement    =   GetMapInt("Movement", ref dicNpcData);
                npd.TurretIndex  =   GetMapInt("TurretIndex", ref dicNpcData);
                npd.TurretUp     =   GetMapInt("TurretUp", ref dicNpcData);
                npd.TurretDmgScale   =   GetMapInt("TurretDmgScale", ref dicNpcData);
                npd.TurretDmg    =   GetMapInt("TurretDmg", ref dicNpcData);
                npd.MissileIndex =   GetMapInt("MissileIndex", ref dicNpcData);
                npd.NMDmg       =   GetMapInt("NMDmg", ref dicNpcData);
                npd.MLCycle1     =   GetMapInt("MLCycle1", ref dicNpcData);
                npd.MLCycle2     =   GetMapInt("MLCycle2", ref dicNpcData);
                npd.MLPct       =   GetMapInt("MLPct", ref dicNpcData);
                npd.BossDodgePct    =   GetMapInt("BossDodgePct", ref dicNpcData);
                // Description and Winmessage are read as ints, not as text.
                npd.Description     =   GetMapInt("Description", ref dicNpcData);
                npd.Winmessage    =   GetMapInt("Winmessage", ref dicNpcData);
                npd.FMCycle    =   GetMapInt("FMCycle", ref dicNpcData);


                // NPC rows are keyed by Index, and the first row wins.
                if (!DataTable.Instance.m_mapNpcData.ContainsKey(npd.Index)) {
                    DataTable.Instance.m_mapNpcData.Add(npd.Index , npd);
                }
            }
        }


        // arResult에 저장된 리스트를 DataTable에 추가한다.
        // 3_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 3_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        //  - ITEMDATA <DataTable.m_ItemData연결, DataTable.Instance.m_mapItemData 형태로처리> 에 테이블 저장
        
        
        string      strTempItem         =   ReadDataTableFromFile(strCachePath + "/ItemTable.cache", m_strItemDataFileHash );
        // The item table feeds many maps at once, chosen by the "Type" column. The skin-level,
        // skin-link and pilot-card steps below depend on the maps filled here, so the item table
        // must load before them.
        if (string.IsNullOrEmpty(strTempItem))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "ith", ref arResult);
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            HttpRequest(strDLPath, string.Empty);
            strTempItem         =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strItemDataFileHash);
            IsEncryptedPart     =       true;
            if (string.IsNullOrEmpty(strTempItem))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::ItemDataTable IsNullOREmpty : Line 3058\n";
                // When this path returns, the item maps keep their earlier contents, since this
                // method never clears them. The NPC, reward and earlier tables are already loaded.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/ItemTable.cache");
            }
        }
        
        string[]    arrayStrItemData        =   null;
        // Item records use the same "*" and "@" layout as the reward table, and the Type column
        // chooses the branch below. No item map is cleared in this method, so the ContainsKey
        // checks keep entries an earlier fill stored under the same key.
        Explode("*" , strTempItem, ref arrayStrItemData);

        Dictionary<string, string> dicItemData = new Dictionary<string, string>();

        // These are per-login sequence counters for pilots, turrets and PvP NPC keys. They start
        // at 0 every time this method runs.
        int iCountPilot =       0;
        int iCountTurret=       0;
        // Counts NpcPvP rows only. Its value builds the 7000000-based PvP key further down.
        int iCountOilTank=      0;
        if ((arrayStrItemData != null)) {
            int iAtS2dLen = arrayStrItemData.Length;
            for (int i = 0; i < iAtS2dLen; ++i) {
                int iLoopValue = arrayStrItemData[i].IndexOf('@') + 1;
                dicItemData.Clear();
                while (iLoopValue != -1) {
                    string strU2DField = string.Empty; // 골뱅이(@) 앞
                    string strU2DValue = GetNextString2( ref arrayStrItemData[i], ref iLoopValue, ref strU2DField); //골뱅이(@) 뒤
                    dicItemData[strU2DField] = strU2DValue;
                    if (iLoopValue == -1) {
                        break;
                    }
                }

                string strU2DValue2  = GetMapString( "Type", ref dicItemData);
                // Item types are matched case-sensitively in mixed case, such as "Fighter",
                // "PCard", "NpcPvE" and "GunMan". A row of any other type is read into dicItemData
                // and ignored.
                if (strU2DValue2 == "Fighter") {

                    CItemFighter iF =   new CItemFighter();

                    iF.Index                    =   GetMapInt("Index", ref dicItemData);
                    iF.Name                     =   GetMapString("Name", ref dicItemData);
                    iF.NameID                   =   GetMapInt("NameID", ref dicItemData);
                    iF.ProductType              =   GetMapInt("ProductType", ref dicItemData);
                    iF.BuyType                  =   GetMapString("BuyType", ref dicItemData);
                    iF.Type                     =   GetMapString("Type", ref dicItemData);
                    iF.SubType                  =   GetMapString("SubType", ref dicItemData);
                    iF.LevelLimit               =   GetMapInt("LevelLimit", ref dicItemData);
                    iF.Level                    =   GetMapInt("Level", ref dicItemData);
                    iF.GPrice                   =   GetMapInt("GPrice", ref dicItemData);
                    iF.MPrice                   =   GetMapInt("MPrice", ref dicItemData);
                    iF.CPrice                   =   GetMapInt("CPrice", ref dicItemData);
                    // Table values are read as int and cast to ulong. A negative cell becomes a
                    // very large ulong.
                    iF.MaxAmount                =   ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                    iF.ResourceID               =   GetMapInt("ResourceID", ref dicItemData);
                    iF.GReward                  =   GetMapInt("GReward", ref dicItemData);
                    iF.MReward                  =   GetMapInt("MReward", ref dicItemData);
                    iF.OReward                  =   GetMapInt("OReward", ref dicItemData);
                    iF.EXPReward                =   GetMapInt("EXPReward", ref dicItemData);
                    // Resource columns carry an AOS prefix that the fields drop, for example
                    // AOSPResource into PResource. Fighters, pilots, pilot cards, turrets,
                    // missiles, shop items and skins all read them this way.
                    iF.PResource               =   GetMapString("AOSPResource", ref dicItemData);
                    iF.EResource                =   GetMapString("AOSEResource", ref dicItemData);
                    iF.DResource                =   GetMapString("AOSDResource", ref dicItemData);
                    iF.Sresource                =   GetMapString("AOSSreource", ref dicItemData);
                    iF.Cresource                =   GetMapString("AOSCresource", ref dicItemData);
                    iF.Tresource                =   GetMapString("AOSTresource", ref dicItemData);
                    iF.Description              =   GetMapInt("Description", ref dicItemData);
                    iF.OverviewDesc             =   GetMapInt("OverviewDesc", ref dicItemData);
                    iF.TargetPlatform           =   GetMapString("TargetPlatform", ref dicItemData);
                    iF.Movement                 =   ((ulong)GetMapInt("Movement", ref dicItemData));
                    iF.MMaxLV                   =   ((ulong)GetMapInt("MMaxLV", ref dicItemData));
                    iF.MLvupAdd                 =   ((ulong)GetMapInt("MLvupAdd", ref dicItemData));
                    iF.MLvUpGold                =   ((ulong)GetMapInt("MLvUpGold", ref dicItemData));
                    iF.MLvUpGold1               =   ((ulong)GetMapInt("MLvUpGold1", ref dicItemData));
                    iF.MLvUpGold2               =   ((ulong)GetMapInt("MLvUpGold2", ref dicItemData));
                    iF.MLvUpGold3               =   ((ulong)GetMapInt("MLvUpGold3", ref dicItemData));
                    iF.MLvUpGold4               =   ((ulong)GetMapInt("MLvUpGold4", ref dicItemData));
                    iF.MLvUpGold5               =   ((ulong)GetMapInt("MLvUpGold5", ref dicItemData));
                    // Several columns and fields differ in name or case: Hp goes into HP, HpMaxLv
                    // into HpMaxLV, and PAdd into PLvupAdd.
                    iF.HP                       =   ((ulong)GetMapInt("Hp", ref dicItemData));
                    iF.HpMaxLV                  =   ((ulong)GetMapInt("HpMaxLv", ref dicItemData));
                    iF.HpLvupAdd                =   ((ulong)GetMapInt("HpLvupAdd", ref dicItemData));
                    iF.HPLvUpGold               =   ((ulong)GetMapInt("HPLvUpGold", ref dicItemData));
                    iF.HPLvUpGold1              =   ((ulong)GetMapInt("HPLvUpGold1", ref dicItemData));
                    iF.HPLvUpGold2              =   ((ulong)GetMapInt("HPLvUpGold2", ref dicItemData));
                    iF.HPLvUpGold3              =   ((ulong)GetMapInt("HPLvUpGold3", ref dicItemData));
                    iF.HPLvUpGold4              =   ((ulong)GetMapInt("HPLvUpGold4", ref dicItemData));
                    iF.HPLvUpGold5              =   ((ulong)GetMapInt("HPLvUpGold5", ref dicItemData));
                    iF.Pilotage                 =   ((ulong)GetMapInt("Pilotage", ref dicItemData));
                    iF.PLvupAdd                 =   ((ulong)GetMapInt("PAdd", ref dicItemData));
                    iF.PLvupGold                =   ((ulong)GetMapInt("PLvupGold", ref dicItemData));
                    iF.PMaxLv                   =   ((ulong)GetMapInt("PMaxLv", ref dicItemData));
                    iF.MissileSlot              =   ((ulong)GetMapInt("MissileSlot", ref dicItemData));
                    iF.UpgradeType              =   GetMapString("UpgradeType", ref dicItemData);
                    iF.BaseF                    =   GetMapInt("BaseF", ref dicItemData);
                    iF.BaseF2                   =   GetMapInt("BaseF2", ref dicItemData);
                    iF.UpgradeF                 =   GetMapInt("UpgradeF", ref dicItemData);
                    iF.UpgradeF2                =   GetMapInt("UpgradeF2", ref dicItemData);
                    iF.ItemSlot                 =   GetMapInt("ItemSlot", ref dicItemData);
                    iF.ItemSlotAll              =   GetMapInt("ItemSlotAll", ref dicItemData);
                    iF.RankType                 =   GetMapInt("RankType", ref dicItemData);
                    iF.DisplayType             =       GetMapString("AOSDisplayType", ref dicItemData);
                    iF.Rank                     =   GetMapString("AOSRank", ref dicItemData);
                    iF.Category                 =   GetMapInt( "Category", ref dicItemData);
                    iF.AlterGold                =   GetMapInt( "AlterGold", ref dicItemData);
                    iF.AlterMedal               =   GetMapInt( "AlterMedal", ref dicItemData);
                    iF.MVGraph                  =   GetMapInt("MVGraph", ref dicItemData);
                    iF.MVGraphLvupAdd           =   GetMapInt("MVGraphLvupAdd", ref dicItemData);
                    iF.HPGraph                  =   GetMapInt("HPGraph", ref dicItemData);
                    iF.HPGraphLvupAdd           =   GetMapInt("HPGraphLvupAdd", ref dicItemData);
                    iF.ContributionLimit        =   GetMapInt("ContributionLimit", ref dicItemData );
                    iF.ContributionType         =   GetMapInt("ContributionType", ref dicItemData );
                    iF.FaceslotResource         =   GetMapString("FaceslotResource", ref dicItemData);
                    
                    // Rows with ContributionType 1 are also listed in the contribution shop,
                    // alongside their own type map. The same rule applies to turrets, missiles and
                    // inner-shop items.
                    if (iF.ContributionType == 1 && !DataTable.Instance.m_mapItemContributionShop.ContainsKey(iF.Index)) {
                        DataTable.Instance.m_mapItemContributionShop.Add(iF.Index , iF);
                    }

                    // A fighter with ContributionType 1 and Index 500 ends up under 500 in the
                    // contribution shop, the fighter map and m_mapItemBase, and all three hold the
                    // same object.
                    if (!DataTable.Instance.m_mapItemFighter.ContainsKey(iF.Index)) {
                        DataTable.Instance.m_mapItemFighter.Add(iF.Index , iF);
                    }


                    // The level sequence excludes rows whose target platform is "ios". It is keyed
                    // by Level, and the first non-ios fighter for each level wins.
                    if (iF.TargetPlatform != "ios" && !DataTable.Instance.m_mapItemFighterLevelSeq.ContainsKey(iF.Level)) {
                        DataTable.Instance.m_mapItemFighterLevelSeq.Add(iF.Level , iF);
                    }

                    // Every item kind is also registered in m_mapItemBase by Index. The first kind
                    // to claim an Index keeps it.
                    CItemBase cIb   =   iF as CItemBase;
                    if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                        DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                    }
                }
                else if (strU2DValue2 == "Pilot") {

                    CItemPilot iP =     new CItemPilot();

                    // Pilot rows read no TargetPlatform column, so unlike fighters and turrets, no
                    // platform filter applies to the pilot sequence.
                    iP.Index                    =   GetMapInt("Index", ref dicItemData);
                    iP.Name                     =   GetMapString("Name", ref dicItemData);
                    iP.NameID                   =   GetMapInt("NameID", ref dicItemData);
                    iP.BuyType                  =   GetMapString("BuyType", ref dicItemData);
                    iP.ProductType              =   GetMapInt("ProductType", ref dicItemData);
                    iP.Type                     =   GetMapString("Type", ref dicItemData);
                    iP.SubType                  =   GetMapString("SubType", ref dicItemData);
                    iP.LevelLimit               =   GetMapInt("LevelLimit", ref dicItemData);
                    iP.Level                    =   GetMapInt("Level", ref dicItemData);
                    iP.GPrice                   =   GetMapInt("GPrice", ref dicItemData);
                    iP.MPrice                   =   GetMapInt("MPrice", ref dicItemData);
                    iP.CPrice                   =   GetMapInt("CPrice", ref dicItemData);
                    iP.MaxAmount                =   ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                    iP.ResourceID               =   GetMapInt("ResourceID", ref dicItemData);
                    iP.GReward                  =   GetMapInt("GReward", ref dicItemData);
                    iP.MReward                  =   GetMapInt("MReward", ref dicItemData);
                    iP.OReward                  =   GetMapInt("OReward", ref dicItemData);
                    iP.EXPReward                =   GetMapInt("EXPReward", ref dicItemData);
                    iP.Description              =   GetMapInt("Description", ref dicItemData);
                    iP.OverviewDesc             =   GetMapInt("OverviewDesc", ref dicItemData);
                    iP.PResource               =   GetMapString("AOSPResource", ref dicItemData);
                    iP.EResource                =   GetMapString("AOSEResource", ref dicItemData);
                    iP.DResource                =   GetMapString("AOSDResource", ref dicItemData);
                    iP.Sresource                =   GetMapString("AOSSreource", ref dicItemData);
                    iP.Cresource                =   GetMapString("AOSCresource", ref dicItemData);
                    iP.Tresource                =   GetMapString("AOSTresource", ref dicItemData);
                    // Description is assigned twice with the same column, so the second assignment
                    // has no effect.
                    iP.Description              =   GetMapInt("Description", ref dicItemData);
                    iP.ExpUp                    =   ((ulong)GetMapInt("ExpUp", ref dicItemData));
                    iP.GoldUp                   =   ((ulong)GetMapInt("GoldUp", ref dicItemData));

                    if (!DataTable.Instance.m_mapPilotData.ContainsKey(iP.Index)) {
                        DataTable.Instance.m_mapPilotData.Add(iP.Index , iP);
                    }
                    
                    // Pilots get a 0-based load-order key. Unlike turrets, the counter advances
                    // for every pilot row, including duplicates by Index.
                    if (!DataTable.Instance.m_mapPilotDataSeq.ContainsKey(iCountPilot)) {
                        // For example, pilots A, then B with A's Index, then C get sequence keys
                        // 0, 1 and 2, while m_mapPilotData holds only A and C.
                        DataTable.Instance.m_mapPilotDataSeq.Add(iCountPilot, iP);
                    }
                    iCountPilot++;

                    CItemBase cIb   =   iP as CItemBase;
                    if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                        DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                    }
                }
                else if (strU2DValue2 == "PCard") {
                    // Pilot cards are registered in m_mapItemBase before their own map, the
                    // reverse of the other kinds. Each map still keeps its first row per Index.
                    CItemPilotCard iPC           = new CItemPilotCard();

                    iPC.Index                   = GetMapInt("Index", ref dicItemData);
                    iPC.Name                    = GetMapString("Name", ref dicItemData);
                    iPC.NameID                  = GetMapInt("NameID", ref dicItemData);
                    iPC.BuyType                 = GetMapString("BuyType", ref dicItemData);
                    iPC.ProductType             = GetMapInt("ProductType", ref dicItemData);
                    iPC.Type                    = GetMapString("Type", ref dicItemData);
                    iPC.SubType                 = GetMapString("SubType", ref dicItemData);
                    iPC.LevelLimit              = GetMapInt("LevelLimit", ref dicItemData);
                    iPC.Level                   = GetMapInt("Level", ref dicItemData);//! 레벨 없음
                    iPC.GPrice                  = GetMapInt("GPrice", ref dicItemData);
                    iPC.MPrice                  = GetMapInt("MPrice", ref dicItemData);
                    iPC.CPrice                  = GetMapInt("CPrice", ref dicItemData);
                    iPC.MaxAmount               = ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                    iPC.ResourceID              = GetMapInt("ResourceID", ref dicItemData);
                    iPC.GReward                 = GetMapInt("GReward", ref dicItemData);
                    iPC.MReward                 = GetMapInt("MReward", ref dicItemData);
                    iPC.OReward                 = GetMapInt("OReward", ref dicItemData);
                    iPC.EXPReward               = GetMapInt("EXPReward", ref dicItemData);
                    iPC.Description             = GetMapInt("Description", ref dicItemData);
                    iPC.OverviewDesc            = GetMapInt("OverviewDesc", ref dicItemData);
                    iPC.TargetPlatform          = GetMapString("TargetPlatform", ref dicItemData);
                    // LevelLimit and MaxAmount are read again with the same columns and give the
                    // same values.
                    iPC.LevelLimit              = GetMapInt("LevelLimit", ref dicItemData);
                    iPC.AlterGold               = GetMapInt("AlterGold", ref dicItemData);
                    iPC.AlterMedal              = GetMapInt("AlterMedal", ref dicItemData);
                    iPC.MaxAmount               = (ulong)GetMapInt("MaxAmount", ref dicItemData);
                    iPC.PcardRank               = GetMapInt("PcardRank", ref dicItemData);
                    iPC.PcardUpgradeNum         = GetMapInt("PcardUpgradeNum", ref dicItemData);
                    iPC.PcardMaxLV              = GetMapInt("PcardMaxLV", ref dicItemData);
                    iPC.PcardUpgrade            = GetMapInt("PCardUpgrade", ref dicItemData);
                    iPC.PcardDayRewardIndex     = GetMapString("PCardDayRewardIndex", ref dicItemData);
                    iPC.PcardDayRewardNum       = GetMapInt("PCardDayRewardNum", ref dicItemData);
                    iPC.PcardDayRewardString    = GetMapInt("PCardDayRewardString", ref dicItemData);
                    iPC.PcardGroup              = GetMapInt("PCardGroup", ref dicItemData);
                    iPC.PcardReturnExp          = GetMapInt("PCardReturnExp", ref dicItemData);
                    iPC.PcardGender             = GetMapInt("PCardGender", ref dicItemData);
                    iPC.ReversalType            = GetMapInt("ReversalType", ref dicItemData); // 리밸런스 유형
                    iPC.DisplayType             = GetMapString("AOSDisplayType", ref dicItemData); // 아이템 노출 타입
                    iPC.PResource             = GetMapString("AOSPResource", ref dicItemData);
                    iPC.EResource             = GetMapString("AOSEResource", ref dicItemData);
                    iPC.DResource             = GetMapString("AOSDResource", ref dicItemData);
                    iPC.Sresource             = GetMapString("AOSSreource", ref dicItemData);
                    iPC.Cresource             = GetMapString("AOSCresource", ref dicItemData);
                    iPC.Tresource             = GetMapString("AOSTresource", ref dicItemData);
                    // Here the face slot comes from AOSFaceslotResource, while fighters read the
                    // unprefixed FaceslotResource column.
                    iPC.FaceslotResource        = GetMapString("AOSFaceslotResource", ref dicItemData);

                    CItemBase cIb   =   iPC as CItemBase;
                    if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                        DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                    }

                    if (!DataTable.Instance.m_mapItemPilotCardData.ContainsKey(iPC.Index)) {
                        DataTable.Instance.m_mapItemPilotCardData.Add(iPC.Index, iPC);
                    }
                }
                else if (strU2DValue2 == "Turret") {

                    CItemTurret iT  =   new CItemTurret();

                    iT.Index                    =   GetMapInt("Index", ref dicItemData);
                    iT.Name                     =   GetMapString("Name", ref dicItemData);
                    iT.NameID                   =   GetMapInt("NameID", ref dicItemData);
                    iT.ProductType              =   GetMapInt("ProductType", ref dicItemData);
                    iT.BuyType                  =   GetMapString("BuyType", ref dicItemData);
                    iT.Type                     =   GetMapString("Type", ref dicItemData);
                    iT.SubType                  =   GetMapString("SubType", ref dicItemData);
                    iT.LevelLimit               =   GetMapInt("LevelLimit", ref dicItemData);
                    iT.Level                    =   GetMapInt("Level", ref dicItemData);
                    iT.GPrice                   =   GetMapInt("GPrice", ref dicItemData);
                    iT.MPrice                   =   GetMapInt("MPrice", ref dicItemData);
                    iT.CPrice                   =   GetMapInt("CPrice", ref dicItemData);
                    iT.MaxAmount                =   ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                    iT.ResourceID               =   GetMapInt("ResourceID", ref dicItemData);
                    iT.GReward                  =   GetMapInt("GReward", ref dicItemData);
                    iT.MReward                  =   GetMapInt("MReward", ref dicItemData);
                    iT.OReward                  =   GetMapInt("OReward", ref dicItemData);
                    iT.EXPReward                =   GetMapInt("EXPReward", ref dicItemData);
                    iT.PResource               =   GetMapString("AOSPResource", ref dicItemData);
                    iT.EResource                =   GetMapString("AOSEResource", ref dicItemData);
                    iT.DResource                =   GetMapString("AOSDResource", ref dicItemData);
                    iT.Sresource                =   GetMapString("AOSSreource", ref dicItemData);
                    iT.Cresource                =   GetMapString("AOSCresource", ref dicItemData);
                    iT.Tresource                =   GetMapString("AOSTresource", ref dicItemData);
                    iT.Description              =   GetMapInt("Description", ref dicItemData);
                    iT.OverviewDesc             =   GetMapInt("OverviewDesc", ref dicItemData);
                    iT.TargetPlatform           =   GetMapString("TargetPlatform", ref dicItemData);
                    // Turret bullet, damage and level-up values are cast to ulong. The slot, rank,
                    // bullet behaviour, font and graph columns further down stay int or string.
                    iT.Bullet                   =   ((ulong)GetMapInt("Bullet", ref dicItemData));
                    iT.TurretDmgScale           =   ((ulong)GetMapInt("TurretDmgScale", ref dicItemData));
                    iT.TurretDmg                =   ((ulong)GetMapInt("TurretDmg", ref dicItemData));
                    iT.TDMaxLv                  =   ((ulong)GetMapInt("TDMaxLv", ref dicItemData));
                    iT.TDLvUpAdd                =   ((ulong)GetMapInt("TDLvUpAdd", ref dicItemData));
                    iT.TDLvUpGold               =   ((ulong)GetMapInt("TDLvUpGold", ref dicItemData));
                    iT.TDLvUpGold1              =   ((ulong)GetMapInt("TDLvUpGold1", ref dicItemData));
                    iT.TDLvUpGold2              =   ((ulong)GetMapInt("TDLvUpGold2", ref dicItemData));
                    iT.TDLvUpGold3              =   ((ulong)GetMapInt("TDLvUpGold3", ref dicItemData));
                    iT.TDLvUpGold4              =   ((ulong)GetMapInt("TDLvUpGold4", ref dicItemData));
                    iT.TDLvUpGold5              =   ((ulong)GetMapInt("TDLvUpGold5", ref dicItemData));
                    iT.CDG                      =   ((ulong)GetMapInt("CDG", ref dicItemData));
                    iT.CDGSpeed                 =   ((ulong)GetMapInt("CDGSpeed", ref dicItemData));
                    iT.CDGMaxLv                 =   ((ulong)GetMapInt("CDGMaxLv", ref dicItemData));
                    iT.CDGLvUpAdd               =   ((ulong)GetMapInt("CDGLvUpAdd", ref dicItemData));
                    iT.CDGLvUpGold              =   ((ulong)GetMapInt("CDGLvUpGold", ref dicItemData));
                    iT.CDGLvUpGold1             =   ((ulong)GetMapInt("CDGLvUpGold1", ref dicItemData));
                    iT.CDGLvUpGold2             =   ((ulong)GetMapInt("CDGLvUpGold2", ref dicItemData));
                    iT.CDGLvUpGold3             =   ((ulong)GetMapInt("CDGLvUpGold3", ref dicItemData));
                    iT.CDGLvUpGold4             =   ((ulong)GetMapInt("CDGLvUpGold4", ref dicItemData));
                    iT.CDGLvUpGold5             =   ((ulong)GetMapInt("CDGLvUpGold5", ref dicItemData));
                    iT.ItemSlot                 =   GetMapInt("ItemSlot", ref dicItemData);
                    iT.ItemSlotAll              =   GetMapInt("ItemSlotAll", ref dicItemData);
                    iT.RankType                 =   GetMapInt("RankType", ref dicItemData);
                    iT.DisplayType             =   GetMapString("AOSDisplayType", ref dicItemData);
                    iT.Rank                     =   GetMapString("AOSRank", ref dicItemData);
                    iT.Category                 =   GetMapInt( "Category", ref dicItemData);
                    iT.AlterGold                =   GetMapInt( "AlterGold", ref dicItemData);
                    iT.AlterMedal               =   GetMapInt( "AlterMedal", ref dicItemData);
                    iT.BulletDot                =   GetMapInt("BulletDot", ref dicItemData);
                    iT.DotlvUpAdd               =   GetMapInt("DotlvUpAdd", ref dicItemData);
                    iT.BulletDotCycle           =   GetMapInt("BulletDotCycle", ref dicItemData);
                    iT.BulletDotOvr             =   GetMapInt("BulletDotOvr", ref dicItemData);
                    iT.BulletDotTime            =   GetMapInt("BulletDotTime", ref dicItemData);
                    iT.ColiderScale             =   GetMapInt("ColiderScale", ref dicItemData);
                    iT.BulletSPD                =   GetMapInt("BulletSPD", ref dicItemData);
                    iT.FireCycle                =   GetMapInt("FireCycle", ref dicItemData);
                    iT.FireSpeed                =   GetMapInt("FireSpeed", ref dicItemData);
                    iT.CDGAdd                   =   GetMapInt("CDGAdd", ref dicItemData);
                    // Font colours are kept as strings, and nothing here parses them.
                    iT.DMGFontColor             =   GetMapString("DMGFontColor", ref dicItemData);
                    iT.DMGFontSize              =   GetMapInt("DMGFontSize", ref dicItemData);
                    iT.DMGFontDuration          =   GetMapInt("DMGFontDuration", ref dicItemData);
                    iT.CriticalFontColor        =   GetMapString("CriticalFontColor", ref dicItemData);
                    iT.CriticalFontSize         =   GetMapInt("CriticalFontSize", ref dicItemData);
                    iT.CriticalFontDuration     =   GetMapInt("CriticalFontDuration", ref dicItemData);
                    iT.SelfHitEffectResource    =   GetMapString("SelfHitEffectResource", ref dicItemData);
                    iT.EnemyBulletResource      =   GetMapString( "EnemyBulletResource", ref dicItemData);
                    iT.BulletSpeedGraph         =   GetMapInt("BulletSpeedGraph", ref dicItemData);
                    iT.DPSGraph                 =   GetMapInt("DPSGraph", ref dicItemData);
                    iT.DPSGraphLvupAdd          =   GetMapInt("DPSGraphLvupAdd", ref dicItemData);
                    iT.DOTGraph                 =   GetMapInt("DOTGraph", ref dicItemData);
                    iT.DOTGraphLvupAdd          =   GetMapInt("DOTGraphLvupAdd", ref dicItemData);
                    iT.HGGraph                  =   GetMapInt("HGGraph", ref dicItemData);
                    iT.HGGraphLvupAdd           =   GetMapInt("HGGraphLvupAdd", ref dicItemData);
                    iT.ContributionLimit        =   GetMapInt("ContributionLimit", ref dicItemData );
                    iT.ContributionType         =   GetMapInt("ContributionType", ref dicItemData );

                    if (iT.ContributionType == 1 && !DataTable.Instance.m_mapItemContributionShop.ContainsKey(iT.Index)) {
                        DataTable.Instance.m_mapItemContributionShop.Add(iT.Index , iT);
                    }

                    if (!DataTable.Instance.m_mapTurretData.ContainsKey(iT.Index)) {
                        DataTable.Instance.m_mapTurretData.Add(iT.Index, iT);
                    }

                    
                    // The turret sequence holds only non-ios turrets. Its counter advances only
                    // when one is added, so the keys run 0, 1, 2 and so on with no gaps.
                    if ( (iT.TargetPlatform != "ios" ) && !DataTable.Instance.m_mapTurretDataSeq.ContainsKey(iCountTurret)) {
                        // For four turrets where only the first and third have TargetPlatform
                        // "ios", the second gets key 0 and the fourth key 1. All four still go
                        // into m_mapTurretData and m_mapItemBase.
                        DataTable.Instance.m_mapTurretDataSeq.Add(iCountTurret, iT);
                        iCountTurret++;
                    }

                    CItemBase cIb   =   iT as CItemBase;
                    if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                        DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                    }
                }
                else if (strU2DValue2 == "Missile") {
                    
                    // Missile rows read no TargetPlatform column and have no sequence map. They go
                    // to m_mapItemMissile and m_mapItemBase, and to the contribution shop when
                    // ContributionType is 1.
                    CItemMissile iM =   new CItemMissile();

                    iM.Index                    =   GetMapInt("Index", ref dicItemData);
                    iM.Name                     =   GetMapString("Name", ref dicItemData);
                    iM.NameID                   =   GetMapInt("NameID", ref dicItemData);
                    iM.ProductType              =   GetMapInt("ProductType", ref dicItemData);
                    iM.BuyType                  =   GetMapString("BuyType", ref dicItemData);
                    iM.Type                     =   GetMapString("Type", ref dicItemData);
                    iM.SubType                  =   GetMapString("SubType", ref dicItemData);
                    iM.LevelLimit               =   GetMapInt("LevelLimit", ref dicItemData);
                    iM.Level                    =   GetMapInt("Level", ref dicItemData);
                    iM.GPrice                   =   GetMapInt("GPrice", ref dicItemData);
                    iM.MPrice                   =   GetMapInt("MPrice", ref dicItemData);
                    iM.CPrice                   =   GetMapInt("CPrice", ref dicItemData);
                    iM.MaxAmount                =   ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                    iM.ResourceID               =   GetMapInt("ResourceID", ref dicItemData);
                    iM.GReward                  =   GetMapInt("GReward", ref dicItemData);
                    iM.MReward                  =   GetMapInt("MReward", ref dicItemData);
                    iM.OReward                  =   GetMapInt("OReward", ref dicItemData);
                    iM.EXPReward                =   GetMapInt("EXPReward", ref dicItemData);
                    iM.PResource               =   GetMapString("AOSPResource", ref dicItemData);
                    iM.EResource                =   GetMapString("AOSEResource", ref dicItemData);
                    iM.DResource                =   GetMapString("AOSDResource", ref dicItemData);
                    iM.Sresource                =   GetMapString("AOSSreource", ref dicItemData);
                    iM.Cresource                =   GetMapString("AOSCresource", ref dicItemData);
                    iM.Tresource                =   GetMapString("AOSTresource", ref dicItemData);
                    iM.Description              =   GetMapInt("Description", ref dicItemData);
                    iM.OverviewDesc             =   GetMapInt("OverviewDesc", ref dicItemData);
                    iM.MDPct                    =   ((ulong)GetMapInt("MDPct", ref dicItemData));
                    iM.MDAdd                    =   ((ulong)GetMapInt("MDAdd", ref dicItemData));
                    iM.MDown                    =   ((ulong)GetMapInt("MDown", ref dicItemData));
                    iM.MDownD                   =   ((ulong)GetMapInt("MDownD", ref dicItemData));
                    iM.DotDmg                   =   ((ulong)GetMapInt("DotDmg", ref dicItemData));
                    // DotDuration stays an int, while the damage and charge columns around it are
                    // cast to ulong.
                    iM.DotDuration              =   GetMapInt("DotDuration", ref dicItemData);
                    iM.SecondChargePct          =   ((ulong)GetMapInt("SecondChargePct", ref dicItemData));
                    iM.ThirdChargePct           =   ((ulong)GetMapInt("ThirdChargePct", ref dicItemData));
                    iM.FirstAimTime             =   ((ulong)GetMapInt("FirstAimTime", ref dicItemData));
                    iM.SecondAimTime            =   ((ulong)GetMapInt("SecondAimTime", ref dicItemData));
                    iM.ThirdAimTime             =   ((ulong)GetMapInt("ThirdAimTime", ref dicItemData));
                    iM.ItemSlot                 =   GetMapInt("ItemSlot", ref dicItemData);
                    iM.OutputType               =   GetMapInt("OutputType", ref dicItemData);
                    iM.ContributionLimit        =   GetMapInt("ContributionLimit", ref dicItemData );
                    iM.ContributionType         =   GetMapInt("ContributionType", ref dicItemData );

                    if (iM.ContributionType == 1 && !DataTable.Instance.m_mapItemContributionShop.ContainsKey(iM.Index)) {
                        DataTable.Instance.m_mapItemContributionShop.Add(iM.Index , iM);
                    }

                    if (!DataTable.Instance.m_mapItemMissile.ContainsKey(iM.Index)) {
                        DataTable.Instance.m_mapItemMissile.Add(iM.Index, iM);
                    }

                    CItemBase cIb   =   iM as CItemBase;
                    if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                        DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                    }
                }
                else if (strU2DValue2 == "Item" || strU2DValue2 == "Randombox" || strU2DValue2 == "Contribution") {
                    // Three Type values share this branch, and SubType decides which class is
                    // built. A SubType other than Inshop, Outshop or Beginneroffer drops the row.
                    string  strSubType   =   GetMapString("SubType", ref dicItemData);

                    if (strSubType == "Inshop") {
                        CItemInnerShop iIS  =   new CItemInnerShop();

                        iIS.Index                =   GetMapInt("Index", ref dicItemData);
                        iIS.Name                 =   GetMapString("Name", ref dicItemData);
                        iIS.NameID               =   GetMapInt("NameID", ref dicItemData);
                        iIS.ProductType          =   GetMapInt("ProductType", ref dicItemData);
                        iIS.BuyType              =   GetMapString("BuyType", ref dicItemData);
                        iIS.Type                 =   GetMapString("Type", ref dicItemData);
                        iIS.SubType              =   GetMapString("SubType", ref dicItemData);
                        iIS.LevelLimit           =   GetMapInt("LevelLimit", ref dicItemData);
                        iIS.Level                =   GetMapInt("Level", ref dicItemData);
                        iIS.GPrice               =   GetMapInt("GPrice", ref dicItemData);
                        iIS.MPrice               =   GetMapInt("MPrice", ref dicItemData);
                        iIS.CPrice               =   GetMapInt("CPrice", ref dicItemData);
                        iIS.MaxAmount            =   ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                        iIS.ResourceID           =   GetMapInt("ResourceID", ref dicItemData);
                        iIS.GReward              =   GetMapInt("GReward", ref dicItemData);
                        iIS.MReward              =   GetMapInt("MReward", ref dicItemData);
                        iIS.OReward              =   GetMapInt("OReward", ref dicItemData);
                        iIS.EXPReward            =   GetMapInt("EXPReward", ref dicItemData);
                        // RollingOutput is true only for a value of exactly 1. A value of 0 or 2
                        // gives false.
                        iIS.RollingOutput        =   ((GetMapInt("RollingOutput", ref dicItemData) == 1 )? true: false);
                        iIS.BoxGroup1            =   GetMapInt("BoxGroup1", ref dicItemData);
                        iIS.BoxGroup2            =   GetMapInt("BoxGroup2", ref dicItemData);
                        iIS.BoxGroup3            =   GetMapInt("BoxGroup3", ref dicItemData);
                        iIS.PResource           =   GetMapString("AOSPResource", ref dicItemData);
                        iIS.EResource            =   GetMapString("AOSEResource", ref dicItemData);
                        iIS.DResource            =   GetMapString("AOSDResource", ref dicItemData);
                        iIS.Sresource            =   GetMapString("AOSSreource", ref dicItemData);
                        iIS.Cresource            =   GetMapString("AOSCresource", ref dicItemData);
                        iIS.Tresource            =   GetMapString("AOSTresource", ref dicItemData);
                        iIS.HPRecover            =   ((ulong)GetMapInt("HpRecover", ref dicItemData));
                        iIS.MDAbsorb             =   ((ulong)GetMapInt("MDAbsorb", ref dicItemData));
                        iIS.CDPct                =   ((ulong)GetMapInt("CDPct", ref dicItemData));
                        iIS.TMaxDmgUp            =   ((ulong)GetMapInt("TMaxDmgUp", ref dicItemData));
                        iIS.FMaxHpUp             =   ((ulong)GetMapInt("FMaxHpUp", ref dicItemData));
                        iIS.MUp                  =   ((ulong)GetMapInt("MUp", ref dicItemData));
                        iIS.MUpD                 =   GetMapInt("MUpD", ref dicItemData);
                        iIS.ExpUp                =   ((ulong)GetMapInt("ExpUp", ref dicItemData));
                        iIS.ExpUpD               =   GetMapInt("ExpUpD", ref dicItemData);
                        iIS.GoldUp               =   ((ulong)GetMapInt("GoldUp", ref dicItemData));
                        iIS.GoldUpD              =   GetMapInt("GoldUpD", ref dicItemData);
                        iIS.ItemSlot             =   GetMapInt("ItemSlot", ref dicItemData);
                        iIS.OutputType           =   GetMapInt("OutputType", ref dicItemData);
                        iIS.DisplayGroup         =   GetMapInt("DisplayGroup", ref dicItemData);
                        iIS.DisplayType         =   GetMapString("AOSDisplayType", ref dicItemData);
                        iIS.IOSProductCode     =   GetMapString("IOSProductCode", ref dicItemData);
                        iIS.AOSProductCode     =   GetMapString("AOSProductCode", ref dicItemData);
                        iIS.Description          =   GetMapInt("Description", ref dicItemData);
                        iIS.OverviewDesc         =   GetMapInt("OverviewDesc", ref dicItemData);
                        iIS.ContributionLimit    =   GetMapInt("ContributionLimit", ref dicItemData );
                        iIS.ContributionType     =   GetMapInt("ContributionType", ref dicItemData );

                        if (iIS.ContributionType == 1 && !DataTable.Instance.m_mapItemContributionShop.ContainsKey(iIS.Index)) {
                            DataTable.Instance.m_mapItemContributionShop.Add(iIS.Index , iIS);
                        }

                        if (!DataTable.Instance.m_mapItemInnerShop.ContainsKey(iIS.Index)) {
                            DataTable.Instance.m_mapItemInnerShop.Add(iIS.Index, iIS);
                        }

                        CItemBase cIb   =   iIS as CItemBase;
                        if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                            DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                        }

                        // Random boxes go in both the inner shop and the random-box map.
                        if (strU2DValue2 == "Randombox" && !DataTable.Instance.m_mapRandomBoxItemInnerShop.ContainsKey(iIS.Index)) {
                            DataTable.Instance.m_mapRandomBoxItemInnerShop.Add(iIS.Index , iIS);
                        }

                        // Display type "O" lists the item in the in-game item shop and "G" in the
                        // in-game gear shop, grouped by DisplayGroup. The first item of a group
                        // creates the group's PurchaseItemClass, and later items are appended to
                        // that same list. Listed items also keep the Description column as text.
                        if ( iIS.DisplayType == "O" ) {
                            PurchaseItemClass pic   =   new PurchaseItemClass();
                            
                            iIS.StrDescription     =   GetMapString("Description", ref dicItemData);
                            
                            
                            // Items with DisplayGroup 3, 3 and 4 leave group 3 with a list of two
                            // items and group 4 with a list of one.
                            if (!DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.INGAMEITEM].ContainsKey(iIS.DisplayGroup)) {
                                pic.PurchaseInnerItemList.Add(iIS);
                                DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.INGAMEITEM].Add(iIS.DisplayGroup , pic);
                            }
                            else {
                                DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.INGAMEITEM][iIS.DisplayGroup].PurchaseInnerItemList.Add(iIS);
                            }
                        }
                        else if ( iIS.DisplayType == "G" ) {
                            PurchaseItemClass pic   =   new PurchaseItemClass();
                            
                            iIS.StrDescription     =   GetMapString("Description", ref dicItemData);

                            
                            // The gear shop groups are independent of the item shop groups, so
                            // DisplayGroup 3 can exist in both with different items.
                            if (!DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.INGAMEGEAR].ContainsKey(iIS.DisplayGroup)) {
                                pic.PurchaseInnerItemList.Add(iIS);
                                DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.INGAMEGEAR].Add(iIS.DisplayGroup , pic);
                            }
                            else {
                                DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.INGAMEGEAR][iIS.DisplayGroup].PurchaseInnerItemList.Add(iIS);
                            }
                        }
                        else {
                            iIS.Description              =   GetMapInt("Description", ref dicItemData);
                        }
                    }
                    else if (strSubType == "Outshop") {
                        // Outshop items read no contribution, slot or effect columns, so they
                        // never enter the contribution shop.
                        CItemOutterShop iIS   =   new CItemOutterShop();

                        iIS.Index                =   GetMapInt("Index", ref dicItemData);
                        iIS.Name                 =   GetMapString("Name", ref dicItemData);
                        iIS.NameID               =   GetMapInt("NameID", ref dicItemData);
                        iIS.ProductType          =   GetMapInt("ProductType", ref dicItemData);
                        iIS.BuyType              =   GetMapString("BuyType", ref dicItemData);
                        iIS.Type                 =   GetMapString("Type", ref dicItemData);
                        iIS.SubType              =   GetMapString("SubType", ref dicItemData);
                        iIS.LevelLimit           =   GetMapInt("LevelLimit", ref dicItemData);
                        iIS.Level                =   GetMapInt("Level", ref dicItemData);
                        iIS.GPrice               =   GetMapInt("GPrice", ref dicItemData);
                        iIS.MPrice               =   GetMapInt("MPrice", ref dicItemData);
                        iIS.CPrice               =   GetMapInt("CPrice", ref dicItemData);
                        iIS.MaxAmount            =   ((ulong)GetMapInt("MaxAmount", ref dicItemData));
                        iIS.ResourceID           =   GetMapInt("ResourceID", ref dicItemData);
                        iIS.GReward              =   GetMapInt("GReward", ref dicItemData);
                        iIS.MReward              =   GetMapInt("MReward", ref dicItemData);
                        iIS.OReward              =   GetMapInt("OReward", ref dicItemData);
                        iIS.EXPReward            =   GetMapInt("EXPReward", ref dicItemData);
                        iIS.Description          =   GetMapInt("Description", ref dicItemData);
                        iIS.OverviewDesc         =   GetMapInt("OverviewDesc", ref dicItemData);
                        iIS.PResource           =   GetMapString("AOSPResource", ref dicItemData);
                        iIS.EResource            =   GetMapString("AOSEResource", ref dicItemData);
                        iIS.DResource            =   GetMapString("AOSDResource", ref dicItemData);
                        iIS.Sresource            =   GetMapString("AOSSreource", ref dicItemData);
                        iIS.Cresource            =   GetMapString("AOSCresource", ref dicItemData);
                        iIS.Tresource            =   GetMapString("AOSTresource", ref dicItemData);
                        iIS.DisplayGroup         =   GetMapInt("DisplayGroup", ref dicItemData);
                        iIS.DisplayType         =   GetMapString("AOSDisplayType", ref dicItemData);
                        iIS.IOSProductCode     =   GetMapString("IOSProductCode", ref dicItemData);
                        iIS.AOSProductCode     =   GetMapString("AOSProductCode", ref dicItemData);

                        if (!DataTable.Instance.m_mapItemOutterShop.ContainsKey(iIS.Index)) {
                            DataTable.Instance.m_mapItemOutterShop.Add(iIS.Index, iIS);
                        }

                        CItemBase cIb   =   iIS as CItemBase;
                        if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                            DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                        }

                        // Only display type "M" lists an out-of-game shop item, grouped by
                        // DisplayGroup in the same way.
                        if ( iIS.DisplayType == "M" ) {

                            iIS.StrDescription     =   GetMapString("Description", ref dicItemData);

                            PurchaseItemClass pic   =   new PurchaseItemClass();
                            
                            if (!DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.OUTGAMEITEM].ContainsKey(iIS.DisplayGroup)) {
                                // Out-of-game groups fill PurchaseOutterItemList, not
                                // PurchaseInnerItemList, of the same PurchaseItemClass type.
                                pic.PurchaseOutterItemList.Add(iIS);
                                DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.OUTGAMEITEM].Add(iIS.DisplayGroup , pic);
                            }
                            else {
                                DataTable.Instance.m_mapPurchaseShop[(int)EPATternItemType.OUTGAMEITEM][iIS.DisplayGroup].PurchaseOutterItemList.Add(iIS);
                            }
                        }
                        else {
                            iIS.Description          =   GetMapInt("Description", ref dicItemData);
                        }
                    }
                    else if (strSubType == "Beginneroffer") {
                        // There is a single beginner offer object, so each Beginneroffer row
                        // overwrites it and the last row wins. It is registered in m_mapItemBase
                        // only if that Index is still free.
                        DataTable.Instance.m_Beginneroffer.Index            =   GetMapInt("Index", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.Name             =   GetMapString("Name", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.NameID           =   GetMapInt("NameID", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.ProductType      =   GetMapInt("ProductType", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.BuyType          =   GetMapString("BuyType", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.Type             =   GetMapString("Type", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.SubType          =   GetMapString("SubType", ref dicItemData);

                        DataTable.Instance.m_Beginneroffer.IOSProductCode =   GetMapString("IOSProductCode", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.AOSProductCode =   GetMapString("AOSProductCode", ref dicItemData);

                        DataTable.Instance.m_Beginneroffer.GPrice           =   GetMapInt("GPrice", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.MPrice           =   GetMapInt("MPrice", ref dicItemData);
                        DataTable.Instance.m_Beginneroffer.CPrice           =   GetMapInt("CPrice", ref dicItemData);

                        // m_Beginneroffer is one shared object, and m_mapItemBase stores that
                        // reference. A later Beginneroffer row therefore rewrites the fields of
                        // the entry already stored under the earlier Index, and its own Index is
                        // added only if free.
                        if (!DataTable.Instance.m_mapItemBase.ContainsKey(DataTable.Instance.m_Beginneroffer.Index)) {
                            DataTable.Instance.m_mapItemBase.Add(DataTable.Instance.m_Beginneroffer.Index , DataTable.Instance.m_Beginneroffer as CItemBase);
                        }
                    }
                }
                else if (strU2DValue2 == "GunMan") {
                    // Gunman rows are keyed by Level, not Index, and the first row per level wins.
                    CGunman iG = new CGunman();

                    iG.Index                =   GetMapInt("Index", ref dicItemData);
                    iG.Level                =   GetMapInt("Level", ref dicItemData);
                    iG.Hp                   =   GetMapInt("Hp", ref dicItemData);
                    iG.TurretDmg            =   GetMapInt("TurretDmg", ref dicItemData);
                    iG.MissileDmg           =    GetMapInt("MissileDmg", ref dicItemData);
                    iG.XpRequired           =   GetMapInt("XpRequired", ref dicItemData);
                    iG.GReward              =   GetMapInt("GReward", ref dicItemData);
                    iG.MReward               =   GetMapInt("MReward", ref dicItemData);
                    iG.GearCoast             =   GetMapInt("GearCoast", ref dicItemData);

                    
                    
                    // The checksum is made before the duplicate check, so it runs even for a level
                    // that is already present and therefore not stored.
                    DataTable.Instance.MakeCheckSumForGunman(iG);

                    if (!DataTable.Instance.m_mapGunman.ContainsKey(iG.Level)) {
                        DataTable.Instance.m_mapGunman.Add(iG.Level , iG);
                    }
                }
                else if (strU2DValue2 == "NpcPvE") {
                    CNPC iN     =   new CNPC();

                    iN.Index        =   GetMapInt("Index", ref dicItemData);
                    iN.Name         =   GetMapString("Name", ref dicItemData);
                    iN.NameID       =   GetMapInt("NameID", ref dicItemData);
                    iN.Level        =   GetMapInt("Level", ref dicItemData);
                    iN.SubType      =   GetMapInt("SubType", ref dicItemData);
                    iN.Movement     =   GetMapInt("Movement", ref dicItemData);
                    iN.Hp           =   GetMapInt("Hp", ref dicItemData);
                    iN.TurretDmg    =   GetMapInt("TurretDmg", ref dicItemData);
                    // MissileDmg is filled from the NMDmg column. PvE rows also copy that column
                    // into NMDmg, while PvP rows leave NMDmg unset.
                    iN.MissileDmg    =   GetMapInt("NMDmg", ref dicItemData);
                    iN.Pilotage     =   GetMapInt("Pilotage", ref dicItemData);
                    iN.Evade        =   GetMapInt("Evade", ref dicItemData);
                    iN.Aimspeed     =   GetMapInt("AimSpeed", ref dicItemData);
                    iN.NMissile     =   GetMapInt("NMissile", ref dicItemData);
                    iN.NMDmg        =   GetMapInt("NMDmg", ref dicItemData);
                    iN.MLCycle1      =   GetMapInt("MLCycle1", ref dicItemData);
                    iN.MLCycle2      =   GetMapInt("MLCycle2", ref dicItemData);
                    iN.MLPct        =   GetMapInt("MLPct", ref dicItemData);
                    // Several columns differ from their fields only in case, such as NTurret into
                    // Nturret, Nfighter into NFighter and AimSpeed into Aimspeed.
                    iN.Nturret      =   GetMapInt("NTurret", ref dicItemData);
                    iN.ShootPerS    =   GetMapInt("ShootPerS", ref dicItemData);
                    iN.NFighter     =   GetMapInt("Nfighter", ref dicItemData);
                    iN.NFighter2    =   GetMapInt("Nfighter2", ref dicItemData);
                    iN.Winmessage    =   GetMapInt("Winmessage", ref dicItemData);

                    // PvE NPCs with SubType 9 are skipped entirely.
                    if ( iN.SubType == 9 ) { 
                        continue;
                    }

                    // The PvE key combines level and subtype. Level 12 with SubType 3 gives 1203.
                    // The formula assumes SubType stays below 100.
                    iN.Key = iN.Level * 100 + iN.SubType;
                    // PvE and PvP NPCs live in separate slots of m_mapNpc_Old chosen by EItemType,
                    // so the same key in each does not collide. The key is computed only after the
                    // SubType 9 skip, so skipped rows never occupy one.
                    if (!DataTable.Instance.m_mapNpc_Old[(int)EItemType.NPCPVE].ContainsKey(iN.Key)) {
                        DataTable.Instance.m_mapNpc_Old[(int)EItemType.NPCPVE].Add(iN.Key , iN);
                    }
                }
                else if (strU2DValue2 == "NpcPvP") {    
                    CNPC iN   =       new CNPC();

                    iN.Index        =   GetMapInt("Index", ref dicItemData);
                    iN.Name         =   GetMapString("Name", ref dicItemData);
                    iN.NameID       =   GetMapInt("NameID", ref dicItemData);
                    iN.Level        =    GetMapInt("Level", ref dicItemData);
                    iN.SubType      =   GetMapInt("SubType", ref dicItemData);
                    iN.Movement     =   GetMapInt("Movement", ref dicItemData);
                    iN.Hp           =   GetMapInt("Hp", ref dicItemData);
                    iN.TurretDmg    =   GetMapInt("TurretDmg", ref dicItemData);
                    iN.MissileDmg    =   GetMapInt("NMDmg", ref dicItemData);
                    iN.Pilotage     =   GetMapInt("Pilotage", ref dicItemData);
                    iN.Evade        =   GetMapInt("Evade", ref dicItemData);
                    iN.Aimspeed     =   GetMapInt("AimSpeed", ref dicItemData);
                    iN.NMissile     =   GetMapInt("NMissile", ref dicItemData);
                    iN.MLCycle1      =   GetMapInt("MLCycle1", ref dicItemData);
                    iN.MLCycle2      =   GetMapInt("MLCycle2", ref dicItemData);
                    iN.MLPct        =   GetMapInt("MLPct", ref dicItemData);
                    iN.Nturret      =   GetMapInt("NTurret", ref dicItemData);
                    iN.ShootPerS    =   GetMapInt("ShootPerS", ref dicItemData);
                    iN.NFighter     =   GetMapInt("Nfighter", ref dicItemData);
                    iN.NFighter2    =   GetMapInt("Nfighter2", ref dicItemData);
                    iN.Winmessage    =   GetMapInt("Winmessage", ref dicItemData);
                    // Only PvP rows read HpUpLv, MUpLv, MgUpLv and CdgUpLv.
                    iN.HpUpLv       =   GetMapInt("HpUpLv", ref dicItemData);
                    iN.MUpLv        =   GetMapInt("MUpLv", ref dicItemData);
                    iN.MgUpLv       =   GetMapInt("MgUpLv", ref dicItemData);
                    iN.CdgUpLv      =   GetMapInt("CdgUpLv", ref dicItemData);

                    // PvP NPC keys are 7000000 plus load order, so the third PvP row gets 7000002.
                    // The counter advances even when the key already exists.
                    iN.Key          =   7000000 + iCountOilTank;

                    if (!DataTable.Instance.m_mapNpc_Old[(int)EItemType.NPCPVP].ContainsKey(iN.Key)) {
                        DataTable.Instance.m_mapNpc_Old[(int)EItemType.NPCPVP].Add(iN.Key , iN);
                    }
                    iCountOilTank++;
                    
                }
                else if (strU2DValue2 == "Passive") {
                    // Passive rows go to m_Evasion keyed by Level, and the first row per level
                    // wins. They are not registered in m_mapItemBase.
                    EVASION iE =   new EVASION();

                    iE.Index                =   GetMapInt("Index", ref dicItemData);
                    iE.Name                 =   GetMapString("Name", ref dicItemData);
                    iE.NameID               =   GetMapInt("NameID", ref dicItemData);
                    iE.Level                =   GetMapInt("Level", ref dicItemData);
                    iE.Description          =   GetMapInt("Description", ref dicItemData);
                    iE.DodgePct             =   GetMapInt("DodgePct", ref dicItemData);
                    iE.DgPctUpGold          =   GetMapInt("DgPctUpGold", ref dicItemData);

                    if (!DataTable.Instance.m_Evasion.ContainsKey(iE.Level)) {
                        DataTable.Instance.m_Evasion.Add(iE.Level , iE);
                    }
                }
                else if (strU2DValue2 == "Skin") {
                    FighterSkinData ifsd    =   new FighterSkinData();

                    ifsd.Index                  =   GetMapInt("Index", ref dicItemData);
                    ifsd.Name                   =   GetMapString("Name", ref dicItemData);
                    ifsd.NameID                 =   GetMapInt("NameID", ref dicItemData);
                    ifsd.SubType                =   GetMapString("SubType", ref dicItemData);
                    ifsd.LevelLimit             =   GetMapInt("LevelLimit", ref dicItemData);
                    ifsd.AlterGold              =   GetMapInt("AlterGold", ref dicItemData);
                    ifsd.AlterMedal             =   GetMapInt("AlterMedal", ref dicItemData);
                    ifsd.DisplayType           =   GetMapString("AOSDisplayType", ref dicItemData);
                    ifsd.PResource             =   GetMapString("AOSPResource", ref dicItemData);
                    ifsd.EResource              =   GetMapString("AOSEResource", ref dicItemData);
                    ifsd.DResource              =   GetMapString("AOSDResource", ref dicItemData);
                    ifsd.Sresource              =   GetMapString("AOSSreource", ref dicItemData);
                    ifsd.Cresource              =   GetMapString("AOSCresource", ref dicItemData);
                    ifsd.Tresource              =   GetMapString("AOSTresource", ref dicItemData);
                    ifsd.Description            =   GetMapInt("Description", ref dicItemData);
                    ifsd.SkinRank               =   GetMapInt("SkinRank", ref dicItemData);
                    ifsd.SkinMaxLV              =   GetMapInt("SkinMaxLV", ref dicItemData);
                    // The six fighter slots are plain ints here. They are matched against
                    // m_mapItemFighter only after the skin level table below has loaded, so a
                    // skin's levels are already attached when it joins a fighter.
                    ifsd.SkinUseFighterIndex1   =   GetMapInt("SkinUseFighterIndex1", ref dicItemData);
                    ifsd.SkinUseFighterIndex2   =   GetMapInt("SkinUseFighterIndex2", ref dicItemData);
                    ifsd.SkinUseFighterIndex3   =   GetMapInt("SkinUseFighterIndex3", ref dicItemData);
                    ifsd.SkinUseFighterIndex4   =   GetMapInt("SkinUseFighterIndex4", ref dicItemData);
                    ifsd.SkinUseFighterIndex5   =   GetMapInt("SkinUseFighterIndex5", ref dicItemData);
                    ifsd.SkinUseFighterIndex6   =   GetMapInt("SkinUseFighterIndex6", ref dicItemData);
                    
                    // Skins must be in m_AllSkinData before the skin table below is read, because
                    // skin levels attach only to a parent already in this map.
                    if( !DataTable.Instance.m_AllSkinData.ContainsKey( ifsd.Index ) ) {
                        DataTable.Instance.m_AllSkinData.Add( ifsd.Index, ifsd );
                    }
                    
                    CItemBase cIb   =   ifsd as CItemBase;
                    if (!DataTable.Instance.m_mapItemBase.ContainsKey(cIb.Index)) {
                        DataTable.Instance.m_mapItemBase.Add(cIb.Index , cIb);
                    }
                }
            }
        }
        
 // 12. SkinData 저장
        //  - SkinData <GetString()함수연결> AOS의 새로운series에 Skin 테이블 추가


        string      strTempSkin     =       ReadDataTableFromFile(strCachePath + "/SkinTable.cache", m_strSkinDataFileHash);
        // The skin level table follows the same cache-or-download flow, with the skin hash.
        if (string.IsNullOrEmpty(strTempSkin))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "skth", ref arResult);
            strFileName.Trim();
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            HttpRequest(strDLPath,string.Empty);
            IsEncryptedPart     =       true;
            strTempSkin         =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strSkinDataFileHash);
            if (string.IsNullOrEmpty(strTempSkin))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::SkinData IsNullOREmpty";
                // When this path returns, the skins from the item table are in m_AllSkinData
                // without new levels, and no skin has been linked to a fighter yet.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/SkinTable.cache");
            }
        }   

        string[]    arrayStrSkinData        =   null;
        Explode("*", strTempSkin, ref arrayStrSkinData);
        Dictionary<string, string> dicSkinData = new Dictionary<string, string>();
        
        if ((arrayStrSkinData != null)) {
            int iAtSkinDLen = arrayStrSkinData.Length;
            for (int i = 0; i < iAtSkinDLen; ++i) {

                int iLoopValue = arrayStrSkinData[i].IndexOf('@') + 1;
                dicSkinData.Clear();
                while (iLoopValue != -1) {
                    string strU2DField = string.Empty; // 골뱅이(@) 앞
                    string strU2DValue = GetNextString2( ref arrayStrSkinData[i], ref iLoopValue, ref strU2DField); //골뱅이(@) 뒤
                    dicSkinData[strU2DField] = strU2DValue;
                    if (iLoopValue == -1) {
                        break;
                    }
                }
                
                
                // Skin level rows use the same "@" layout with no Type column, so every record
                // becomes a FighterSkinLevelData.
                FighterSkinLevelData newSkinData    =   new FighterSkinLevelData();

                newSkinData.Index                   =   GetMapInt( "Index", ref dicSkinData );
                newSkinData.ParentItemIndex         =   GetMapInt( "ParentItemIndex", ref dicSkinData );

                // The level key comes from the LV column and is stored as Levelindex, which the
                // attach check below uses.
                newSkinData.Levelindex              =   GetMapInt( "LV", ref dicSkinData );
                newSkinData.UpgradeNum              =   GetMapInt( "UpgradeNum", ref dicSkinData );
                newSkinData.MovementPt              =   GetMapInt( "MovementPt", ref dicSkinData );
                newSkinData.HpPt                    =   GetMapInt( "HpPt", ref dicSkinData );
                newSkinData.MissileDMGPct           =   GetMapInt( "MissileDMGPct", ref dicSkinData );
                newSkinData.MissileCriticalPct      =   GetMapInt( "MissileCriticalPct", ref dicSkinData );
                newSkinData.MissileChargeSpeed      =   GetMapInt( "MissileChargeSpeed", ref dicSkinData );
                newSkinData.WingHitDMGPct           =   GetMapInt( "WingHitDMGPct", ref dicSkinData );
                newSkinData.BodyHitDMGPct           =   GetMapInt( "BodyHitDMGPct", ref dicSkinData );
                newSkinData.DodgePct                =   GetMapInt( "DodgePct", ref dicSkinData );
                newSkinData.CDGSpeed                =   GetMapInt( "CDGSpeed", ref dicSkinData );
                newSkinData.HpRecoverPct            =   GetMapInt( "HpRecoverPct", ref dicSkinData );
                newSkinData.HpItemPct               =   GetMapInt( "HpItemPct", ref dicSkinData );
                newSkinData.TurretItemPct           =   GetMapInt( "TurretItemPct", ref dicSkinData );
                newSkinData.WingCritical            =   GetMapInt( "WingCritical", ref dicSkinData );
                newSkinData.BoosterTime             =   GetMapInt( "BoosterTime", ref dicSkinData );
                newSkinData.GetScore                =   GetMapInt( "GetScore", ref dicSkinData );
                newSkinData.GetGold                 =   GetMapInt( "GetGold", ref dicSkinData );
                newSkinData.GetEXP                  =   GetMapInt( "GetEXP", ref dicSkinData );
                newSkinData.SellskinGold            =   GetMapInt( "SellskinGold", ref dicSkinData );
                newSkinData.SellskinMedal           =   GetMapInt( "SellskinMedal", ref dicSkinData );
                
                // A level row is kept only if its ParentItemIndex is a known skin and that level
                // is still free. Rows with an unknown parent are dropped.
                if(DataTable.Instance.m_AllSkinData.ContainsKey(newSkinData.ParentItemIndex) == true &&
                    DataTable.Instance.m_AllSkinData[newSkinData.ParentItemIndex].SkinLevelDiC.ContainsKey(newSkinData.Levelindex) == false) {
                    // For example, a row with ParentItemIndex 800 and LV 2 attaches to skin 800 at
                    // level 2 only if skin 800 came from the item table and has no level 2 yet.
                    DataTable.Instance.m_AllSkinData[newSkinData.ParentItemIndex].SkinLevelDiC.Add( newSkinData.Levelindex, newSkinData );
                }
            }
        }

        // Each skin is linked to up to six fighters by index. Slots that name no known fighter are
        // skipped. A skin naming the same fighter twice is added to it twice.
        foreach (FighterSkinData it in DataTable.Instance.m_AllSkinData.Values) {


            if (DataTable.Instance.m_mapItemFighter.ContainsKey(it.SkinUseFighterIndex1)) {
                // The new CItemFighter is replaced immediately by the instance stored in the map,
                // so the skin is added to the shared fighter object.
                CItemFighter cIF = new CItemFighter();
                cIF = DataTable.Instance.m_mapItemFighter[it.SkinUseFighterIndex1];
                cIF.SkinData.Add(it);
            }
            if (DataTable.Instance.m_mapItemFighter.ContainsKey(it.SkinUseFighterIndex2)) {
                CItemFighter cIF = new CItemFighter();
                cIF = DataTable.Instance.m_mapItemFighter[it.SkinUseFighterIndex2];
                cIF.SkinData.Add(it);
            }

            if (DataTable.Instance.m_mapItemFighter.ContainsKey(it.SkinUseFighterIndex3)) {
                CItemFighter cIF = new CItemFighter();
                cIF = DataTable.Instance.m_mapItemFighter[it.SkinUseFighterIndex3];
                cIF.SkinData.Add(it);
            }
            if (DataTable.Instance.m_mapItemFighter.ContainsKey(it.SkinUseFighterIndex4)) {
                CItemFighter cIF = new CItemFighter();
                cIF = DataTable.Instance.m_mapItemFighter[it.SkinUseFighterIndex4];
                cIF.SkinData.Add(it);
            }
            if (DataTable.Instance.m_mapItemFighter.ContainsKey(it.SkinUseFighterIndex5)) {
                CItemFighter cIF = new CItemFighter();
                cIF = DataTable.Instance.m_mapItemFighter[it.SkinUseFighterIndex5];
                cIF.SkinData.Add(it);
            }
            if (DataTable.Instance.m_mapItemFighter.ContainsKey(it.SkinUseFighterIndex6)) {
                CItemFighter cIF = new CItemFighter();
                cIF = DataTable.Instance.m_mapItemFighter[it.SkinUseFighterIndex6];
                cIF.SkinData.Add(it);
            }
        }
        
        // 13. StageData 저장
        // Encrypted Datatable 읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        DataTable.Instance.m_dicMissionStageData.Clear();
        DataTable.Instance.m_dicMissionStageMapData.Clear();
        
        string      strTempStage        =   ReadDataTableFromFile(strCachePath + "/StageData.cache", m_strStageDataFileHash);
        if (string.IsNullOrEmpty(strTempStage))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "stth", ref arResult);
            strFileName.Trim();
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            HttpRequest(strDLPath,string.Empty);
            IsEncryptedPart     =       true;
            strTempStage        =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strStageDataFileHash);
            if (string.IsNullOrEmpty(strTempStage))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::StageData IsNullOREmpty";
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);

                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/StageData.cache");
            }
        }
        
        // iAreaBefore holds the map group of the previous row that created a map entry. A map
        // entry is created only when the group changes, which relies on rows arriving ordered by
        // map group. A group of 0 is never recorded.
        int     iAreaBefore = 0;
        string[]    arrayStrStageData       =   null;

        Explode("*", strTempStage, ref arrayStrStageData);
        Dictionary<string, string> dicStageData = new Dictionary<string, string>();
        
        if ((arrayStrStageData != null)) {
            for (int i = 0; i < arrayStrStageData.Length; ++i) {
                int iLoopValue = arrayStrStageData[i].IndexOf('@') + 1;
                dicStageData.Clear();
                
                while (iLoopValue != -1) { // -1이 아니라면 골뱅이가 더 있음. 처음 문자열의 끝에 골뱅이가 있으므로 현재 while문 한번에 1개의 데이터 처리
                    string strU2DField = string.Empty; // 골뱅이(@) 앞
                    string strU2DValue = GetNextString2( ref arrayStrStageData[i], ref iLoopValue, ref strU2DField); //골뱅이(@) 뒤
                    dicStageData[strU2DField] = strU2DValue;
                    if (iLoopValue == -1) {
                        break;
                    }
                }
                
                int iIndex      =   GetMapInt("Index", ref dicStageData);
                int iMapGroup   =   GetMapInt("MapGroup", ref dicStageData);

                // For rows with MapGroup 1, 1, 2, 2, 3, the map entries 1, 2 and 3 are created
                // with iBMapGroup 0, 1 and 2. A later row back in group 1 adds no entry because of
                // the ContainsKey check, and iAreaBefore stays at 3.
                if(iAreaBefore != iMapGroup && !DataTable.Instance.m_dicMissionStageMapData.ContainsKey(iMapGroup)) {
                    MissionStageMapData stageMapData    =   new MissionStageMapData();

                    // A map entry's iIndex and display fields come from the first stage row of
                    // that group.
                    stageMapData.iIndex         =       iIndex;
                    stageMapData.iMapGroup      =       iMapGroup;
                    // iBMapGroup records the group that came before this one in load order, which
                    // links each map to its predecessor.
                    stageMapData.iBMapGroup     =       iAreaBefore;
                    stageMapData.iMapDisplay    =       GetMapInt("AOSMapDisplay", ref dicStageData);
                    stageMapData.strAreaName    =       GetMapString("AreaName", ref dicStageData);
                    stageMapData.strAreaNameID  =       GetMapInt("AreaNameID", ref dicStageData);
                    stageMapData.strAreaResource =      GetMapString("AreaResource", ref dicStageData);
                    stageMapData.strBAreaResource =      GetMapString("BAreaResource", ref dicStageData);
                    stageMapData.strAAreaResource =      GetMapString("AAreaResource", ref dicStageData);

                    DataTable.Instance.m_dicMissionStageMapData.Add(iMapGroup, stageMapData);
                    iAreaBefore             =       iMapGroup;
                }

                // Stage rows are stored whether or not they created a map entry, keyed by Index,
                // with the first row winning.
                if(!DataTable.Instance.m_dicMissionStageData.ContainsKey(iIndex)) {
                        MissionStageData stageData  =   new MissionStageData();

                    stageData.iIndex        =       iIndex;
                    stageData.iMapGroup     =       iMapGroup;
                    stageData.iAreaGroup    =       GetMapInt( "AreaGroup", ref dicStageData);
                    stageData.iStageNo      =       GetMapInt("StageNo", ref dicStageData);
                    stageData.strStageName  =       GetMapString("StageName", ref dicStageData);
                    stageData.strStageNameID  =       GetMapInt("StageNameID", ref dicStageData);
                    stageData.iStageType    =       GetMapInt("StageType", ref dicStageData);

                    stageData.iEntryCondition1  =   GetMapInt("EntryCondition1", ref dicStageData);
                    stageData.iEntryCondition2  =   GetMapInt("EntryCondition2", ref dicStageData);
                    stageData.iEntryLimit       =   GetMapInt("EntryLimit", ref dicStageData);
                    stageData.iCntLimit         =   GetMapInt("CntLimit", ref dicStageData);
                    stageData.iEntryWating      =   GetMapInt("EntryWating", ref dicStageData);
                    stageData.iMedalReduceTime  =   GetMapInt("MedalReduceTime", ref dicStageData);
                    stageData.iEntryOil         =   GetMapInt("EntryOil", ref dicStageData);

                    // Columns FReward1..N and the other reward columns fill arrays at indexes
                    // 0..N-1, where N is EMissionClearReward.NUM.
                    for(int tmp = 1; tmp <= (int)EMissionClearReward.NUM; ++tmp) {
                        int temp    =   tmp - 1;
	                    // For tmp = 1, the columns FReward1, FRValue1, RReward1 and RRValue1 fill
	                    // index 0 of their arrays.
	                    stageData.strFReward[temp] =   GetMapString( "FReward" + tmp, ref dicStageData );
	                    stageData.iFRValue[temp] =   GetMapInt( "FRValue" + tmp, ref dicStageData );
	                    stageData.strRReward[temp] =   GetMapString( "RReward" + tmp, ref dicStageData );
	                    stageData.iRRValue[temp] =   GetMapInt( "RRValue" + tmp, ref dicStageData );
                    }

                    stageData.strPilotResource  =   GetMapString("PilotResource", ref dicStageData);
                    stageData.strPilotName      =       GetMapString("PilotName", ref dicStageData);
                    stageData.PilotNameID      =       GetMapInt("PilotNameID", ref dicStageData);
                    stageData.iStageDesc        =       GetMapInt("StageDesc", ref dicStageData);
                    stageData.iNPCLv            =       GetMapInt("NpcLv", ref dicStageData);
                    int tempIndex = 0;
                    // Up to six NPC slots are read. Only positive indexes are kept, so empty slots
                    // shrink the list instead of leaving zeros.
                    for(int tmp = 1; tmp <= 6; ++tmp) {
                        tempIndex = GetMapInt("NpcIndex" + tmp, ref dicStageData);    
                        // For NpcIndex1 to NpcIndex6 of 5, 0, 7, 0, 0, 0, the list becomes 5, 7,
                        // and the slot numbers are not kept.
                        if(0 < tempIndex) {
                            stageData.lstNPCIndex.Add(tempIndex);
                        }
                    }
                    
                    DataTable.Instance.m_dicMissionStageData.Add(iIndex, stageData);
                }
            }
        }

        // 5. PilotCardData 저장
        // 3_1. 우선 캐시파일에서 읽어보고 해쉬가 같으면 그걸사용 해쉬가 다르거나 읽은값이없으면 스트링테이블를 EncryptedDataTable에 받아옴  
        // 3_2. Encrypted Datatable읽어와서 성공하면 좋고 캐시파일에 다시저장, Encrypted Datatable 읽어왔는데 아이템데이터가 NULL일경우  강제종료
        
        string      strTempPilotCard     =   ReadDataTableFromFile(strCachePath + "/PilotCardData.cache", m_strPilotCardDataFileHash );
        if (string.IsNullOrEmpty(strTempPilotCard))      // File not found || File's hash is difference.
        {
            // Encrypted Datatable 를 다운받아서 ReservedWordArray 에 저장
            string  strFileName =       GetResultString( "pcardth", ref arResult);
            strFileName.Trim();
            string  strDLPath   =       m_strServerURL + "/automake/"+ strFileName;

            IsEncryptedPart     =       false;
            HttpRequest(strDLPath, string.Empty);
            IsEncryptedPart     =       true;
            strTempPilotCard    =       ReadDataTableFromFile(strCachePath + "/TempTable.cache", m_strPilotCardDataFileHash);
            if (string.IsNullOrEmpty(strTempPilotCard))  // 문자열 받아오기 실패
            {
                GameManager.Instance.GameMessage += "GetInfo::PilotCardData IsNullOREmpty";
                // When this path returns, every table except the pilot card levels is loaded, but
                // the player record and inventory are not applied.
                PlayerInfo.Reset();
                LoginStart  =   false;
                HideCommunicationUI(false);
                return;
            }
            else
            {
                // 지금받아온 문자열을 캐시파일에 기록
                WriteDataTable(strCachePath + "/PilotCardData.cache");
            }
        }
        
        string[]    arrayStrPilotCardData        =   null;

        // Pilot card level rows use the same "*" and "@" layout and link to their card through
        // ParentItemIndex.
        Explode("*" , strTempPilotCard, ref arrayStrPilotCardData);

        Dictionary<string, string> dicPilotCardData = new Dictionary<string, string>();
        
        if ((arrayStrPilotCardData != null)) {
            for (int i = 0; i < arrayStrPilotCardData.Length; ++i) {
                int iLoopValue = arrayStrPilotCardData[i].IndexOf('@') + 1;
                dicPilotCardData.Clear();
                while (iLoopValue != -1) {
                    string strU2DField = string.Empty; // 골뱅이(@) 앞
                    string strU2DValue = GetNextString2( ref arrayStrPilotCardData[i], ref iLoopValue, ref strU2DField); //골뱅이(@) 뒤
                    dicPilotCardData[strU2DField] = strU2DValue;
                    if (iLoopValue == -1) {
                        break;
                    }
                }
                
                
                PilotCardData newPcardData    =   new PilotCardData();

                newPcardData.Index                   =   GetMapInt( "Index", ref dicPilotCardData );
                newPcardData.ParentItemIndex         =   GetMapInt( "ParentItemIndex", ref dicPilotCardData );
                
                // A pilot card level row is used only if its parent card came from the item table.
                // The level dictionary is created on first use, and the first row for each level
                // wins.
                if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(newPcardData.ParentItemIndex) == true) {

                    // Rows with an unknown parent skip reading every column after ParentItemIndex.
                    newPcardData.PCardLv                =   GetMapInt( "PCardLV", ref dicPilotCardData );
                    
                    if (null == DataTable.Instance.m_mapItemPilotCardData[newPcardData.ParentItemIndex].mMapPilotCardDataByLevel) {
                        DataTable.Instance.m_mapItemPilotCardData[newPcardData.ParentItemIndex].mMapPilotCardDataByLevel =
                            new Dictionary<int, PilotCardData>();
                    }
                        
                    if ( !DataTable.Instance.m_mapItemPilotCardData[newPcardData.ParentItemIndex].mMapPilotCardDataByLevel.ContainsKey(newPcardData.PCardLv)) {
                        // The remaining columns are read only for a new level, so a duplicate
                        // level row is skipped without parsing them.
                        newPcardData.PCardExp               =   GetMapInt( "PCardEXP", ref dicPilotCardData );
                        newPcardData.PCardLvRewardIndex     =   GetMapInt( "PCardLvRewardIndex", ref dicPilotCardData );
                        newPcardData.PCardLvRewardNum       =   GetMapInt( "PCardLvRewardNum", ref dicPilotCardData );
                        newPcardData.PCardLvRewardString    =   GetMapInt( "PCardLvRewardString", ref dicPilotCardData );
                        
                        newPcardData.SkillCondition         =   GetMapString( "SkillCondition", ref dicPilotCardData );
                        newPcardData.ConditionCost          =   GetMapInt( "ConditionCost", ref dicPilotCardData );
                        newPcardData.Booster                =   GetMapInt( "Booster", ref dicPilotCardData );
                        newPcardData.BoosterPct             =   GetMapInt( "BoosterPct", ref dicPilotCardData );
                        newPcardData.BoosterTime            =   GetMapInt( "BoosterTime", ref dicPilotCardData );
                        
                        newPcardData.WDamageUp              =   GetMapInt( "WDamageUp", ref dicPilotCardData );
                        newPcardData.WDamageUpPct           =   GetMapInt( "WDamageUpPct", ref dicPilotCardData );
                        newPcardData.WDamamageUpTime        =   GetMapInt( "WDamageUpTime", ref dicPilotCardData );
                        newPcardData.MDamageUp              =   GetMapInt( "MDamageUp", ref dicPilotCardData );
                        newPcardData.MDamageUpPct           =   GetMapInt( "MDamageUpPct", ref dicPilotCardData );
                        newPcardData.MDamageUpTime          =   GetMapInt( "MDamageUpTime", ref dicPilotCardData );
                        newPcardData.WCriticalPctUp         =   GetMapInt( "WCriticalPctUp", ref dicPilotCardData );
                        newPcardData.WCriticalPctUpPct      =   GetMapInt( "WCriticalPctUpPct", ref dicPilotCardData );
                        newPcardData.WCriticalPctUpTime     =   GetMapInt( "WCriticalPctUpTime", ref dicPilotCardData );
                        
                        newPcardData.HpRecovery             =   GetMapInt( "HpRecovery", ref dicPilotCardData );
                        newPcardData.HpRecoveryPct          =   GetMapInt( "HpRecoveryPct", ref dicPilotCardData );
                        newPcardData.HpRecoveryTime         =   GetMapInt( "HpRecoveryTime", ref dicPilotCardData );
                        newPcardData.HitDMGDec              =   GetMapInt( "HitDMGDec", ref dicPilotCardData );
                        newPcardData.HitDMGDecPct           =   GetMapInt( "HitDMGDecPct", ref dicPilotCardData );
                        
                        newPcardData.HitDMGDecTime          =   GetMapInt( "HitDMGDecTime", ref dicPilotCardData );
                        newPcardData.PCardStartSkillString  =   GetMapInt( "PCardStartSkillString", ref dicPilotCardData );
                        newPcardData.PCardConditionSkillString  =   GetMapInt( "PCardConditionSkillString", ref dicPilotCardData );
                        newPcardData.PCardUseSkillString    =   GetMapInt( "PCardUseSkillString", ref dicPilotCardData );
                        newPcardData.SellCardGold           =   GetMapInt( "SellCardGold", ref dicPilotCardData );
                        newPcardData.SellCardMedal          =   GetMapInt( "SellCardMedal", ref dicPilotCardData );
                        
                        // For card 900 with rows at levels 1, 2 and 2, the card ends with level 1
                        // and the first level-2 row.
                        DataTable.Instance.m_mapItemPilotCardData[newPcardData.ParentItemIndex].mMapPilotCardDataByLevel.Add(
                            newPcardData.PCardLv, newPcardData );
                    }
                }
            }
        }


        // 캐릭터 정보 DataTable에 추가
        string[]    info     =   null;
        // The player record is a "|"-list of "Name:Value" pairs. The inventory is taken from its
        // "Inven" field as a ","-list.
        Explode( "|", GetResultString("pinf", ref arResult), ref info);
        if (null != info) {
            // SetPlayerInfo gets the split pairs. The inventory is read from the same array right
            // after.
            SetPlayerInfo(ref info);
        }

        string[]    inven    =   null;
        Explode( ",", GetResultString("Inven", ref info, ":"), ref inven);
        if (null != inven) {
            SetInven(ref inven);
        }

        // The last-week ranking popup is shown only to returning players whose confirmed week
        // differs from the server week.
        if (PlayerInfo.LastWeekRankConfirm != m_tmCurrentWeek) {
            // For example, LastWeekRankConfirm 41 against server week 42 raises the popup for a
            // returning player, while equal weeks never do.
            if( 1 != nInp ) {
                GameManager.Instance.MainUI.StartLastWeekRankingPopup   =   true;
                GameManager.Instance.DisplayLog("PlayerInfo.LastWeekRankConfirm:" + PlayerInfo.LastWeekRankConfirm);
                GameManager.Instance.DisplayLog("m_tmCurrentWeek:" + m_tmCurrentWeek);
            }
        }

        GameManager.Instance.DisplayLog("lastWeekAccScore End");

        GameManager.Instance.DisplayLog("OnGetInfo End");
        // Reference data, the pack name file and the login state are set only after every table
        // has loaded, because each failed load returns before reaching this point.
        GameManager.Instance.LoadConfirmReferenceInfo();

        // PackName.txt goes under UserInfoDataPath, a different folder from the table caches under
        // TableDataPath.
        WritePackName(GameManager.Instance.UserInfoDataPath + "/PackName.txt");

        GameManager.Instance.DisplayLog("OnLoginAsKakaoGuestAccount()");
        // IsLoginState is set before the GameManager login callback runs, so that call already
        // finds it true.
        SocialManager.Instance.IsLoginState = true;
        GameManager.Instance.OnLoginAsKakaoGuestAccount();
        
        // The login flag is cleared and the communication UI hidden on the full success path.
        // The deleted-account branch and each failed table load do the same before their return.
        LoginStart  =   false;
        HideCommunicationUI(false);
    }
}
