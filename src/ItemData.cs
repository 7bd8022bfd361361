using System;
using System.Collections.Generic;

// Rows of the item table ("Type" column) as ServerManager.OnGetInfo reads them, the skin and pilot
// card level tables, and the player's inventory entries. The item kinds extend CItemBase
// (ItemInfosController.cs) and add only their own columns.


/// <summary>
/// Item table row of "Type" Fighter.
/// </summary>
[System.Serializable]
public class CItemFighter : CItemBase
{
	public ulong		Movement;				// base movement
	public float 		MMaxLV;					// movement max level
	public ulong		MLvupAdd;				// movement added per level
	public ulong		MLvUpGold;
	public ulong		MLvUpGold1;
	public ulong		MLvUpGold2;
	public ulong		MLvUpGold3;
	public ulong		MLvUpGold4;
	public ulong		MLvUpGold5;

	public ulong		HP;						// base hp
	public float 		HpMaxLV;				// hp max level
	public ulong		HpLvupAdd;				// hp added per level
	public ulong		HPLvUpGold;
	public ulong		HPLvUpGold1;
	public ulong		HPLvUpGold2;
	public ulong		HPLvUpGold3;
	public ulong		HPLvUpGold4;
	public ulong		HPLvUpGold5;

	public ulong		Pilotage;
	public ulong		PLvupAdd;
	public ulong		PLvupGold;
	public ulong		PMaxLv;

	public ulong		MissileSlot;			// missiles the fighter carries

	public string		UpgradeType;
	public int			BaseF;
	public int			BaseF2;
	public int			UpgradeF;
	public int			UpgradeF2;

	public int			MVGraph;				// hangar graph values
	public int			MVGraphLvupAdd;
	public int			HPGraph;
	public int			HPGraphLvupAdd;

	public string		FaceslotResource;

	public List<FighterSkinData> SkinData = new List<FighterSkinData>();	// skins this fighter can wear
}


/// <summary>
/// Item table row of "Type" Turret.
/// </summary>
[System.Serializable]
public class CItemTurret : CItemBase
{
	public ulong		Bullet;
	public ulong		TurretDmgScale;
	public ulong		TurretDmg;				// base damage
	public float 		TDMaxLv;				// damage max level
	public ulong		TDLvUpAdd;				// damage added per level
	public ulong		TDLvUpGold;
	public ulong		TDLvUpGold1;
	public ulong		TDLvUpGold2;
	public ulong		TDLvUpGold3;
	public ulong		TDLvUpGold4;
	public ulong		TDLvUpGold5;

	public ulong		CDG;					// cooldown gauge
	public ulong		CDGSpeed;
	public float 		CDGMaxLv;
	public ulong		CDGLvUpAdd;
	public ulong		CDGLvUpGold;
	public ulong		CDGLvUpGold1;
	public ulong		CDGLvUpGold2;
	public ulong		CDGLvUpGold3;
	public ulong		CDGLvUpGold4;
	public ulong		CDGLvUpGold5;

	public int			BulletDot;
	public int			DotlvUpAdd;
	public int			BulletDotCycle;
	public int			BulletDotOvr;
	public int			BulletDotTime;
	public int			ColiderScale;
	public int			BulletSPD;
	public int			FireCycle;
	public int			FireSpeed;
	public int			CDGAdd;

	public string		DMGFontColor;
	public int			DMGFontSize;
	public int			DMGFontDuration;
	public string		CriticalFontColor;
	public int			CriticalFontSize;
	public int			CriticalFontDuration;

	public string		SelfHitEffectResource;
	public string		EnemyBulletResource;

	public int			BulletSpeedGraph;		// hangar graph values
	public int			DPSGraph;
	public int			DPSGraphLvupAdd;
	public int			DOTGraph;
	public int			DOTGraphLvupAdd;
	public int			HGGraph;
	public int			HGGraphLvupAdd;
}


/// <summary>
/// Item table row of "Type" Missile.
/// </summary>
[System.Serializable]
public class CItemMissile : CItemBase
{
	public ulong		MDPct;
	public ulong		MDAdd;
	public ulong		MDown;
	public ulong		MDownD;
	public ulong		DotDmg;
	public int			DotDuration;
	public ulong		SecondChargePct;
	public ulong		ThirdChargePct;
	public ulong		FirstAimTime;
	public ulong		SecondAimTime;
	public ulong		ThirdAimTime;
	public int			OutputType;
}


/// <summary>
/// Item table row of "Type" Pilot.
/// </summary>
[System.Serializable]
public class CItemPilot : CItemBase
{
	public ulong		ExpUp;
	public ulong		GoldUp;
	public ulong		Evade;
}


/// <summary>
/// Item table row of "Type" PCard. Its levels come from the pilot card table.
/// </summary>
[System.Serializable]
public class CItemPilotCard : CItemBase
{
	public int			PcardRank;
	public int			PcardUpgradeNum;
	public int			PcardMaxLV;
	public int			PcardUpgrade;
	public string		PcardDayRewardIndex;
	public int			PcardDayRewardNum;
	public int			PcardDayRewardString;
	public int			PcardGroup;
	public int			PcardReturnExp;
	public int			PcardGender;
	public string		FaceslotResource;

	// Level rows of this card by PCardLV; made when the first row arrives.
	public Dictionary<int, PilotCardData> mMapPilotCardDataByLevel = null;
}


/// <summary>
/// Item table row of "Type" Item/Randombox/Contribution, "SubType" Inshop.
/// </summary>
[System.Serializable]
public class CItemInnerShop : CItemBase
{
	public ulong		HPRecover;
	public ulong		MDAbsorb;
	public ulong		CDPct;
	public ulong		TMaxDmgUp;
	public ulong		FMaxHpUp;
	public ulong		MUp;
	public int			MUpD;
	public ulong		ExpUp;
	public int			ExpUpD;
	public ulong		GoldUp;
	public int			GoldUpD;
	public int			OutputType;
}


/// <summary>
/// Item table row of "Type" Item, "SubType" Outshop.
/// </summary>
[System.Serializable]
public class CItemOutterShop : CItemBase
{
}


/// <summary>
/// Item table row of "Type" GunMan: the player's stats for one level.
/// </summary>
[System.Serializable]
public class CGunman
{
	public int			Index;
	public int			Level;
	public int			Hp;
	public int			TurretDmg;
	public int			MissileDmg;
	public int			XpRequired;				// experience to reach the next level
	public int			GReward;				// gold for reaching this level
	public int			MReward;				// medals for reaching this level
	public int			GearCoast;

	// Set by DataTable.MakeCheckSumForGunman, checked by DataTable.IsValidCheckSumForGunman.
	public int			CheckSum;
}


/// <summary>
/// Item table row of "Type" NpcPvE or NpcPvP.
/// </summary>
[System.Serializable]
public class CNPC
{
	public int			Key;					// key in DataTable.m_mapNpc_Old
	public int			Index;
	public string		Name;
	public int			NameID;
	public int			Level;
	public int			SubType;
	public int			Movement;
	public int			Hp;
	public int			TurretDmg;
	public int			MissileDmg;
	public int			Pilotage;
	public int			Evade;
	public int			Aimspeed;
	public int			NMissile;
	public int			NMDmg;
	public int			MLCycle1;
	public int			MLCycle2;
	public int			MLPct;
	public int			Nturret;
	public int			ShootPerS;
	public int			NFighter;
	public int			NFighter2;
	public int			Winmessage;
	public int			HpUpLv;
	public int			MUpLv;
	public int			MgUpLv;
	public int			CdgUpLv;
}


/// <summary>
/// Row of the NPC table.
/// </summary>
[System.Serializable]
public class NPCData
{
	public int			Index;
	public string		Name;
	public int			NameID;
	public string		NPCType;
	public string		NPCSubType;
	public string		RaidType;
	public int			NPCLevel;
	public int			MINUBHPPCT;
	public int			MAXUBHPPCT;
	public int			MINUBMOVPCT;
	public int			MAXUBMOVPCT;
	public int			MINUBATPCT;
	public int			MAXUBATPCT;
	public string		FaceslotResource;
	public string		Cresource;
	public int			FighterSkinIndex;
	public int			FighterUp;
	public int			Hp;
	public int			SubHp;
	public int			Movement;
	public int			TurretIndex;
	public int			TurretUp;
	public int			TurretDmgScale;
	public int			TurretDmg;
	public int			MissileIndex;
	public int			NMDmg;
	public int			MLCycle1;
	public int			MLCycle2;
	public int			MLPct;
	public int			BossDodgePct;
	public int			Description;
	public int			Winmessage;
	public int			FMCycle;
}


/// <summary>
/// Item table row of "Type" Skin. Its levels come from the skin table.
/// </summary>
[System.Serializable]
public class FighterSkinData : CItemBase
{
	public int			SkinRank;
	public int			SkinMaxLV;
	public int			SkinUseFighterIndex1;	// fighters that can wear this skin
	public int			SkinUseFighterIndex2;
	public int			SkinUseFighterIndex3;
	public int			SkinUseFighterIndex4;
	public int			SkinUseFighterIndex5;
	public int			SkinUseFighterIndex6;

	// Level rows of this skin by level.
	public Dictionary<int, FighterSkinLevelData> SkinLevelDiC = new Dictionary<int, FighterSkinLevelData>();
}


/// <summary>
/// Row of the skin table: one level of a skin.
/// </summary>
[System.Serializable]
public class FighterSkinLevelData
{
	public int			Index;
	public int			ParentItemIndex;		// the skin's item index
	public int			Levelindex;
	public int			UpgradeNum;
	public int			MovementPt;
	public int			HpPt;
	public int			MissileDMGPct;
	public int			MissileCriticalPct;
	public int			MissileChargeSpeed;
	public int			WingHitDMGPct;
	public int			BodyHitDMGPct;
	public int			DodgePct;
	public int			CDGSpeed;
	public int			HpRecoverPct;
	public int			HpItemPct;
	public int			TurretItemPct;
	public int			WingCritical;
	public int			BoosterTime;
	public int			GetScore;
	public int			GetGold;
	public int			GetEXP;
	public int			SellskinGold;
	public int			SellskinMedal;
}


/// <summary>
/// Row of the pilot card table: one level of a pilot card.
/// </summary>
[System.Serializable]
public class PilotCardData
{
	public int			Index;
	public int			ParentItemIndex;		// the card's item index
	public int			PCardLv;
	public int			PCardExp;
	public int			PCardLvRewardIndex;
	public int			PCardLvRewardNum;
	public int			PCardLvRewardString;

	public string		SkillCondition;
	public int			ConditionCost;
	public int			Booster;
	public int			BoosterPct;
	public int			BoosterTime;

	public int			WDamageUp;
	public int			WDamageUpPct;
	public int			WDamamageUpTime;
	public int			MDamageUp;
	public int			MDamageUpPct;
	public int			MDamageUpTime;
	public int			WCriticalPctUp;
	public int			WCriticalPctUpPct;
	public int			WCriticalPctUpTime;

	public int			HpRecovery;
	public int			HpRecoveryPct;
	public int			HpRecoveryTime;
	public int			HitDMGDec;
	public int			HitDMGDecPct;
	public int			HitDMGDecTime;

	public int			PCardStartSkillString;
	public int			PCardConditionSkillString;
	public int			PCardUseSkillString;
	public int			SellCardGold;
	public int			SellCardMedal;
}


/// <summary>
/// Item table row of "Type" Passive: the dodge chance for one level.
/// </summary>
[System.Serializable]
public class EVASION
{
	public int			Index;
	public string		Name;
	public int			NameID;
	public int			Level;
	public int			Description;
	public int			DodgePct;
	public int			DgPctUpGold;
}


/// <summary>
/// One display group of the purchase popup's shop lists (DataTable.m_mapPurchaseShop).
/// </summary>
[System.Serializable]
public class PurchaseItemClass
{
	public List<CItemInnerShop>		PurchaseInnerItemList	= new List<CItemInnerShop>();
	public List<CItemOutterShop>	PurchaseOutterItemList	= new List<CItemOutterShop>();
}


/// <summary>
/// One entry of the player's inventory (PlayerInfomation.Inven), filled from the "Inven" field.
/// </summary>
[System.Serializable]
public class Invenitem
{
	public string		Type;
	public string		SubType;
	public int			Index;
	public int			Amount;
	public ulong		ExpireTime;

	public int			MOVLevel;				// fighter upgrade levels
	public int			HPLevel;
	public int			TDDMGLevel;				// turret upgrade levels
	public int			CDGLevel;
	public int			PilotageLevel;			// pilot upgrade levels
	public int			EvadeLevel;

	public int			Skin;					// skin level
	public int			SkinExp;
	public int			PCardUpgrade;			// pilot card enchant level
	public int			PCardExp;

	public void Reset()
	{
		Type			= string.Empty;
		SubType			= string.Empty;
		Index			= 0;
		Amount			= 0;
		ExpireTime		= 0;

		MOVLevel		= 0;
		HPLevel			= 0;
		TDDMGLevel		= 0;
		CDGLevel		= 0;
		PilotageLevel	= 0;
		EvadeLevel		= 0;

		Skin			= 0;
		SkinExp			= 0;
		PCardUpgrade	= 0;
		PCardExp		= 0;
	}
}


/// <summary>
/// What happened to a received pilot card: new or duplicate, its level and enchant before and
/// after, and the cards merged away.
/// </summary>
[System.Serializable]
public class ReceviedPilotCardInfo
{
	public int			Index;					// received card
	public int			TargetIndex;			// card it went to
	public int			IsNewPCard;				// EPilotCardChangeType
	public int			LvUpBegin;
	public int			LvUpEnd;
	public int			LvUpExpBegin;
	public int			LvUpExpEnd;
	public int			EnchantLvBegin;
	public int			EnchantLvEnd;
	public int			DuplicateGold;
	public int			DuplicateMedal;
	public List<int>	RemovePCardIndex;
}
