using UnityEngine;
using EvriZa;
using EvriZa.JSON;
using System.Collections.Generic;
using System;

public class WmCore
{
	/// <summary>
	/// Set by the static start. StartCallBack clears it on a failed start so start can be retried.
	/// While it is non-null, further start calls are refused.
	/// </summary>
	private static WmCore instance = null;
    private readonly WmConfiguration configuration;
    private WmCore(WmConfiguration config)
    {
        this.configuration = config;
    }

    private static readonly string TAG = "WmCore";

    /// <summary>
    /// Domain given to WmError results raised here, while TAG only labels log lines.
    /// </summary>
    private static readonly string DOMAIN = "WmCore";

    public static WmCore getInstance()
    {
        return WmCore.instance;
    }

    /// <summary>
    /// Uses the default object name "cyronexGameObject", the same name the public initGameObject
    /// looks for.
    /// </summary>
    public static void start(WmConfiguration config, Action<WmError> startAction)
    {
        WmCore.start("cyronexGameObject", config, startAction);
    }

    public static void start(string cyronexGameObjectName, WmConfiguration config, Action<WmError> startAction)
    {
        WmLog.i(TAG, "start: " + config);
        // A second call while an instance exists does not restart. It reports WM_ERR_IO_ERROR with
        // "already init instance" to the callback instead.
        if (WmCore.instance == null)
        {
            // Both checks report WM_ERR_INVALID_PARAMETER through startAction and return before
            // any GameObject or instance is created.
            if (WmInterfaceBroker.getInstance == null)
            {
                WmLog.e(TAG, "start: CyronexManager is null");
                startAction(WmError.getResult(DOMAIN, WmErrorCode.WM_ERR_INVALID_PARAMETER));
                return;
            }
            else if (config == null)
            {
                WmLog.e(TAG, "start: config is null");
                startAction(WmError.getResult(DOMAIN, WmErrorCode.WM_ERR_INVALID_PARAMETER));
                return;
            }
            WmCore.instance = null;
            // Ensures a GameObject named cyronexGameObjectName carrying a WmInterfaceBroker exists
            // before the start request is sent.
            WmCore.initGameObject(cyronexGameObjectName);
            WmCore instance = new WmCore(config);
            // The instance is published before the asynchronous start completes, so getInstance
            // already returns it while the reply is pending.
            WmCore.instance = instance;
            instance.start(startAction);
        }
        else
        {
            startAction(WmError.getResult(DOMAIN, WmErrorCode.WM_ERR_IO_ERROR, "already init instance"));
        }
    }

    /// <summary>
    /// Creates the default broker object without starting. If any object with that name already
    /// exists, nothing is done.
    /// </summary>
    public static void initGameObject()
	{
        GameObject obj = GameObject.Find("cyronexGameObject");
        if (obj == null)
        {
            WmCore.initGameObject("cyronexGameObject");
        }
    }

    private static void initGameObject(string cyronexObjectName_)
    {
        GameObject obj = GameObject.Find(cyronexObjectName_);
        if (obj == null)
        {
            GameObject newGameObj = new GameObject(cyronexObjectName_);
			newGameObj.transform.localPosition = Vector3.zero;
            newGameObj.transform.rotation = Quaternion.identity;
            newGameObj.transform.localScale = Vector3.one;
            newGameObj.AddComponent<WmInterfaceBroker>();
            // DontDestroyOnLoad keeps the object, and so its broker component, alive across scene
            // loads.
            GameObject.DontDestroyOnLoad(newGameObj);
        }
    }

	public WmGateInfo getGateInfo(){
        // build data
        JSONObject request = new JSONObject();
        request.Add(WmInterfaceBorkerKey.JSON_KEY_URI, WmInterfaceBorkerKey.JSON_VALUE_PREFIX_URI + WmInterfaceBorkerKey.WM_HOST_GATEINFO);

        // request action sync
        string resultString = WmInterfaceBroker.getInstance.requestSync(request.ToString());

		// The same reply string is read twice: once as a WmError for the status, and once as a
		// dictionary for the payload.
		WmError error = WmError.jsonStringToWmError (resultString);
		if (error.isSuccess ()) {
			WmLog.d(DOMAIN, resultString);
			Dictionary<string, object> info = new Dictionary<string, object>();
			info = JSONObject.JsonStringToDictionary(resultString);
			// Returns null both when the broker reports an error and when the reply lacks a
			// gateInfo key. The cast throws InvalidCastException if gateInfo is not a
			// Dictionary<string, object>.
			if(info.ContainsKey("gateInfo")){
				object dic = info["gateInfo"];
				var myRestoredDictionary = (Dictionary<string, object>)dic;
				WmGateInfo gateInfo = new WmGateInfo(myRestoredDictionary);
                return gateInfo;
			} else {
				WmLog.e(DOMAIN, "gateInfo Parsing failed");
                return null;
			}
		} else {
			WmLog.d (DOMAIN, "InterfaceBroker failed");
            return null;
		}
    }

    public void resume(Action<WmError> resumeAction)
    {
        WmLog.i(TAG, "resume");

        // save action
        WmActionUtil.putAction(WmActionUtil.ActionType.RESUME_ACTION, resumeAction);

        // build data
		JSONObject request = new JSONObject();
        request.Add(WmInterfaceBorkerKey.JSON_KEY_URI, WmInterfaceBorkerKey.JSON_VALUE_PREFIX_URI + WmInterfaceBorkerKey.WM_HOST_RESUME);
        // The requestId is the delegate's hash code as text. ResumeCallback reads it back from the
        // reply to find this action under RESUME_ACTION.
        request.Add(WmInterfaceBorkerKey.JSON_KEY_REQUESTID, resumeAction.GetHashCode().ToString());


        // request action async
        WmInterfaceBroker.getInstance.requestAsync(request.ToString(), this.ResumeCallback);
	}

	public void suspend(Action<WmError> suspendAction)
    {
        WmLog.i(TAG, "suspend");

        // save action
        WmActionUtil.putAction(WmActionUtil.ActionType.SUSPEND_ACTION, suspendAction);

        // build data
		JSONObject request = new JSONObject();
		request.Add(WmInterfaceBorkerKey.JSON_KEY_URI, WmInterfaceBorkerKey.JSON_VALUE_PREFIX_URI + WmInterfaceBorkerKey.WM_HOST_SUSPEND);
		// Same requestId scheme as resume, matched in SuspendCallback under SUSPEND_ACTION.
		request.Add(WmInterfaceBorkerKey.JSON_KEY_REQUESTID, suspendAction.GetHashCode().ToString());


        // request action async
        WmInterfaceBroker.getInstance.requestAsync(request.ToString(),this.SuspendCallback);
	}

	public WmConfiguration getConfiguration() {
		return configuration;
	}
    
    /// <summary>
    /// Only turns off broker notifications. The action saved by addGateInfoUpdateListener stays in
    /// WmActionUtil.
    /// </summary>
    public void removeGateInfoUpdateListener() {
		WmInterfaceBroker.getInstance.removeCyronexSdkNotification();
	}

	/// <summary>
	/// Stores one action under GATEINFO_ACTION with no requestId, then routes broker notifications
	/// to GateInfoUpdateListener.
	/// </summary>
	public void addGateInfoUpdateListener(Action<WmGateInfo> gateInfoAction) {
        WmLog.i(TAG,"addGateInfoUpdateListener");
        // save action
        WmActionUtil.putAction(WmActionUtil.ActionType.GATEINFO_ACTION, gateInfoAction);
        WmInterfaceBroker.getInstance.enableNotification(this.GateInfoUpdateListener);
	}
    
	/// <summary>
	/// Unlike getGateInfo, this parses the whole notification payload as the gate info rather than
	/// a nested gateInfo key. The result is handed to the saved gate-info action.
	/// </summary>
	private void GateInfoUpdateListener(string jsonString){
        WmLog.i(TAG,"GateInfoCallback");
        Dictionary<string, object> info = new Dictionary<string, object>();
        info = JSONObject.JsonStringToDictionary(jsonString);
        WmGateInfo gateInfo = new WmGateInfo(info);
        WmActionUtil.getGateInfoAction(WmActionUtil.ActionType.GATEINFO_ACTION).Invoke(gateInfo);
    }

    public string getGameId() {
        
        // build data
        JSONObject request = new JSONObject();
        request.Add(WmInterfaceBorkerKey.JSON_KEY_URI, WmInterfaceBorkerKey.JSON_VALUE_PREFIX_URI + WmInterfaceBorkerKey.WM_HOST_GAMEID);
       
     
        // request action sync
        string resultString = WmInterfaceBroker.getInstance.requestSync(request.ToString());
        
		WmError error = WmError.jsonStringToWmError (resultString);
		if (error.isSuccess ()) {
            // On success the reply's gameId field is returned. On failure the code is logged and
            // null is returned.
            string gameId = JSONObject.Parse(resultString).GetString("gameId");
            return gameId;
        } else {
            WmLog.d (TAG, "getGameId error code : " + error.getCode());
            return null;
        }
    }

	/// <summary>
	/// Static, so it needs no started WmCore, only WmInterfaceBroker.getInstance.
	/// </summary>
	public static string getSdkVersion() {

		// build data
		JSONObject request = new JSONObject();
		request.Add(WmInterfaceBorkerKey.JSON_KEY_URI, WmInterfaceBorkerKey.JSON_VALUE_PREFIX_URI + WmInterfaceBorkerKey.WM_HOST_SDKVERSION);
      
        // request action sync
        string resultString = WmInterfaceBroker.getInstance.requestSync(request.ToString());
        WmError error = WmError.jsonStringToWmError(resultString);
        if (error.isSuccess()) {
            string sdkVersion = JSONObject.Parse(resultString).GetString("sdkVersion");
            return sdkVersion;
        } else {
            WmLog.d(TAG, "getSdkVersion error code : " + error.getCode());
            return null;
        }
    }

	/// <summary>
	/// Called from the static start once the instance is stored. It sends the five configuration
	/// values as params.
	/// </summary>
	private void start(Action<WmError> startAction)
	{
        // save action
        WmActionUtil.putAction(WmActionUtil.ActionType.START_ACTION, startAction);

        // build data
        JSONObject request = new JSONObject();

        request.Add(WmInterfaceBorkerKey.JSON_KEY_URI, WmInterfaceBorkerKey.JSON_VALUE_PREFIX_URI + WmInterfaceBorkerKey.WM_HOST_START);

        JSONObject paramsObj = new JSONObject();
        paramsObj.Add("serverZone", this.configuration.getServerZone().getName());
        paramsObj.Add("gameCode", this.configuration.getGameCode());
        paramsObj.Add("domain", this.configuration.getDomain());
        paramsObj.Add("gameVersion", this.configuration.getGameVersion());
        paramsObj.Add("marketCode", this.configuration.getMarketCode());

        request.Add(WmInterfaceBorkerKey.JSON_KEY_PARAMS, paramsObj);
        // requestId is startAction's hash code as text. StartCallBack reads it back to find the
        // saved action under START_ACTION.
        request.Add(WmInterfaceBorkerKey.JSON_KEY_REQUESTID, startAction.GetHashCode().ToString());

        // request action async
        WmInterfaceBroker.getInstance.requestAsync(request.ToString(), this.StartCallBack);
	}

    private void StartCallBack(string jsonResult)
    {
        WmLog.d(TAG, "StartCallBack " + jsonResult);

        WmError error = WmError.jsonStringToWmError(jsonResult);
		// Maintenance, invalid-version and service-closed replies become a success with the same
		// domain. As a result, the instance is kept and the caller sees success for those states.
		if (error.getCode() == WmErrorCode.WM_ERR_UNDER_MAINTENANCE ||
            error.getCode() == WmErrorCode.WM_ERR_INVALID_VERSION ||
			error.getCode() == WmErrorCode.WM_ERR_SERVICE_CLOSED) {
            error = WmError.getSuccessResult(error.getDomain());
        }

        // Any other failure clears the singleton so start can be called again.
        if (!error.isSuccess()) {
			WmCore.instance = null;
        }

		string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

        // The action runs after the singleton is cleared, so getInstance inside the callback
        // already reflects a failure.
        WmActionUtil.getAction(WmActionUtil.ActionType.START_ACTION, requestId).Invoke(error);
    }

    /// <summary>
    /// Login, logout and withdraw callbacks share one pattern: parse the WmError, read requestId,
    /// and invoke the action saved under their own action type.
    /// </summary>
    private void LoginCallBack(string jsonResult)
    {
		WmLog.d(TAG, "LoginCallBack " + jsonResult);

		WmError error = WmError.jsonStringToWmError(jsonResult);
        string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

        WmActionUtil.getAction(WmActionUtil.ActionType.LOGIN_ACTION, requestId).Invoke(error);
    }

    private void LogoutCallBack(string jsonResult)
    {
        WmLog.d(TAG, "LogoutCallBack " + jsonResult);

        WmError error = WmError.jsonStringToWmError(jsonResult);

        string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

        WmActionUtil.getAction(WmActionUtil.ActionType.LOGOUT_ACTION, requestId).Invoke(error);
    }

    private void WithdrawCallback(string jsonResult)
    {
        WmLog.d(TAG, "WithdrawCallback " + jsonResult);

        WmError error = WmError.jsonStringToWmError(jsonResult);

        string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

        WmActionUtil.getAction(WmActionUtil.ActionType.WITHDRAW_ACTION, requestId).Invoke(error);
    }

    private void ResumeCallback(string jsonResult)
    {
		WmLog.d(TAG, "ResumeCallback " + jsonResult);

		WmError error = WmError.jsonStringToWmError(jsonResult);

		string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

        WmActionUtil.getAction(WmActionUtil.ActionType.RESUME_ACTION, requestId).Invoke(error);
    }

    private void SuspendCallback(string jsonResult)
    {
		WmLog.d(TAG, "SuspendCallback " + jsonResult);

		WmError error = WmError.jsonStringToWmError(jsonResult);

		string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

        WmActionUtil.getAction(WmActionUtil.ActionType.SUSPEND_ACTION, requestId).Invoke(error);
    }

    /// <summary>
    /// The saved request action gets both the WmError and the reply's response object re-serialized
    /// as a JSON string.
    /// </summary>
    private void RequestCallback(string jsonResult){
        WmLog.i(TAG,"RequestCallback");
        WmError error = WmError.jsonStringToWmError(jsonResult);
        string requestId = JSONObject.Parse(jsonResult).GetString("requestId");

		WmActionUtil.getRequestAction(WmActionUtil.ActionType.REQUEST_ACTION,requestId).Invoke(error,JSONObject.Parse(jsonResult).GetObject("response").ToString());
    }

    /// <summary>
    /// Built from a response object holding restrReason, restrCode and an optional permitTime.
    /// </summary>
    public class WmRestrictionInfo
    {
        private readonly string reason;
        private readonly string code;
        private DateTime? permitDate;

		public WmRestrictionInfo(JSONObject responseContent)
        {
            WmLog.d(TAG, "WmRestrictionInfo: " + responseContent);
            this.reason = responseContent.GetString("restrReason");
            this.code = responseContent.GetString("restrCode");
            if (responseContent.ContainsKey("permitTime"))
            {
                // permitTime is seconds since the Unix epoch, and the cast to long drops any
                // fraction before scaling. For example, 90.7 becomes 90, then 90000 ms, giving
                // 1970-01-01 00:01:30 UTC.
                long milliseconds = (long)responseContent.GetNumber("permitTime") * 1000L;
                this.permitDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
            }else{
                // A null permit date means the reply carried no permitTime.
                this.permitDate = null;
            }
            
        }
		public string getReason() {
		    return this.reason;
		}

		public string getCode() {
		    return this.code;
		}

		public DateTime? getPermitDate() {
		    return this.permitDate;
		}

		public string toString() {
            return "WmRestrictionInfo [reason=" + reason +
                   ", code=" + code + ", permitDate=" + permitDate +
                   "]";
		}
	}


}
