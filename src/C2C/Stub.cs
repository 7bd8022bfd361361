/*
 * Receives incoming remote-call messages and passes each one to a handler that the application
 * supplies. ProcessReceivedMessage reads an RmiID from the front of the message and selects the
 * matching case. That case reads the call's parameters in a fixed order, builds an RmiContext, and
 * invokes the public delegate field for that call. Every delegate field starts as a lambda that
 * returns false, and a false result makes the dispatcher raise a not-implemented warning, so
 * handlers should be assigned before messages arrive. Optional tracing (enableNotifyCallFromStub)
 * and timing (enableStubProfiling) surround each call. An unreadable or unknown ID restores the
 * read offset and returns false.
 */
using System;
using Nettention.Proud;

namespace C2C
{
	/// <summary>
	/// Each remote call is described by a name constant, a delegate type and a writable delegate
	/// field. Callers attach a handler by assignment, for example stub.NotifyFire = (remote, ctx,
	/// fireType) =&gt; { ...; return true; };. Assigning replaces the previous handler rather than
	/// adding to it, because these are plain fields and not events.
	/// </summary>
	public class Stub : RmiStub
	{
		
		/// <summary>
		/// Name used for RmiID 3001 in the not-implemented warning, the trace call, the read check
		/// and both profiling summaries.
		/// </summary>
		private const string RmiName_Test = "Test";

		/// <summary>
		/// Signature for RmiID 3001. It takes the sender, the context built for this message, and
		/// one string read from the message body.
		/// </summary>
		public delegate bool TestDelegate(HostID remote, RmiContext rmiContext, string text);
		/// <summary>
		/// The default returns false, so until it is replaced every 3001 message ends in
		/// core.ShowNotImplementedRmiWarning("Test"). The message is still reported as consumed.
		/// </summary>
		public TestDelegate Test = (HostID remote, RmiContext rmiContext, string text) =>
		{ 
		return false; 
		};

		
		private const string RmiName_First = "Test";

		#region NotifyFire method

		/// <summary>
		/// Name reported for RmiID 3002. Changing this string changes what the warning, trace and
		/// profiling output show for this call.
		/// </summary>
		private const string RmiName_NotifyFire = "NotifyFire";

		/// <summary>
		/// Handler for RmiID 3002. It receives a single int, nFireType, which is the only value
		/// after the ID.
		/// </summary>
		public delegate bool NotifyFireDelegate(HostID remote, RmiContext rmiContext, int nFireType);
		/// <summary>
		/// A replacement should return true once it has acted. A false return only causes the
		/// warning. It does not make ProcessReceivedMessage return false.
		/// </summary>
		public NotifyFireDelegate NotifyFire = (HostID remote, RmiContext rmiContext, int nFireType) =>
		{ 
		return false; 
		};

		#endregion NotifyFire method

		#region NotifyDamage method

		/// <summary>
		/// Name reported for RmiID 3003.
		/// </summary>
		private const string RmiName_NotifyDamage = "NotifyDamage";

		/// <summary>
		/// Handler for RmiID 3003. The three ints arrive as nDamage, nEffect, nReserved, and the
		/// dispatcher passes them in that same order.
		/// </summary>
		public delegate bool NotifyDamageDelegate(HostID remote, RmiContext rmiContext, int nDamage, int nEffect, int nReserved);
		/// <summary>
		/// Placeholder that returns false until the application assigns a real handler.
		/// </summary>
		public NotifyDamageDelegate NotifyDamage = (HostID remote, RmiContext rmiContext, int nDamage, int nEffect, int nReserved) =>
		{ 
		return false; 
		};

		#endregion NotifyDamage method

		#region KeepHole method

		/// <summary>
		/// Name reported for RmiID 3004.
		/// </summary>
		private const string RmiName_KeepHole = "KeepHole";

		/// <summary>
		/// Handler for RmiID 3004. No values are read from the message, so the handler gets only
		/// the sender and the context.
		/// </summary>
		public delegate bool KeepHoleDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Default returns false, so an unassigned handler makes every 3004 message produce a
		/// not-implemented warning.
		/// </summary>
		public KeepHoleDelegate KeepHole = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion KeepHole method

		#region NotifyUserID method

		/// <summary>
		/// Name reported for RmiID 3005.
		/// </summary>
		private const string RmiName_NotifyUserID = "NotifyUserID";

		/// <summary>
		/// Handler for RmiID 3005. It receives one string, userID, read right after the ID.
		/// </summary>
		public delegate bool NotifyUserIDDelegate(HostID remote, RmiContext rmiContext, string userID);
		/// <summary>
		/// Placeholder that returns false, which triggers the warning for 3005.
		/// </summary>
		public NotifyUserIDDelegate NotifyUserID = (HostID remote, RmiContext rmiContext, string userID) =>
		{ 
		return false; 
		};

		#endregion NotifyUserID method

		#region NotifyUserProfileImageURL method

		/// <summary>
		/// Name reported for RmiID 3006.
		/// </summary>
		private const string RmiName_NotifyUserProfileImageURL = "NotifyUserProfileImageURL";

		/// <summary>
		/// Handler for RmiID 3006. It receives one string, imageURL, exactly as read from the
		/// message.
		/// </summary>
		public delegate bool NotifyUserProfileImageURLDelegate(HostID remote, RmiContext rmiContext, string imageURL);
		/// <summary>
		/// Default handler. Returning false leads to the not-implemented warning.
		/// </summary>
		public NotifyUserProfileImageURLDelegate NotifyUserProfileImageURL = (HostID remote, RmiContext rmiContext, string imageURL) =>
		{ 
		return false; 
		};

		#endregion NotifyUserProfileImageURL method

		#region NotifyUserNickName method

		/// <summary>
		/// Name reported for RmiID 3007.
		/// </summary>
		private const string RmiName_NotifyUserNickName = "NotifyUserNickName";

		/// <summary>
		/// Handler for RmiID 3007. It receives one string, userNick.
		/// </summary>
		public delegate bool NotifyUserNickNameDelegate(HostID remote, RmiContext rmiContext, string userNick);
		/// <summary>
		/// Placeholder returning false until the application assigns its own handler.
		/// </summary>
		public NotifyUserNickNameDelegate NotifyUserNickName = (HostID remote, RmiContext rmiContext, string userNick) =>
		{ 
		return false; 
		};

		#endregion NotifyUserNickName method

		#region NotifyUserWinlossInformation method

		/// <summary>
		/// Name reported for RmiID 3008.
		/// </summary>
		private const string RmiName_NotifyUserWinlossInformation = "NotifyUserWinlossInformation";

		/// <summary>
		/// Handler for RmiID 3008. It receives four ints in the wire order TotalBattleCount,
		/// VictoryCount, LoseCount, PVP_ConsecutiveVictory.
		/// </summary>
		public delegate bool NotifyUserWinlossInformationDelegate(
            HostID remote, RmiContext rmiContext, int TotalBattleCount, int VictoryCount, int LoseCount, int PVP_ConsecutiveVictory);
		/// <summary>
		/// Default returns false, so an unassigned handler produces a warning for 3008 messages.
		/// </summary>
		public NotifyUserWinlossInformationDelegate NotifyUserWinlossInformation = (HostID remote, RmiContext rmiContext, int TotalBattleCount, int VictoryCount, int LoseCount, int PVP_ConsecutiveVictory) =>
		{ 
		return false; 
		};

		#endregion NotifyUserWinlossInformation method

		#region NotifyUserEquipItemIndex method

		/// <summary>
		/// Name reported for RmiID 3009.
		/// </summary>
		private const string RmiName_NotifyUserEquipItemIndex = "NotifyUserEquipItemIndex";

		/// <summary>
		/// Handler for RmiID 3009. It receives two ints, PilotIndex then TurretIndex.
		/// </summary>
		public delegate bool NotifyUserEquipItemIndexDelegate(HostID remote, RmiContext rmiContext, int PilotIndex, int TurretIndex);
		/// <summary>
		/// Placeholder returning false until the application assigns a handler.
		/// </summary>
		public NotifyUserEquipItemIndexDelegate NotifyUserEquipItemIndex = (HostID remote, RmiContext rmiContext, int PilotIndex, int TurretIndex) =>
		{ 
		return false; 
		};

		#endregion NotifyUserEquipItemIndex method

		#region NotifyCurrentLevel method

		/// <summary>
		/// Name reported for RmiID 3010.
		/// </summary>
		private const string RmiName_NotifyCurrentLevel = "NotifyCurrentLevel";

		/// <summary>
		/// Handler for RmiID 3010. It receives one int, nLevel.
		/// </summary>
		public delegate bool NotifyCurrentLevelDelegate(HostID remote, RmiContext rmiContext, int nLevel);
		/// <summary>
		/// Default returns false and so triggers the warning.
		/// </summary>
		public NotifyCurrentLevelDelegate NotifyCurrentLevel = (HostID remote, RmiContext rmiContext, int nLevel) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentLevel method

		#region NotifyUserVictoryMessage method

		/// <summary>
		/// Name reported for RmiID 3011.
		/// </summary>
		private const string RmiName_NotifyUserVictoryMessage = "NotifyUserVictoryMessage";

		/// <summary>
		/// Handler for RmiID 3011. It receives one string, victoryMessage.
		/// </summary>
		public delegate bool NotifyUserVictoryMessageDelegate(HostID remote, RmiContext rmiContext, string victoryMessage);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyUserVictoryMessageDelegate NotifyUserVictoryMessage = (HostID remote, RmiContext rmiContext, string victoryMessage) =>
		{ 
		return false; 
		};

		#endregion NotifyUserVictoryMessage method

		#region NotifyCompleteUserInfoSending method

		/// <summary>
		/// Name reported for RmiID 3012.
		/// </summary>
		private const string RmiName_NotifyCompleteUserInfoSending = "NotifyCompleteUserInfoSending";

		/// <summary>
		/// Handler for RmiID 3012. It carries no parameters, only the sender and the context.
		/// </summary>
		public delegate bool NotifyCompleteUserInfoSendingDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Default returns false, so each 3012 message warns until a handler is assigned.
		/// </summary>
		public NotifyCompleteUserInfoSendingDelegate NotifyCompleteUserInfoSending = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyCompleteUserInfoSending method

		#region NotifyReadyForBattle method

		/// <summary>
		/// Name reported for RmiID 3013.
		/// </summary>
		private const string RmiName_NotifyReadyForBattle = "NotifyReadyForBattle";

		/// <summary>
		/// Handler for RmiID 3013. It receives one int, nReady, passed through unchanged.
		/// </summary>
		public delegate bool NotifyReadyForBattleDelegate(HostID remote, RmiContext rmiContext, int nReady);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyReadyForBattleDelegate NotifyReadyForBattle = (HostID remote, RmiContext rmiContext, int nReady) =>
		{ 
		return false; 
		};

		#endregion NotifyReadyForBattle method

		#region NotifyMachineGunFireStart method

		/// <summary>
		/// Name reported for RmiID 3014.
		/// </summary>
		private const string RmiName_NotifyMachineGunFireStart = "NotifyMachineGunFireStart";

		/// <summary>
		/// Handler for RmiID 3014. It has no parameters.
		/// </summary>
		public delegate bool NotifyMachineGunFireStartDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Default returns false and so triggers the warning.
		/// </summary>
		public NotifyMachineGunFireStartDelegate NotifyMachineGunFireStart = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyMachineGunFireStart method

		#region NotifyMachineGunFireEnd method

		/// <summary>
		/// Name reported for RmiID 3015.
		/// </summary>
		private const string RmiName_NotifyMachineGunFireEnd = "NotifyMachineGunFireEnd";

		/// <summary>
		/// Handler for RmiID 3015. It has no parameters.
		/// </summary>
		public delegate bool NotifyMachineGunFireEndDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyMachineGunFireEndDelegate NotifyMachineGunFireEnd = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyMachineGunFireEnd method

		#region NotifyLaunchSpecialMissile method

		/// <summary>
		/// Name reported for RmiID 3016.
		/// </summary>
		private const string RmiName_NotifyLaunchSpecialMissile = "NotifyLaunchSpecialMissile";

		/// <summary>
		/// Handler for RmiID 3016. It has no parameters.
		/// </summary>
		public delegate bool NotifyLaunchSpecialMissileDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyLaunchSpecialMissileDelegate NotifyLaunchSpecialMissile = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyLaunchSpecialMissile method

		#region NotifyLaunchDefaultMissile method

		/// <summary>
		/// Name reported for RmiID 3017.
		/// </summary>
		private const string RmiName_NotifyLaunchDefaultMissile = "NotifyLaunchDefaultMissile";

		/// <summary>
		/// Handler for RmiID 3017. It has no parameters.
		/// </summary>
		public delegate bool NotifyLaunchDefaultMissileDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyLaunchDefaultMissileDelegate NotifyLaunchDefaultMissile = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyLaunchDefaultMissile method

		#region NotifyMissileHitResult method

		/// <summary>
		/// Name reported for RmiID 3018.
		/// </summary>
		private const string RmiName_NotifyMissileHitResult = "NotifyMissileHitResult";

		/// <summary>
		/// Handler for RmiID 3018. It receives one int, nHitResult.
		/// </summary>
		public delegate bool NotifyMissileHitResultDelegate(HostID remote, RmiContext rmiContext, int nHitResult);
		/// <summary>
		/// Default returns false, which triggers the not-implemented warning.
		/// </summary>
		public NotifyMissileHitResultDelegate NotifyMissileHitResult = (HostID remote, RmiContext rmiContext, int nHitResult) =>
		{ 
		return false; 
		};

		#endregion NotifyMissileHitResult method

		#region NotifyRepairHP method

		/// <summary>
		/// Name reported for RmiID 3019.
		/// </summary>
		private const string RmiName_NotifyRepairHP = "NotifyRepairHP";

		/// <summary>
		/// Handler for RmiID 3019. It receives one int, nHP. It has the same shape as
		/// NotifyCurrentHP but is reached through a different ID, 3019 instead of 3020.
		/// </summary>
		public delegate bool NotifyRepairHPDelegate(HostID remote, RmiContext rmiContext, int nHP);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyRepairHPDelegate NotifyRepairHP = (HostID remote, RmiContext rmiContext, int nHP) =>
		{ 
		return false; 
		};

		#endregion NotifyRepairHP method

		#region NotifyCurrentHP method

		/// <summary>
		/// Name reported for RmiID 3020.
		/// </summary>
		private const string RmiName_NotifyCurrentHP = "NotifyCurrentHP";

		/// <summary>
		/// Handler for RmiID 3020. It receives one int, nHP.
		/// </summary>
		public delegate bool NotifyCurrentHPDelegate(HostID remote, RmiContext rmiContext, int nHP);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyCurrentHPDelegate NotifyCurrentHP = (HostID remote, RmiContext rmiContext, int nHP) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentHP method

		#region NotifyUseMissileShield method

		/// <summary>
		/// Name reported for RmiID 3021.
		/// </summary>
		private const string RmiName_NotifyUseMissileShield = "NotifyUseMissileShield";

		/// <summary>
		/// Handler for RmiID 3021. It receives nDamageRatio then nShieldTime. NotifyUseTurretShield
		/// has the same shape under ID 3041.
		/// </summary>
		public delegate bool NotifyUseMissileShieldDelegate(HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyUseMissileShieldDelegate NotifyUseMissileShield = (HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseMissileShield method

		#region NotifyUseBoost method

		/// <summary>
		/// Name reported for RmiID 3022.
		/// </summary>
		private const string RmiName_NotifyUseBoost = "NotifyUseBoost";

		/// <summary>
		/// Handler for RmiID 3022. It receives nBoostRatio then nBoostTime.
		/// </summary>
		public delegate bool NotifyUseBoostDelegate(HostID remote, RmiContext rmiContext, int nBoostRatio, int nBoostTime);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyUseBoostDelegate NotifyUseBoost = (HostID remote, RmiContext rmiContext, int nBoostRatio, int nBoostTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseBoost method

		#region NotifyUseDodging method

		/// <summary>
		/// Name reported for RmiID 3023.
		/// </summary>
		private const string RmiName_NotifyUseDodging = "NotifyUseDodging";

		/// <summary>
		/// Handler for RmiID 3023. It receives one int, nDodgingTime.
		/// </summary>
		public delegate bool NotifyUseDodgingDelegate(HostID remote, RmiContext rmiContext, int nDodgingTime);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyUseDodgingDelegate NotifyUseDodging = (HostID remote, RmiContext rmiContext, int nDodgingTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseDodging method

		#region NotifyLockOnChargeWarning method

		/// <summary>
		/// Name reported for RmiID 3024.
		/// </summary>
		private const string RmiName_NotifyLockOnChargeWarning = "NotifyLockOnChargeWarning";

		/// <summary>
		/// Handler for RmiID 3024. It receives one int, nLockOnChargeLevel.
		/// </summary>
		public delegate bool NotifyLockOnChargeWarningDelegate(HostID remote, RmiContext rmiContext, int nLockOnChargeLevel);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyLockOnChargeWarningDelegate NotifyLockOnChargeWarning = (HostID remote, RmiContext rmiContext, int nLockOnChargeLevel) =>
		{ 
		return false; 
		};

		#endregion NotifyLockOnChargeWarning method

		#region NotifySelectAircraft method

		/// <summary>
		/// Name reported for RmiID 3025.
		/// </summary>
		private const string RmiName_NotifySelectAircraft = "NotifySelectAircraft";

		/// <summary>
		/// Handler for RmiID 3025. It receives nAircraftID then nAircraftLevel.
		/// </summary>
		public delegate bool NotifySelectAircraftDelegate(HostID remote, RmiContext rmiContext, int nAircraftID, int nAircraftLevel);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifySelectAircraftDelegate NotifySelectAircraft = (HostID remote, RmiContext rmiContext, int nAircraftID, int nAircraftLevel) =>
		{ 
		return false; 
		};

		#endregion NotifySelectAircraft method

		#region NotifySelectMachinegun method

		/// <summary>
		/// Name reported for RmiID 3026.
		/// </summary>
		private const string RmiName_NotifySelectMachinegun = "NotifySelectMachinegun";

		/// <summary>
		/// Handler for RmiID 3026. It receives three ints in the order nMachinegunID, nTurretLevel,
		/// nBulletLevel.
		/// </summary>
		public delegate bool NotifySelectMachinegunDelegate(HostID remote, RmiContext rmiContext, int nMachinegunID, int nTurretLevel, int nBulletLevel);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifySelectMachinegunDelegate NotifySelectMachinegun = (HostID remote, RmiContext rmiContext, int nMachinegunID, int nTurretLevel, int nBulletLevel) =>
		{ 
		return false; 
		};

		#endregion NotifySelectMachinegun method

		#region NotifySelectMissile method

		/// <summary>
		/// Name reported for RmiID 3027.
		/// </summary>
		private const string RmiName_NotifySelectMissile = "NotifySelectMissile";

		/// <summary>
		/// Handler for RmiID 3027. It receives nMissileID then nMissileCount.
		/// </summary>
		public delegate bool NotifySelectMissileDelegate(HostID remote, RmiContext rmiContext, int nMissileID, int nMissileCount);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifySelectMissileDelegate NotifySelectMissile = (HostID remote, RmiContext rmiContext, int nMissileID, int nMissileCount) =>
		{ 
		return false; 
		};

		#endregion NotifySelectMissile method

		#region NotifyBuffState method

		/// <summary>
		/// Name reported for RmiID 3028.
		/// </summary>
		private const string RmiName_NotifyBuffState = "NotifyBuffState";

		/// <summary>
		/// Handler for RmiID 3028. It receives three ints in the order nUseTurretEnchant,
		/// nUseFighterEnchant, nUseBulletItem.
		/// </summary>
		public delegate bool NotifyBuffStateDelegate(HostID remote, RmiContext rmiContext, int nUseTurretEnchant, int nUseFighterEnchant, int nUseBulletItem);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyBuffStateDelegate NotifyBuffState = (HostID remote, RmiContext rmiContext, int nUseTurretEnchant, int nUseFighterEnchant, int nUseBulletItem) =>
		{ 
		return false; 
		};

		#endregion NotifyBuffState method

		#region NotifyMaxHP method

		/// <summary>
		/// Name reported for RmiID 3029.
		/// </summary>
		private const string RmiName_NotifyMaxHP = "NotifyMaxHP";

		/// <summary>
		/// Handler for RmiID 3029. It receives nMaxHP then nOriginalMaxHP.
		/// </summary>
		public delegate bool NotifyMaxHPDelegate(HostID remote, RmiContext rmiContext, int nMaxHP, int nOriginalMaxHP);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyMaxHPDelegate NotifyMaxHP = (HostID remote, RmiContext rmiContext, int nMaxHP, int nOriginalMaxHP) =>
		{ 
		return false; 
		};

		#endregion NotifyMaxHP method

		#region NotifyCurrentMovement method

		/// <summary>
		/// Name reported for RmiID 3030.
		/// </summary>
		private const string RmiName_NotifyCurrentMovement = "NotifyCurrentMovement";

		/// <summary>
		/// Handler for RmiID 3030. It receives one int, nMovement.
		/// </summary>
		public delegate bool NotifyCurrentMovementDelegate(HostID remote, RmiContext rmiContext, int nMovement);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyCurrentMovementDelegate NotifyCurrentMovement = (HostID remote, RmiContext rmiContext, int nMovement) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentMovement method

		#region NotifyCurrentPilotage method

		/// <summary>
		/// Name reported for RmiID 3031.
		/// </summary>
		private const string RmiName_NotifyCurrentPilotage = "NotifyCurrentPilotage";

		/// <summary>
		/// Handler for RmiID 3031. It receives one int, nPilotage.
		/// </summary>
		public delegate bool NotifyCurrentPilotageDelegate(HostID remote, RmiContext rmiContext, int nPilotage);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyCurrentPilotageDelegate NotifyCurrentPilotage = (HostID remote, RmiContext rmiContext, int nPilotage) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentPilotage method

		#region NotifyCurrentMissileDodgePossibility method

		/// <summary>
		/// Name reported for RmiID 3032.
		/// </summary>
		private const string RmiName_NotifyCurrentMissileDodgePossibility = "NotifyCurrentMissileDodgePossibility";

		/// <summary>
		/// Handler for RmiID 3032. It receives one int, nDodgePossibility.
		/// </summary>
		public delegate bool NotifyCurrentMissileDodgePossibilityDelegate(HostID remote, RmiContext rmiContext, int nDodgePossibility);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyCurrentMissileDodgePossibilityDelegate NotifyCurrentMissileDodgePossibility = (HostID remote, RmiContext rmiContext, int nDodgePossibility) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentMissileDodgePossibility method

		#region NotifyCurrentGearCost method

		/// <summary>
		/// Name reported for RmiID 3033.
		/// </summary>
		private const string RmiName_NotifyCurrentGearCost = "NotifyCurrentGearCost";

		/// <summary>
		/// Handler for RmiID 3033. It receives one int, nGearCost.
		/// </summary>
		public delegate bool NotifyCurrentGearCostDelegate(HostID remote, RmiContext rmiContext, int nGearCost);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyCurrentGearCostDelegate NotifyCurrentGearCost = (HostID remote, RmiContext rmiContext, int nGearCost) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentGearCost method

		#region NotifyCompleteBattleInfoSending method

		/// <summary>
		/// Name reported for RmiID 3034.
		/// </summary>
		private const string RmiName_NotifyCompleteBattleInfoSending = "NotifyCompleteBattleInfoSending";

		/// <summary>
		/// Handler for RmiID 3034. It has no parameters.
		/// </summary>
		public delegate bool NotifyCompleteBattleInfoSendingDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyCompleteBattleInfoSendingDelegate NotifyCompleteBattleInfoSending = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyCompleteBattleInfoSending method

		#region NotifyDamageInfo method

		/// <summary>
		/// Name reported for RmiID 3035.
		/// </summary>
		private const string RmiName_NotifyDamageInfo = "NotifyDamageInfo";

		/// <summary>
		/// Handler for RmiID 3035. It receives nTurretDamage then nMissileDamage.
		/// </summary>
		public delegate bool NotifyDamageInfoDelegate(HostID remote, RmiContext rmiContext, int nTurretDamage, int nMissileDamage);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyDamageInfoDelegate NotifyDamageInfo = (HostID remote, RmiContext rmiContext, int nTurretDamage, int nMissileDamage) =>
		{ 
		return false; 
		};

		#endregion NotifyDamageInfo method

		#region NotifyGeneralInfo method

		/// <summary>
		/// Name reported for RmiID 3036.
		/// </summary>
		private const string RmiName_NotifyGeneralInfo = "NotifyGeneralInfo";

		/// <summary>
		/// Handler for RmiID 3036. It is the only call here that mixes types: an int, nInfoType, is
		/// read first, then a string, strInfoValue.
		/// </summary>
		public delegate bool NotifyGeneralInfoDelegate(HostID remote, RmiContext rmiContext, int nInfoType, string strInfoValue);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyGeneralInfoDelegate NotifyGeneralInfo = (HostID remote, RmiContext rmiContext, int nInfoType, string strInfoValue) =>
		{ 
		return false; 
		};

		#endregion NotifyGeneralInfo method

		#region NotifyRetreatBattle method

		/// <summary>
		/// Name reported for RmiID 3037.
		/// </summary>
		private const string RmiName_NotifyRetreatBattle = "NotifyRetreatBattle";

		/// <summary>
		/// Handler for RmiID 3037. It has no parameters.
		/// </summary>
		public delegate bool NotifyRetreatBattleDelegate(HostID remote, RmiContext rmiContext);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyRetreatBattleDelegate NotifyRetreatBattle = (HostID remote, RmiContext rmiContext) =>
		{ 
		return false; 
		};

		#endregion NotifyRetreatBattle method

		#region NotifySelectAircraftSkin method

		/// <summary>
		/// Name reported for RmiID 3038.
		/// </summary>
		private const string RmiName_NotifySelectAircraftSkin = "NotifySelectAircraftSkin";

		/// <summary>
		/// Handler for RmiID 3038. It receives three ints, nAircraftID, nAircraftLevel and
		/// strAircraftSkin. All three are read and passed as int.
		/// </summary>
		public delegate bool NotifySelectAircraftSkinDelegate(HostID remote, RmiContext rmiContext, int nAircraftID, int nAircraftLevel, int strAircraftSkin);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifySelectAircraftSkinDelegate NotifySelectAircraftSkin = (HostID remote, RmiContext rmiContext, int nAircraftID, int nAircraftLevel, int strAircraftSkin) =>
		{ 
		return false; 
		};

		#endregion NotifySelectAircraftSkin method

		#region NotifyOsType method

		/// <summary>
		/// Name reported for RmiID 3039.
		/// </summary>
		private const string RmiName_NotifyOsType = "NotifyOsType";

		/// <summary>
		/// Handler for RmiID 3039. It receives one string, OsInfo.
		/// </summary>
		public delegate bool NotifyOsTypeDelegate(HostID remote, RmiContext rmiContext, string OsInfo);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyOsTypeDelegate NotifyOsType = (HostID remote, RmiContext rmiContext, string OsInfo) =>
		{ 
		return false; 
		};

		#endregion NotifyOsType method

		#region NotifyIsTurretEnchantByContributionPoint method

		/// <summary>
		/// Name reported for RmiID 3040.
		/// </summary>
		private const string RmiName_NotifyIsTurretEnchantByContributionPoint = "NotifyIsTurretEnchantByContributionPoint";

		/// <summary>
		/// Handler for RmiID 3040. It receives one int, nIsTurretEnchantByContributionPoint, passed
		/// as read.
		/// </summary>
		public delegate bool NotifyIsTurretEnchantByContributionPointDelegate(HostID remote, RmiContext rmiContext, int nIsTurretEnchantByContributionPoint);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyIsTurretEnchantByContributionPointDelegate NotifyIsTurretEnchantByContributionPoint = (HostID remote, RmiContext rmiContext, int nIsTurretEnchantByContributionPoint) =>
		{ 
		return false; 
		};

		#endregion NotifyIsTurretEnchantByContributionPoint method

		#region NotifyUseTurretShield method

		/// <summary>
		/// Name reported for RmiID 3041.
		/// </summary>
		private const string RmiName_NotifyUseTurretShield = "NotifyUseTurretShield";

		/// <summary>
		/// Handler for RmiID 3041. It receives nDamageRatio then nShieldTime, the same layout as ID
		/// 3021.
		/// </summary>
		public delegate bool NotifyUseTurretShieldDelegate(HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyUseTurretShieldDelegate NotifyUseTurretShield = (HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseTurretShield method

		#region NotifyUseTurretDamageEnchant method

		/// <summary>
		/// Name reported for RmiID 3042.
		/// </summary>
		private const string RmiName_NotifyUseTurretDamageEnchant = "NotifyUseTurretDamageEnchant";

		/// <summary>
		/// Handler for RmiID 3042. It receives one int, nEnchantTime.
		/// </summary>
		public delegate bool NotifyUseTurretDamageEnchantDelegate(HostID remote, RmiContext rmiContext, int nEnchantTime);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyUseTurretDamageEnchantDelegate NotifyUseTurretDamageEnchant = (HostID remote, RmiContext rmiContext, int nEnchantTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseTurretDamageEnchant method

		#region NotifyUseMissileDamageEnchant method

		/// <summary>
		/// Name reported for RmiID 3043.
		/// </summary>
		private const string RmiName_NotifyUseMissileDamageEnchant = "NotifyUseMissileDamageEnchant";

		/// <summary>
		/// Handler for RmiID 3043. It receives one int, nEnchantTime.
		/// </summary>
		public delegate bool NotifyUseMissileDamageEnchantDelegate(HostID remote, RmiContext rmiContext, int nEnchantTime);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyUseMissileDamageEnchantDelegate NotifyUseMissileDamageEnchant = (HostID remote, RmiContext rmiContext, int nEnchantTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseMissileDamageEnchant method

		#region NotifyUseTurretCriticalPossibilityEnchant method

		/// <summary>
		/// Name reported for RmiID 3044.
		/// </summary>
		private const string RmiName_NotifyUseTurretCriticalPossibilityEnchant = "NotifyUseTurretCriticalPossibilityEnchant";

		/// <summary>
		/// Handler for RmiID 3044. It receives one int, nEnchantTime.
		/// </summary>
		public delegate bool NotifyUseTurretCriticalPossibilityEnchantDelegate(HostID remote, RmiContext rmiContext, int nEnchantTime);
		/// <summary>
		/// Default returns false.
		/// </summary>
		public NotifyUseTurretCriticalPossibilityEnchantDelegate NotifyUseTurretCriticalPossibilityEnchant = (HostID remote, RmiContext rmiContext, int nEnchantTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseTurretCriticalPossibilityEnchant method

		#region NotifyUseMissileCriticalPossibilityEnchant method

		/// <summary>
		/// Name reported for RmiID 3045.
		/// </summary>
		private const string RmiName_NotifyUseMissileCriticalPossibilityEnchant = "NotifyUseMissileCriticalPossibilityEnchant";

		/// <summary>
		/// Handler for RmiID 3045. It receives one int, nEnchantTime. IDs 3042 to 3045 share this
		/// signature and differ only by ID.
		/// </summary>
		public delegate bool NotifyUseMissileCriticalPossibilityEnchantDelegate(HostID remote, RmiContext rmiContext, int nEnchantTime);
		/// <summary>
		/// Placeholder returning false.
		/// </summary>
		public NotifyUseMissileCriticalPossibilityEnchantDelegate NotifyUseMissileCriticalPossibilityEnchant = (HostID remote, RmiContext rmiContext, int nEnchantTime) =>
		{ 
		return false; 
		};

		#endregion NotifyUseMissileCriticalPossibilityEnchant method

		#region NotifyCurrentPilotCardInfo method

		/// <summary>
		/// Name reported for RmiID 3046.
		/// </summary>
		private const string RmiName_NotifyCurrentPilotCardInfo = "NotifyCurrentPilotCardInfo";

		/// <summary>
		/// Handler for RmiID 3046. It receives nPilotCardID then nPilotCardLevel.
		/// </summary>
		public delegate bool NotifyCurrentPilotCardInfoDelegate(HostID remote, RmiContext rmiContext, int nPilotCardID, int nPilotCardLevel);
		/// <summary>
		/// Default returns false, which triggers the warning.
		/// </summary>
		public NotifyCurrentPilotCardInfoDelegate NotifyCurrentPilotCardInfo = (HostID remote, RmiContext rmiContext, int nPilotCardID, int nPilotCardLevel) =>
		{ 
		return false; 
		};

		#endregion NotifyCurrentPilotCardInfo method

		/// <summary>
		/// Returns true when the ID matches one of the cases 3001 to 3046, whatever the handler
		/// itself returns. Returns false when the ID cannot be read or is not listed, and in both
		/// of those cases the read offset is restored first. The hostTag argument is not inspected
		/// here; it is copied into the RmiContext and into the profiling summaries.
		/// </summary>
		public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag)
		{
			// The remote host ID is needed both for the handler's first argument and for the
			// profiling summaries.
			HostID remote = (HostID)pa.RemoteHostID;
			if (remote == HostID.HostID_None)	// this is not the case. But you can log in your way here.
				ShowUnknownHostIDWarning(remote);

			Message message=pa.ReadOnlyMessage;		// for readability of code
			int rollbackOffset=message.ReadOffset;	// save the original position because we may have to move the message ptr to read different formats for overriding.
			RmiID rmiID;
			if(!message.Read(out rmiID))	// failed to read RmiID.
			{
				// Putting the offset back leaves the message exactly as it arrived, so any other
				// code that handles it starts again at the RmiID.
				message.ReadOffset = rollbackOffset;
				return false;
			}

			// Every case follows the same sequence. It builds the context, reads the parameters,
			// runs core.PostCheckReadMessage, optionally traces, optionally records a
			// before-summary, calls the delegate, warns if the delegate returned false, optionally
			// records an after-summary, and returns true. Each case is wrapped in braces so that
			// local names such as rmiContext, ret and summary can be reused in every case.
			switch(rmiID)
			{
// RmiID 3001 carries one string.
case (RmiID)3001:
{
	// A fresh context is made for each message, so a handler that keeps the object does not see it
	// overwritten by later calls.
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	// Tells the handler whether the message came through a relay rather than directly from the
	// sender.
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		string text;
		 // Parameters must be read in the same order the sender wrote them. Reading them in a
		 // different order would assign bytes to the wrong values.
		 Marshaler.Read(message, out text);
	// Runs after every parameter has been read and before anything is passed to the handler.
	core.PostCheckReadMessage(message,RmiName_Test);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Each value is followed by a comma, so a text of "hi" is traced as "hi,".
		__NotifyCallMessage += text.ToString() + ",";
		NotifyCallFromStub((RmiID)3001,RmiName_Test,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    // The before-summary is built only when profiling is on. It carries the same ID, name,
	    // host and tag as the after-summary, so the two can be paired.
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3001;
	    summary.rmiName = RmiName_Test;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	// The tick is taken whether or not profiling is enabled. It is only used in the after-summary.
	uint beforeTick=(uint)System.Environment.TickCount;
	// The delegate's return value only decides whether a warning is shown. It never changes what
	// this method returns.
	bool ret=Test(remote, rmiContext , text );
	if(!ret)
	{
		// This warning runs before the after-summary, so its own cost is included in elapsedTime.
		core.ShowNotImplementedRmiWarning(RmiName_Test);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3001;
	    summary.rmiName = RmiName_Test;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    // Uses unsigned subtraction, which in the default unchecked context stays correct across a
	    // TickCount wrap. For example, a start of 4294967290 and an end of 4 gives 4 - 4294967290
	    // = 10 ms.
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	// Returning true marks the message as consumed even if the handler returned false.
	return true;
}

// RmiID 3002 carries one int, nFireType.
case (RmiID)3002:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nFireType;
		 // Exactly one value is read before the read check.
		 Marshaler.Read(message, out nFireType);
	core.PostCheckReadMessage(message,RmiName_NotifyFire);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// For nFireType = 2 the trace text is "2,".
		__NotifyCallMessage += nFireType.ToString() + ",";
		NotifyCallFromStub((RmiID)3002,RmiName_NotifyFire,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3002;
	    summary.rmiName = RmiName_NotifyFire;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The sender, the new context and the decoded value go to whatever handler is currently
	// assigned to NotifyFire.
	bool ret=NotifyFire(remote, rmiContext , nFireType );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyFire);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3002;
	    summary.rmiName = RmiName_NotifyFire;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    // Receives the time spent in the handler call and, if the handler returned false, the
	    // warning as well.
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3003 carries three ints, read as nDamage, nEffect, nReserved.
case (RmiID)3003:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nDamage;
		 // The three reads must stay in this order to match the sender's layout.
		 Marshaler.Read(message, out nDamage);
		int nEffect;
		 Marshaler.Read(message, out nEffect);
		int nReserved;
		 Marshaler.Read(message, out nReserved);
	core.PostCheckReadMessage(message,RmiName_NotifyDamage);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Worked trace: nDamage 30, nEffect 2, nReserved 0 give "30,2,0,".
		__NotifyCallMessage += nDamage.ToString() + ",";
		__NotifyCallMessage += nEffect.ToString() + ",";
		__NotifyCallMessage += nReserved.ToString() + ",";
		NotifyCallFromStub((RmiID)3003,RmiName_NotifyDamage,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3003;
	    summary.rmiName = RmiName_NotifyDamage;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The values are passed in the same order they were read.
	bool ret=NotifyDamage(remote, rmiContext , nDamage , nEffect , nReserved );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyDamage);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3003;
	    summary.rmiName = RmiName_NotifyDamage;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3004 has no parameters, so the read check follows the context directly.
case (RmiID)3004:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// With nothing read after the ID, this check is applied to the message right after the RmiID.
	core.PostCheckReadMessage(message,RmiName_KeepHole);
	if(enableNotifyCallFromStub)
	{
		// Parameterless calls trace an empty string.
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3004,RmiName_KeepHole,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3004;
	    summary.rmiName = RmiName_KeepHole;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The handler gets only the sender and the context.
	bool ret=KeepHole(remote, rmiContext );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_KeepHole);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3004;
	    summary.rmiName = RmiName_KeepHole;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3005 carries one string, userID.
case (RmiID)3005:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		string userID;
		 Marshaler.Read(message, out userID);
	core.PostCheckReadMessage(message,RmiName_NotifyUserID);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// A userID of "abc" is traced as "abc,".
		__NotifyCallMessage += userID.ToString() + ",";
		NotifyCallFromStub((RmiID)3005,RmiName_NotifyUserID,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3005;
	    summary.rmiName = RmiName_NotifyUserID;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The string goes to the handler as read, with no trimming or validation here.
	bool ret=NotifyUserID(remote, rmiContext , userID );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUserID);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3005;
	    summary.rmiName = RmiName_NotifyUserID;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3006 carries one string, imageURL.
case (RmiID)3006:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		string imageURL;
		 Marshaler.Read(message, out imageURL);
	core.PostCheckReadMessage(message,RmiName_NotifyUserProfileImageURL);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// The traced text is the string followed by one comma.
		__NotifyCallMessage += imageURL.ToString() + ",";
		NotifyCallFromStub((RmiID)3006,RmiName_NotifyUserProfileImageURL,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3006;
	    summary.rmiName = RmiName_NotifyUserProfileImageURL;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed unchanged.
	bool ret=NotifyUserProfileImageURL(remote, rmiContext , imageURL );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUserProfileImageURL);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3006;
	    summary.rmiName = RmiName_NotifyUserProfileImageURL;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3007 carries one string, userNick.
case (RmiID)3007:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		string userNick;
		 Marshaler.Read(message, out userNick);
	core.PostCheckReadMessage(message,RmiName_NotifyUserNickName);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// A nickname "Ace" is traced as "Ace,".
		__NotifyCallMessage += userNick.ToString() + ",";
		NotifyCallFromStub((RmiID)3007,RmiName_NotifyUserNickName,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3007;
	    summary.rmiName = RmiName_NotifyUserNickName;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The nickname is delivered exactly as read.
	bool ret=NotifyUserNickName(remote, rmiContext , userNick );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUserNickName);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3007;
	    summary.rmiName = RmiName_NotifyUserNickName;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3008 carries four ints.
case (RmiID)3008:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int TotalBattleCount;
		 // The four reads follow the order TotalBattleCount, VictoryCount, LoseCount,
		 // PVP_ConsecutiveVictory.
		 Marshaler.Read(message, out TotalBattleCount);
		int VictoryCount;
		 Marshaler.Read(message, out VictoryCount);
		int LoseCount;
		 Marshaler.Read(message, out LoseCount);
		int PVP_ConsecutiveVictory;
		 Marshaler.Read(message, out PVP_ConsecutiveVictory);
	core.PostCheckReadMessage(message,RmiName_NotifyUserWinlossInformation);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// For values 10, 6, 4, 2 the trace text becomes "10,6,4,2,".
		__NotifyCallMessage += TotalBattleCount.ToString() + ",";
		__NotifyCallMessage += VictoryCount.ToString() + ",";
		__NotifyCallMessage += LoseCount.ToString() + ",";
		__NotifyCallMessage += PVP_ConsecutiveVictory.ToString() + ",";
		NotifyCallFromStub((RmiID)3008,RmiName_NotifyUserWinlossInformation,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3008;
	    summary.rmiName = RmiName_NotifyUserWinlossInformation;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// No relation between the counts is checked here. For example, VictoryCount plus LoseCount is
	// not compared with TotalBattleCount.
	bool ret=NotifyUserWinlossInformation(remote, rmiContext , TotalBattleCount , VictoryCount , LoseCount , PVP_ConsecutiveVictory );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUserWinlossInformation);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3008;
	    summary.rmiName = RmiName_NotifyUserWinlossInformation;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3009 carries two ints, PilotIndex then TurretIndex.
case (RmiID)3009:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int PilotIndex;
		 Marshaler.Read(message, out PilotIndex);
		int TurretIndex;
		 Marshaler.Read(message, out TurretIndex);
	core.PostCheckReadMessage(message,RmiName_NotifyUserEquipItemIndex);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// PilotIndex 1 and TurretIndex 3 are traced as "1,3,".
		__NotifyCallMessage += PilotIndex.ToString() + ",";
		__NotifyCallMessage += TurretIndex.ToString() + ",";
		NotifyCallFromStub((RmiID)3009,RmiName_NotifyUserEquipItemIndex,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3009;
	    summary.rmiName = RmiName_NotifyUserEquipItemIndex;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The indices are passed through without range checks.
	bool ret=NotifyUserEquipItemIndex(remote, rmiContext , PilotIndex , TurretIndex );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUserEquipItemIndex);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3009;
	    summary.rmiName = RmiName_NotifyUserEquipItemIndex;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3010 carries one int, nLevel.
case (RmiID)3010:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nLevel;
		 Marshaler.Read(message, out nLevel);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentLevel);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nLevel 5 is traced as "5,".
		__NotifyCallMessage += nLevel.ToString() + ",";
		NotifyCallFromStub((RmiID)3010,RmiName_NotifyCurrentLevel,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3010;
	    summary.rmiName = RmiName_NotifyCurrentLevel;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Negative or zero levels are passed on as read, since nothing here checks them.
	bool ret=NotifyCurrentLevel(remote, rmiContext , nLevel );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentLevel);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3010;
	    summary.rmiName = RmiName_NotifyCurrentLevel;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3011 carries one string, victoryMessage.
case (RmiID)3011:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		string victoryMessage;
		 Marshaler.Read(message, out victoryMessage);
	core.PostCheckReadMessage(message,RmiName_NotifyUserVictoryMessage);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// The message text is traced with a trailing comma.
		__NotifyCallMessage += victoryMessage.ToString() + ",";
		NotifyCallFromStub((RmiID)3011,RmiName_NotifyUserVictoryMessage,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3011;
	    summary.rmiName = RmiName_NotifyUserVictoryMessage;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The handler receives the string unchanged.
	bool ret=NotifyUserVictoryMessage(remote, rmiContext , victoryMessage );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUserVictoryMessage);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3011;
	    summary.rmiName = RmiName_NotifyUserVictoryMessage;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3012 has no parameters.
case (RmiID)3012:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// Nothing is read between the RmiID and this check.
	core.PostCheckReadMessage(message,RmiName_NotifyCompleteUserInfoSending);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// The trace text is empty for this call.
		NotifyCallFromStub((RmiID)3012,RmiName_NotifyCompleteUserInfoSending,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3012;
	    summary.rmiName = RmiName_NotifyCompleteUserInfoSending;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Only the sender and the context are supplied.
	bool ret=NotifyCompleteUserInfoSending(remote, rmiContext );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCompleteUserInfoSending);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3012;
	    summary.rmiName = RmiName_NotifyCompleteUserInfoSending;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3013 carries one int, nReady.
case (RmiID)3013:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nReady;
		 Marshaler.Read(message, out nReady);
	core.PostCheckReadMessage(message,RmiName_NotifyReadyForBattle);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nReady 1 is traced as "1,".
		__NotifyCallMessage += nReady.ToString() + ",";
		NotifyCallFromStub((RmiID)3013,RmiName_NotifyReadyForBattle,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3013;
	    summary.rmiName = RmiName_NotifyReadyForBattle;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed as an int. No conversion to bool happens here.
	bool ret=NotifyReadyForBattle(remote, rmiContext , nReady );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyReadyForBattle);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3013;
	    summary.rmiName = RmiName_NotifyReadyForBattle;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3014 has no parameters.
case (RmiID)3014:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// The check runs right after the ID, since there is nothing to read.
	core.PostCheckReadMessage(message,RmiName_NotifyMachineGunFireStart);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3014,RmiName_NotifyMachineGunFireStart,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3014;
	    summary.rmiName = RmiName_NotifyMachineGunFireStart;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The handler is called with just the sender and the context.
	bool ret=NotifyMachineGunFireStart(remote, rmiContext  );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyMachineGunFireStart);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3014;
	    summary.rmiName = RmiName_NotifyMachineGunFireStart;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3015 has no parameters. It mirrors 3014 under a different ID.
case (RmiID)3015:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// There is no body to read, so the check directly follows the context setup.
	core.PostCheckReadMessage(message,RmiName_NotifyMachineGunFireEnd);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3015,RmiName_NotifyMachineGunFireEnd,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3015;
	    summary.rmiName = RmiName_NotifyMachineGunFireEnd;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Only the sender and the context are supplied.
	bool ret=NotifyMachineGunFireEnd(remote, rmiContext  );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyMachineGunFireEnd);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3015;
	    summary.rmiName = RmiName_NotifyMachineGunFireEnd;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3016 has no parameters.
case (RmiID)3016:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// Nothing is read before this check.
	core.PostCheckReadMessage(message,RmiName_NotifyLaunchSpecialMissile);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3016,RmiName_NotifyLaunchSpecialMissile,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3016;
	    summary.rmiName = RmiName_NotifyLaunchSpecialMissile;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The handler receives the sender and the context only.
	bool ret=NotifyLaunchSpecialMissile(remote, rmiContext  );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyLaunchSpecialMissile);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3016;
	    summary.rmiName = RmiName_NotifyLaunchSpecialMissile;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3017 has no parameters, the same layout as 3016.
case (RmiID)3017:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// Check made with no parameters read.
	core.PostCheckReadMessage(message,RmiName_NotifyLaunchDefaultMissile);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3017,RmiName_NotifyLaunchDefaultMissile,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3017;
	    summary.rmiName = RmiName_NotifyLaunchDefaultMissile;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Only the sender and the context go to the handler.
	bool ret=NotifyLaunchDefaultMissile(remote, rmiContext  );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyLaunchDefaultMissile);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3017;
	    summary.rmiName = RmiName_NotifyLaunchDefaultMissile;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3018 carries one int, nHitResult.
case (RmiID)3018:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nHitResult;
		 Marshaler.Read(message, out nHitResult);
	core.PostCheckReadMessage(message,RmiName_NotifyMissileHitResult);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nHitResult 0 is traced as "0,".
		__NotifyCallMessage += nHitResult.ToString() + ",";
		NotifyCallFromStub((RmiID)3018,RmiName_NotifyMissileHitResult,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3018;
	    summary.rmiName = RmiName_NotifyMissileHitResult;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The result code is passed on without interpretation.
	bool ret=NotifyMissileHitResult(remote, rmiContext , nHitResult );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyMissileHitResult);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3018;
	    summary.rmiName = RmiName_NotifyMissileHitResult;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3019 carries one int, nHP.
case (RmiID)3019:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nHP;
		 Marshaler.Read(message, out nHP);
	core.PostCheckReadMessage(message,RmiName_NotifyRepairHP);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nHP 250 is traced as "250,".
		__NotifyCallMessage += nHP.ToString() + ",";
		NotifyCallFromStub((RmiID)3019,RmiName_NotifyRepairHP,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3019;
	    summary.rmiName = RmiName_NotifyRepairHP;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value goes to NotifyRepairHP, not NotifyCurrentHP. Only the ID decides which handler
	// runs.
	bool ret=NotifyRepairHP(remote, rmiContext , nHP );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyRepairHP);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3019;
	    summary.rmiName = RmiName_NotifyRepairHP;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3020 carries one int, nHP. It has the same layout as 3019 but a different handler.
case (RmiID)3020:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nHP;
		 Marshaler.Read(message, out nHP);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentHP);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nHP 1200 is traced as "1200,".
		__NotifyCallMessage += nHP.ToString() + ",";
		NotifyCallFromStub((RmiID)3020,RmiName_NotifyCurrentHP,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3020;
	    summary.rmiName = RmiName_NotifyCurrentHP;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed unchanged.
	bool ret=NotifyCurrentHP(remote, rmiContext , nHP );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentHP);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3020;
	    summary.rmiName = RmiName_NotifyCurrentHP;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3021 carries two ints, nDamageRatio then nShieldTime.
case (RmiID)3021:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nDamageRatio;
		 Marshaler.Read(message, out nDamageRatio);
		int nShieldTime;
		 Marshaler.Read(message, out nShieldTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseMissileShield);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nDamageRatio 50 and nShieldTime 3000 are traced as "50,3000,".
		__NotifyCallMessage += nDamageRatio.ToString() + ",";
		__NotifyCallMessage += nShieldTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3021,RmiName_NotifyUseMissileShield,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3021;
	    summary.rmiName = RmiName_NotifyUseMissileShield;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The two values are passed in the order they were read.
	bool ret=NotifyUseMissileShield(remote, rmiContext , nDamageRatio , nShieldTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseMissileShield);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3021;
	    summary.rmiName = RmiName_NotifyUseMissileShield;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3022 carries two ints, nBoostRatio then nBoostTime.
case (RmiID)3022:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nBoostRatio;
		 Marshaler.Read(message, out nBoostRatio);
		int nBoostTime;
		 Marshaler.Read(message, out nBoostTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseBoost);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nBoostRatio 150 and nBoostTime 2000 give "150,2000,".
		__NotifyCallMessage += nBoostRatio.ToString() + ",";
		__NotifyCallMessage += nBoostTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3022,RmiName_NotifyUseBoost,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3022;
	    summary.rmiName = RmiName_NotifyUseBoost;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// No range or sign checks are applied before the call.
	bool ret=NotifyUseBoost(remote, rmiContext , nBoostRatio , nBoostTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseBoost);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3022;
	    summary.rmiName = RmiName_NotifyUseBoost;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3023 carries one int, nDodgingTime.
case (RmiID)3023:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nDodgingTime;
		 Marshaler.Read(message, out nDodgingTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseDodging);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nDodgingTime 500 is traced as "500,".
		__NotifyCallMessage += nDodgingTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3023,RmiName_NotifyUseDodging,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3023;
	    summary.rmiName = RmiName_NotifyUseDodging;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed as read.
	bool ret=NotifyUseDodging(remote, rmiContext , nDodgingTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseDodging);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3023;
	    summary.rmiName = RmiName_NotifyUseDodging;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3024 carries one int, nLockOnChargeLevel.
case (RmiID)3024:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nLockOnChargeLevel;
		 Marshaler.Read(message, out nLockOnChargeLevel);
	core.PostCheckReadMessage(message,RmiName_NotifyLockOnChargeWarning);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Level 3 is traced as "3,".
		__NotifyCallMessage += nLockOnChargeLevel.ToString() + ",";
		NotifyCallFromStub((RmiID)3024,RmiName_NotifyLockOnChargeWarning,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3024;
	    summary.rmiName = RmiName_NotifyLockOnChargeWarning;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The level goes to the handler without interpretation.
	bool ret=NotifyLockOnChargeWarning(remote, rmiContext , nLockOnChargeLevel );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyLockOnChargeWarning);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3024;
	    summary.rmiName = RmiName_NotifyLockOnChargeWarning;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3025 carries two ints, nAircraftID then nAircraftLevel.
case (RmiID)3025:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nAircraftID;
		 Marshaler.Read(message, out nAircraftID);
		int nAircraftLevel;
		 Marshaler.Read(message, out nAircraftLevel);
	core.PostCheckReadMessage(message,RmiName_NotifySelectAircraft);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// ID 7 at level 2 is traced as "7,2,".
		__NotifyCallMessage += nAircraftID.ToString() + ",";
		__NotifyCallMessage += nAircraftLevel.ToString() + ",";
		NotifyCallFromStub((RmiID)3025,RmiName_NotifySelectAircraft,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3025;
	    summary.rmiName = RmiName_NotifySelectAircraft;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Both values are passed in read order.
	bool ret=NotifySelectAircraft(remote, rmiContext , nAircraftID , nAircraftLevel );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifySelectAircraft);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3025;
	    summary.rmiName = RmiName_NotifySelectAircraft;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3026 carries three ints.
case (RmiID)3026:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nMachinegunID;
		 // The three reads are nMachinegunID, nTurretLevel and nBulletLevel, in that order.
		 Marshaler.Read(message, out nMachinegunID);
		int nTurretLevel;
		 Marshaler.Read(message, out nTurretLevel);
		int nBulletLevel;
		 Marshaler.Read(message, out nBulletLevel);
	core.PostCheckReadMessage(message,RmiName_NotifySelectMachinegun);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Values 4, 1, 1 are traced as "4,1,1,".
		__NotifyCallMessage += nMachinegunID.ToString() + ",";
		__NotifyCallMessage += nTurretLevel.ToString() + ",";
		__NotifyCallMessage += nBulletLevel.ToString() + ",";
		NotifyCallFromStub((RmiID)3026,RmiName_NotifySelectMachinegun,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3026;
	    summary.rmiName = RmiName_NotifySelectMachinegun;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The handler gets the three ints in the same order.
	bool ret=NotifySelectMachinegun(remote, rmiContext , nMachinegunID , nTurretLevel , nBulletLevel );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifySelectMachinegun);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3026;
	    summary.rmiName = RmiName_NotifySelectMachinegun;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3027 carries two ints, nMissileID then nMissileCount.
case (RmiID)3027:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nMissileID;
		 Marshaler.Read(message, out nMissileID);
		int nMissileCount;
		 Marshaler.Read(message, out nMissileCount);
	core.PostCheckReadMessage(message,RmiName_NotifySelectMissile);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Missile 2 with count 6 is traced as "2,6,".
		__NotifyCallMessage += nMissileID.ToString() + ",";
		__NotifyCallMessage += nMissileCount.ToString() + ",";
		NotifyCallFromStub((RmiID)3027,RmiName_NotifySelectMissile,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3027;
	    summary.rmiName = RmiName_NotifySelectMissile;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The count is passed unchanged, even if it is zero or negative.
	bool ret=NotifySelectMissile(remote, rmiContext , nMissileID , nMissileCount );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifySelectMissile);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3027;
	    summary.rmiName = RmiName_NotifySelectMissile;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3028 carries three ints.
case (RmiID)3028:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nUseTurretEnchant;
		 // The reads follow nUseTurretEnchant, nUseFighterEnchant, nUseBulletItem. Swapping two of
		 // them would hand each value to the wrong parameter.
		 Marshaler.Read(message, out nUseTurretEnchant);
		int nUseFighterEnchant;
		 Marshaler.Read(message, out nUseFighterEnchant);
		int nUseBulletItem;
		 Marshaler.Read(message, out nUseBulletItem);
	core.PostCheckReadMessage(message,RmiName_NotifyBuffState);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Values 1, 0, 1 are traced as "1,0,1,".
		__NotifyCallMessage += nUseTurretEnchant.ToString() + ",";
		__NotifyCallMessage += nUseFighterEnchant.ToString() + ",";
		__NotifyCallMessage += nUseBulletItem.ToString() + ",";
		NotifyCallFromStub((RmiID)3028,RmiName_NotifyBuffState,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3028;
	    summary.rmiName = RmiName_NotifyBuffState;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The flags are passed as ints, in read order.
	bool ret=NotifyBuffState(remote, rmiContext , nUseTurretEnchant , nUseFighterEnchant , nUseBulletItem );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyBuffState);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3028;
	    summary.rmiName = RmiName_NotifyBuffState;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3029 carries two ints, nMaxHP then nOriginalMaxHP.
case (RmiID)3029:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nMaxHP;
		 Marshaler.Read(message, out nMaxHP);
		int nOriginalMaxHP;
		 Marshaler.Read(message, out nOriginalMaxHP);
	core.PostCheckReadMessage(message,RmiName_NotifyMaxHP);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// 1500 and 1200 are traced as "1500,1200,".
		__NotifyCallMessage += nMaxHP.ToString() + ",";
		__NotifyCallMessage += nOriginalMaxHP.ToString() + ",";
		NotifyCallFromStub((RmiID)3029,RmiName_NotifyMaxHP,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3029;
	    summary.rmiName = RmiName_NotifyMaxHP;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// No comparison between the two values is made here.
	bool ret=NotifyMaxHP(remote, rmiContext , nMaxHP , nOriginalMaxHP );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyMaxHP);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3029;
	    summary.rmiName = RmiName_NotifyMaxHP;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3030 carries one int, nMovement.
case (RmiID)3030:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nMovement;
		 Marshaler.Read(message, out nMovement);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentMovement);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nMovement 80 is traced as "80,".
		__NotifyCallMessage += nMovement.ToString() + ",";
		NotifyCallFromStub((RmiID)3030,RmiName_NotifyCurrentMovement,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3030;
	    summary.rmiName = RmiName_NotifyCurrentMovement;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed as read.
	bool ret=NotifyCurrentMovement(remote, rmiContext , nMovement );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentMovement);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3030;
	    summary.rmiName = RmiName_NotifyCurrentMovement;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3031 carries one int, nPilotage.
case (RmiID)3031:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nPilotage;
		 Marshaler.Read(message, out nPilotage);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentPilotage);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nPilotage 60 is traced as "60,".
		__NotifyCallMessage += nPilotage.ToString() + ",";
		NotifyCallFromStub((RmiID)3031,RmiName_NotifyCurrentPilotage,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3031;
	    summary.rmiName = RmiName_NotifyCurrentPilotage;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value goes to the handler unchanged.
	bool ret=NotifyCurrentPilotage(remote, rmiContext , nPilotage );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentPilotage);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3031;
	    summary.rmiName = RmiName_NotifyCurrentPilotage;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3032 carries one int, nDodgePossibility.
case (RmiID)3032:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nDodgePossibility;
		 Marshaler.Read(message, out nDodgePossibility);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentMissileDodgePossibility);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// A value of 25 is traced as "25,".
		__NotifyCallMessage += nDodgePossibility.ToString() + ",";
		NotifyCallFromStub((RmiID)3032,RmiName_NotifyCurrentMissileDodgePossibility,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3032;
	    summary.rmiName = RmiName_NotifyCurrentMissileDodgePossibility;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// No range is enforced before the call.
	bool ret=NotifyCurrentMissileDodgePossibility(remote, rmiContext , nDodgePossibility );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentMissileDodgePossibility);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3032;
	    summary.rmiName = RmiName_NotifyCurrentMissileDodgePossibility;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3033 carries one int, nGearCost.
case (RmiID)3033:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nGearCost;
		 Marshaler.Read(message, out nGearCost);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentGearCost);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nGearCost 12 is traced as "12,".
		__NotifyCallMessage += nGearCost.ToString() + ",";
		NotifyCallFromStub((RmiID)3033,RmiName_NotifyCurrentGearCost,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3033;
	    summary.rmiName = RmiName_NotifyCurrentGearCost;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed unchanged.
	bool ret=NotifyCurrentGearCost(remote, rmiContext , nGearCost );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentGearCost);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3033;
	    summary.rmiName = RmiName_NotifyCurrentGearCost;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3034 has no parameters.
case (RmiID)3034:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// The check follows the ID directly.
	core.PostCheckReadMessage(message,RmiName_NotifyCompleteBattleInfoSending);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3034,RmiName_NotifyCompleteBattleInfoSending,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3034;
	    summary.rmiName = RmiName_NotifyCompleteBattleInfoSending;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Only the sender and the context are supplied.
	bool ret=NotifyCompleteBattleInfoSending(remote, rmiContext  );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCompleteBattleInfoSending);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3034;
	    summary.rmiName = RmiName_NotifyCompleteBattleInfoSending;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3035 carries two ints, nTurretDamage then nMissileDamage.
case (RmiID)3035:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nTurretDamage;
		 Marshaler.Read(message, out nTurretDamage);
		int nMissileDamage;
		 Marshaler.Read(message, out nMissileDamage);
	core.PostCheckReadMessage(message,RmiName_NotifyDamageInfo);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// 40 and 120 are traced as "40,120,".
		__NotifyCallMessage += nTurretDamage.ToString() + ",";
		__NotifyCallMessage += nMissileDamage.ToString() + ",";
		NotifyCallFromStub((RmiID)3035,RmiName_NotifyDamageInfo,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3035;
	    summary.rmiName = RmiName_NotifyDamageInfo;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Both damages are passed in read order.
	bool ret=NotifyDamageInfo(remote, rmiContext , nTurretDamage , nMissileDamage );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyDamageInfo);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3035;
	    summary.rmiName = RmiName_NotifyDamageInfo;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3036 is the only mixed case: an int is read, then a string.
case (RmiID)3036:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nInfoType;
		 // The int must be read before the string, matching the order the sender wrote them.
		 Marshaler.Read(message, out nInfoType);
		string strInfoValue;
		 Marshaler.Read(message, out strInfoValue);
	core.PostCheckReadMessage(message,RmiName_NotifyGeneralInfo);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nInfoType 2 with "ok" is traced as "2,ok,".
		__NotifyCallMessage += nInfoType.ToString() + ",";
		__NotifyCallMessage += strInfoValue.ToString() + ",";
		NotifyCallFromStub((RmiID)3036,RmiName_NotifyGeneralInfo,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3036;
	    summary.rmiName = RmiName_NotifyGeneralInfo;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The type code and the text are passed as read. This method does not branch on nInfoType.
	bool ret=NotifyGeneralInfo(remote, rmiContext , nInfoType , strInfoValue );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyGeneralInfo);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3036;
	    summary.rmiName = RmiName_NotifyGeneralInfo;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3037 has no parameters.
case (RmiID)3037:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

	// Nothing is read before this check.
	core.PostCheckReadMessage(message,RmiName_NotifyRetreatBattle);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		NotifyCallFromStub((RmiID)3037,RmiName_NotifyRetreatBattle,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3037;
	    summary.rmiName = RmiName_NotifyRetreatBattle;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The handler receives only the sender and the context.
	bool ret=NotifyRetreatBattle(remote, rmiContext  );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyRetreatBattle);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3037;
	    summary.rmiName = RmiName_NotifyRetreatBattle;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3038 carries three ints.
case (RmiID)3038:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nAircraftID;
		 Marshaler.Read(message, out nAircraftID);
		int nAircraftLevel;
		 Marshaler.Read(message, out nAircraftLevel);
		int strAircraftSkin;
		 // The third value is read as an int under the name strAircraftSkin.
		 Marshaler.Read(message, out strAircraftSkin);
	core.PostCheckReadMessage(message,RmiName_NotifySelectAircraftSkin);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Values 7, 2, 1 are traced as "7,2,1,".
		__NotifyCallMessage += nAircraftID.ToString() + ",";
		__NotifyCallMessage += nAircraftLevel.ToString() + ",";
		__NotifyCallMessage += strAircraftSkin.ToString() + ",";
		NotifyCallFromStub((RmiID)3038,RmiName_NotifySelectAircraftSkin,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3038;
	    summary.rmiName = RmiName_NotifySelectAircraftSkin;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The three ints are passed in read order.
	bool ret=NotifySelectAircraftSkin(remote, rmiContext , nAircraftID , nAircraftLevel , strAircraftSkin );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifySelectAircraftSkin);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3038;
	    summary.rmiName = RmiName_NotifySelectAircraftSkin;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3039 carries one string, OsInfo.
case (RmiID)3039:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		string OsInfo;
		 Marshaler.Read(message, out OsInfo);
	core.PostCheckReadMessage(message,RmiName_NotifyOsType);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// The string is traced with a trailing comma.
		__NotifyCallMessage += OsInfo.ToString() + ",";
		NotifyCallFromStub((RmiID)3039,RmiName_NotifyOsType,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3039;
	    summary.rmiName = RmiName_NotifyOsType;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// OsInfo is passed unchanged.
	bool ret=NotifyOsType(remote, rmiContext , OsInfo );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyOsType);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3039;
	    summary.rmiName = RmiName_NotifyOsType;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3040 carries one int.
case (RmiID)3040:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nIsTurretEnchantByContributionPoint;
		 Marshaler.Read(message, out nIsTurretEnchantByContributionPoint);
	core.PostCheckReadMessage(message,RmiName_NotifyIsTurretEnchantByContributionPoint);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// A value of 1 is traced as "1,".
		__NotifyCallMessage += nIsTurretEnchantByContributionPoint.ToString() + ",";
		NotifyCallFromStub((RmiID)3040,RmiName_NotifyIsTurretEnchantByContributionPoint,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3040;
	    summary.rmiName = RmiName_NotifyIsTurretEnchantByContributionPoint;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The int is passed as read, with no conversion to bool.
	bool ret=NotifyIsTurretEnchantByContributionPoint(remote, rmiContext , nIsTurretEnchantByContributionPoint );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyIsTurretEnchantByContributionPoint);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3040;
	    summary.rmiName = RmiName_NotifyIsTurretEnchantByContributionPoint;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3041 carries nDamageRatio then nShieldTime, the same layout as 3021.
case (RmiID)3041:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nDamageRatio;
		 Marshaler.Read(message, out nDamageRatio);
		int nShieldTime;
		 Marshaler.Read(message, out nShieldTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseTurretShield);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// 30 and 5000 are traced as "30,5000,".
		__NotifyCallMessage += nDamageRatio.ToString() + ",";
		__NotifyCallMessage += nShieldTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3041,RmiName_NotifyUseTurretShield,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3041;
	    summary.rmiName = RmiName_NotifyUseTurretShield;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The values go to NotifyUseTurretShield. Only the ID separates this call from 3021.
	bool ret=NotifyUseTurretShield(remote, rmiContext , nDamageRatio , nShieldTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseTurretShield);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3041;
	    summary.rmiName = RmiName_NotifyUseTurretShield;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3042 carries one int, nEnchantTime.
case (RmiID)3042:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nEnchantTime;
		 Marshaler.Read(message, out nEnchantTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseTurretDamageEnchant);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// nEnchantTime 10000 is traced as "10000,".
		__NotifyCallMessage += nEnchantTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3042,RmiName_NotifyUseTurretDamageEnchant,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3042;
	    summary.rmiName = RmiName_NotifyUseTurretDamageEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value is passed unchanged.
	bool ret=NotifyUseTurretDamageEnchant(remote, rmiContext , nEnchantTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseTurretDamageEnchant);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3042;
	    summary.rmiName = RmiName_NotifyUseTurretDamageEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3043 carries one int, nEnchantTime.
case (RmiID)3043:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nEnchantTime;
		 Marshaler.Read(message, out nEnchantTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseMissileDamageEnchant);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// The traced text is the number followed by a comma.
		__NotifyCallMessage += nEnchantTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3043,RmiName_NotifyUseMissileDamageEnchant,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3043;
	    summary.rmiName = RmiName_NotifyUseMissileDamageEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// The value goes to NotifyUseMissileDamageEnchant.
	bool ret=NotifyUseMissileDamageEnchant(remote, rmiContext , nEnchantTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseMissileDamageEnchant);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3043;
	    summary.rmiName = RmiName_NotifyUseMissileDamageEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3044 carries one int, nEnchantTime.
case (RmiID)3044:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nEnchantTime;
		 Marshaler.Read(message, out nEnchantTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseTurretCriticalPossibilityEnchant);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// A value of 8000 is traced as "8000,".
		__NotifyCallMessage += nEnchantTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3044,RmiName_NotifyUseTurretCriticalPossibilityEnchant,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3044;
	    summary.rmiName = RmiName_NotifyUseTurretCriticalPossibilityEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Passed as read to NotifyUseTurretCriticalPossibilityEnchant.
	bool ret=NotifyUseTurretCriticalPossibilityEnchant(remote, rmiContext , nEnchantTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseTurretCriticalPossibilityEnchant);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3044;
	    summary.rmiName = RmiName_NotifyUseTurretCriticalPossibilityEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3045 carries one int, nEnchantTime.
case (RmiID)3045:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nEnchantTime;
		 Marshaler.Read(message, out nEnchantTime);
	core.PostCheckReadMessage(message,RmiName_NotifyUseMissileCriticalPossibilityEnchant);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// The number is traced with a trailing comma.
		__NotifyCallMessage += nEnchantTime.ToString() + ",";
		NotifyCallFromStub((RmiID)3045,RmiName_NotifyUseMissileCriticalPossibilityEnchant,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3045;
	    summary.rmiName = RmiName_NotifyUseMissileCriticalPossibilityEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Passed as read to NotifyUseMissileCriticalPossibilityEnchant.
	bool ret=NotifyUseMissileCriticalPossibilityEnchant(remote, rmiContext , nEnchantTime );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyUseMissileCriticalPossibilityEnchant);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3045;
	    summary.rmiName = RmiName_NotifyUseMissileCriticalPossibilityEnchant;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	return true;
}

// RmiID 3046 carries two ints, nPilotCardID then nPilotCardLevel.
case (RmiID)3046:
{
	RmiContext rmiContext = new RmiContext();
	rmiContext.sentFrom = pa.RemoteHostID;
	rmiContext.relayed = pa.IsRelayed;
	rmiContext.hostTag = hostTag;

		int nPilotCardID;
		 Marshaler.Read(message, out nPilotCardID);
		int nPilotCardLevel;
		 Marshaler.Read(message, out nPilotCardLevel);
	core.PostCheckReadMessage(message,RmiName_NotifyCurrentPilotCardInfo);
	if(enableNotifyCallFromStub)
	{
		string __NotifyCallMessage = string.Empty;
		// Card 11 at level 3 is traced as "11,3,".
		__NotifyCallMessage += nPilotCardID.ToString() + ",";
		__NotifyCallMessage += nPilotCardLevel.ToString() + ",";
		NotifyCallFromStub((RmiID)3046,RmiName_NotifyCurrentPilotCardInfo,__NotifyCallMessage);
	}
	if(enableStubProfiling)
	{
	    BeforeRmiSummary summary=new BeforeRmiSummary();
	    summary.rmiID = (RmiID)3046;
	    summary.rmiName = RmiName_NotifyCurrentPilotCardInfo;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    BeforeRmiInvocation(summary);
	}
	uint beforeTick=(uint)System.Environment.TickCount;
	// Both ints are passed in the order they were read.
	bool ret=NotifyCurrentPilotCardInfo(remote, rmiContext , nPilotCardID , nPilotCardLevel );
	if(!ret)
	{
		core.ShowNotImplementedRmiWarning(RmiName_NotifyCurrentPilotCardInfo);
	}
	if(enableStubProfiling)
	{
	    AfterRmiSummary summary=new AfterRmiSummary();
	    summary.rmiID = (RmiID)3046;
	    summary.rmiName = RmiName_NotifyCurrentPilotCardInfo;
	    summary.hostID = remote;
	    summary.hostTag = hostTag;
	    summary.elapsedTime = (uint)System.Environment.TickCount-beforeTick;
	    AfterRmiInvocation(summary);
	}

	// This is the last listed ID. Any value outside 3001 to 3046 falls through to the default
	// case.
	return true;
}

			// An ID not listed above ends the switch and falls through to the offset restore
			// below.
			default:
				break;
			}

			message.ReadOffset = rollbackOffset;	// revert the problem-causing read-ptr change here.
			return false; // this RmiID is not handled here, or wrong parameter type etc.
		}
		/// <summary>
		/// Hands out the ID list held by Common. The switch above handles IDs 3001 through 3046, so
		/// the two are expected to describe the same set of calls.
		/// </summary>
		public override RmiID[] GetRmiIDList 
		{ 
		    get 
		    { 
		        // The array object comes from Common, so a caller that changes its contents
		        // affects every user of that array.
		        return Common.RmiIDList; 
		    } 
		} 

		/// <summary>
		/// Reports the count held by Common rather than measuring the array, so the count and the
		/// list both come from Common.
		/// </summary>
		public override int GetRmiIDListCount
		{
		    get
		    {
		        return Common.RmiIDListCount;
		    }
		}
	}
}
