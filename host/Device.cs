// The device's native side, as far as the start needs it. There is no Java VM (the engine
// stand-in records each plugin call in AndroidJavaObject.Calls), so after each frame the host
// answers the plugin calls that the sign-in waits for, as the native plugin of a device without a
// Facebook session would, by a message to the object that asked:
//   javaGetDeviceUniqueId(OBJECT, CALLBACK)  ->  OBJECT.CALLBACK("Success:javaGetDeviceUniqueId/ID")
//   fbInit()                                 ->  SocialManager.fbSessionCheckResult("closed")
// ID is the setting GAME_DEVICE_ID, else SystemInfo.deviceUniqueIdentifier (the same for every run
// on this machine and user): a second game on this machine needs its own GAME_DEVICE_ID.
using System;
using System.Collections.Generic;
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
				Send("SocialManager", "fbSessionCheckResult", "closed");
		}
	}

	static void Send(string objectName, string methodName, string message)
	{
		GameObject target = GameObject.Find(objectName);
		if (target != null)
			target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
	}
}
