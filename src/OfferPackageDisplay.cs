/*
 * Shows the cached offer package's remaining time and hides itself when the package expires. Show
 * validates OfferPackageUtil.OfferPackageInfoCache through Reset, which keeps a private copy.
 * While the object is active, Update counts down against the server time. On expiry, Hide asks
 * OfferPackageUtil to request fresh package data.
 */
using UnityEngine;
using System;

public class OfferPackageDisplay : MonoBehaviour {

	// Member Variables
	private bool bIsActivity;
	private OfferPackageInfo mPackageInfo;
	/// <summary>
	/// Set when the package's time has run out; Hide reads it to decide whether to request a
	/// refresh.
	/// </summary>
	private bool bIsExpirePackage = false;

	// UnityEditor : Reference
	public UILabel RemainTimeLabel;
	public UISprite BeginnerOfferSprite;

	// Properties
	public bool IsActivity
	{
		get	{ 	return bIsActivity;	}
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Update runs only while the object is active, so the countdown stops after Hide
		// deactivates it.
		if( mPackageInfo != null )
		{
			TimeSpan TimeDifference = mPackageInfo.expireDt - ServerManager.Instance.GetServerTime();
			if( TimeDifference.TotalSeconds <= 0 )
			{
				bIsExpirePackage = true;
				Hide();
			}
			else
			{
				bIsExpirePackage = false;
			}
			RemainTimeLabel.text = OfferPackageUtil.GetTimeString( TimeDifference );

		}
	}

	// Procedure
	public void Show()
	{
		if( OfferPackageUtil.OfferPackageInfoCache == null )
		{
			LogManager.ShowLogWarning( "OfferPackageUtil.OfferPackageInfoCache is " + ( OfferPackageUtil.OfferPackageInfoCache != null ? "not nullptr" : "nullptr" ) );
			return;
		}
		// On failure, Hide still runs, so an expired cache triggers a new request.
		if( !Reset( ref OfferPackageUtil.OfferPackageInfoCache ) )
		{
			LogManager.ShowLogWarning( "Reset == false" );
			Hide();
			return;
		}
		bIsActivity = true;
		gameObject.SetActive( bIsActivity );
	}

	public void Hide()
	{
		// Any open offer popup is closed and replaced by a package-expired message.
		if( GameManager.Instance.MainUI.OfferPackagePopup != null )
		{
			GameManager.Instance.MainUI.OfferPackagePopup.Hide();
			GameManager.Instance.MainUI.StartSmallopupUI( "", StringDictionary.GetString("패키지가만료되었습니다"), false, null, null, "" );
		}
		if(bIsExpirePackage == true)
		{
			OfferPackageUtil.RefreshPurchasedOfferPackByServerManager();
		}
		bIsActivity = false;
		gameObject.SetActive( bIsActivity );
	}

	public bool Reset(ref OfferPackageInfo packInfo)
	{
		bIsExpirePackage = false;
		mPackageInfo = null;
		mPackageInfo = new OfferPackageInfo();
		// The remaining time is measured on the incoming info before the copy.
		TimeSpan TimeDifference = packInfo.expireDt - ServerManager.Instance.GetServerTime();
		mPackageInfo.Copy( ref packInfo );

		// A zero nCanDisplay, for example when OfferPackageUtil finds no beginner offer row,
		// rejects the package.
		if( packInfo.nCanDisplay == 0 )
		{
			LogManager.ShowLogWarning( "Package Info : CanDisplay == False" );
			return false;
		}
		if(TimeDifference.TotalSeconds <= 0)
		{
			LogManager.ShowLogWarning( "Package Info : Expire " );
			bIsExpirePackage = true;
			return false;
		}
		RemainTimeLabel.text = OfferPackageUtil.GetTimeString( TimeDifference );
		return true;
	}

	public void OnClick()
	{
		LogManager.ShowLogWarning( "OnClick" );
		// The offer UI opens only when no offer popup already exists.
		if( GameManager.Instance.MainUI != null && GameManager.Instance.MainUI.OfferPackagePopup == null )
			GameManager.Instance.MainUI.StartBeginnerOfferUI( ref mPackageInfo );
	}
}
