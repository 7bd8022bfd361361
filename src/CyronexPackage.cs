/*
 * Component that starts the gate SDK behind WmCore and reports the outcome. Start adds the
 * WmInterfaceBroker callback component, registers the single "GateStart" request and then asks
 * AssetBundleManager to start the SDK. Requests arrive through Request, which looks the type up in
 * RequestList and calls its handler with the message. GateStart chooses an app key from the target
 * server and calls WmCore.start. In the asynchronous callback it either refreshes gate info and
 * adds an update listener, or shows a connection error popup. Both outcomes are appended to
 * AssetBundleManager's AssetBundleMessage log.
 */
using UnityEngine;

public class CyronexPackage : SocialPackage
{		
	public CyronexPackage()
	{
	}

	void Start()
	{
		strUri = "cyronex";
		// Registration must happen before any Request, or every lookup fails and the request is
		// only logged; it uses Dictionary.Add, so a second call would throw on the duplicate key.
		_Initialize();

		if( AssetBundleManager.Instance != null )
		{
			LogManager.ShowLog("Call "+strUri + "::Start() : StartCyronexSdk()");
			AssetBundleManager.Instance.StartCyronexSDK();
		}
		else
		{
			LogManager.ShowLog("Call "+strUri + "::Start() : AssetBundleManager is nullptr");
		}
	}

	void _Initialize()
	{
		// cyronex sdk callback
		this.gameObject.AddComponent<WmInterfaceBroker>();

		// 요청/ 응답 등록..
		FunctionRegistration();
	}

	public override void FunctionRegistration ()
	{
		// 요청..
		RequestList.Add("GateStart", GateStart);
	}
	
	public override void Request (string strType, string strMsg)
	{
		LogManager.ShowLog("Call " + strUri + "::Request/" + strType+"//"+strMsg);
		
		// 실패시 Error 로그를 남김..
		if( false == IsSucessRequestMessage(strType, strMsg))
		{
			LogManager.ShowLog("Error : NotFoundException __ " + strUri + "::" + strType + "::" + strMsg);
			return;
		}
		
		// 함수 호출..
		RequestList[strType](strMsg);
	}

	
	/// <summary>
	/// Only the type is checked; the message is passed through without validation.
	/// </summary>
	public override bool IsSucessRequestMessage (string strType, string strMsg)
	{
		// 키체크..
		if( true == RequestList.ContainsKey(strType))
		{
			return true;
		}
		return false;
	}
	
	public override bool IsSucessResponseMessage (string strMethodName)
	{
		return true;
	}
	
	
	
	public void GateStart(string strMsg)
	{
		Log("GateStart");
		
		WmLog.setLoggingLevel(WmLog.DEBUG);
		

		string appKey = "privetor_beta";
		string appID = "YOUR_APP_ID";
		if( AssetBundleManager.Instance.TargetServer == ReleaseTargetServer.BETA_SERVER )
		{
			appID = "YOUR_BETA_APP_ID";
		}
		string affiliateID = "cyronex";
		string appVersion = AssetBundleManager.Instance.ClientVersion;
		string deviceManufacturerPath = "google";
		
		// Falls back to the alpha server when no AssetBundleManager exists, which selects the beta
		// key below.
		ReleaseTargetServer _TargetServer = ReleaseTargetServer.ALPHA_SERVER;
		if( null != AssetBundleManager.Instance)
		{
			_TargetServer = AssetBundleManager.Instance.TargetServer;
		}
		// Alpha and beta servers share one app key, and real and review servers share the other;
		// any other value logs and records the error, then returns without starting the SDK.
		switch(_TargetServer)
		{
			// 개발서버          
		case ReleaseTargetServer.ALPHA_SERVER:
			appKey = "privetor_beta";
			break;
			// 베타서버
		case ReleaseTargetServer.BETA_SERVER:
			appKey = "privetor_beta";
			break;
			// 리얼서버          
		case ReleaseTargetServer.REAL_SERVER:
			appKey = "privetor_real";
			break;
		case ReleaseTargetServer.APPLE_REVIEW_SERVER:
			appKey = "privetor_real";
			break;
			
		default:
			string excepMsg = "Error : TargetServer Not FoundException";
			LogManager.ShowLog(excepMsg);
			
			if( null != AssetBundleManager.Instance )
			{
				AssetBundleManager.Instance.AssetBundleMessage += excepMsg + "\n";
			}
			return;
		}
		
		// Captured by the callback lambda, which fills it with the success or failure text that it
		// logs and records.
		string strGateResultMsg = string.Empty;
		
		// start
		WmConfiguration config = new WmConfiguration(WmCommonTypes.WmPrivetorServerZone.getServerZone(appKey), appID, appVersion, affiliateID, deviceManufacturerPath);
		//WmCore.start(...)를 호출하려면 WmConfiguration이 있어야 합니다
		WmCore.start(config, result => {
			WmLog.d("Start", result.getDescription());
			
			LogManager.ShowLog("result.getDescription() : " + result.getDescription());
			LogManager.ShowLog("result.getDetail() : " + result.getDetail());
			
			if (result.isSuccess())
			{
				strGateResultMsg = "Success : Cyronex Gate Start (isSuccess == true)";
				LogManager.ShowLog(strGateResultMsg);
				
				// 패치 이벤트 내역을 텍스트로 백업해 남기.
				if( AssetBundleManager.Instance != null )
				{
					AssetBundleManager.Instance.AssetBundleMessage += strGateResultMsg + "\n";				
				}

				AssetBundleManager.Instance.RefreshGateInfo(null);
				
				// Runs only after a successful start, so the gate update listener is attached to a
				// started WmCore.
				EnableListener();
			}
			else
			{
				if( null != GameManager.Instance )
				{
					// With GameManager present, the in-game popup shows a fixed English text;
					// without it, the text is chosen below from StringDictionary.LanguageCode.
					GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, "Network condition is not stable", false, null, null, string.Empty);
				}
				else
				{					
	                    string strPopupMsg= string.Empty;
	                    switch(StringDictionary.LanguageCode)
	                    {
	                        case "en":
								strPopupMsg= "Not\u00A0possible to connect\u00A0to server.";
								break;

							case "fr":
								strPopupMsg= "Impossible\u00A0de se connecter\u00A0au serveur.";
								break;
							
							case "it":
								strPopupMsg= "Non è\u00A0possibile connettersi\u00A0al server.";
								break;
							
							case "de":
								strPopupMsg= "Es kann keine Verbindung zum Server hergestellt werden.";
								break;

	                        case "es":
								strPopupMsg= "No es posible conectar con el servidor.";
								break;

	                        case "pt":
								strPopupMsg= "Impossível\u00A0conectar\u00A0ao\u00A0servidor.";
								break;
							
							case "br":
								strPopupMsg= "Impossível\u00A0conectar\u00A0ao\u00A0servidor.";
								break;
								
							case "ru":
								strPopupMsg= "Невозможно\u00A0подключиться к\u00A0серверу.";
								break;

							case "tr":
								strPopupMsg= "Sunucuya\u00A0bağlanmak\u00A0mümkün değil.";
								break;

							default:
								strPopupMsg= "Not\u00A0possible to connect\u00A0to server.";
								break;
	                    }
	                    AssetBundleManager.Instance.ShowAssetBundlePopup(strPopupMsg, false, false);
				}	
				
				strGateResultMsg = "Failed : Cyronex Gate Start (isSuccess == false)";
				LogManager.ShowLog(strGateResultMsg);

				// 패치 이벤트 내역을 텍스트로 백업해 남기.
				if( AssetBundleManager.Instance != null )
				{
					AssetBundleManager.Instance.AssetBundleMessage += strGateResultMsg + "\n";				
				}
				
			}
		});

	}

	private void EnableListener() { 
		// Gate info update listener 세팅 
		WmCore.getInstance().addGateInfoUpdateListener((WmGateInfo gateInfo) =>
		{
			WmLog.d("addGateInfoUpdateListener", "complete");
			
			if( AssetBundleManager.Instance != null )
			{
			}
		});  
	} 

}//class CyronexPackage
