// Stand-in for the ad tracker's script (AdXTracking). Nothing is sent; each call is written to
// the log.
using UnityEngine;

public class AdXTracking
{
	public static void reportAppOpen(string appId, string data)
	{
		Debug.Log("AdXTracking.reportAppOpen: " + appId + " " + data);
	}

	public static void SendAdXEvent(string appId, string eventName, string data, string currency)
	{
		Debug.Log("AdXTracking.SendAdXEvent: " + appId + " " + eventName + " " + data + " " + currency);
	}
}
