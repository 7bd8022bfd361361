/*
 * Holds the offer package data received from the server and the flags that decide when to use it
 * and when to ask for it again. RefreshOfferPackageByServerManager stores the data and marks it
 * for refresh. RefreshOfferPackage fills in the price from the beginner offer table and tells the
 * lobby to show the package. A renewed server request happens only when a purchase or expiry has
 * flagged one, delay is off and the lobby is active.
 */
using UnityEngine;
using System;


public class OfferPackageUtil : System.Object
{	
	public enum EOfferPackageType
	{
		EOfferPack_None,
		EOfferPack_Beginner,
		EOfferPack_NoPayment,
		EOfferPack_Payment,
		EOfferPack_Always,
		EOfferPack_Max
	}

	/// <summary>
	/// Null means the server sent no package; OfferPackageDisplay.Show then does nothing.
	/// </summary>
	public static	 OfferPackageInfo OfferPackageInfoCache = null;
	private static	 bool 	bRefreshOfferPackage = false;
	private static   bool	bNeedRequestOfferPackFromServerMgr = false;
	/// <summary>
	/// Starts true, so no request is sent until NoDelayRequestOfferPackage runs.
	/// </summary>
	private static   bool	bDelayRequestOfferPackFromServerMgr = true;

	public static	bool 	IsRefreshOfferPackage
	{
		get	{ 	return bRefreshOfferPackage;	}
	}

	public static	bool	NeedRequestOfferPackFromServerMgr
	{
		get { return bNeedRequestOfferPackFromServerMgr; }
	}
	public static	bool	DelayRequestOfferPackFromServerMgr
	{
		get { return bDelayRequestOfferPackFromServerMgr; }
	}

	public static void RefreshOfferPackageByServerManager(ref OfferPackageInfo Cache )
	{
		if( OfferPackageInfoCache == null )
			OfferPackageInfoCache = new OfferPackageInfo();

		OfferPackageInfoCache.Initialize();

		// A null input is recorded as "no package" and still flags a refresh, so the lobby
		// updates.
		if( Cache == null )
		{
			OfferPackageInfoCache	= null;
			bRefreshOfferPackage	= true;
			return;
		}

		OfferPackageInfoCache.Copy( ref Cache );
		bRefreshOfferPackage	= true;
	}

	public static void RefreshOfferPackage()
	{
		// The request runs before the refresh check, but the data it brings arrives later through
		// RefreshOfferPackageByServerManager.
		if( NeedRequestOfferPackFromServerMgr == true )
		{
			RequestOfferPackageFromUtil();
		}
		if( IsRefreshOfferPackage == true )
		{
			if( OfferPackageInfoCache != null )
			{
				// The first nonzero price wins in the order C, M, G. With CPrice 0 and MPrice 500,
				// the price becomes 500 with type "M". If all three are 0, the type stays "C".
				OfferPackageInfoCache.strPriceType = "C";
				if(DataTable.Instance.m_Beginneroffer.Index != 0)
				{
					OfferPackageInfoCache.PackagePriceInfo = new CItemBase();
					OfferPackageInfoCache.PackagePriceInfo = DataTable.Instance.m_Beginneroffer;
					if(OfferPackageInfoCache.PackagePriceInfo.CPrice != 0)
					{
						OfferPackageInfoCache.strCashPrice = OfferPackageInfoCache.PackagePriceInfo.CPrice2;
						LogManager.ShowLog("DataTable.Instance.m_Beginneroffer.strCashPrice =="+OfferPackageInfoCache.PackagePriceInfo.CPrice2);
						OfferPackageInfoCache.strPriceType = "C";
					}
					else if(OfferPackageInfoCache.PackagePriceInfo.MPrice != 0)
					{
						OfferPackageInfoCache.nPrice = OfferPackageInfoCache.PackagePriceInfo.MPrice;
						OfferPackageInfoCache.strPriceType = "M";
					}
					else if(OfferPackageInfoCache.PackagePriceInfo.GPrice != 0)
					{
						OfferPackageInfoCache.nPrice = OfferPackageInfoCache.PackagePriceInfo.GPrice;
						OfferPackageInfoCache.strPriceType = "G";
					}
				}
				else
				{
					LogManager.ShowLog("DataTable.Instance.m_Beginneroffer.Index == 0");
					GameManager.Instance.DisplayLog("RefreshOfferPackage CanDisplay By OfferPackageUtil == false");
					// A zero table index disables display, so OfferPackageDisplay.Reset returns
					// false.
					OfferPackageInfoCache.nCanDisplay = 0;
				}
			}
			if( GameManager.Instance.MainUI && GameManager.Instance.MainUI.LobbyUI )
			{
				GameManager.Instance.MainUI.LobbyUI.ShowOfferPackage();
			}
			// Cleared only after the lobby is notified, so each stored package is handled once.
			bRefreshOfferPackage = false;
		}
	}

	//SendProtocol 할 때 사용.
	public static	void	DelayRequestOfferPackage()
	{
		bDelayRequestOfferPackFromServerMgr = true;
	}
	public static	void	NoDelayRequestOfferPackage()
	{
		bDelayRequestOfferPackFromServerMgr = false;
	}
	public static void RefreshPurchasedOfferPackByServerManager()
	{
		GameManager.Instance.DisplayLog("RefreshPurchasedOfferPackByServerManager");
		bNeedRequestOfferPackFromServerMgr = true;
	}
	
	public static void RequestOfferPackageFromUtil()
	{
		// The need flag is cleared before the request, so one flagged refresh sends at most one
		// request.
		if( GameManager.Instance.MainUI != null &&
			GameManager.Instance.MainUI.LobbyUI != null &&
			GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy == true &&
			bNeedRequestOfferPackFromServerMgr == true && 
			bDelayRequestOfferPackFromServerMgr == false &&
			ServerManager.Instance != null )
		{
			bNeedRequestOfferPackFromServerMgr = false;
			ServerManager.Instance.RequestOfferPackage();
			LogManager.ShowLogWarning( "RequestOfferPackageFromUtil :: Call Request Offer Package" );
		}
	}

	public static DateTime GetConvertDateTime(long nExpireTime)
	{
		// The value is read as DateTime ticks, which are 100-nanosecond units.
		DateTime dt = new DateTime(nExpireTime);
		return dt;
	}
	public ulong GetTime_Day(ulong uTime)
	{
		// Splits a seconds count: 93784 gives day 1, then hour 2, minute 3 and second 4 from the
		// following methods.
		ulong uDay = uTime / 60 / 60 / 24;
		
		return uDay;	
	}
	
	public ulong GetTime_Hour(ulong uTime, ulong uDay)
	{
		ulong uHour = ( uTime - ( 60 * 60 * 24 * uDay ) ) / 60 / 60;
		
		return uHour;
	}
	
	public ulong GetTime_Min(ulong uTime, ulong uDay, ulong uHour)
	{
		ulong uMin = ( uTime - ( 60 * 60 * 24 * uDay ) - ( 60 * 60 * uHour ) ) / 60;
		
		return uMin;
	}
	public ulong GetTime_Sec(ulong uTime, ulong uDay, ulong uHour, ulong uMin)
	{
		// Continuing the example: 93784 - 86400 - 7200 = 184, and 184 % 60 = 4.
		ulong uSec = ( uTime - ( 60 * 60 * 24 * uDay ) - ( 60 * 60 * uHour ) ) % 60;
		
		return uSec;
	}
	
	public static bool IsBeginners(ulong uExpireTime)
	{
		// True while the expiry, read as ticks, is later than the server time.
		if( GetConvertDateTime((long)uExpireTime) > ServerManager.Instance.GetServerTime() )
		{
			return true;
		}
		return false;
	}
	
	public static bool IsBillingUsers()
	{
		return false;
	}
	
	public static int PossibleOfferType(ulong uExpireTime)
	{
		// ORs enum values. An active beginner gets 1|2|4 = 7, otherwise 6. IsBillingUsers returns
		// false, so NoPayment is added rather than Payment.
		int 		bitPackage = 0;
		if( IsBeginners(uExpireTime) == true )
		{
			bitPackage |= (int)OfferPackageUtil.EOfferPackageType.EOfferPack_Beginner; 
		}
		
		if( IsBillingUsers() == true )
		{
			bitPackage |= (int)OfferPackageUtil.EOfferPackageType.EOfferPack_Payment; 
		}
		else
		{
			bitPackage |= (int)OfferPackageUtil.EOfferPackageType.EOfferPack_NoPayment;
		}
		bitPackage |= (int)OfferPackageUtil.EOfferPackageType.EOfferPack_Always;	
		return bitPackage;
	}
	
	public static	EOfferPackageType	GetOrderingOfferPackage( int nOfferType )
	{
		EOfferPackageType eOfferType = EOfferPackageType.EOfferPack_None;

		for( int nTypeIdx = 0; nTypeIdx < (int)EOfferPackageType.EOfferPack_Max; nTypeIdx++ )
		{
			// Each index is tested as a mask: 7 gives Beginner at index 1; 6 fails index 1 and
			// gives NoPayment at 2; 4 reaches Always at 4; 0 gives None.
			bool bExist = ( nOfferType & nTypeIdx) > 0 ? true : false;
			if( bExist )
			{
				eOfferType = (EOfferPackageType)nTypeIdx;
				return eOfferType;
			}
		}
		return EOfferPackageType.EOfferPack_None;
	}

	public static string GetTimeString( TimeSpan ts )
	{
		// Days fold into hours: 1 day 2:03:04 becomes "26:03:04".
		return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds );
	}
}
