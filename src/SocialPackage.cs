/*
 * Base component for one package: strUri names it, FunctionRegistration fills RequestList with
 * handlers keyed by request name, and Request dispatches through that list after
 * IsSucessRequestMessage accepts the name.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SocialPackage : MonoBehaviour 
{	
	public delegate void MessageEvent(string strMsg);
	
	protected string strUri = string.Empty;
	public string SocialUri
	{
		get{ return strUri;}
	}

	public abstract void FunctionRegistration();
	public abstract void Request(string strType, string strMsg);
	public abstract bool IsSucessRequestMessage(string strType, string strMsg);
	public abstract bool IsSucessResponseMessage(string strMethodName);
	
	protected Dictionary<string, SocialPackage.MessageEvent> _RequestList = new Dictionary<string, MessageEvent>();
	public Dictionary<string, SocialPackage.MessageEvent> RequestList
	{
		get{ return _RequestList;}
	}

	// 로거..
	public void Log(string strMsg)
	{		
		// Prefixes each line with the GameObject name and strUri, so log lines from packages on
		// the same object stay distinguishable.
		LogManager.ShowLog(name + "[ PackageName : " + strUri + "]::" + strMsg);
	}
}//class SocialPackage
