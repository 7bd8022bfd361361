// Stand-in for the Cyronex platform SDK's bridge to its native side: the component through which
// WmCore, WmLog and WmError send their JSON requests ({"uri":"cyronex://HOST", "params":{...},
// "requestId":"..."}). Here no native side exists; the bridge answers the requests itself:
//  - requestSync returns the answer text at once;
//  - requestAsync hands the answer to the caller's delegate on this component's next Update, as the
//    native side's answer would arrive on a later frame.
// Every answer carries {"error":{"domain":...,"code":0}} on success, the form WmError reads.
// The gate info's client.gameServerInfo is "WEB;P2P", both "host:port": the client puts "http://"
// before the web part itself, and splits the P2P part at ':'. Both come from the environment
// variable GAME_GATE (same form; a leading "http://" and a trailing '/' on the web part are
// dropped), by default "127.0.0.1:8080;127.0.0.1:9090".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using UnityEngine;

public class WmInterfaceBroker : MonoBehaviour
{
	private const string GATE_SETTING = "GAME_GATE";
	private const string DEFAULT_WEB_SERVER = "127.0.0.1:8080";
	private const string DEFAULT_P2P_SERVER = "127.0.0.1:9090";

	private const string URI_PREFIX = "cyronex://";
	private const string DOMAIN_CORE = "WmCore";
	private const string DOMAIN_GATE = "WmGate";
	private const string SDK_VERSION = "1.0";

	// WmErrorCode.WM_ERR_SUCCESS and WmErrorCode.WM_ERR_NOT_SUPPORTED.
	private const long CODE_SUCCESS = 0;
	private const long CODE_NOT_SUPPORTED = 0x10000003;

	private static WmInterfaceBroker instance = null;

	/// <summary>
	/// The broker most recently added to a game object; null while none exists.
	/// </summary>
	public static WmInterfaceBroker getInstance
	{
		get { return instance; }
	}

	// What the start request told the native side; one native side serves all brokers.
	private static string gameCode = string.Empty;
	private static string gameVersion = string.Empty;
	private static string gameDomain = string.Empty;
	private static string marketCode = string.Empty;

	private readonly Queue<KeyValuePair<Action<string>, string>> pendingAnswers = new Queue<KeyValuePair<Action<string>, string>>();
	private Action<string> notificationCallback = null;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Delivers the answers queued before this frame; answers to requests made by their callbacks
	/// wait for the next frame.
	/// </summary>
	void Update()
	{
		KeyValuePair<Action<string>, string>[] answers;
		lock (pendingAnswers)
		{
			answers = pendingAnswers.ToArray();
			pendingAnswers.Clear();
		}

		foreach (KeyValuePair<Action<string>, string> answer in answers)
		{
			Debug.Log("WmInterfaceBroker answer: " + answer.Value);
			answer.Key(answer.Value);
		}
	}

	public string requestSync(string jsonRequest)
	{
		Debug.Log("WmInterfaceBroker requestSync: " + jsonRequest);
		return Answer(jsonRequest);
	}

	public void requestAsync(string jsonRequest, Action<string> callback)
	{
		Debug.Log("WmInterfaceBroker requestAsync: " + jsonRequest);
		string answer = Answer(jsonRequest);
		lock (pendingAnswers)
		{
			pendingAnswers.Enqueue(new KeyValuePair<Action<string>, string>(callback, answer));
		}
	}

	/// <summary>
	/// Keeps the delegate for gate info updates. The stand-in's gate info never changes, so it is
	/// never called.
	/// </summary>
	public void enableNotification(Action<string> callback)
	{
		notificationCallback = callback;
	}

	public void removeCyronexSdkNotification()
	{
		notificationCallback = null;
	}

	private static string Answer(string jsonRequest)
	{
		JsonObject request = JsonNode.Parse(jsonRequest).AsObject();
		string uri = ReadString(request, "uri");
		string host = uri.StartsWith(URI_PREFIX) ? uri.Substring(URI_PREFIX.Length) : uri;

		JsonObject answer;
		switch (host)
		{
			case "start":
				JsonObject startParams = request["params"] as JsonObject;
				if (startParams != null)
				{
					gameCode = ReadString(startParams, "gameCode");
					gameVersion = ReadString(startParams, "gameVersion");
					gameDomain = ReadString(startParams, "domain");
					marketCode = ReadString(startParams, "marketCode");
				}
				answer = Success(DOMAIN_CORE);
				break;

			case "resume":
			case "suspend":
			case "debugMode":
				answer = Success(DOMAIN_CORE);
				break;

			case "gameId":
				answer = Success(DOMAIN_CORE);
				answer["gameId"] = gameCode;
				break;

			case "sdkVersion":
				answer = Success(DOMAIN_CORE);
				answer["sdkVersion"] = SDK_VERSION;
				break;

			case "gateInfo":
				answer = Success(DOMAIN_GATE);
				answer["gateInfo"] = GateInfo();
				break;

			default:
				answer = new JsonObject();
				answer["error"] = new JsonObject
				{
					["domain"] = DOMAIN_CORE,
					["code"] = CODE_NOT_SUPPORTED,
					["desc"] = "not supported: " + uri,
				};
				break;
		}

		if (request.ContainsKey("requestId"))
		{
			answer["requestId"] = ReadString(request, "requestId");
		}

		return answer.ToJsonString();
	}

	private static JsonObject Success(string domain)
	{
		JsonObject answer = new JsonObject();
		answer["error"] = new JsonObject
		{
			["domain"] = domain,
			["code"] = CODE_SUCCESS,
		};
		return answer;
	}

	/// <summary>
	/// The gate's sections in the shape WmGateInfo and the WmGate* classes read, dates as
	/// yyyyMMddHHmmss. No maintenance and no notices; the service is open.
	/// </summary>
	private static JsonObject GateInfo()
	{
		string now = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

		JsonObject gateInfo = new JsonObject();
		gateInfo["timestamp"] = now;
		gateInfo["client"] = new JsonObject
		{
			["game"] = gameCode,
			["domain"] = gameDomain,
			["market"] = marketCode,
			["version"] = gameVersion,
			["osType"] = "android",
			["clientStatus"] = "service",
			["gameServerInfo"] = GameServerInfo(),
			["patchServerInfo"] = string.Empty,
			["imageServerInfo"] = string.Empty,
			["regUser"] = string.Empty,
			["regDate"] = now,
		};
		gateInfo["common"] = new JsonObject
		{
			["pushSenderId"] = string.Empty,
		};
		gateInfo["domain"] = new JsonObject
		{
			["domain"] = gameDomain,
			["code"] = gameDomain,
			["description"] = string.Empty,
			["regUser"] = string.Empty,
			["regDate"] = now,
		};
		gateInfo["game"] = new JsonObject
		{
			["game"] = gameCode,
			["name"] = gameCode,
			["description"] = string.Empty,
			["regUser"] = string.Empty,
			["regDate"] = now,
		};
		gateInfo["game_domain"] = new JsonObject
		{
			["game"] = gameCode,
			["gameName"] = gameCode,
			["domain"] = gameDomain,
			["gameId"] = gameCode,
			["urlOfAppStore"] = string.Empty,
			["urlOfTStore"] = string.Empty,
			["urlOfGoogleStore"] = string.Empty,
			["customURLScheme"] = string.Empty,
			["webGameCode"] = string.Empty,
			["urlOfGamePage"] = string.Empty,
			["useAppStore"] = false,
			["useTStore"] = false,
			["useGoogleStore"] = false,
			["idpCyronex"] = false,
			["idpKakao"] = false,
			["idpLine"] = false,
			["idpTwitter"] = false,
			["idpFaceBook"] = false,
			["reviewUrlOfAppStore"] = string.Empty,
			["reviewUrlOfGoogleStore"] = string.Empty,
			["reviewUrlOfTStore"] = string.Empty,
			["regUser"] = string.Empty,
			["regDate"] = now,
			["serviceStatus"] = "service",
		};
		return gateInfo;
	}

	/// <summary>
	/// "WEB;P2P" from GAME_GATE, each part falling back to its default when missing or empty.
	/// </summary>
	private static string GameServerInfo()
	{
		string webServer = DEFAULT_WEB_SERVER;
		string p2pServer = DEFAULT_P2P_SERVER;

		string setting = Environment.GetEnvironmentVariable(GATE_SETTING);
		if (!string.IsNullOrEmpty(setting))
		{
			string[] parts = setting.Split(';');

			string web = parts[0].Trim();
			if (web.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				web = web.Substring("http://".Length);
			}
			web = web.TrimEnd('/');
			if (web.Length > 0)
			{
				webServer = web;
			}

			if (parts.Length >= 2 && parts[1].Trim().Length > 0)
			{
				p2pServer = parts[1].Trim();
			}
		}

		return webServer + ";" + p2pServer;
	}

	private static string ReadString(JsonObject source, string key)
	{
		JsonNode value;
		if (!source.TryGetPropertyValue(key, out value) || value == null)
		{
			return string.Empty;
		}

		return value.ToString();
	}
}
