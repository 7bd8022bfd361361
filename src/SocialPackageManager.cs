/*
 * Base component for a manager that keeps packages in PackageList by key and leaves registration,
 * removal and request routing to subclasses. MainActivity defers to the subclass's
 * GetAndroidActivity.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SocialPackageManager : MonoBehaviour
{	
	public delegate void MessageEvent(string strMsg);
	public static event MessageEvent OnPostEvent;

	public abstract AndroidJavaClass GetAndroidActivity();

	public AndroidJavaClass MainActivity
	{
		get{ return GetAndroidActivity();}
	}
	
	protected string strUri = string.Empty;
	public string SocialUri
	{
		get{ return strUri;}
	}

	protected bool _bIsAuthorized;
	public bool IsAuthorized
	{
		get{ return _bIsAuthorized;}
	}

	protected Dictionary<string, SocialPackage> _PackageList = new Dictionary<string, SocialPackage>();	
	public Dictionary<string, SocialPackage> PackageList
	{
		get{ return _PackageList;}
	}

	public abstract void PackageRegistration();
	public abstract void PackageUnregistration();
	public abstract void Request(string strType, string strFunction, string strMsg);

	public void OnPostEventUpdate(string strMsg)
	{
		// OnPostEvent is static, so one subscriber list is shared by all managers; the null check
		// skips raising the event when nobody has subscribed.
		if (OnPostEvent != null)
			OnPostEvent (strMsg);
	}
} // class SocialPackageManager
