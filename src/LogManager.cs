/*
 * Routes log text to Unity's console, with HideLog silencing all three levels at once.
 */
using UnityEngine;
// iOS용 로그 출력
using System.Runtime.InteropServices;

public static class LogManager
{
    /// <summary>
    /// Native function resolved from statically linked plugin code on iOS.
    /// </summary>
    [DllImport ("__Internal", EntryPoint = "IOSLog")]
    private static extern void IOSLog(string ObjectText);
	
	static public bool HideLog = false;
	
	static public void ShowLog(string Text)
    {
		if(HideLog)
			return;
		
		Debug.Log(Text);
		
    }

	static public void ShowLogWarning(string Text)
	{
		if(HideLog)
			return;
		
		Debug.LogWarning(Text);
	}

	static public void ShowLogError(string Text)
	{
		if(HideLog)
			return;
		
		Debug.LogError(Text);
	}
}
