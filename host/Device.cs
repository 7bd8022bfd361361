// The device's native side, as far as the start needs it. There is no Java VM (the engine
// stand-in records each plugin call in AndroidJavaObject.Calls), so after each frame the host
// answers the plugin calls that the sign-in waits for, as the native plugin of a device without a
// Facebook session would, by a message to the object that asked:
//   javaGetDeviceUniqueId(OBJECT, CALLBACK)  ->  OBJECT.CALLBACK("Success:javaGetDeviceUniqueId/ID")
//   fbInit()                                 ->  SocialManager.fbSessionCheckResult("closed")
// With the setting GAME_PLATFORM_ID (the device's platform account, one of the servers stand-in's
// Data/Platform.txt), the platform's session is open instead, and its plugin answers as the
// platform would, the account and friends as the servers stand-in gives them (GET /platform/...):
//   fbInit() / fbLogin()                     ->  fbSessionCheckResult("open") / fbOpenSessionResult("open")
//   requestMe_U() / requestFriends_U()       ->  ResultMe(the account) / ResultFriendsInfo(its friends)
//   RequestSendMessage(MSG, ID)              ->  ResultSendMessage(ID), the message went
//   RequestChallengeMessage(MSG, ID)         ->  ResultChallengeMessage(ID), the message went
//   RequestBragMessage(MSG)                  ->  ResultBragMessage("success")
//   requestInviteFriends(MSG, ID)            ->  ResultInviteFriends("success")
// ID is the setting GAME_DEVICE_ID, else SystemInfo.deviceUniqueIdentifier (the same for every run
// on this machine and user): a second game on this machine needs its own GAME_DEVICE_ID.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

public static class Device
{
	static int s_Seen;

	public static void AnswerPluginCalls()
	{
		List<string> calls = AndroidJavaObject.Calls;
		for (; s_Seen < calls.Count; s_Seen++)
		{
			string call = calls[s_Seen];
			int open = call.IndexOf('(');
			string method = call.Substring(0, open);
			method = method.Substring(method.LastIndexOf('.') + 1);
			string[] args = call.Substring(open + 1, call.Length - open - 2).Split(", ");
			if (method == "javaGetDeviceUniqueId" && args.Length == 2)
				Send(args[0], args[1], "Success:" + method + "/" + (Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? SystemInfo.deviceUniqueIdentifier));
			else if (method == "fbInit")
				Send("SocialManager", "fbSessionCheckResult", Platform == null ? "closed" : "open");
			else if (Platform == null)
				continue;
			else if (method == "fbLogin")
				Send("SocialManager", "fbOpenSessionResult", "open");
			else if (method == "requestMe_U" || method == "requestFriends_U")
				Send("SocialManager", method == "requestMe_U" ? "ResultMe" : "ResultFriendsInfo", PlatformList(method == "requestMe_U" ? "me" : "friends"));
			else if (method == "RequestSendMessage")
				Send("SocialManager", "ResultSendMessage", args[args.Length - 1]);
			else if (method == "RequestChallengeMessage")
				Send("SocialManager", "ResultChallengeMessage", args[args.Length - 1]);
			else if (method == "RequestBragMessage")
				Send("SocialManager", "ResultBragMessage", "success");
			else if (method == "requestInviteFriends")
				Send("SocialManager", "ResultInviteFriends", "success");
		}
	}

	static string Platform
	{
		get { return Environment.GetEnvironmentVariable("GAME_PLATFORM_ID"); }
	}

	static string PlatformList(string what)
	{
		string web = (Environment.GetEnvironmentVariable("GAME_GATE") ?? "127.0.0.1:8080").Split(';')[0];
		using (HttpClient client = new HttpClient())
			return client.GetStringAsync("http://" + web.Replace("http://", string.Empty).TrimEnd('/') + "/platform/" + Platform + "/" + what).Result;
	}

	static void Send(string objectName, string methodName, string message)
	{
		GameObject target = GameObject.Find(objectName);
		if (target != null)
			target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
	}
}
