/*
 * Scene-wide manager that owns the platform packages and routes requests to them by key. On Start
 * it renames its GameObject, then adds UtilPackage and the gate SDK package as components on that
 * same object, under the keys "Util" and a second key for the gate SDK package. Request forwards a
 * function name and a message to the package stored under the given key.
 */
using UnityEngine;

public class PrivetorPackageManager : SocialPackageManager
{						
	private static PrivetorPackageManager _Instance = null;
	public static PrivetorPackageManager Instance
    {
        get
        {   
            if (null == _Instance)
            {
                // Looked up lazily with FindObjectOfType and cached; if none exists, each access
                // logs a warning, returns null and searches again the next time.
                _Instance = FindObjectOfType(typeof(PrivetorPackageManager)) as PrivetorPackageManager;
                if (null == _Instance)
				{
					LogManager.ShowLogWarning("Fail to get PrivetorPackageManager Instance");
				}
            }

            return _Instance;
        }
    }
	
  	// device id
    private string _strDeviceId = string.Empty;
    public string DeviceID
    {
        get { return _strDeviceId; }
        set { _strDeviceId = value; }
    }

    // SNS Type
    private ESocialPackageType _eType;
	
	public ESocialPackageType Type
	{
		get{ return _eType;}
	}	

	// 소셜 미디어 기능 활성화 체크 함수..
	public bool IsPossible
	{
		get{return (0 < PackageList.Count);}
	}
	
	void Start() 
	{	
		AndroidJNIHelper.debug = true;
		// UtilPackage sits on this same GameObject and passes gameObject.name to Java as its
		// callback target, so native responses are sent to this name.
		name = "PrivetorPackageManager";
		strUri = name;

		// 테스트..
        _eType = ESocialPackageType.ESocialPackageType_CyronexForPrivetor_Facebook;

		LogManager.ShowLogWarning("Call " + name + "::Start()");

		// 패키지 등록..
		PackageRegistration();			
	}		
	
	void Update() 
	{}	

	public override AndroidJavaClass GetAndroidActivity()
	{
		if(true == PackageList.ContainsKey("Util"))
		{
			// The Java class comes from UtilPackage, so this is null until that package is
			// registered and its own initialisation has run.
			return (PackageList["Util"] as UtilPackage).MainActivity;
		}
		return null;
	}
	
	public override void PackageRegistration()
	{
		LogManager.ShowLogWarning("Call " + name + "::PackageRegistration");
		
		// 기본 패키지..
		PackageList.Clear();
		UtilPackage package = gameObject.AddComponent<UtilPackage>() as UtilPackage;
		PackageList.Add("Util", package);

		// Cyronex SDK Package
		CyronexPackage _cyronexPackage = gameObject.AddComponent<CyronexPackage>() as CyronexPackage;
		PackageList.Add("Cyronex", _cyronexPackage);
	}
	
	public override void PackageUnregistration()
	{
	 	LogManager.ShowLogWarning("Call " + name + "::PackageUnregistration");
	}
	
	public override void Request(string strType, string strFunction, string strMsg)
	{
		LogManager.ShowLogWarning("Call " + name + "::Request" + strType + "/" + strFunction + "/" + strMsg);

		// Before registration, requests are dropped with only a warning; a key that is not
		// registered is ignored silently.
		if(false == IsPossible)
		{
			LogManager.ShowLogWarning("Call " + name + "::Request::IsPossible == false ");
			return;	
		} 
		
		if(true == PackageList.ContainsKey(strType))
		{
			LogManager.ShowLogWarning("Call " + name + "::Request::" + strType + "/" + strFunction + "/" + strMsg);
			PackageList[strType].Request(strFunction, strMsg);		
		}
	}

	// Test Method
	public void Init(string strMsg)
	{
		// 로그 출력..
		LogManager.ShowLogWarning("Init");
	}
	
	public void Resume(string strMsg)
	{
		// 로그 출력..
		LogManager.ShowLogWarning("Resume");
	}
	
	public void Suspend(string strMsg)
	{
		// 로그 출력..
		LogManager.ShowLogWarning("Suspend");
	}	
}//class PrivetorPackageManager 
