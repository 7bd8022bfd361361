/*
 * Wraps one parsed gate response, a string-keyed map, and splits it into typed section objects:
 * client, common, domain, game, game-domain, maintenance and a list of notices. The constructor
 * builds each section once, and the getters return those stored objects. The market URL methods
 * join two sections, reading the market from the client section and the store URLs from the
 * game-domain section. WmGateClient calls back into them through the reference it receives at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class WmGateInfo : WmGateObject
{
    public static readonly string WM_GATE_CLIENT = "client";
    public static readonly string WM_GATE_COMMON = "common";
    public static readonly string WM_GATE_DOMAIN = "domain";
    public static readonly string WM_GATE_GAME = "game";
    public static readonly string WM_GATE_GAMEDOMAIN = "game_domain";
    public static readonly string WM_GATE_MAINTENANCE = "maintenance";
    public static readonly string WM_GATE_NOTICE = "notice";

    public static readonly string WM_GATE_INFO_TIMESTAMP = "timestamp";

    private readonly WmGateClient gateClient;
    private readonly WmGateCommon gateCommon;
    private readonly WmGateDomain gateDomain;
    private readonly WmGateGame gateGame;
    private readonly WmGateGameDomain gateGameDomain;
    private readonly WmGateMaintenance gateMaintenance;
    private readonly List<WmGateNotice> gateNotices;

    /// <summary>
    /// Each section key is optional: a missing key or a null value leaves that field null, so
    /// callers must check getClient() and the other section getters before use. A present value
    /// that is not a Dictionary&lt;string,object&gt; makes the cast throw InvalidCastException.
    /// </summary>
    public WmGateInfo(Dictionary<string,object> mapObject) : base(mapObject)
    {
        if(mapObject.ContainsKey(WM_GATE_CLIENT))
        {
            Dictionary<string,object> clientMap = (Dictionary<string,object>) mapObject[WM_GATE_CLIENT];
            if( clientMap != null )
            {
                // Passes this before the later sections are set. This works because the client
                // reads gateInfo only when its market URL getters run, after construction has
                // finished.
                gateClient = new WmGateClient(this, clientMap);
            }
            else
            {
                gateClient = null;
            }
        }

        if(mapObject.ContainsKey(WM_GATE_COMMON))
        {
            Dictionary<string,object> commonMap = (Dictionary<string,object>) mapObject[WM_GATE_COMMON];
            if( commonMap != null )
            {
                gateCommon = new WmGateCommon(commonMap);
            }
            else
            {
                gateCommon = null;
            }
        }


        if(mapObject.ContainsKey(WM_GATE_DOMAIN))
        {
            Dictionary<string,object> domainMap = (Dictionary<string,object>) mapObject[WM_GATE_DOMAIN];
            if( domainMap != null )
            {
                gateDomain = new WmGateDomain(domainMap);
            }
            else
            {
                gateDomain = null;
            }
        }

        if(mapObject.ContainsKey(WM_GATE_GAME))
        {
            Dictionary<string,object> gameMap = (Dictionary<string,object>) mapObject[WM_GATE_GAME];
            if( gameMap != null )
            {
                gateGame = new WmGateGame(gameMap);
            }
            else
            {
                gateGame = null;
            }
        }

        if(mapObject.ContainsKey(WM_GATE_GAMEDOMAIN))
        {
            Dictionary<string,object> gameDomainMap = (Dictionary<string,object>) mapObject[WM_GATE_GAMEDOMAIN];
            if( gameDomainMap != null )
            {
                gateGameDomain = new WmGateGameDomain(gameDomainMap);
            }
            else
            {
                gateGameDomain = null;
            }
        }

        if(mapObject.ContainsKey(WM_GATE_MAINTENANCE))
        {
            Dictionary<string,object> maintenanceMap = (Dictionary<string,object>) mapObject[WM_GATE_MAINTENANCE];
            if( maintenanceMap != null )
            {
                gateMaintenance = new WmGateMaintenance(maintenanceMap);
            }
            else
            {
                gateMaintenance = null;
            }
        }

        // Always created, so getNotices never returns null; the list stays empty when the notice
        // key is absent or its value is null.
        gateNotices = new List<WmGateNotice>();

        if(mapObject.ContainsKey(WM_GATE_NOTICE))
        {
            Dictionary<string,object> noticeMap = (Dictionary<string,object>) mapObject[WM_GATE_NOTICE];
            if( noticeMap != null )
            {
                // The notice map is keyed by notice id, and each value becomes one WmGateNotice in
                // the map's enumeration order. A value that is not a Dictionary<string,object> is
                // passed on as null by the as cast.
                foreach( String noticeId in noticeMap.Keys )
                {
                    Dictionary<string,object> tempMap = noticeMap[noticeId] as Dictionary<string,object>;

                    WmGateNotice notice = new WmGateNotice(tempMap);
                    gateNotices.Add(notice);
                }
            }
        }
    }

    /* Getters */

    public DateTime getTimestamp()
    {
        return DateTime.ParseExact( getObject(WM_GATE_INFO_TIMESTAMP).ToString()
                                ,"yyyyMMddHHmmss"
                                ,CultureInfo.InvariantCulture );
    }

    public WmGateClient getClient()
    {
        return gateClient;
    }

    public WmGateCommon getCommon()
    {
        return gateCommon;
    }

    public WmGateDomain getDomain()
    {
        return gateDomain;
    }

    public WmGateGame getGame()
    {
        return gateGame;
    }

    public WmGateGameDomain getGameDomain()
    {
        return gateGameDomain;
    }

    public WmGateMaintenance getMaintenance()
    {
        return gateMaintenance;
    }

    /// <summary>
    /// Returns the stored list itself, so changes a caller makes show up in later calls.
    /// </summary>
    public List<WmGateNotice> getNotices()
    {
        return gateNotices;
    }
    /* Getters */
    public string getMarketUrl()
    {
        // Needs both the client and game_domain sections; if either is null, this throws
        // NullReferenceException.
        var market = getClient().getMarket();
        string url;
        // Matches when the market value contains "tstore", ignoring case. So "TStore" picks the
        // T store URL. Every other value, including "store", "appstore" and an empty string,
        // falls back to the Google store URL.
        if(market.ToLower().Contains(WmCommonTypes.WmMarketCode.TSTORE.ToLower()) == true )
        {
            url = getGameDomain().getTStoreURL();
        }else{
            url = getGameDomain().getGoogleStoreURL();
        }
        return url;
    }

    /// <summary>
    /// Uses the same tstore test as getMarketUrl, but reads the review URL keys directly and casts
    /// the value to string. A non-string value therefore throws InvalidCastException instead of
    /// being converted, and both the client and game_domain sections must be present.
    /// </summary>
    public string getMarketReviewUrl()
    {
        var market = getClient().getMarket();
        string url;
        if(market.ToLower().Contains(WmCommonTypes.WmMarketCode.TSTORE.ToLower()) == true )
        {
            url = (string)getGameDomain().getObject(WmGateGameDomain.WM_GATE_GAMEDOMAIN_TSTORE_REVIEW_URL);
        }else{
            url = (string)getGameDomain().getObject(WmGateGameDomain.WM_GATE_GAMEDOMAIN_GOOGLESTORE_REVIEW_URL);
        }
        return url;
    }
}
