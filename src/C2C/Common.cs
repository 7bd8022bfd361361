/*
 * Defines the numbers that name each client-to-client call and the same numbers as an array of the
 * networking library's RmiID type, together with its length. The constants give the calls names,
 * Common.RmiIDList casts each one in ascending order, and RmiIDListCount states how many there
 * are. All three change together: a call added at 3047 needs its constant, an array entry and the
 * count raised to 47.
 */
using Nettention.Proud;

namespace C2C
{
	/// <summary>
	/// The ids of the C2C calls (client to client, relayed through the P2P server). Proxy sends
	/// each call with the id named here; Stub's switch reads the same numbers, 3001 to 3046.
	/// </summary>
	public class RmiIDList
	{
		/// <summary>
		/// The ids run without gaps, one per call; two calls sharing a number would be read as the
		/// same call by the switch that dispatches on them.
		/// </summary>
		public const int RmiID_Test = 3001;
		public const int RmiID_NotifyFire = 3002;
		public const int RmiID_NotifyDamage = 3003;
		public const int RmiID_KeepHole = 3004;
		public const int RmiID_NotifyUserID = 3005;
		public const int RmiID_NotifyUserProfileImageURL = 3006;
		public const int RmiID_NotifyUserNickName = 3007;
		public const int RmiID_NotifyUserWinlossInformation = 3008;
		public const int RmiID_NotifyUserEquipItemIndex = 3009;
		public const int RmiID_NotifyCurrentLevel = 3010;
		public const int RmiID_NotifyUserVictoryMessage = 3011;
		public const int RmiID_NotifyCompleteUserInfoSending = 3012;
		public const int RmiID_NotifyReadyForBattle = 3013;
		public const int RmiID_NotifyMachineGunFireStart = 3014;
		public const int RmiID_NotifyMachineGunFireEnd = 3015;
		public const int RmiID_NotifyLaunchSpecialMissile = 3016;
		public const int RmiID_NotifyLaunchDefaultMissile = 3017;
		public const int RmiID_NotifyMissileHitResult = 3018;
		public const int RmiID_NotifyRepairHP = 3019;
		public const int RmiID_NotifyCurrentHP = 3020;
		public const int RmiID_NotifyUseMissileShield = 3021;
		public const int RmiID_NotifyUseBoost = 3022;
		public const int RmiID_NotifyUseDodging = 3023;
		public const int RmiID_NotifyLockOnChargeWarning = 3024;
		public const int RmiID_NotifySelectAircraft = 3025;
		public const int RmiID_NotifySelectMachinegun = 3026;
		public const int RmiID_NotifySelectMissile = 3027;
		public const int RmiID_NotifyBuffState = 3028;
		public const int RmiID_NotifyMaxHP = 3029;
		public const int RmiID_NotifyCurrentMovement = 3030;
		public const int RmiID_NotifyCurrentPilotage = 3031;
		public const int RmiID_NotifyCurrentMissileDodgePossibility = 3032;
		public const int RmiID_NotifyCurrentGearCost = 3033;
		public const int RmiID_NotifyCompleteBattleInfoSending = 3034;
		public const int RmiID_NotifyDamageInfo = 3035;
		public const int RmiID_NotifyGeneralInfo = 3036;
		public const int RmiID_NotifyRetreatBattle = 3037;
		public const int RmiID_NotifySelectAircraftSkin = 3038;
		public const int RmiID_NotifyOsType = 3039;
		public const int RmiID_NotifyIsTurretEnchantByContributionPoint = 3040;
		public const int RmiID_NotifyUseTurretShield = 3041;
		public const int RmiID_NotifyUseTurretDamageEnchant = 3042;
		public const int RmiID_NotifyUseMissileDamageEnchant = 3043;
		public const int RmiID_NotifyUseTurretCriticalPossibilityEnchant = 3044;
		public const int RmiID_NotifyUseMissileCriticalPossibilityEnchant = 3045;
		/// <summary>
		/// The last id. 3046 - 3001 + 1 = 46 ids, the value RmiIDListCount holds.
		/// </summary>
		public const int RmiID_NotifyCurrentPilotCardInfo = 3046;
	}

	/// <summary>
	/// The id list that Proxy and Stub report to the networking core.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// Filled once, when Common is first used. Each entry casts its int constant to RmiID, so
		/// the array holds the same numbers as the constants in the same order. Adding an entry
		/// without raising RmiIDListCount leaves the two out of step.
		/// </summary>
		public static RmiID[] RmiIDList = new RmiID[]
		{
			(RmiID)C2C.RmiIDList.RmiID_Test,
			(RmiID)C2C.RmiIDList.RmiID_NotifyFire,
			(RmiID)C2C.RmiIDList.RmiID_NotifyDamage,
			(RmiID)C2C.RmiIDList.RmiID_KeepHole,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUserID,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUserProfileImageURL,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUserNickName,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUserWinlossInformation,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUserEquipItemIndex,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentLevel,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUserVictoryMessage,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCompleteUserInfoSending,
			(RmiID)C2C.RmiIDList.RmiID_NotifyReadyForBattle,
			(RmiID)C2C.RmiIDList.RmiID_NotifyMachineGunFireStart,
			(RmiID)C2C.RmiIDList.RmiID_NotifyMachineGunFireEnd,
			(RmiID)C2C.RmiIDList.RmiID_NotifyLaunchSpecialMissile,
			(RmiID)C2C.RmiIDList.RmiID_NotifyLaunchDefaultMissile,
			(RmiID)C2C.RmiIDList.RmiID_NotifyMissileHitResult,
			(RmiID)C2C.RmiIDList.RmiID_NotifyRepairHP,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentHP,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseMissileShield,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseBoost,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseDodging,
			(RmiID)C2C.RmiIDList.RmiID_NotifyLockOnChargeWarning,
			(RmiID)C2C.RmiIDList.RmiID_NotifySelectAircraft,
			(RmiID)C2C.RmiIDList.RmiID_NotifySelectMachinegun,
			(RmiID)C2C.RmiIDList.RmiID_NotifySelectMissile,
			(RmiID)C2C.RmiIDList.RmiID_NotifyBuffState,
			(RmiID)C2C.RmiIDList.RmiID_NotifyMaxHP,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentMovement,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentPilotage,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentMissileDodgePossibility,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentGearCost,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCompleteBattleInfoSending,
			(RmiID)C2C.RmiIDList.RmiID_NotifyDamageInfo,
			(RmiID)C2C.RmiIDList.RmiID_NotifyGeneralInfo,
			(RmiID)C2C.RmiIDList.RmiID_NotifyRetreatBattle,
			(RmiID)C2C.RmiIDList.RmiID_NotifySelectAircraftSkin,
			(RmiID)C2C.RmiIDList.RmiID_NotifyOsType,
			(RmiID)C2C.RmiIDList.RmiID_NotifyIsTurretEnchantByContributionPoint,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseTurretShield,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseTurretDamageEnchant,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseMissileDamageEnchant,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseTurretCriticalPossibilityEnchant,
			(RmiID)C2C.RmiIDList.RmiID_NotifyUseMissileCriticalPossibilityEnchant,
			(RmiID)C2C.RmiIDList.RmiID_NotifyCurrentPilotCardInfo,
		};

		/// <summary>
		/// Must equal the number of entries in RmiIDList.
		/// </summary>
		public static int RmiIDListCount = 46;
	}
}
