/*
 * Shared constants for the gate client: two platform codes, a fixed set of server zones that each
 * pair a zone name with a gate server URL, and string codes for login domains and markets.
 * WmGateInfo compares the client's market value against WmMarketCode.TSTORE to choose between
 * store URLs.
 */
using System.Collections.Generic;

public sealed class WmCommonTypes {
	public WmCommonTypes() { }

    public static readonly int  AOS_CODE = 20;
    public static readonly int  IOS_CODE =20 ;

    /// <summary>
    /// Works like an enum: the private constructor limits instances to the two static fields, so
    /// zones can be compared by reference.
    /// </summary>
    public class WmPrivetorServerZone {
        public static readonly WmPrivetorServerZone WM_PRIVETOR_SERVER_ZONE_PRIVETOR_BETA = new WmPrivetorServerZone("privetor_beta", "http://beta-gate.example");
        public static readonly WmPrivetorServerZone WM_PRIVETOR_SERVER_ZONE_PRIVETOR_REAL = new WmPrivetorServerZone("privetor_real", "http://gate.example");

        private readonly string name;
        private readonly string serverUrl;

        private WmPrivetorServerZone(string name, string serverUrl)
        {
            this.name = name;
            this.serverUrl = serverUrl;
        }

        public string getName()
        {
            return name;
        }

        public string getServerUrl()
        {
            return serverUrl;
        }

        /// <summary>
        /// Looks for an exact name match, ignoring case, over values() in order. Returns null when
        /// no zone matches, and a null name throws.
        /// </summary>
        public static WmPrivetorServerZone getServerZone(string name)
        {
            List<WmPrivetorServerZone> listServerZone = values();

            foreach (WmPrivetorServerZone it in listServerZone)
            {
                if (it.getName().ToLower().Equals(name.ToLower()))
                {
                    return it;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new list on each call with the beta zone first, so a caller can change the
        /// returned list without affecting later calls.
        /// </summary>
        public static List<WmPrivetorServerZone> values()
        {
            List<WmPrivetorServerZone> listServerZone = new List<WmPrivetorServerZone>();

            listServerZone.Add(WM_PRIVETOR_SERVER_ZONE_PRIVETOR_BETA);
            listServerZone.Add(WM_PRIVETOR_SERVER_ZONE_PRIVETOR_REAL);

            return listServerZone;
        }
    }
	
	public static class WmDomain
	{
		public static readonly string CYRONEX = "cyronex";
		public static readonly string KAKAO = "kakao";
		private static readonly string LINE = "line";
		private static readonly string GOOGLE = "google";
		public static readonly string CYRONEX_JP = "wemejp";
		public static readonly string CYRONEX_US = "wemeus";
	}

    public static class WmMarketCode
    {
        public static readonly string GOOGLE_PLAY = "google";
        public static readonly string TSTORE = "tstore";
        private static readonly string APPSTORE = "appstore";
    }
}
