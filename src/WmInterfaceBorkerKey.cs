public class WmInterfaceBorkerKey {
	public const string JSON_KEY_URI = "uri";
    public const string JSON_KEY_PARAMS = "params";
    public const string JSON_KEY_REQUESTID = "requestId";
	public const string JSON_KEY_AUTHDATA = "authData";

    public const string JSON_VALUE_PREFIX_URI = "cyronex://";

	public const string WM_HOST_START   = "start";
	public const string WM_HOST_SUSPEND = "suspend";
	public const string WM_HOST_RESUME  = "resume";
	public const string WM_HOST_GATEINFO = "gateInfo";

	public const string WM_HOST_CONFIGURATION = "configuration";
   
    public const string WM_HOST_GAMEID = "gameId";
	public const string WM_HOST_SDKVERSION = "sdkVersion";
	public const string WM_HOST_DEBUGMODE = "debugMode";
   
}
