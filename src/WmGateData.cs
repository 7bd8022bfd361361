/*
 * Typed views over the sections of a gate response, each built from a string-keyed map and read
 * through the base class's getObject by the key constants each class declares. No getter reads
 * ahead: each one reads its key only when called, so a bad value surfaces only then, as an
 * exception from ToString, ParseExact or a cast. Date getters expect the 14-digit yyyyMMddHHmmss
 * form, and flag getters use bool.TryParse and fall back to false. Service status, type and range
 * strings go through substring converters that fall back to an UNKNOWN value.
 */
using System;
using System.Collections.Generic;

/* 클라이언트 정보 조회 응답 객체 start */

public class WmGateClient : WmGateObject {
    /// <summary>
    /// getObject can be called from other classes, as WmGateInfo.getMarketReviewUrl shows, so these
    /// public key names let callers read fields that have no getter.
    /// </summary>
    public static readonly string WM_GATE_CLIENT_GAMECODE = "game";
    public static readonly string WM_GATE_CLIENT_GAMEDOMAIN = "domain";
    public static readonly string WM_GATE_CLIENT_MARKET = "market";
    public static readonly string WM_GATE_CLIENT_VERSION = "version";
    public static readonly string WM_GATE_CLIENT_OSTYPE = "osType";
    public static readonly string WM_GATE_CLIENT_SERVICESTATUS = "clientStatus";

    public static readonly string WM_GATE_CLIENT_GAME_SERVER_INFO = "gameServerInfo";
    public static readonly string WM_GATE_CLIENT_PATCH_SERVER_INFO = "patchServerInfo";
    public static readonly string WM_GATE_CLIENT_IMAGE_SERVER_INFO = "imageServerInfo";

    private static readonly string WM_GATE_CLIENT_REGUSER="regUser";
    private static readonly string WM_GATE_CLIENT_REGDATE="regDate";

    /// <summary>
    /// The owning WmGateInfo. The market URL getters delegate to it because the store URLs live in
    /// the game_domain section, not in this client section.
    /// </summary>
    private readonly WmGateInfo gateInfo;

    /// <summary>
    /// WmGateInfo passes itself here while its own constructor is still running, so the reference
    /// must not be used until construction has finished.
    /// </summary>
    public WmGateClient (WmGateInfo gateInfo, Dictionary<string,object> mapObject) : base(mapObject)
    {
        this.gateInfo = gateInfo;
    }

    public string getGameCode ()
    {
        // If getObject returns null, ToString throws NullReferenceException, and the same holds
        // for every ToString-based getter in these classes.
        return getObject(WM_GATE_CLIENT_GAMECODE).ToString();
    }

    public string getGameDomain ()
    {
        return getObject(WM_GATE_CLIENT_GAMEDOMAIN).ToString();
    }

    public string getMarket ()
    {
        return getObject(WM_GATE_CLIENT_MARKET).ToString();
    }

    public string getVersion ()
    {
        return getObject(WM_GATE_CLIENT_VERSION).ToString();
    }

    /// <summary>
    /// Reads clientStatus through the substring match in GateService. A value such as "test" gives
    /// TEST, and an unmatched value gives UNKNOWN rather than an exception.
    /// </summary>
    public WmGateTypes.WmGateServiceStatus getStatus()
    {
        return GateService.convertStringToServiceStatus(getObject(WM_GATE_CLIENT_SERVICESTATUS).ToString());
    }
    public String getOsType()
    {
        return getObject(WM_GATE_CLIENT_OSTYPE).ToString();
    }
    /// <summary>
    /// Picks the T store or Google store URL from this client's market value, which needs the
    /// game_domain section to be present in the owning WmGateInfo.
    /// </summary>
    public string getMarketUrl()
    {
        return gateInfo.getMarketUrl();
    }

    /// <summary>
    /// Returns whatever WmGateInfo.getMarketReviewUrl returns, so a non-string review URL value
    /// throws InvalidCastException there.
    /// </summary>
    public string getMarketReviewUrl()
    {
        return gateInfo.getMarketReviewUrl();
    }

    /// <summary>
    /// Returns the raw text of the value, without parsing the server info.
    /// </summary>
    public string getGameServerInfo()
    {
        return getObject( WM_GATE_CLIENT_GAME_SERVER_INFO ).ToString();
    }

    public string getPatchServerInfo()
    {
        return getObject( WM_GATE_CLIENT_PATCH_SERVER_INFO ).ToString();
    }

    public string getImageServerInfo()
    {
        return getObject( WM_GATE_CLIENT_IMAGE_SERVER_INFO ).ToString();
    }

    public string getRegUser()
    {
        return getObject( WM_GATE_CLIENT_REGUSER ).ToString();
    }

    /// <summary>
    /// Expects exactly 14 digits: a four-digit year, then month, day, 24-hour hour, minute and
    /// second. Any other form throws FormatException, and the result carries
    /// DateTimeKind.Unspecified.
    /// </summary>
    public DateTime getRegDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_CLIENT_REGDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }
}

/* 클라이언트 정보 조회 응답 객체 end */
/* 공통 정보 조회 응답 객체 start */

public sealed class WmGateCommon : WmGateObject {
    /// <summary>
    /// The only key read from the common section.
    /// </summary>
    public static readonly string WM_GATE_COMMON_PUSH_SENDER_ID = "pushSenderId";

    public WmGateCommon (Dictionary<string,object> mapObject) : base(mapObject)
    {
    }

    public string getPushSenderId ()
    {
        return getObject( WM_GATE_COMMON_PUSH_SENDER_ID ).ToString();
    }
}

/* 공통 정보 조회 응답 객체 end */
/* 도메인 정보 조회 응답 객체 start */

public sealed class WmGateDomain : WmGateObject {
    public static readonly string WM_GATE_DOMAIN_DOMAIN = "domain";
    public static readonly string WM_GATE_DOMAIN_CODE = "code";
    public static readonly string WM_GATE_DOMAIN_DOMAINDESCRIPTION = "description";

    private static readonly string WM_GATE_DOMAIN_REGUSER="regUser";
    private static readonly string WM_GATE_DOMAIN_REGDATE="regDate";

    public WmGateDomain (Dictionary<string,object> mapObject) : base(mapObject)
    {
    }

    public string getDomain()
    {
        return getObject( WM_GATE_DOMAIN_DOMAIN ).ToString();
    }

    public string getCode()
    {
        return getObject(WM_GATE_DOMAIN_CODE).ToString();
    }

    public string getDomainDescription()
    {
        return getObject(WM_GATE_DOMAIN_DOMAINDESCRIPTION).ToString();
    }

    /// <summary>
    /// Uses the same exact 14-digit format as WmGateClient.getRegDate, with the invariant culture
    /// so the result does not depend on the device's locale.
    /// </summary>
    public DateTime getRegDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_DOMAIN_REGDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    public string getRegUser()
    {
        return getObject(WM_GATE_DOMAIN_REGUSER).ToString();
    }
}

/* 도메인 정보 조회 응답 객체 end */
/* 게임 정보 조회 응답 객체 start */

public sealed class WmGateGame : WmGateObject {
    /// <summary>
    /// The game code key is "game", the same key name that the client, maintenance and notice
    /// sections use for their game code.
    /// </summary>
    public static readonly string WM_GATE_GAME_CODE = "game";
    public static readonly string WM_GATE_GAME_NAME = "name";
    public static readonly string WM_GATE_GAME_GAMEDESCRIPTION = "description";

    private static readonly string WM_GATE_GAME_REGUSER="regUser";
    private static readonly string WM_GATE_GAME_REGDATE="regDate";

    public WmGateGame (Dictionary<string,object> mapObject) : base(mapObject)
    {
    }

    public string getCode()
    {
        return getObject(WM_GATE_GAME_CODE).ToString();
    }

    public string getName()
    {
        return getObject(WM_GATE_GAME_NAME).ToString();
    }

    public string getGameDescription()
    {
        return getObject(WM_GATE_GAME_GAMEDESCRIPTION).ToString();
    }

    public string getRegUser()
    {
        return getObject(WM_GATE_GAME_REGUSER).ToString();
    }

    public DateTime getRegDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_GAME_REGDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }
}

/* 게임 정보 조회 응답 객체 end */
/* 게임 도메인 정보 조회 응답 객체 start */

public sealed class WmGateGameDomain : WmGateObject {

    /// <summary>
    /// Keys of the game_domain section: identity, per-store URLs and use flags, sign-in flags and
    /// review URLs. Only some of them have getters below.
    /// </summary>
    public static readonly string WM_GATE_GAMEDOMAIN_GAMECODE = "game";
    public static readonly string WM_GATE_GAMEDOMAIN_GAMENAME = "gameName";
    public static readonly string WM_GATE_GAMEDOMAIN_GAMEDOMAIN = "domain";
    public static readonly string WM_GATE_GAMEDOMAIN_GAMEID = "gameId";
    /// <summary>
    /// WmGateInfo.getMarketUrl reads the T store and Google store entries through getTStoreURL and
    /// getGoogleStoreURL.
    /// </summary>
    public static readonly string WM_GATE_GAMEDOMAIN_APPSTOREURL = "urlOfAppStore";
    public static readonly string WM_GATE_GAMEDOMAIN_TSTOREURL = "urlOfTStore";
    public static readonly string WM_GATE_GAMEDOMAIN_GOOGLESTOREURL = "urlOfGoogleStore";
    public static readonly string WM_GATE_GAMEDOMAIN_URLSCHEME = "customURLScheme";
    public static readonly string WM_GATE_GAMEDOMAIN_WEBGAMECODE = "webGameCode";
    public static readonly string WM_GATE_GAMEDOMAIN_GAMEPAGEURL = "urlOfGamePage";
    public static readonly string WM_GATE_GAMEDOMAIN_ISUSEAPPSTORE = "useAppStore";
    public static readonly string WM_GATE_GAMEDOMAIN_ISUSETSTORE = "useTStore";
    public static readonly string WM_GATE_GAMEDOMAIN_ISUSEGOOGLESTORE = "useGoogleStore";
    public static readonly string WM_GATE_GAMEDOMAIN_AUTHBYWEME = "idpCyronex";
    public static readonly string WM_GATE_GAMEDOMAIN_AUTHBYKAKAO = "idpKakao";
    public static readonly string WM_GATE_GAMEDOMAIN_AUTHBYLINE = "idpLine";
    public static readonly string WM_GATE_GAMEDOMAIN_AUTHBYTWITTER = "idpTwitter";
    public static readonly string WM_GATE_GAMEDOMAIN_AUTHBYFACEBOOK = "idpFaceBook";
    /// <summary>
    /// These review URL keys have no getter here; WmGateInfo.getMarketReviewUrl reads them by key
    /// through getObject.
    /// </summary>
    public static readonly string WM_GATE_GAMEDOMAIN_APPSTORE_REVIEW_URL = "reviewUrlOfAppStore";
    public static readonly string WM_GATE_GAMEDOMAIN_GOOGLESTORE_REVIEW_URL = "reviewUrlOfGoogleStore";
    public static readonly string WM_GATE_GAMEDOMAIN_TSTORE_REVIEW_URL = "reviewUrlOfTStore";

    private static readonly string WM_GATE_GAMEDOMAIN_REGUSER="regUser";
    private static readonly string WM_GATE_GAMEDOMAIN_REGDATE="regDate";
    private static readonly string WM_GATE_GAMEDOMAIN_SERVICESTATUS="serviceStatus";

    public WmGateGameDomain (Dictionary<string,object> mapObject) : base(mapObject)
    {
    }

    public string getGameCode()
    {
        return getObject(WM_GATE_GAMEDOMAIN_GAMECODE).ToString();
    }

    public string getGameName()
    {
        return getObject(WM_GATE_GAMEDOMAIN_GAMENAME).ToString();
    }

    public string getGameDomain()
    {
        return getObject(WM_GATE_GAMEDOMAIN_GAMEDOMAIN).ToString();
    }

    public string getGameId()
    {
        return getObject(WM_GATE_GAMEDOMAIN_GAMEID).ToString();
    }

    /// <summary>
    /// Returns the URL text whether or not the matching use flag is set, because isUseAppStore is a
    /// separate read.
    /// </summary>
    public string getAppStoreURL()
    {
        return getObject(WM_GATE_GAMEDOMAIN_APPSTOREURL).ToString();
    }

    public string getTStoreURL()
    {
        return getObject(WM_GATE_GAMEDOMAIN_TSTOREURL).ToString();
    }

    public string getGoogleStoreURL()
    {
        return getObject(WM_GATE_GAMEDOMAIN_GOOGLESTOREURL).ToString();
    }

    public string getUrlScheme()
    {
        return getObject(WM_GATE_GAMEDOMAIN_URLSCHEME).ToString();
    }

    public string getWebGameCode()
    {
        return getObject(WM_GATE_GAMEDOMAIN_WEBGAMECODE).ToString();
    }

    public string getGamePageURL()
    {
        return getObject(WM_GATE_GAMEDOMAIN_GAMEPAGEURL).ToString();
    }

    /// <summary>
    /// Returns the parsed flag, or false when the text does not parse. bool.TryParse ignores case
    /// and surrounding white space, so "true", " TRUE " and a boxed bool true (text "True") all
    /// give true, while "1", "yes" and an empty string give false. Every flag getter below follows
    /// the same rule.
    /// </summary>
    public bool isUseAppStore()
    {
        bool isUseAppStore;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_ISUSEAPPSTORE).ToString(), out isUseAppStore))
        {
            return isUseAppStore;
        }

        return false;
    }

    public bool isUseTStore()
    {
        bool isUseTStore;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_ISUSETSTORE).ToString(), out isUseTStore))
        {
            return isUseTStore;
        }

        return false;
    }

    public bool isUseGoogleStore()
    {
        bool isUseGoogleStore;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_ISUSEGOOGLESTORE).ToString(), out isUseGoogleStore))
        {
            return isUseGoogleStore;
        }

        return false;
    }

    public bool isAuthByCyronex()
    {
        bool isAuthByCyronex;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_AUTHBYWEME).ToString(), out isAuthByCyronex))
        {
            return isAuthByCyronex;
        }

        return false;
    }
    public bool isAuthByKakao()
    {
        bool isAuthByKakao;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_AUTHBYKAKAO).ToString(), out isAuthByKakao))
        {
            return isAuthByKakao;
        }

        return false;
    }

    public bool isAuthByTwitter()
    {
        bool isAuthByTwitter;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_AUTHBYTWITTER).ToString(), out isAuthByTwitter))
        {
            return isAuthByTwitter;
        }

        return false;
    }
    public bool isAuthByFacebook()
    {
        bool isAuthByFacebook;
        if (bool.TryParse(getObject(WM_GATE_GAMEDOMAIN_AUTHBYFACEBOOK).ToString(), out isAuthByFacebook))
        {
            return isAuthByFacebook;
        }

        return false;
    }

    public DateTime getRegDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_GAMEDOMAIN_REGDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    public string getRegUser()
    {
        return getObject(WM_GATE_GAMEDOMAIN_REGUSER).ToString();
    }

    /* private */
    private WmGateTypes.WmGateServiceStatus getServiceStatus()
    {
        // Casts instead of calling ToString, so a non-string value throws InvalidCastException. A
        // string goes through the same substring match as the client status.
        return GateService.convertStringToServiceStatus((string)getObject(WM_GATE_GAMEDOMAIN_SERVICESTATUS));
    }
}

/* 게임 도메인 정보 조회 응답 객체 end */
/* 점검 정보 조회 응답 객체 start */

public sealed class WmGateMaintenance : WmGateObject {
    /// <summary>
    /// UNKNOWN is listed first, so it is both the default value and the fallback when the style
    /// string matches nothing.
    /// </summary>
    public enum WmGateMaintenanceType
    {
         WM_GATE_MAINTENANCE_TYPE_UNKNOWN
        ,WM_GATE_MAINTENANCE_TYPE_REGULAR
        ,WM_GATE_MAINTENANCE_TYPE_TEMPORARY
    };

    /// <summary>
    /// Filled from the maintenanceType key by convertStringToMaintenanceRange, with UNKNOWN as the
    /// fallback.
    /// </summary>
    public enum WmGateMaintenanceRange
    {
         WM_GATE_MAINTENANCE_RANGE_UNKNOWN
        ,WM_GATE_MAINTENANCE_RANGE_DOMAIN
        ,WM_GATE_MAINTENANCE_RANGE_GAME
    };

    public static readonly string WM_GATE_MAINTENANCE_MAINTENANCEID = "id";
    public static readonly string WM_GATE_MAINTENANCE_REASON = "reason";
    public static readonly string WM_GATE_MAINTENANCE_DOMAIN = "domain";
    public static readonly string WM_GATE_MAINTENANCE_GAMECODE = "game";
    public static readonly string WM_GATE_MAINTENANCE_BEGINDATE = "begin";
    public static readonly string WM_GATE_MAINTENANCE_ENDDATE = "end";
    /// <summary>
    /// The type is read from the maintenanceStyle key and the range from maintenanceType, so the
    /// enum names and the key names do not line up.
    /// </summary>
    public static readonly string WM_GATE_MAINTENANCE_TYPE = "maintenanceStyle";
    public static readonly string WM_GATE_MAINTENANCE_RANGE = "maintenanceType";
    public static readonly string WM_GATE_MAINTENANCE_STATUS = "status";

    private static readonly string WM_GATE_MAINTENANCE_REGDATE="regDate";
    private static readonly string WM_GATE_MAINTENANCE_REGUSER="regUser";

    public WmGateMaintenance (Dictionary<string,object> mapObject) : base(mapObject)
    {
    }

    /// <summary>
    /// The id comes from the "id" key, the same key name that WmGateNotice uses.
    /// </summary>
    public string getMaintenanceId()
    {
        return getObject(WM_GATE_MAINTENANCE_MAINTENANCEID).ToString();
    }

    public string getReason()
    {
        return getObject(WM_GATE_MAINTENANCE_REASON).ToString();
    }

    public string getDomain()
    {
        return getObject(WM_GATE_MAINTENANCE_DOMAIN).ToString();
    }

    public string getGameCode()
    {
        return getObject(WM_GATE_MAINTENANCE_GAMECODE).ToString();
    }

    /// <summary>
    /// Begin and end are parsed separately, and nothing here checks that end comes after begin.
    /// </summary>
    public DateTime getBeginDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_MAINTENANCE_BEGINDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    public DateTime getEndDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_MAINTENANCE_ENDDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// An unmatched style yields TYPE_UNKNOWN rather than an exception, but a null value still
    /// throws in ToString.
    /// </summary>
    public WmGateMaintenanceType getType()
    {
        string typeString = getObject(WM_GATE_MAINTENANCE_TYPE).ToString();
        return convertStringToMaintenanceType(typeString);
    }

    public WmGateMaintenanceRange getRange()
    {
        string rangeString = getObject(WM_GATE_MAINTENANCE_RANGE).ToString();
        return convertStringToMaintenanceRange(rangeString);
    }

    /// <summary>
    /// Returned as raw text, unlike type and range, which go through converters.
    /// </summary>
    public string getStatus()
    {
        return getObject(WM_GATE_MAINTENANCE_STATUS).ToString();
    }

    public DateTime getRegDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_MAINTENANCE_REGDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    public string getRegUser()
    {
        return getObject(WM_GATE_MAINTENANCE_REGUSER).ToString();
    }

    /* private */
    private static WmGateMaintenanceType convertStringToMaintenanceType( string typeString)
    {
        // Matches when the input is a substring of a keyword, ignoring case, and the first hit
        // wins. For example, "temp" gives TEMPORARY, while "a" gives REGULAR because "regular" is
        // tried first, and an empty string also gives REGULAR. Anything longer than a keyword,
        // such as "regularly", gives UNKNOWN, and a null input throws.
        string regular = "regular";
        string temp = "temporary";

        if (regular.ToLower().Contains(typeString.ToLower()) == true)
        {
            return WmGateMaintenanceType.WM_GATE_MAINTENANCE_TYPE_REGULAR;
        }
        else if (temp.ToLower().Contains(typeString.ToLower()) == true)
        {
            return WmGateMaintenanceType.WM_GATE_MAINTENANCE_TYPE_TEMPORARY;
        }
        else
        {
            return WmGateMaintenanceType.WM_GATE_MAINTENANCE_TYPE_UNKNOWN;
        }
    }

    private static WmGateMaintenanceRange convertStringToMaintenanceRange ( string rangeString)
    {
        // Uses the same substring rule. For example, "gam" gives GAME, while "m" and an empty
        // string give DOMAIN because "domain" is tried first.
        string domain = "domain";
        string game = "game";
        if (domain.ToLower().Contains(rangeString.ToLower()) == true)
        {
            return WmGateMaintenanceRange.WM_GATE_MAINTENANCE_RANGE_DOMAIN;
        }
        else if (game.ToLower().Contains(rangeString.ToLower()) == true)
        {
            return WmGateMaintenanceRange.WM_GATE_MAINTENANCE_RANGE_GAME;
        }
        else
        {
            return WmGateMaintenanceRange.WM_GATE_MAINTENANCE_RANGE_UNKNOWN;
        }
    }
}

/* 점검 정보 조회 응답 객체 end */
/* 공지 정보 조회 응답 객체 start */

public sealed class WmGateNotice : WmGateObject {
    /// <summary>
    /// Filled from the showType key, with UNKNOWN first as the default value and the fallback.
    /// </summary>
    public enum WmGateNoticeType
    {
        WM_GATE_NOTICE_TYPE_UNKNOWN, WM_GATE_NOTICE_TYPE_ONCE, WM_GATE_NOTICE_TYPE_REPEAT
    };

    public enum WmGateNoticeRange
    {
         WM_GATE_NOTICE_RANGE_UNKNOWN
        ,WM_GATE_NOTICE_RANGE_DOMAIN
        ,WM_GATE_NOTICE_RANGE_GAME
    };

    /// <summary>
    /// The notice id is read from the "id" key inside the entry, not from the map key that
    /// WmGateInfo iterates over.
    /// </summary>
    public static readonly string WM_GATE_NOTICE_NOTICEID = "id";
    public static readonly string WM_GATE_NOTICE_CONTENTS = "contents";
    public static readonly string WM_GATE_NOTICE_DETAILLINK = "detailLink";
    public static readonly string WM_GATE_NOTICE_DOMAIN = "domain";
    public static readonly string WM_GATE_NOTICE_GAMECODE = "game";
    public static readonly string WM_GATE_NOTICE_BEGINDATE = "begin";
    public static readonly string WM_GATE_NOTICE_ENDDATE = "end";
    /// <summary>
    /// The type comes from the showType key and the range from noticeType.
    /// </summary>
    public static readonly string WM_GATE_NOTICE_TYPE = "showType";
    public static readonly string WM_GATE_NOTICE_RANGE = "noticeType";

    private static readonly string WM_GATE_NOTICE_REGDATE="regDate";
    private static readonly string WM_GATE_NOTICE_REGUSER="regUser";

    /// <summary>
    /// WmGateInfo builds one of these for each entry of the notice map, and the map it passes is
    /// null when that entry is not a dictionary.
    /// </summary>
    public WmGateNotice (Dictionary<string,object> mapObject) : base(mapObject)
    {
    }

    public string getNoticeId()
    {
        return getObject(WM_GATE_NOTICE_NOTICEID).ToString();
    }

    public string getContents()
    {
        return getObject(WM_GATE_NOTICE_CONTENTS).ToString();
    }

    public string getDetailLink()
    {
        return getObject(WM_GATE_NOTICE_DETAILLINK).ToString();
    }

    public string getDomain()
    {
        return getObject(WM_GATE_NOTICE_DOMAIN).ToString();
    }

    public string getGameCode()
    {
        return getObject(WM_GATE_NOTICE_GAMECODE).ToString();
    }

    public DateTime getBeginDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_NOTICE_BEGINDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// Parsed with the same 14-digit rule as getBeginDate, and the end is not checked against the
    /// begin.
    /// </summary>
    public DateTime getEndDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_NOTICE_ENDDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    public WmGateNoticeType getType()
    {
        string typeString= getObject(WM_GATE_NOTICE_TYPE).ToString();
        return convertStringToNoticeType(typeString);
    }

    public WmGateNoticeRange getRange()
    {
        string rangeString = getObject(WM_GATE_NOTICE_RANGE).ToString();
        return convertStringToNoticeRange(rangeString);
    }

    public DateTime getRegDate()
    {
        return DateTime.ParseExact(getObject(WM_GATE_NOTICE_REGDATE).ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture );
    }

    public string getRegUser()
    {
        return getObject(WM_GATE_NOTICE_REGUSER).ToString();
    }

    /* private */
    private static WmGateNoticeRange convertStringToNoticeRange ( string rangeString)
    {
        // Uses the same substring rule as the maintenance range. For example, "me" gives GAME,
        // while "a" and an empty string give DOMAIN because "domain" is tried first.
        string domain = "domain";
        string game = "game";
        if (domain.ToLower().Contains(rangeString.ToLower()) == true)
        {
            return WmGateNoticeRange.WM_GATE_NOTICE_RANGE_DOMAIN;
        }
        else if (game.ToLower().Contains(rangeString.ToLower()) == true)
        {
            return WmGateNoticeRange.WM_GATE_NOTICE_RANGE_GAME;
        }
        else
        {
            return WmGateNoticeRange.WM_GATE_NOTICE_RANGE_UNKNOWN;
        }
    }

    private static WmGateNoticeType convertStringToNoticeType( string typeString)
    {
        // For example, "e" gives ONCE because "once" is tried first, "rep" gives REPEAT, an empty
        // string gives ONCE, and an unmatched value gives UNKNOWN.
        string once = "once";
        string repeat = "repeat";

        if (once.ToLower().Contains(typeString.ToLower()) == true)
        {
            return WmGateNoticeType.WM_GATE_NOTICE_TYPE_ONCE;
        }
        else if (repeat.ToLower().Contains(typeString.ToLower()) == true)
        {
            return WmGateNoticeType.WM_GATE_NOTICE_TYPE_REPEAT;
        }
        else
        {
            return WmGateNoticeType.WM_GATE_NOTICE_TYPE_UNKNOWN;
        }
    }
}

/* 공지 정보 조회 응답 객체 end */
