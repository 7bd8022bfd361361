/*
 * Bridges to the Android Java plugin through an AndroidJavaClass obtained from AssetBundleManager.
 * Each request name maps to a method that calls a static Java function with this GameObject's name
 * and "OnResponseForUtil". The plugin answers by sending a message of the form
 * status:function/value back to OnResponseForUtil. That method parses the reply and calls the
 * handler registered in ResponseList under the Java function name. Start registers both tables,
 * fetches the Java class and then requests the unique device ID, whose reply is stored as the
 * manager's DeviceID.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class UtilPackage : SocialPackage
{
	/// <summary>
	/// Bound through "__Internal", which resolves the symbol from native code linked into the
	/// player itself, as on iOS, rather than from a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void GetDeviceID(string ObjectName, string FnName);

	////////////////////////////////////////////////////////////	
	private const string CALLBACK_METHODNAME	 	= "OnResponseForUtil";
	/// <summary>
	/// These Java method names double as ResponseList keys, so the plugin must put the same name
	/// before the '/' in its reply for the reply to be handled.
	/// </summary>
	private const string JAVAFUNC_PLUGIN_INIT 		= "javaPluginInitialize";
	
	private const string JAVAFUNC_REGISTRY_ALARM 	= "javaAlarm";
	private const string JAVAFUNC_CLEARALARM 		= "javaClearAlarm";
	
	private const string JAVAFUNC_RESUME 			= "javaResume";
	private const string JAVAFUNC_PAUSE 			= "javaPause";
	
	private const string JAVAFUNC_USERIDFORCROSSPLATFORM = "UserIDForCrossPlateform";
	private const string JAVAFUNC_REQUEST_MACADDRESS = "javaGetMacAddress";
	private const string JAVAFUNC_CHECK_ROOTING = "javaCheckRootingDevice";
	private const string JAVAFUNC_CHECK_PACKAGENAME = "javaCheckName";
	private const string JAVAFUNC_UNIQUEDEVICEID = "javaGetDeviceUniqueId";
		
	/// <summary>
	/// Stays null until _Initialize succeeds; the request methods dereference it directly, which is
	/// why IsSucessRequestMessage refuses requests while it is null.
	/// </summary>
	AndroidJavaClass mAnroidJavaClass;
	
	public AndroidJavaClass MainActivity
	{
		get{ return mAnroidJavaClass;}
	}

	protected Dictionary<string, SocialPackage.MessageEvent> _ResponseList = new Dictionary<string, MessageEvent>();
	public Dictionary<string, SocialPackage.MessageEvent> ResponseList
	{
		get{ return _ResponseList;}
	}
	
	void Start()
	{
		strUri = "Util";	
		LogManager.ShowLog("Call " + strUri + "::Start() ");

		// 함수등록..
		FunctionRegistration();

		LogManager.ShowLog ("------------UtilPackage Start-----------------------------");				
		_Initialize ();

		// 유니크 디바이스 아이디 체크..
		if ( PrivetorPackageManager.Instance != null )
		{
			// Goes through the manager rather than calling directly, so it needs the manager's
			// packages registered and this package stored under the key "Util". It is sent after
			// FunctionRegistration and _Initialize, because otherwise IsSucessRequestMessage would
			// reject it.
			PrivetorPackageManager.Instance.Request("Util", "RequestUniqueDeviceID", string.Empty);
		}

		LogManager.ShowLog ("-----------------------------------------------------");
	}		

	public override void FunctionRegistration()
	{
		// Uses Dictionary.Add, so this must run only once per component; a second call throws on
		// the first duplicate key.
		LogManager.ShowLog("Call " + strUri + "::FunctionRegistration");
		// 요청..
		RequestList.Add("Init", Init);
		RequestList.Add("Resume", Resume);
		RequestList.Add("Suspend", Suspend);
		RequestList.Add("RegistryAlarm", RegistryAlarm);
		RequestList.Add("ClearAlarm", ClearAlarm);		
		RequestList.Add ("RequestMacAddress", RequestMacAddress);
		RequestList.Add ("CheckRooting", CheckRooting);
		RequestList.Add ("CheckPackageName", CheckPackageName);
		RequestList.Add ("RequestUniqueDeviceID", RequestUniqueDeviceID);

		// 응답..
		ResponseList.Add(JAVAFUNC_PLUGIN_INIT, OnInit);		
		ResponseList.Add(JAVAFUNC_REGISTRY_ALARM, OnRegistryAlarm);
		ResponseList.Add(JAVAFUNC_CLEARALARM, OnClearAlarm);				
		ResponseList.Add(JAVAFUNC_RESUME, OnSuspend);
		ResponseList.Add(JAVAFUNC_PAUSE, OnResume);
		ResponseList.Add(JAVAFUNC_REQUEST_MACADDRESS, OnRequestMacAddress);
		ResponseList.Add(JAVAFUNC_CHECK_ROOTING, OnCheckRooting);
		ResponseList.Add(JAVAFUNC_CHECK_PACKAGENAME, OnCheckPackageName);		
		ResponseList.Add (JAVAFUNC_UNIQUEDEVICEID, OnRequestUniqueDeviceID);
	}
	
	public override void Request (string strType, string strMsg)
	{
		if ( false == IsSucessRequestMessage (strType, strMsg) )
		{
			Log ("Request()::" + strType + "::" + strMsg);
			return;
		}

		// Only reached for names already present in RequestList, so the indexer cannot throw a
		// missing-key exception here.
		RequestList [strType] (strMsg);
	}	

	public override bool IsSucessRequestMessage (string strType, string strMsg)
	{
		// 플랫폼 채크..
		if ( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor )
		{
			return false;
		}
		
		if ( null != mAnroidJavaClass && RequestList.ContainsKey(strType) )
		{
			return true;
		}

		return false;
	}

	public override bool IsSucessResponseMessage (string strMethodName)
	{
		// 플랫폼 채크..
		if ( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor )
		{
			return false;
		}

		if ( ResponseList.ContainsKey(strMethodName) )
		{
			return true;
		}
		
		return false;
	}	

	
	//============================================================
	// initialize
	//============================================================	
	void _Initialize()
	{
		LogManager.ShowLog("Call " + strUri + "::Start() :: _Initialize()");
		try
		{
			if ( null == mAnroidJavaClass )
			{
				// An exception here is only logged; the class stays null and later requests are
				// rejected rather than failing.
				mAnroidJavaClass = AssetBundleManager.Instance.GetAndroidJavaClass();
			}
		}
		catch( System.Exception e )
		{
			Log ("_Initialize :: Exception Message : " + e.Message);
		}
		
		// mAnroidJavaClass Not null
		if(null != mAnroidJavaClass)
		{
			Log ("_Initialize :: mAndroidJavaClass is Not nullptr");
		}	
		// mAnroidJavaClass is null
		else
		{
			Log ("_Initialize :: mAndroidJavaClass is nullptr");
		}
		
	}
	
	//============================================================
	// origin methods
	//============================================================
	
	public void OnResponseForUtil(string strMsg)
	{		
		LogManager.ShowLog ("-------------------------------------------");		
		LogManager.ShowLog ("OnResponseForUtil Start : " + strMsg);		
		LogManager.ShowLog ("-------------------------------------------");

		// 오류 체크 해줌으로써 오류시 크래쉬 방지해줌..
		try
		{
			// Worked reply: "Success:javaGetDeviceUniqueId/abc123" splits on ':' into the status
			// and "javaGetDeviceUniqueId/abc123". That part then splits on '/' into the function
			// name and "abc123", which the handler receives. Only the first two pieces of each
			// split are used, so anything after a further ':' or '/' is dropped.
			string[] arrSplit = strMsg.Split(":".ToCharArray());
			foreach (string str in arrSplit) 
			{	
				LogManager.ShowLog("str : " + str);
			}
			
			LogManager.ShowLog("-------------------------------------------1");			
			// Fewer than two parts, a first part equal to "Error" or an unregistered function name
			// all end in a log entry without calling any handler.
			if ( 2 > arrSplit.Length )
			{
				Log("[Error Message ] OnResponseForUtil : " + strMsg);
				return;
			}		
		
			LogManager.ShowLog("-------------------------------------------2");			
			if ( 0 == "Error".CompareTo(arrSplit[0]) )
			{
				Log("[Error Message ] OnResponseForUtil : " + strMsg);
				return;
			}
			
			LogManager.ShowLog("-------------------------------------------3");			
			string[] arrMessage = arrSplit[1].Split("/".ToCharArray());
			foreach (string str in arrMessage) 
			{	
				LogManager.ShowLog("str : " + str);
			}
			
			if ( 2 > arrMessage.Length )
			{
				Log("[Error Message ] OnResponseForUtil : " + arrSplit[1]);
				return;
			}		
			
			LogManager.ShowLog("-------------------------------------------pass");			
			// MethodName
			string _MethodName = arrMessage[0];
			// Value(Response)
			string _ResponseValue = arrMessage[1];
			
			LogManager.ShowLog ("MethodName : " + _MethodName);
			LogManager.ShowLog ("Value : " + _ResponseValue);
			
			// SUCCESS!
			if ( IsSucessResponseMessage(_MethodName) )
			{
				LogManager.ShowLog("-------------------------------------------pass");	
				LogManager.ShowLog("[Success Message] OnResponseForUtil : " + _ResponseValue);
				ResponseList[_MethodName](_ResponseValue);
			}
			// ERROR!
			else
			{
				Log("[Error Message] OnResponseForUtil : " + strMsg);
			}
		}
		catch( System.Exception e )
		{			
			// The catch also covers a null message, whose Split throws, and any exception thrown
			// by the handler itself.
			Log ("OnResponseForUtil Exception Message : " + e.Message + " / Return Value " + strMsg);
		}


	}
	
	private void Init(string strMsg)
	{
		Log("Init");
		LogManager.ShowLog ("Init");
		// Only Init, the alarm calls and RequestMacAddress forward the request message to Java;
		// the others send only the callback target.
		mAnroidJavaClass.CallStatic(JAVAFUNC_PLUGIN_INIT, gameObject.name, CALLBACK_METHODNAME, strMsg);
	}

	private void OnInit(string strMsg)
	{
		Log("OnInit");		
	}
	
	private void Resume(string strMsg)
	{
		Log("Resume");
		mAnroidJavaClass.CallStatic(JAVAFUNC_RESUME, gameObject.name, CALLBACK_METHODNAME);
	}

	private void OnResume(string strMsg)
	{
		Log("OnResume");		
	}
	
	private void Suspend(string strMsg)
	{
		Log("Suspend");
		mAnroidJavaClass.CallStatic(JAVAFUNC_PAUSE, gameObject.name, CALLBACK_METHODNAME);
	}
	
	private void OnSuspend(string strMsg)
	{
		Log("OnSuspend");		
	}
	
	private void RegistryAlarm(string strMsg)
	{
		Log("RegistryAlarm");
		mAnroidJavaClass.CallStatic(JAVAFUNC_REGISTRY_ALARM, gameObject.name, CALLBACK_METHODNAME, strMsg);
	}
	
	private void OnRegistryAlarm(string strMsg)
	{
		Log("OnRegistryAlarm");
	}
		
	private void ClearAlarm(string strMsg)
	{
		Log("ClearAlarm");
		mAnroidJavaClass.CallStatic(JAVAFUNC_CLEARALARM, gameObject.name, CALLBACK_METHODNAME, strMsg);
	}
	
	private void OnClearAlarm(string strMsg)
	{
		Log("ClearAlarm");
	}
	
	private void RequestMacAddress(string strMsg)
	{
		Log("RequestMacAddress");
		mAnroidJavaClass.CallStatic(JAVAFUNC_REQUEST_MACADDRESS, gameObject.name, CALLBACK_METHODNAME, strMsg);
	}
	
	private void OnRequestMacAddress(string strMsg)
	{
		Log ("OnRequestMacAddress");
		if ( SocialManager.Instance != null )
		{
			// Passes the reply value unchanged to SocialManager when one exists.
			SocialManager.Instance.SetMacAddress(strMsg);
		}
		
	}
		
	private void CheckRooting(string strMsg)
	{
		Log("CheckRooting");
		mAnroidJavaClass.CallStatic(JAVAFUNC_CHECK_ROOTING, gameObject.name, CALLBACK_METHODNAME);
	}
	
	private void OnCheckRooting(string strMsg)
	{
		Log("OnCheckRooting");
		if ( SocialManager.Instance != null )
		{
		}
	}
	
	private void CheckPackageName(string strMsg)
	{
		Log("CheckPackageName");
	}
	
	private void OnCheckPackageName(string strMsg)
	{
		Log("OnCheckPackName");
		if ( SocialManager.Instance != null )
		{
		}
	}	
	
	private void RequestUniqueDeviceID(string strMsg)
	{
		Log("RequestUniqueDeviceID");
		mAnroidJavaClass.CallStatic(JAVAFUNC_UNIQUEDEVICEID, gameObject.name, CALLBACK_METHODNAME);
	}
	
	private void OnRequestUniqueDeviceID(string strMsg)
	{
		Log ("OnRequestUniqueDeviceID");

		if(PrivetorPackageManager.Instance != null)
		{
			// Stores the reply value unchanged as the manager's DeviceID.
			PrivetorPackageManager.Instance.DeviceID = strMsg;
		}
	}	
	
	
}//class UtilPackage
