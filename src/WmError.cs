/*
 * Carries the outcome of a call as a domain, a numeric code, an optional description and an
 * optional detail object, built only through the static factories and read through getters.
 * isSuccess compares the code with WmErrorCode.WM_ERR_SUCCESS. jsonStringToWmError turns a JSON
 * reply into an instance, and setDebugMode sends a synchronous JSON request through
 * WmInterfaceBroker.
 */
using EvriZa.JSON;
using static WmCore;



public class WmError
{
	long code;
	string domain;
	/// <summary>
	/// Null unless a factory overload that takes a description was used.
	/// </summary>
	string description = null;
    object detail = null;

	readonly static string JSON_KEY_URI = "uri";
	readonly static string JSON_VALUE_PREFIX_URI = "cyronex://";
	readonly static string WM_HOST_DEBUGMODE = "debugMode";
    
	private WmError(string domain, long code, string description, object detail) 
	{
		this.domain = domain;
		this.code = code;
		this.description = description;
        this.detail = detail;
	}

    public static void setDebugMode()
    {
        JSONObject jsonObject = new JSONObject();
        // The uri value is the scheme prefix joined with the debug-mode host name.
        jsonObject.Add (JSON_KEY_URI, JSON_VALUE_PREFIX_URI + WM_HOST_DEBUGMODE);
        WmInterfaceBroker.getInstance.requestSync(jsonObject.ToString());
    }

	///////////////////////////////////////////////////////////////////////////
    // generator methods
	///////////////////////////////////////////////////////////////////////////
    
    public static WmError getSuccessResult(string domain)
    {
        return new WmError(domain, WmErrorCode.WM_ERR_SUCCESS, null, null);
    }

    public static WmError getResult(string domain, long code)
    {
        return new WmError(domain, code, null, null);
    }

    public static WmError getResult(string domain, long code, string description)
    {
        return new WmError(domain, code, description, null);
    }
    
    public static WmError getResult(string domain, long code, object detail)
    {
        return new WmError(domain, code, null, detail);
    }

    public static WmError getResult(string domain, long code, string description, object detail)
    {
        return new WmError(domain, code, description, detail);
    }

    ///////////////////////////////////////////////////////////////////////////
    // utility methods
    ///////////////////////////////////////////////////////////////////////////

    public long getCode() 
    {
        return code;
    }

    public string getDomain()
    {
        return domain;
    }

    public string getDescription()
    {
        return description;
    }

    public object getDetail()
    {
        return detail;
    }
    
    public bool isSuccess()
    {
        // WM_ERR_SUCCESS is a settable static with no initializer, so it holds 0 unless
        // reassigned.
        return (code == WmErrorCode.WM_ERR_SUCCESS);
    }
    
    public string toString()
    {
		// A null description or detail prints as nothing, so a success result in domain "WmGate"
		// reads "[domain=WmGate,code=0,desc=,detail=]".
		return "[domain=" + domain + ",code=" + code + ",desc=" + description + ",detail=" + detail + "]";
    }
    
    public static WmError jsonStringToWmError(string jsonString)
    {
        // The cast assumes the top level parses to a JSON object.
        JSONObject jsonObject = (JSONObject)JSONObject.Parse(jsonString);
        if (jsonObject.ContainsKey("error"))
        {
            JSONObject errorObject = jsonObject.GetObject("error");
            if (errorObject.ContainsKey("detail"))
            {
                // The detail is read from the error object whose key was checked.
                JSONObject detailObject = errorObject.GetObject("detail");
                // A detail present in the reply is always wrapped as WmRestrictionInfo, whatever
                // the code.
                WmRestrictionInfo info = new WmRestrictionInfo(detailObject);
                
                if (errorObject.ContainsKey("desc"))
                {
                    // The numeric code is cast to long, so
                    // {"error":{"domain":"WmGate","code":4,"desc":"x"}} gives domain WmGate, code
                    // 4 and description x.
                    return WmError.getResult(errorObject.GetString("domain"), (long)errorObject.GetNumber("code"), errorObject.GetString("desc"), info);
                }
                else
                {
                    return WmError.getResult(errorObject.GetString("domain"), (long)errorObject.GetNumber("code"), info);
                }
            }
            else
            {
                if (errorObject.ContainsKey("desc"))
                {
                    return WmError.getResult(errorObject.GetString("domain"), (long)errorObject.GetNumber("code"), errorObject.GetString("desc"));
                }
                else
                {
                    return WmError.getResult(errorObject.GetString("domain"), (long)errorObject.GetNumber("code"));
                }
            }
        }
        
        // Any reply without an "error" key gives WM_ERR_UNKNOWN in the core domain, not a success
        // result.
        return WmError.getResult("WmCoreErrorDomain", WmErrorCode.WM_ERR_UNKNOWN);
    }
}
