/*
 * Handles the client side of the web-server exchange. Requests are built as form strings of
 * key=value pairs joined by '&', optionally encrypted and URL-escaped. OnResultCompleted decodes
 * each reply, optionally decrypts it and splits it into pairs. It stops on script failures,
 * maintenance or a non-200 errcode, and otherwise dispatches on the reply's own opc to a
 * per-protocol handler. Login is a chain: OnConnectTry posts GetPlayerInfo, that reply reaches
 * OnGetPlayerInfo, and GetInfo then posts GetInfo to the game server URL the reply named. Table
 * data is cached in TempTable.cache, checked by MD5 against a server hash, and moved into place by
 * WriteDataTable.
 */
using UnityEngine;
using Nettention.Proud;
using System;
using System.Collections.Generic;


using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Linq;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;



public partial class ServerManager : MonoBehaviour {

    #region [Response]
    /// <summary>
    /// Common entry point for a server reply. The steps run in a fixed order: decode or save the
    /// bytes, decrypt, reject script failures, split into pairs, run the default error check, then
    /// dispatch. State, ItemIndex and UPgradestate are used only by the GetGift, BuyItem and
    /// Upgrade handlers. Every path, early returns included, calls HideCommunicationUI(false).
    /// </summary>
    private void OnResultCompleted(byte[] arrResult, int opc, bool IsgZip = false, int State = 99, int ItemIndex = 0, string UPgradestate = null)
    {
        string strResult = String.Empty;

        // A gzip reply is never decoded as text. Its bytes go to TempTable.cache and strResult
        // becomes the marker "Create", which holds no errcode for the error check below.
        if (IsgZip)
        {
            if (CreateZipFile(arrResult))
            { strResult = "Create"; }
            else
            { }
        }
        else
        { strResult = Encoding.UTF8.GetString(arrResult); }

        // Decryption needs both flags and never applies to a saved gzip reply. The text is
        // URL-unescaped first because the request side escapes the encrypted text the same way. If
        // unescaping yields an empty string, strResult keeps the raw text.
        if (IsUsingEncrypt && IsEncryptedPart && !IsgZip)
        {
            string decryptString = string.Empty;
            decryptString = WWW.UnEscapeURL(strResult);

            if( string.IsNullOrEmpty( decryptString ) == false )
            {
              // Unescaped text containing ".php" is kept undecrypted so that the failure check
              // below catches it.
              if (decryptString.Contains(".php"))
              {
                strResult = decryptString;
              }
              else
              {
                strResult = GameManager.Instance.Decrypt(decryptString);
              }
            }
        }

        // Null, empty or ".php"-containing text counts as a server script failure. This includes a
        // gzip reply whose CreateZipFile returned false, since strResult stays empty. phperror and
        // strphperrorResult keep the opc and the text, and no handler runs.
        if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
        {
            GameManager.Instance.GameMessage += "OnResultCompleted()_Fail : " + strResult;
            LogManager.ShowLog("OnResultCompleted()_Fail : " + strResult);

        CrittercismInit.SetLeaveBreadcrumb("OnResultCompleted()_Fail : " + strResult );

            // These two fields record the failure with its opc, e.g. "opc:3|strResult:" for an
            // empty reply.
            phperror = true;
            strphperrorResult = "opc:" + opc + "|strResult:" + strResult;
            HideCommunicationUI(false);
            return;   // Error!
        }

        // Splitting on '&' turns "opc=3&errcode=200" into ["opc=3", "errcode=200"]. Empty entries
        // are kept.
        string[] arTemp = null;
        ConvertResultString(strResult, ref arTemp, null);

        // Maintenance or a non-200 errcode ends handling before dispatch, but the communication UI
        // is still hidden. A saved gzip reply is not checked.
        if (!IsgZip && DefaultErrorProcess(ref arTemp, opc) == false)
        {
            HideCommunicationUI(false);
            return;
        }

        // The switch uses the opc inside the reply, not the opc argument. A missing or non-numeric
        // opc reads as 0, as does the "Create" marker of a saved gzip reply, because "Create" has
        // no '='.
        switch (GetResultInt("opc", ref arTemp))
        {
            case (int)Protocol.CheckServiceFlag: OnCheckServiceFlag(ref arTemp); break;
            // The raw text is passed too, because the login chain re-splits it in GetInfo.
            case (int)Protocol.GetPlayerInfo: OnGetPlayerInfo(strResult, ref arTemp); break;

            case (int)Protocol.GetInfo: OnGetInfo(ref arTemp); break;
            case (int)Protocol.RegistFriendList: OnRegistFriendList(ref arTemp); break;

            case (int)Protocol.ChangeLanguage: OnChangeLanguage(ref arTemp); break;
            case (int)Protocol.RefreshRankList: OnRefreshRankList(ref arTemp); break;
            case (int)Protocol.GetMsg: OnMsgRefresh(ref arTemp); break;
            // This handler takes the raw reply text instead of the split pairs.
            case (int)Protocol.RefreshInvitationRejectList: OnRefreshInvitationRejectList(strResult); break;
            case (int)Protocol.SetGlobalRankList: OnSetGlobalRankList(ref arTemp); break;
            case (int)Protocol.RefreshMyInfoTry: OnRefreshMyInfoTry(ref arTemp); break;
            case (int)Protocol.RefreshSentListTry: OnRefreshSentListTry(ref arTemp); break;
            case (int)Protocol.RefreshGameInfo: OnRefreshGameInfo(ref arTemp); break;

            case (int)Protocol.SetPreLeagueRankList:
                OnSetPreLeagueRankList(ref arTemp);
                break;

            case (int)Protocol.SetRegularLeagueRankList:
                OnSetRegularLeagueRankList(ref arTemp);
                break;

            case (int)Protocol.SetRegularLeagueRewardList:
                OnSetRegularLeagueRewardList(ref arTemp);
                break;

            case (int)Protocol.GiftsFuel: OnGiftsFuel(ref arTemp); break;
            case (int)Protocol.GetGift: OnGetGift(ref arTemp, State); break;

            case (int)Protocol.BuyItem: OnBuyItem(ref arTemp, State, ItemIndex); break;
            case (int)Protocol.Upgrade: OnUpgrade(ref arTemp, State, ItemIndex, UPgradestate); break;
            case (int)Protocol.Equip: OnEquip(ref arTemp); break;
            case (int)Protocol.GetFriendShipReward: OnGetFriendShipReward(ref arTemp); break;

            case (int)Protocol.KakaoInviteSuccessAndServerProcess: OnKakaoInviteSuccessAndServerProcess(ref arTemp); break;
            case (int)Protocol.InvitedRewardCall: OnInvitedRewardCall(ref arTemp); break;
            case (int)Protocol.AddRankupPoint: OnAddRankupPoint(ref arTemp); break;

            case (int)Protocol.SetPPISwitch: OnSetPPISwitch(ref arTemp); break;

            case (int)Protocol.GetMsgCount:
                OnGetMsgCount(ref arTemp);
                break;

            case (int)Protocol.RewardCrosspromotion:
                OnRewardCrosspromotion(ref arTemp);
                break;

            case (int)Protocol.RandomBoxEventInfo: OnRandomBoxEventInfo(ref arTemp); break;
            case (int)Protocol.RandomBoxDetailInfo: OnRandomBoxDetailInfo(ref arTemp); break;
            // This call passes true as the second argument; no other case here passes that
            // argument.
            case (int)Protocol.RandomBoxOpenInfo: OnRandomBoxOpenInfo(ref arTemp, true); break;

            case (int)Protocol.SellSkinItem: OnSellSkinItem(ref arTemp); break;
            case (int)Protocol.PilotCardDayReward: OnPilotCardDayReward(ref arTemp); break;
            case (int)Protocol.ReceiveGift: OnReceiveGift(ref arTemp); break;

            //스테이지 미션
            case (int)Protocol.MissionStageEquipFighter: OnMissionStageEquipFighter(ref arTemp); break;
            case (int)Protocol.MissionStageProgress: OnMissionStageProgress(ref arTemp); break;
            case (int)Protocol.MissionStageMapProgress: OnMissionStageMapProgress(ref arTemp); break;
            case (int)Protocol.ResetStageWaitingTimeByMedal: OnResetStageWaitingTimeByMedal(ref arTemp); break;

            case (int)Protocol.GameStart: OnGameStart(ref arTemp); break;
            case (int)Protocol.GameEnd: OnGameEnd(ref arTemp); break;
            case (int)Protocol.RebirthVictoryCount:
                OnRebirthVictoryCount(ref arTemp);
                break;

            case (int)Protocol.RequestOfferPackage:
                OnRequestOfferPackage(ref arTemp);
                break;
        }

        // An opc that matches no case only hides the communication UI.
        HideCommunicationUI(false);
        return;

    }
    #endregion

    #region [Send to json]

    /// <summary>
    /// Joins the pairs with '&amp;', with no leading or trailing separator. It then always appends
    /// ntc, geo, naid and kbid, even when their values are empty. For example, ["opc=3", "uid=a"]
    /// becomes "opc=3&amp;uid=a&amp;ntc=..&amp;geo=..&amp;naid=..&amp;kbid=..". An empty list gives
    /// a string that starts with "&amp;ntc=". Callers must escape values themselves; this method
    /// does not.
    /// </summary>
    private string ConvertPostRequestString(List<string> saData)
    {
        string strTemp = string.Empty;

        for (int i = 0; i < saData.Count; i++)
        {
            string strparam = saData[i];
            strTemp = strTemp + strparam;
            if (saData.Count - 1 != i)
            { strTemp = strTemp + "&"; }
        }

        // Language에 따른 데이버 취득을 위해 추가 
        strTemp = strTemp + "&ntc=" + StringDictionary.LanguageCode;

        // Kabam에서 제공한 지역코드 가져오기.
        strTemp = strTemp + "&geo=" + AssetBundleManager.PrivetorInfo.GeoIP;

        // Kabam에서 제공한 네트워크 유저 아이디 가져오기.
        strTemp = strTemp + "&naid=" + AssetBundleManager.PrivetorInfo.Naid;
        
         // Kabam에서 제공한 유저 아이디 가져오기.
        strTemp = strTemp + "&kbid=" + AssetBundleManager.PrivetorInfo.AccountID;

        // With both encryption flags set, the whole form string is encrypted as one value. Nothing
        // stays readable in plain pairs.
        if (IsUsingEncrypt && IsEncryptedPart)
        {
            byte[] arText = Encoding.UTF8.GetBytes(strTemp);

            string strText = Encoding.UTF8.GetString(arText);
        string strEncryt = string.Empty;
            strEncryt = GameManager.Instance.Encrypt(strText);

            // Escaping keeps characters of the encrypted text from being read as form separators.
            // OnResultCompleted undoes the same escaping on replies.
            string escapedString = WWW.EscapeURL(strEncryt, Encoding.UTF8);

            return escapedString;
        }
        else
        { return strTemp; }
    }

    #endregion
    #region [Decrypt String]

    /// <summary>
    /// Each character of sToken is its own separator, and a null or empty sToken means '&amp;'.
    /// Unlike Explode, empty entries are kept, so "a=1&amp;&amp;b=2" yields three entries.
    /// strResult must not be null; OnResultCompleted rejects null before calling this.
    /// </summary>
    private void ConvertResultString(string strResult, ref string[] arResult, string sToken = null)
    {
        if (string.IsNullOrEmpty(sToken))
        { sToken = "&"; }
        char[] cToken = sToken.ToCharArray();
        arResult = strResult.Split(cToken);
    }

    /// <summary>
    /// Null or empty input leaves saOut untouched, so a caller that passed null still holds null.
    /// Empty parts are dropped, so "key=" gives just ["key"].
    /// </summary>
    private void Explode(string sToken, string sResult, ref string[] saOut)
    {
        if (sResult == string.Empty || sResult == null)
        { return; }
        char[] cToken = sToken.ToCharArray();
        saOut = sResult.Split(cToken, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Scans the pairs in order and returns the value of the first key that matches, ignoring case.
    /// A match yields a value only when it splits into exactly two parts: "k=v" gives "v", while
    /// "k=" and "k=a=b" give null. An empty entry such as the middle of "a=1&amp;&amp;b=2" ends the
    /// search with null, so keys after it are not found.
    /// </summary>
    string GetResultString(string strKey, ref string[] saData, string strToken = null)
    {
        if (saData == null)
        { return null; }

        if (strToken == null)
        { strToken = "="; }

        for (int idx = 0; idx < saData.Length; idx++)
        {
            string strValue = saData[idx];
            string[] saExplode = null;
            Explode(strToken, strValue, ref saExplode);
            if (saExplode != null)
            {
                if (saExplode.Length > 0)
                {
                    string strExplodeKey = saExplode[0];
                    if (string.Compare(strExplodeKey, strKey, true) == 0)
                    {
                        if (saExplode.Length == 2)
                        { return saExplode[1]; }
                        else
                        { return null; }
                    }
                }
                else
                { return null; }
            }
            else
            { return null; }
        }

        return null;
    }

    /// <summary>
    /// A missing key, a non-integer value or one outside int range all return 0. A result of 0
    /// therefore cannot be told apart from an absent key. For example, "errcode=200" gives 200 and
    /// "errcode=abc" gives 0.
    /// </summary>
    int GetResultInt(string strKey, ref string[] saData, string strToken = null)
    {
        if (strToken == null)
        { strToken = "="; }

        string strValue = GetResultString(strKey, ref saData, strToken);
        if (strValue != null)
        {
            int iValue = 0;
            if (int.TryParse(strValue, out iValue) != true)
            { return 0; }
            return iValue;
        }

        return 0;
    }

    /// <summary>
    /// Reads one "key:value" item from a '|'-separated string. sidx is the cursor and becomes -1 at
    /// the end. Trace for "a:1|b:2": starting at 0, key is "a", 1 is returned and sidx becomes 4.
    /// Next, key is "b", 2 is returned and sidx becomes -1. After that, the empty string is
    /// returned. The first ':' after sidx splits key from value.
    /// </summary>
    private string GetNextString2(ref string src, ref int sidx, ref string key)
    {
        if (sidx == -1)
        { return string.Empty; }
        int kidx = src.IndexOf(':', sidx);
        int eidx = src.IndexOf('|', kidx + 1);

        // With no ':' left, the cursor ends and both key and return value are empty, even if text
        // remains.
        if (-1 >= kidx)
        {
            sidx = -1;
            key = string.Empty;
            return string.Empty;
        }

        // The last item has no closing '|', so its value runs to the end of src.
        if (-1 >= eidx)
        {
            key = src.Substring(sidx, kidx - sidx);
            sidx = -1;
            return src.Substring(kidx + 1, src.Length - (kidx + 1));
        }

        key = src.Substring(sidx, kidx - sidx);
        sidx = eidx + 1;
        return src.Substring(kidx + 1, eidx - (kidx + 1));
    }

    /// <summary>
    /// Parsing failures, including overflow, give 0 rather than throwing.
    /// </summary>
    private int GetInt(ref string src)
    {
        int v = 0;
        if (int.TryParse(src, out v) == false)
        { return 0; }

        return v;
    }

    /// <summary>
    /// A missing key and an unparsable value both give 0.
    /// </summary>
    private int GetMapInt(string key, ref Dictionary<string, string> map)
    {
        string src = string.Empty;
        if (!map.TryGetValue(key, out src))
        { return 0; }

        return GetInt(ref src);
    }

    /// <summary>
    /// A missing key gives the empty string, never null.
    /// </summary>
    private string GetMapString(string key, ref Dictionary<string, string> map)
    {
        string src = string.Empty;
        if (!map.TryGetValue(key, out src))
        { return string.Empty; }

        return src;
    }

    #endregion

    #region [File Use Method]

    /// <summary>
    /// Writes the still-compressed reply bytes unchanged to TempTable.cache under TableDataPath,
    /// replacing any earlier cache. WriteDataTable later moves this file into its final place. It
    /// returns true once the write finishes; file errors surface as exceptions, not as false.
    /// </summary>
    private bool CreateZipFile(byte[] arData)
    {
        string strZipPath = GameManager.Instance.TableDataPath + "/TempTable.cache";

        FileInfo file = new FileInfo(strZipPath);
        if (file.Exists)
        { file.Delete(); }

        FileStream fileStreamWrite = new FileStream(strZipPath, FileMode.Create, FileAccess.Write);

        for (int i = 0; i < arData.Length; i++)
        { fileStreamWrite.WriteByte(arData[i]); }

        fileStreamWrite.Close();

        return true;
    }

    /// <summary>
    /// Produces lowercase hex with two digits per byte, e.g. 0x0A becomes "0a". The 16 MD5 bytes
    /// always give 32 characters, so server hashes must use the same lowercase form to compare
    /// equal.
    /// </summary>
    public string CreateMd5Hash(byte[] arBytes)
    {
        MD5CryptoServiceProvider CryptoMd5 = new MD5CryptoServiceProvider();
        byte[] arHash = CryptoMd5.ComputeHash(arBytes);

        string str = string.Empty;
        for (int i = 0; i < arHash.Length; ++i)
        { str += Convert.ToString(arHash[i], 16).PadLeft(2, '0'); }

        return str.PadLeft(32, '0');
    }

    /// <summary>
    /// The file format is chosen by IsUsingEncrypt alone; IsEncryptedPart plays no part here.
    /// </summary>
    private string ReadDataTableFromFile(string strFilePath, string strHash)
    {
        if (IsUsingEncrypt)
        { return ReadDataTableFromFileUsingEncrypt(strFilePath, strHash); }
        else
        { return ReadDataTableFromFileNotUsingEncrypt(strFilePath, strHash); }
    }

    /// <summary>
    /// Expects a gzip file holding encrypted table text. It returns null for a missing file or a
    /// hash mismatch. On a SharpZipLib error it returns the empty string, because strValue keeps
    /// its initial value.
    /// </summary>
    private string ReadDataTableFromFileUsingEncrypt(string strFilePath, string strHash)
    { 
        FileInfo file = new FileInfo(strFilePath);
        if (file.Exists == false)
        {
            GameManager.Instance.GameMessage += "FIle Exist : " + strFilePath.ToString() + "\n";
            return null;
        }

        string strValue = string.Empty;
        int iRead = 0;
        // The file is hashed from what a single Read places in this 4 MiB buffer, and the same
        // buffer is reused for the decompressed text.
        byte[] readBlock = new byte[1024 * 1024 * 4];
        string HashValue = string.Empty;

        FileStream fileStreamRead = new FileStream(strFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
        iRead = fileStreamRead.Read(readBlock, 0, readBlock.Length);

        byte[] arLoadString = new byte[iRead];
        // Copies exactly the iRead bytes just read, so the hash covers the bytes from the file,
        // not the whole buffer.
        MemoryStream memStream = new MemoryStream(readBlock);
        memStream.Read(arLoadString, 0, iRead);
        memStream.Close();

        HashValue = CreateMd5Hash(arLoadString);

        GameManager.Instance.GameMessage += "Table Hash File " + HashValue + "   ServerHash : " + strHash + "\n";

        // The hash comparison is case-sensitive, so strHash must be lowercase hex as CreateMd5Hash
        // produces.
        if (HashValue.CompareTo(strHash) == 0)
        {
            // Rewinding is needed because the hashing Read left the stream at its end;
            // decompression must start from the gzip header.
            fileStreamRead.Position = 0;
            GZipInputStream unZipStream = new GZipInputStream(fileStreamRead);

            try
            {
                string strbuf = string.Empty;
                // Only the iRead bytes returned by this one Read are decoded and then decrypted by
                // DecryptForTable.
                iRead = unZipStream.Read(readBlock, 0, readBlock.Length);
                strbuf = Encoding.UTF8.GetString(readBlock, 0, iRead);
                strValue = GameManager.Instance.DecryptForTable(strbuf);

                unZipStream.Close();
            }
            catch (ICSharpCode.SharpZipLib.SharpZipBaseException e)
            { GameManager.Instance.GameMessage += "Table Unzip Exception " + e.Message.ToString() + "\n"; }
        }
        else
        {
            fileStreamRead.Close();
            GameManager.Instance.GameMessage += "Table return null\n";
            return null;
        }

        fileStreamRead.Close();
        file = null;
        return strValue;
    }

    /// <summary>
    /// Returns null if the file is missing or its MD5 differs from strHash. Lines are joined with no
    /// separator, so line breaks in the table text are lost.
    /// </summary>
    private string ReadDataTableFromFileNotUsingEncrypt(string strFilePath, string strHash)
    {
        FileInfo file = new FileInfo(strFilePath);
        if (file.Exists == false)
        {
            return null;
        }
        // A cache of another table than the server names (another language's) is not used.
        byte[] arBytes = File.ReadAllBytes(strFilePath);
        // The comparison is exact and case-sensitive against the 32-character lowercase hash.
        if (CreateMd5Hash(arBytes) != strHash)
        {
            return null;
        }

        string str = string.Empty;
        // ReadLine strips each line ending, which is why the joined text carries no line breaks.
        StreamReader SR = new StreamReader(new MemoryStream(arBytes));
        string s;
        while ((s = SR.ReadLine()) != null)
        {
            str += s;
        }
        SR.Close();


        return str;
    }


    /// <summary>
    /// Copies TempTable.cache over strFileName and only then deletes the cache. If the copy throws,
    /// the cache stays in place. Every exception is swallowed, and a missing cache does nothing, so
    /// callers get no signal either way.
    /// </summary>
    private void WriteDataTable(string strFileName)
    {
        FileInfo file = new FileInfo(GameManager.Instance.TableDataPath + "/TempTable.cache");

        if (file.Exists)
        {
            try
            {
                file.CopyTo(strFileName, true);
                file.Delete();
            }
            catch (Exception)
            {
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// The old file is deleted before the list is built. An empty pack list therefore leaves no
    /// file at all and returns false. The list is written as one line followed by a newline. A
    /// write exception returns false.
    /// </summary>
    private bool WritePackName(string strPath)
    {
        GameManager.Instance.GameMessage += "Function WritPackName\n";

        FileInfo file = new FileInfo(strPath);
        if (file.Exists)
        { file.Delete(); }

        string str = MakeStringPackName();

        if (string.IsNullOrEmpty(str))
        { return false; }

        try
        {
            StreamWriter SW = new StreamWriter(strPath);
            SW.WriteLine(str);
            SW.Close();
            GameManager.Instance.GameMessage += " WritePackName Input Data : " + str + "\n";

        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads consecutive string IDs from 90000 upward and stops at the first missing one, appending
    /// "/" after each entry. For example, entries at 90000 and 90001 with 90002 absent give "a/b/".
    /// If 90000 is absent, the result is empty.
    /// </summary>
    private string MakeStringPackName()
    {
        string strReturn = string.Empty;
        int iIndex = 90000;
        while (StringDictionary.IsContain(iIndex))
        {
            strReturn += StringDictionary.GetString(iIndex) + "/";
            iIndex++;
        }

        return strReturn;
    }
    #endregion

    #region [Receive Result process method]

    /// <summary>
    /// Maintenance is reported only when maintenance is 1 and admin is 0; admin=1 passes through to
    /// the errcode check. IsServerStop is cleared on every call that gets past maintenance. A
    /// missing errcode reads as 0 and so fails the 200 check. For example,
    /// "maintenance=1&amp;admin=0" returns false with a popup, and "errcode=200" returns true.
    /// </summary>
    private bool DefaultErrorProcess(ref string[] saData, int opc = 0)
    {
        if (GetResultInt("maintenance", ref saData) == 1 && GetResultInt("admin", ref saData) == 0)
        {
            IsServerStop = true;

            // 현재 점검메시지의 Table이 아직 로딩이 안되있기때문에 lozlization 파일로 갔다가 Table로 옮겨짐.
            string strMaintenanceLocalized = GetResultString("maintenance_msg" , ref saData);
            StringAdmin MaintenanceMsg = new StringAdmin();
            MaintenanceMsg.Localize(strMaintenanceLocalized);
            GameManager.Instance.ShowCheckPopup(MaintenanceMsg.Get());

            return false;
        }
        IsServerStop = false;

        // defaulterror and strdefaulterrorResult keep the opc, the code and the message, e.g.
        // "opc:3|Error500:msg".
        if (GetResultInt("errcode", ref saData) != 200)
        {
            defaulterror = true;
            strdefaulterrorResult = "opc:" + opc + "|Error" + GetResultInt("errcode", ref saData) + ":" + GetResultString("errmsg", ref saData);
            GameManager.Instance.DisplayLog("opc:" + opc + "|Error" + GetResultInt("errcode", ref saData) + ":" + GetResultString("errmsg", ref saData));
            return false;
        }

        return true;
    }

    #endregion

    #region [Connect / Disconnect]
    /// <summary>
    /// Checks the social user ID, server URL, provider, protocol version, client version and friend
    /// list. When several checks fail, strCheckValidation holds the reason of the last one.
    /// m_strServerURL is stored even when validation fails. If every check passes, GetPlayerInfo is
    /// posted; otherwise a LogInFail report with the ID and reason goes to the same web server.
    /// </summary>
    public void OnConnectTry(string DeviceName, string strClientVersion, string OperatingSystem)
    {
        GameManager.Instance.DisplayLog("OnConnectTry()");

        string strServerURL = NetworkManager.Instance.WebServerURL;

        string strUserID = SocialManager.Instance.LocalUserInfo.UserUniqueID;
        GameManager.Instance.DisplayLog("OnConnectTry()::strUserID =" + strUserID);

        string strProviderCode = "2";

        string strLanguage = StringDictionary.LanguageCode;
        string strProtocolVersion = NetworkManager.Instance.WebProtocolVersion;

        Int32 iProvider = 2;
        string strFriendList = "NO_FRIEND";

        bool bCheckValidation = true;
        string strCheckValidation = "";

        strUserID.Trim();
        if (string.IsNullOrEmpty(strUserID))
        {
            bCheckValidation = false;
            strCheckValidation = "Can't Find UserId";
            GameManager.Instance.GameMessage += "Can't Find UserId \n";
        }

        strServerURL.Trim();
        if (string.IsNullOrEmpty(strServerURL))
        {
            bCheckValidation = false;
            strCheckValidation = "Wrong ServerURL";
            GameManager.Instance.GameMessage += "Wrong ServerURL \n";
        }
        m_strServerURL = strServerURL;

        if (iProvider != 1 && iProvider != 2)
        {
            bCheckValidation = false;
            strCheckValidation = "Wrong Provider";
            GameManager.Instance.GameMessage += "Wrong Provider \n";
        }

        strProtocolVersion.Trim();
        if (string.IsNullOrEmpty(strProtocolVersion))
        {
            bCheckValidation = false;
            strCheckValidation = "Wrong ProtocolVersion";
            GameManager.Instance.GameMessage += "Wrong ProtocolVersion \n";
        }
        
        strClientVersion.Trim();
        if (string.IsNullOrEmpty(strClientVersion))
        {
            bCheckValidation = false;
            strCheckValidation = "Wrong ClientVersion";
            GameManager.Instance.GameMessage += "Wrong ClientVersion \n";
        }

        strFriendList.Trim();
        if (string.IsNullOrEmpty(strFriendList))
        {
            bCheckValidation = false;
            strCheckValidation = "Wrong FriendList";
            GameManager.Instance.GameMessage += "Empty FriendList \n";
        }

        strLanguage.Trim();

        if (bCheckValidation == true)
        {
            
            // The social user ID only gates validation; the uid sent, and stored in
            // PlayerInfo.UserId, is DeviceUniqueId.
            strUserID = DeviceUniqueId;
            // The tokens are escaped here because values are placed raw into the form string,
            // where an '&' or '=' inside a token would split the pair.
            string strAccessToken = WWW.EscapeURL(SocialManager.Instance.AccessToken, System.Text.Encoding.UTF8);
            string strDevicetoken = WWW.EscapeURL(m_strDeviceToken, System.Text.Encoding.UTF8);

            List<string> saHttpRequestData = new List<string>();
            ClearRequest(saHttpRequestData);
            AddRequest("opc", (int)Protocol.GetPlayerInfo, saHttpRequestData);

            AddRequest("uid", strUserID, saHttpRequestData);
            AddRequest("spc", iProvider, saHttpRequestData);                // Social Protocol
            AddRequest("frl", strFriendList, saHttpRequestData);
            AddRequest("cvr", strClientVersion, saHttpRequestData);
            AddRequest("cpt", strProtocolVersion, saHttpRequestData);                                  // for Protocol Verion
            AddRequest("ktk", strAccessToken, saHttpRequestData);                                      // Kakao AccessToken
            AddRequest("dn", DeviceName, saHttpRequestData);                            // Device Name
            AddRequest("oif", OperatingSystem, saHttpRequestData);                      // Device OS
            AddRequest("mac", "30:1a:bf:01:ce:f1", saHttpRequestData);                 //Device Mac
            AddRequest("aid", "BF-DF-00-00-00-00-00-00-00-00-01", saHttpRequestData);  //Android ID
            AddRequest("dtk", strDevicetoken, saHttpRequestData);                                      // for Push (Google FDN ID)

            // These are set before the reply arrives. The reply later reaches OnGetPlayerInfo
            // through OnResultCompleted.
            PlayerInfo.UserId = strUserID;
            PlayerInfo.FriendList = strFriendList;
            HttpRequestAsync((int)Protocol.GetPlayerInfo, 
                             strServerURL, 
                             ConvertPostRequestString(saHttpRequestData), 
                             false,
                             false,
                             99, 
                             0, 
                             null );
        }
        else
        {
            // The report carries the user ID joined to the reason with '|', e.g. "|Can't Find
            // UserId" when the ID is empty.
            List<string> saHttpRequestData = new List<string>();
            ClearRequest(saHttpRequestData);
            AddRequest("opc", (int)Protocol.LogInFail, saHttpRequestData);
            GameManager.Instance.GameMessage += "LoginFail(" + strCheckValidation + ")\n";
            if (SocialManager.Instance != null)
            { AddRequest("LoginFail", strUserID + "|" + strCheckValidation, saHttpRequestData); }
            else
            { AddRequest("LoginFail", strUserID + "|" + strCheckValidation, saHttpRequestData); }

            HttpRequestAsync(
                (int)Protocol.LogInFail, 
                NetworkManager.Instance.WebServerURL, 
                ConvertPostRequestString(saHttpRequestData), 
                false, 
                false,
                99, 
                0, 
                null);
        }
    }
    #endregion
    #region [Connect Process]

    /// <summary>
    /// A missing or different "cptaos" value sets IsLatestProtocolVersion to false and ends the
    /// login chain here. OnResultCompleted still hides the communication UI afterwards. The version
    /// log is written only when game messages are enabled.
    /// </summary>
    public void OnGetPlayerInfo(string sRecv, ref string[] arResult)
    {
        string strProtocolResult = null;

        strProtocolResult = GetResultString("cptaos", ref arResult);

        if (NetworkManager.Instance.WebProtocolVersion != strProtocolResult)
        {
            GameManager.Instance.GameMessage += "WebProtocolVersion==false \n";
            IsLatestProtocolVersion = false;
            return;
        }
        
        if (GameManager.Instance.EnableGameMessage == true)
        {
            GameManager.Instance.GameMessage += "Web Server Protocol Version: ";
            GameManager.Instance.GameMessage += NetworkManager.Instance.WebProtocolVersion;
            if (IsLatestProtocolVersion == true)
            { GameManager.Instance.GameMessage += "(Latest Version)"; }
            else
            {
                GameManager.Instance.GameMessage += " is NOT Latest Version( ";
                GameManager.Instance.GameMessage += strProtocolResult;
                GameManager.Instance.GameMessage += " )";
            }
            GameManager.Instance.GameMessage += "\n";
        }

        // A missing or non-numeric BlockDate reads as 0 and lets login continue. A positive value
        // shows a blocked-account popup with the converted time and calls
        // HideCommunicationUI(true) instead of continuing.
        int blockDate = GetResultInt("BlockDate", ref arResult);
        if (blockDate > 0)
        {
            //계정 제재 처리
            DateTime dateTime = ConvertToDateTime(blockDate);
            string strblockDate = dateTime.Year + "년" + dateTime.Month + "월" + dateTime.Day + "일" + dateTime.Hour + "시" + dateTime.Minute + "분";
            GameManager.Instance.MainUI.StartSmallpopupUIByServerManager("", "계정 제재 상태입니다.\n\n" + strblockDate + "\n 이후에 다시 접속하세요.", false, null, null, "");
            HideCommunicationUI(true);
        }
        else
        {
            // The raw reply is passed on, not the split array, so GetInfo parses it again by
            // itself.
            GetInfo(sRecv);
        }
    }

    /// <summary>
    /// Runs the default error check again on the same reply, and on failure resets PlayerInfo. A
    /// missing or empty gameserverurl ends login silently with no request. Otherwise it stores the
    /// server access token and provider code, then posts GetInfo to that URL. The reply to that
    /// request is dispatched to OnGetInfo.
    /// </summary>
    private void GetInfo(string strResult)
    {
        GameManager.Instance.DisplayLog("GetInfo()");

        string[] arResult = null;
        ConvertResultString(strResult, ref arResult, null);

        if (DefaultErrorProcess(ref arResult, (int)Protocol.GetPlayerInfo) == false)
        {
            GameManager.Instance.GameMessage += "GetInfo::DefaultError : Line 2377\n"; PlayerInfo.Reset(); return;
        }

        string strGameUrl = GetResultString("gameserverurl", ref arResult);
        if (string.IsNullOrEmpty(strGameUrl)) { return; }

        // These values must be stored before the request is built, because AddRequest reads them
        // from PlayerInfo just below.
        PlayerInfo.AccessToken = GetResultString("serveraccesstoken", ref arResult);
        PlayerInfo.SPCode = GetResultInt("spc", ref arResult);

        string strLang = StringDictionary.LanguageCode;

        List<string> saHttpRequestData = new List<string>();
        ClearRequest(saHttpRequestData);
        AddRequest("opc", (int)Protocol.GetInfo, saHttpRequestData);
        AddRequest("uid", DeviceUniqueId, saHttpRequestData);
        AddRequest("spc", PlayerInfo.SPCode, saHttpRequestData);
        AddRequest("cat", PlayerInfo.AccessToken, saHttpRequestData);
        AddRequest("ntc", strLang, saHttpRequestData);

        HttpRequestAsync(
            (int)Protocol.GetInfo, 
            strGameUrl, 
            ConvertPostRequestString(saHttpRequestData), 
            false, 
            false,
            99, 
            0, 
            null);
    }
    #endregion
}
