// Stand-in for the crash reporter's start-up script (CrittercismInit). No crash reports are sent;
// each call is written to the log.
using UnityEngine;

public class CrittercismInit
{
	/// <summary>
	/// Starts the reporter; here it only logs.
	/// </summary>
	public static void Awake()
	{
		Debug.Log("CrittercismInit.Awake");
	}

	/// <summary>
	/// Leaves a breadcrumb, a short note of where the player is, for a later crash report.
	/// </summary>
	public static void SetLeaveBreadcrumb(string breadcrumb)
	{
		Debug.Log("CrittercismInit.SetLeaveBreadcrumb: " + breadcrumb);
	}
}
