/*
 * Keeps callbacks in static dictionaries so they can be fetched later by a string key, with one
 * dictionary per callback signature. Most entries are keyed by the decimal text of the delegate's
 * hash code, so the registering side must pass that same text to the getter. The gate-info
 * callback instead has a single fixed slot that each new registration replaces. Getters return
 * null and log an error through WmLog when nothing is stored, and nothing in this class removes
 * entries.
 */
using System;
using System.Collections.Generic;

public class WmActionUtil
{
	public enum ActionType
	{
		START_ACTION,
		LOGIN_ACTION,
		LOGOUT_ACTION,
		WITHDRAW_ACTION,
		RESUME_ACTION,
		SUSPEND_ACTION,
		PUSHALLOW_ACTION,
		LOGIN_PROVIDER_ACTION,
		LOGIN_PROVIDER_DEVICE_ACTION,
		DEVICE_CHANGE_ACTION,
		GATEINFO_ACTION,
		REQUEST_ACTION,
		PROMOTION_ACTION,
		PROMOTION_CLICKBI_ACTION,
		PROMOTION_CLOSE_ACTION,
		SHOW_POPUPPROMOTION_ACTION,
		SHOW_BANNERPROMOTION_ACTION,
		LOG_EXPOSE_ACTION,
		AGREEMENT_VIEW_ACTION,
		PLATFORM_VIEW_ACTION,
		WEB_VIEW_ACTION,
		TERMS_VIEW_ACTION,
	}
	
	/// <summary>
	/// Tag put before every not-found message logged here.
	/// </summary>
	static readonly string DOMAIN = "WmActionUtil";
	static Action<WmGateInfo> gateinfoAction;
	static Action<WmError, string> requestAction;
	
	static Dictionary<string, Action<WmError>> actionContainer = new Dictionary<string, Action<WmError>>();
	static Dictionary<string, Action<WmGateInfo>> actionWithGateInfoContainer = new Dictionary<string, Action<WmGateInfo>>();
	static Dictionary<string, Action<WmError, string>> actionWithStringContainer = new Dictionary<string, Action<WmError, string>>();
	static Dictionary<string, Action<WmError, bool>> actionWithBoolContainer = new Dictionary<string, Action<WmError, bool>>();

	public static void putAction(ActionType type, Action<WmError> action)
	{
		// The key is the delegate hash code, so callers must look it up with the same hash string.
		// A second delegate with an equal hash replaces the earlier one, and the type argument is not
		// used.
		actionContainer[action.GetHashCode().ToString()] = action;
	}
	
	public static void putAction(ActionType type, Action<WmGateInfo> action)
	{
		// Only one gate-info callback exists at a time; both branches amount to assigning the
		// fixed key.
		if(!actionWithGateInfoContainer.ContainsKey("gateInfo"))
		{
			actionWithGateInfoContainer.Add("gateInfo", action);
		}
		else
		{
			actionWithGateInfoContainer["gateInfo"] = action;
		}
	}
	
	public static void putAction(ActionType type, Action<WmError, string> action)
	{
		// Unlike the Action<WmError> overload, a hash already present keeps the first delegate,
		// and the new one is dropped.
		if(!actionWithStringContainer.ContainsKey(action.GetHashCode().ToString()))
		{
			actionWithStringContainer.Add(action.GetHashCode().ToString(), action);
		}
	}

	public static void putAction(ActionType type, Action<WmError, bool> action)
	{
		if(!actionWithBoolContainer.ContainsKey(action.GetHashCode().ToString()))
		{
			actionWithBoolContainer.Add(action.GetHashCode().ToString(), action);
		}
	}

	public static Action<WmError> getAction(ActionType type, string hashCode)
	{
		// The container is chosen by the method, not by type; a key of "12345" only matches a
		// delegate whose hash code was 12345.
		if(actionContainer.ContainsKey(hashCode))
		{
			return actionContainer[hashCode];
		}
		
		WmLog.e(DOMAIN, "ActionUtil not found action in container");
		
		return null;
	}
	
	public static Action<WmGateInfo> getGateInfoAction(ActionType type)
	{
		if(actionWithGateInfoContainer.ContainsKey("gateInfo"))
		{
			return actionWithGateInfoContainer["gateInfo"];
		}
		
		WmLog.e(DOMAIN, "ActionUtil not found action in container");
		
		return null;
	}
	
	public static Action<WmError, string> getRequestAction(ActionType type, string hashCode)
	{
		if(actionWithStringContainer.ContainsKey(hashCode))
		{
			return actionWithStringContainer[hashCode]; 
		}
		
		WmLog.e(DOMAIN, "ActionUtil not found action in container");
		
		return null;
	}

	public static Action<WmError, bool> getBoolAction(ActionType type, string hashCode)
	{
		if(actionWithBoolContainer.ContainsKey(hashCode))
		{
			return actionWithBoolContainer[hashCode]; 
		}
		
		WmLog.e(DOMAIN, "ActionUtil not found action in container");
		
		return null;
	}
}
