/*
 * Plain serializable data types for item table rows and random box contents, filled and read
 * elsewhere; only the two Clear methods have behaviour. CItemBase is one item row,
 * RandomBoxItemInfo pairs a box item's row with its event pricing, and InRandomBoxItemInfo is one
 * reward inside a box. BaseRandomBoxInfo holds the box index and reward list shared by its two
 * subclasses. DetailRandomBoxInfo is used for showing a box's contents and price, and
 * OpenRandomBoxInfo for opening a delivered box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region jsonclass

/// <summary>
/// [System.Serializable] lets Unity serialize every public field, so field names and types are the
/// data contract; renaming a field drops its stored value.
/// </summary>
[System.Serializable]
public class CItemBase
{
	public int			Index;					//품목 ID

	public string		BuyType;				//무료or유료
	public int			ProductType;			//일반품목 0, 스폐셜품목 1.(니토로의 분노모드에서 사용할 목적으로 새로 필드 추가.)

	public string		Name;					//품목명(테이블레벨에만사용)
	public int			NameID;					//이름을 표시하는 String id

	public string		Type;					//기체, 무기, 펫, 버프 등등... 
	public string		SubType;				//서브분류

	public int			LevelLimit;				//착용제한 Lv.
	public int			Level;					//품목기본 레벨, 펫같은경우에 따로 지정하지 않은 펫의 기본 Lv

	public int			GPrice;					//금화 구매비용
	public int			MPrice;					//메달 구매비용
	public int			CPrice;					//Cookie 구매비용
	/// <summary>
	/// Held as a string, while the other three prices are int.
	/// </summary>
	public string		CPrice2;				//QuabCookie 구매비용

	/// <summary>
	/// A ulong, so the cap is never negative and can exceed the int range used by the prices.
	/// </summary>
	public ulong		MaxAmount;				//인벤토리 최대 보유 가능 개수
														
	public int			ResourceID;				//리소스 id
	public int 			GReward;				//골드보상
	public int 			MReward;				//메달보상
	public int 			OReward;				//오파츠보상

	public int 			EXPReward;				// 캐릭 경험치 증가


	public string		PResource;   			//peer파일
	public string		EResource;   			//earth파일
	public string		DResource;   			//ductedfan파일
	public string		Sresource;   			//shooter파일
	public string		Cresource;   			//cannon파일
	public string		Tresource;  			//turret파일


	public int			OverviewDesc;			//개요설명       
	public int 			Description;			//일반설명

	public string		StrDescription;			//상점 구매창에 띄우기위한 설명문

	public string		TargetPlatform;			//타겟플랫폼

	public int 			ReversalType;			//반전타입

	public int			DisplayGroup;			//HUD에 표시할 버프 그룹 id
	public string		DisplayType;			//HUD에 표시할 버프 타입 type

	public string		IOSProductCode;			// iOS 인앱 프로덕트 코드
	public string		AOSProductCode;			// AOS 인앱 프로덕트 코드

	public int			ItemSlot;				//현재 슬롯에 장착되어 있는 품목ID 값.
	public int			ItemSlotAll;			//한 슬롯에 몇개까지 장착할수 있나

	public string		Rank;					//등급별 Key
	public int 			RankType;      			//randombox 아이템 등급 0 : 없음, 1 : 커먼 2 : 레어 3 : 에픽.

	public int       	Category;          		//아이템 카테고리.
	public int			AlterGold;				//오픈한 아이템에 대한 대체보상 : 골드
	public int			AlterMedal;				//오픈한 아이템에 대한 대체보상 : 메달

	public bool 		RollingOutput;          //randombox 카테고리 3 아이템롤링.
	public int       	BoxGroup1;          	//박스 그룹.
	public int       	BoxGroup2;          	//박스 그룹.
	public int       	BoxGroup3;          	//박스 그룹.        
	public int       	ContributionLimit;  	//기여도포인트 획득제한.
	public int       	ContributionType;   	//기여도포인트 타입.
}

#endregion


[System.Serializable]
public class RandomBoxEventInfo
{
	public string RandomBoxEventType;			// 등록된 랜덤박스의 이벤트 타입
	public int RandomBoxItemIndex;			// 랜덤박스 아이템의 인덱스(보상 아이템 종류가 들어있음)

	public int RandomBoxItemPrice;			// 랜덤박스 아이템의 가격
	public string RandomBoxItemKey;			// 랜덤박스 아이템의 가격 타입

	public int CurrentItemCount;			// 이벤트로 구입한 현재까지의 아이템 숫자
	public int MaxItemCount;				// 이벤트로 구입할수 있는 타임딜 혹은 FD 박스의 최대치

	public string ReMainDateTimeType;		// 한정시간제 박스의 경우 결제 후 남은 시간
	public ulong ReMainUnixTimeStamp;		// 한정시간제 박스의 경우 결제 후 남은 시간
}


[System.Serializable]
public class RandomBoxItemInfo
{
	public CItemBase Item;					// 랜덤박스 아이템 자신의 정보
	public RandomBoxEventInfo itemEvent;	// 랜덤박스 아이템을 기반으로 상품 정보를 계산해낸 정보
}


[System.Serializable]
public class InRandomBoxItemInfo
{
	public string ItemType;
	public int ItemIndex;
	public int 	ItemCount;

	/// <summary>
	/// If it holds a fraction scaled by 1000 as the note says, 1.5 arrives as 1500.
	/// </summary>
	public int 	OverItemCount;												// may be float * 1000														
	
	public bool IsDuplicated;												// item is duplicated
	public int 	DuplicateGold;												// case : Duplicated item is Medal or Gold
	public int 	DuplicateMedal;	

	public bool IsEnchanted;												// if this item is gold or medal, rewarded item may be enchanted.
	public int 	EnchantLvBegin;	
	public int 	EnchantLvEnd;	
	public int 	EnchantExpBegin;	
	public int 	EnchantExpEnd;	

	// new data(for display only)
	public bool IsLvExpUp = false;				

	// if this item is pilot card data
	public bool IsPilotCardData = false;
	/// <summary>
	/// Read this only when IsPilotCardData is true.
	/// </summary>
	public ReceviedPilotCardInfo PilotData;
}
	

[System.Serializable]
public class BaseRandomBoxInfo
{
	public int 		RandomBoxItemIndex; 							// 가질수 있단 박스의 ID
	/// <summary>
	/// Created together with the object, so Add and Clear never meet a null list on a constructed
	/// instance.
	/// </summary>
	public List<InRandomBoxItemInfo> ItemInfoList = new List<InRandomBoxItemInfo>();
}


[System.Serializable]
public class DetailRandomBoxInfo : BaseRandomBoxInfo // 상세 정보 보기 위한 데이터
{
	///////////////////////////////////////////////////////////////////////////
	public string ItemKey;															// 아이템 가격 키..
	public int ItemPrice;															// 아이템 가격..
	///////////////////////////////////////////////////////////////////////////
	public bool DisplayRolling;														// 박스가 아이템 롤링으로 보여야 하는지
	public string MailMsg;															// 메일 설명	
	///////////////////////////////////////////////////////////////////////////	

	public void Clear()
	{
		// Resets the object for reuse instead of allocating a new one; the list is emptied in
		// place, so any other holder of ItemInfoList sees it empty too.
		MailMsg		= string.Empty;
		ItemKey		= string.Empty;
		ItemPrice 	= 0;
		DisplayRolling = false;	
		RandomBoxItemIndex 	= 0;
		ItemInfoList.Clear();
	}
}


[System.Serializable]
public class OpenRandomBoxInfo : BaseRandomBoxInfo // 발송된 박스 실제 오픈 하기 위한 것
{	
	//////////////////////////
	public int CantRecvCount;
	public int RecvCount;
	//////////////////////////

	public void Clear()
	{	
		// Resets the receive counters together with the shared base fields, leaving the same list
		// instance emptied.
		CantRecvCount 		= 0;
		RecvCount 			= 0;
		RandomBoxItemIndex 	= 0;
		ItemInfoList.Clear();
	}
}
