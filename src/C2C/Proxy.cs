/*
 * Builds and sends the remote calls of the C2C namespace through the ProudNet RmiProxy base class.
 * Every send method takes the same path: it creates a new Message, writes the call's RmiID from
 * RmiIDList, writes its arguments with Marshaler.Write in parameter order, then passes the
 * message, the target host IDs, the caller's RmiContext, a name constant and the same RmiID to
 * base.RmiSend and returns its bool. Each call comes as a pair of overloads. One takes a single
 * HostID and wraps it in a one-element array; the other passes the caller's array through as
 * given. The class keeps no mutable state, only string constants, so no call here depends on an
 * earlier one.
 */
using UnityEngine;
using Nettention.Proud;


namespace C2C
{
	/// <summary>
	/// One overload pair per remote call. A receiver must decode each message with the same RmiID
	/// and the same argument order and types written here. Position alone tells the fields apart,
	/// so reordering writes on one side only would put values into the wrong fields.
	/// </summary>
	public class Proxy : RmiProxy
	{		
		/// <summary>
		/// Name string handed to RmiSend together with RmiID_Test; both Test overloads pass it.
		/// </summary>
		private const string RmiName_Test = "Test";
		/// <summary>
		/// Holds the same text as RmiName_Test.
		/// </summary>
		private const string RmiName_First = "Test";
		
		/// <summary>
		/// Only chains to the parameterless RmiProxy constructor; the class has no instance fields
		/// that need setting.
		/// </summary>
		public Proxy()
			:	  base()
		{}

		/// <summary>
		/// Sends one string to one host. For example, Test(h, ctx, "hi") writes RmiID_Test and then
		/// "hi", and sends the message to the array {h}.
		/// </summary>
		public bool Test(HostID remote,RmiContext rmiContext,string text)
		{
			Message __msg;
		
			// The ID is cast from the RmiIDList entry to the library's RmiID type and written
			// before any argument. A reader must take it first to learn which call this is and
			// what follows.
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_Test; // Send RMI ID
			// A fresh Message is made on every call, so nothing written by an earlier send can end
			// up in this one.
			__msg = new Message();
			__msg.Write(__rmiID);
			// The order of the Write calls sets the order on the wire. A new parameter has to be
			// written at the same position the receiving side reads it from.
			Marshaler.Write(__msg,text);

			// Wrapping the single target lets both overloads end in the same array form of
			// RmiSend.
			HostID[] remotes = new HostID[1] {remote};
			// The name constant and the ID are passed again beside the message. The bool from
			// RmiSend is returned unchanged, with no retry or check here.
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_Test, (RmiID)RmiIDList.RmiID_Test);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 Test 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool Test(HostID[] remotes,RmiContext rmiContext,string text)
		{
			// Array overload of Test. The message bytes match the single-host form, but the
			// caller's remotes array goes to RmiSend as is, and this method makes no copy or check
			// of it.
			Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_Test; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,text);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_Test, (RmiID)RmiIDList.RmiID_Test);						
		}		

        #region Rmi Name

        /// <summary>
        /// One name constant per remote call below. Each send method passes the constant whose
        /// suffix matches its RmiIDList entry, so a new call needs both a constant here and a
        /// matching ID.
        /// </summary>
        private const string RmiName_NotifyFire = "NotifyFire";
        private const string RmiName_NotifyDamage = "NotifyDamage";
        private const string RmiName_KeepHole = "KeepHole";
        private const string RmiName_NotifyUserID = "NotifyUserID";
        private const string RmiName_NotifyUserProfileImageURL = "NotifyUserProfileImageURL";
        private const string RmiName_NotifyUserNickName = "NotifyUserNickName";
        private const string RmiName_NotifyUserWinlossInformation = "NotifyUserWinlossInformation";
        private const string RmiName_NotifyUserEquipItemIndex = "NotifyUserEquipItemIndex";
        private const string RmiName_NotifyCurrentLevel = "NotifyCurrentLevel";
        private const string RmiName_NotifyUserVictoryMessage = "NotifyUserVictoryMessage";
        private const string RmiName_NotifyCompleteUserInfoSending = "NotifyCompleteUserInfoSending";
        private const string RmiName_NotifyReadyForBattle = "NotifyReadyForBattle";
        private const string RmiName_NotifyMachineGunFireStart = "NotifyMachineGunFireStart";
        private const string RmiName_NotifyMachineGunFireEnd = "NotifyMachineGunFireEnd";
        private const string RmiName_NotifyLaunchSpecialMissile = "NotifyLaunchSpecialMissile";
        private const string RmiName_NotifyLaunchDefaultMissile = "NotifyLaunchDefaultMissile";
        private const string RmiName_NotifyMissileHitResult = "NotifyMissileHitResult";
        private const string RmiName_NotifyRepairHP = "NotifyRepairHP";
        private const string RmiName_NotifyCurrentHP = "NotifyCurrentHP";
        private const string RmiName_NotifyUseMissileShield = "NotifyUseMissileShield";
        private const string RmiName_NotifyUseBoost = "NotifyUseBoost";
        private const string RmiName_NotifyUseDodging = "NotifyUseDodging";
        private const string RmiName_NotifyLockOnChargeWarning = "NotifyLockOnChargeWarning";
        private const string RmiName_NotifySelectAircraft = "NotifySelectAircraft";
        private const string RmiName_NotifySelectMachinegun = "NotifySelectMachinegun";
        private const string RmiName_NotifySelectMissile = "NotifySelectMissile";
        private const string RmiName_NotifyBuffState = "NotifyBuffState";
        private const string RmiName_NotifyMaxHP = "NotifyMaxHP";
        private const string RmiName_NotifyCurrentMovement = "NotifyCurrentMovement";
        private const string RmiName_NotifyCurrentPilotage = "NotifyCurrentPilotage";
        private const string RmiName_NotifyCurrentMissileDodgePossibility = "NotifyCurrentMissileDodgePossibility";
        private const string RmiName_NotifyCurrentGearCost = "NotifyCurrentGearCost";
        private const string RmiName_NotifyCompleteBattleInfoSending = "NotifyCompleteBattleInfoSending";
        private const string RmiName_NotifyDamageInfo = "NotifyDamageInfo";

        /// <summary>
        /// Constants for the general-info, retreat, skin and OS-type calls, used by the overload
        /// pairs of the same names further down.
        /// </summary>
        private const string RmiName_NotifyGeneralInfo = "NotifyGeneralInfo";
        private const string RmiName_NotifyRetreatBattle = "NotifyRetreatBattle";
        private const string RmiName_NotifySelectAircraftSkin = "NotifySelectAircraftSkin";
        private const string RmiName_NotifyOsType = "NotifyOsType";
        
        /// <summary>
        /// Constants for the turret and missile enchant and shield calls; each one is used by
        /// exactly one overload pair below.
        /// </summary>
        private const string RmiName_NotifyIsTurretEnchantByContributionPoint = "NotifyIsTurretEnchantByContributionPoint";
        private const string RmiName_NotifyUseTurretShield = "NotifyUseTurretShield";
        private const string RmiName_NotifyUseTurretDamageEnchant = "NotifyUseTurretDamageEnchant";
        private const string RmiName_NotifyUseMissileDamageEnchant = "NotifyUseMissileDamageEnchant";
        private const string RmiName_NotifyUseTurretCriticalPossibilityEnchant = "NotifyUseTurretCriticalPossibilityEnchant";
        private const string RmiName_NotifyUseMissileCriticalPossibilityEnchant = "NotifyUseMissileCriticalPossibilityEnchant";

        /// <summary>
        /// Name for the pilot-card call, the last send pair before the ID-list properties.
        /// </summary>
        private const string RmiName_NotifyCurrentPilotCardInfo = "NotifyCurrentPilotCardInfo";

        #endregion

        /// <summary>
        /// Sends one int to one host. For example, nFireType 2 gives a message of RmiID_NotifyFire
        /// followed by 2, sent to {remote}.
        /// </summary>
        public bool NotifyFire( HostID remote, RmiContext rmiContext, int nFireType )
        {
            Message __msg;

            // The ID goes ahead of the payload because the receiver must know which call this is
            // before it knows how many fields follow.
            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyFire; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            // No range check is made, so any int, negative included, is written as given.
            Marshaler.Write(__msg, nFireType);

            // A single HostID becomes the one-element array {remote}, so this overload ends on the
            // same RmiSend path as the array form.
            HostID[] remotes = new HostID[1] { remote };
            // Returns what RmiSend reports. This method does no logging or retry of its own.
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyFire, (RmiID)RmiIDList.RmiID_NotifyFire);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyFire 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyFire( HostID[] remotes, RmiContext rmiContext, int nFireType )
        {
            // Array overload of NotifyFire. The payload is the same single int, and every host
            // listed in remotes is handed to RmiSend in one call.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyFire; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nFireType);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyFire, (RmiID)RmiIDList.RmiID_NotifyFire);
        }

        /// <summary>
        /// Sends three ints in fixed order: damage, effect, reserved. For example, (120, 3, 0) is
        /// written as the ID, then 120, 3, 0. Swapping two Write lines would make the receiver read
        /// damage as effect.
        /// </summary>
        public bool NotifyDamage( HostID remote, RmiContext rmiContext, int nDamage, int nEffect, int nReserved )
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyDamage; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            // These three writes must stay in this order, since the receiver tells the values
            // apart by position only.
            Marshaler.Write(__msg, nDamage);
            Marshaler.Write(__msg, nEffect);
            // nReserved is written on every call, even when it is zero, so the field count of this
            // message never varies.
            Marshaler.Write(__msg, nReserved);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyDamage, (RmiID)RmiIDList.RmiID_NotifyDamage);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyDamage 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyDamage( HostID[] remotes, RmiContext rmiContext, int nDamage, int nEffect, int nReserved )
        {
            // Array overload of NotifyDamage with the same three-int layout, sent to every host in
            // remotes.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyDamage; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDamage);
            Marshaler.Write(__msg, nEffect);
            Marshaler.Write(__msg, nReserved);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyDamage, (RmiID)RmiIDList.RmiID_NotifyDamage);
        }
        /// <summary>
        /// Sends a message that carries only RmiID_KeepHole and no arguments; the arrival of the
        /// call is all the information it holds.
        /// </summary>
        public bool KeepHole(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_KeepHole; // Send RMI ID
            __msg = new Message();
            // Nothing follows the ID, so a reader of this message must not expect any field after
            // it.
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_KeepHole, (RmiID)RmiIDList.RmiID_KeepHole);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 KeepHole 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool KeepHole(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of KeepHole. The message is still ID-only, and it goes to each host
            // the caller lists.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_KeepHole; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_KeepHole, (RmiID)RmiIDList.RmiID_KeepHole);
        }
        /// <summary>
        /// Sends one string to one host. For example, userID "abc" gives RmiID_NotifyUserID
        /// followed by "abc". How the string is encoded is left to Marshaler.Write.
        /// </summary>
        public bool NotifyUserID(HostID remote, RmiContext rmiContext, string userID)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserID; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            // The string is passed on without any length or content check in this method.
            Marshaler.Write(__msg, userID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserID, (RmiID)RmiIDList.RmiID_NotifyUserID);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUserID 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUserID(HostID[] remotes, RmiContext rmiContext, string userID)
        {
            // Array overload of NotifyUserID: the same ID-plus-string message, addressed to every
            // host in remotes.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserID; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, userID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserID, (RmiID)RmiIDList.RmiID_NotifyUserID);
        }
        /// <summary>
        /// Single-host send of one string written after RmiID_NotifyUserProfileImageURL. The text
        /// is not parsed or validated here before sending.
        /// </summary>
        public bool NotifyUserProfileImageURL(HostID remote, RmiContext rmiContext, string imageURL)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserProfileImageURL; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, imageURL);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserProfileImageURL, (RmiID)RmiIDList.RmiID_NotifyUserProfileImageURL);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUserProfileImageURL 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUserProfileImageURL(HostID[] remotes, RmiContext rmiContext, string imageURL)
        {
            // Array overload of NotifyUserProfileImageURL with the same one-string payload.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserProfileImageURL; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, imageURL);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserProfileImageURL, (RmiID)RmiIDList.RmiID_NotifyUserProfileImageURL);
        }
        /// <summary>
        /// Sends one string to one host, written after RmiID_NotifyUserNickName; an empty string is
        /// written like any other value.
        /// </summary>
        public bool NotifyUserNickName(HostID remote, RmiContext rmiContext, string userNick)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserNickName; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, userNick);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserNickName, (RmiID)RmiIDList.RmiID_NotifyUserNickName);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUserNickName 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUserNickName(HostID[] remotes, RmiContext rmiContext, string userNick)
        {
            // Array overload of NotifyUserNickName; the caller's array decides every target.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserNickName; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, userNick);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserNickName, (RmiID)RmiIDList.RmiID_NotifyUserNickName);
        }
        /// <summary>
        /// Sends four ints. For example, (10, 6, 4, 2) is written as the ID, then 10, 6, 4, 2. No
        /// check is made that VictoryCount plus LoseCount equals TotalBattleCount; the values go
        /// out exactly as passed.
        /// </summary>
        public bool NotifyUserWinlossInformation(HostID remote, RmiContext rmiContext, int TotalBattleCount, int VictoryCount, int LoseCount, int PVP_ConsecutiveVictory)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserWinlossInformation; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            // Order on the wire is total, victories, losses, then PVP_ConsecutiveVictory. The
            // receiver depends on this position for each count.
            Marshaler.Write(__msg, TotalBattleCount);
            Marshaler.Write(__msg, VictoryCount);
            Marshaler.Write(__msg, LoseCount);
            Marshaler.Write(__msg, PVP_ConsecutiveVictory);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserWinlossInformation, (RmiID)RmiIDList.RmiID_NotifyUserWinlossInformation);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUserWinlossInformation 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUserWinlossInformation(HostID[] remotes, RmiContext rmiContext, int TotalBattleCount, int VictoryCount, int LoseCount, int PVP_ConsecutiveVictory)
        {
            // Array overload of NotifyUserWinlossInformation with the same four-int layout.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserWinlossInformation; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, TotalBattleCount);
            Marshaler.Write(__msg, VictoryCount);
            Marshaler.Write(__msg, LoseCount);
            Marshaler.Write(__msg, PVP_ConsecutiveVictory);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserWinlossInformation, (RmiID)RmiIDList.RmiID_NotifyUserWinlossInformation);
        }

        /// <summary>
        /// Sends two ints, PilotIndex first and TurretIndex second. For example, (4, 9) is written
        /// as the ID, 4, 9; passing them the other way round would swap them at the receiver.
        /// </summary>
        public bool NotifyUserEquipItemIndex(HostID remote, RmiContext rmiContext, int PilotIndex, int TurretIndex)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserEquipItemIndex; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, PilotIndex);
            Marshaler.Write(__msg, TurretIndex);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserEquipItemIndex, (RmiID)RmiIDList.RmiID_NotifyUserEquipItemIndex);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUserEquipItemIndex 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUserEquipItemIndex(HostID[] remotes, RmiContext rmiContext, int PilotIndex, int TurretIndex)
        {
            // Array overload of NotifyUserEquipItemIndex with the same two-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserEquipItemIndex; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, PilotIndex);
            Marshaler.Write(__msg, TurretIndex);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserEquipItemIndex, (RmiID)RmiIDList.RmiID_NotifyUserEquipItemIndex);
        }
        /// <summary>
        /// Sends one int to one host. For example, nLevel 15 gives RmiID_NotifyCurrentLevel
        /// followed by 15; zero or negative levels are not rejected here.
        /// </summary>
        public bool NotifyCurrentLevel(HostID remote, RmiContext rmiContext, int nLevel)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentLevel; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nLevel);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentLevel, (RmiID)RmiIDList.RmiID_NotifyCurrentLevel);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCurrentLevel 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCurrentLevel(HostID[] remotes, RmiContext rmiContext, int nLevel)
        {
            // Array overload of NotifyCurrentLevel, sending the same single int to every listed
            // host.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentLevel; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nLevel);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentLevel, (RmiID)RmiIDList.RmiID_NotifyCurrentLevel);
        }
        /// <summary>
        /// Sends one string after RmiID_NotifyUserVictoryMessage to one host; the text is written
        /// without trimming or checks.
        /// </summary>
        public bool NotifyUserVictoryMessage(HostID remote, RmiContext rmiContext, string victoryMessage)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserVictoryMessage; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, victoryMessage);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserVictoryMessage, (RmiID)RmiIDList.RmiID_NotifyUserVictoryMessage);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUserVictoryMessage 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUserVictoryMessage(HostID[] remotes, RmiContext rmiContext, string victoryMessage)
        {
            // Array overload of NotifyUserVictoryMessage with the same one-string payload.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUserVictoryMessage; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, victoryMessage);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUserVictoryMessage, (RmiID)RmiIDList.RmiID_NotifyUserVictoryMessage);
        }
        /// <summary>
        /// Sends an ID-only message to one host. No argument follows
        /// RmiID_NotifyCompleteUserInfoSending.
        /// </summary>
        public bool NotifyCompleteUserInfoSending(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCompleteUserInfoSending; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCompleteUserInfoSending, (RmiID)RmiIDList.RmiID_NotifyCompleteUserInfoSending);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCompleteUserInfoSending 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCompleteUserInfoSending(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyCompleteUserInfoSending, still with no payload after the ID.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCompleteUserInfoSending; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCompleteUserInfoSending, (RmiID)RmiIDList.RmiID_NotifyCompleteUserInfoSending);
        }
        /// <summary>
        /// nReady travels as an int, not a bool, so any int value is written. For example, 1 gives
        /// the ID followed by 1.
        /// </summary>
        public bool NotifyReadyForBattle(HostID remote, RmiContext rmiContext, int nReady)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyReadyForBattle; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nReady);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyReadyForBattle, (RmiID)RmiIDList.RmiID_NotifyReadyForBattle);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyReadyForBattle 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyReadyForBattle(HostID[] remotes, RmiContext rmiContext, int nReady)
        {
            // Array overload of NotifyReadyForBattle with the same single int field.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyReadyForBattle; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nReady);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyReadyForBattle, (RmiID)RmiIDList.RmiID_NotifyReadyForBattle);
        }
        /// <summary>
        /// ID-only message: RmiID_NotifyMachineGunFireStart is the whole content, with no fields
        /// after it.
        /// </summary>
        public bool NotifyMachineGunFireStart(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMachineGunFireStart; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMachineGunFireStart, (RmiID)RmiIDList.RmiID_NotifyMachineGunFireStart);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyMachineGunFireStart 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyMachineGunFireStart(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyMachineGunFireStart; the message stays ID-only.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMachineGunFireStart; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMachineGunFireStart, (RmiID)RmiIDList.RmiID_NotifyMachineGunFireStart);
        }
        /// <summary>
        /// ID-only message carrying RmiID_NotifyMachineGunFireEnd. It is built independently of the
        /// start call, and nothing here pairs the two.
        /// </summary>
        public bool NotifyMachineGunFireEnd(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMachineGunFireEnd; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMachineGunFireEnd, (RmiID)RmiIDList.RmiID_NotifyMachineGunFireEnd);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyMachineGunFireEnd 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyMachineGunFireEnd(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyMachineGunFireEnd; the caller's remotes array is passed on
            // unchanged.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMachineGunFireEnd; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMachineGunFireEnd, (RmiID)RmiIDList.RmiID_NotifyMachineGunFireEnd);
        }

        /// <summary>
        /// ID-only message carrying RmiID_NotifyLaunchSpecialMissile, with no missile data written
        /// after it.
        /// </summary>
        public bool NotifyLaunchSpecialMissile(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyLaunchSpecialMissile; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyLaunchSpecialMissile, (RmiID)RmiIDList.RmiID_NotifyLaunchSpecialMissile);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyLaunchSpecialMissile 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyLaunchSpecialMissile(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyLaunchSpecialMissile, sending the same ID-only message.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyLaunchSpecialMissile; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyLaunchSpecialMissile, (RmiID)RmiIDList.RmiID_NotifyLaunchSpecialMissile);
        }
        /// <summary>
        /// ID-only message carrying RmiID_NotifyLaunchDefaultMissile. The receiver tells it from
        /// the special-missile call only by its ID.
        /// </summary>
        public bool NotifyLaunchDefaultMissile(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyLaunchDefaultMissile; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyLaunchDefaultMissile, (RmiID)RmiIDList.RmiID_NotifyLaunchDefaultMissile);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyLaunchDefaultMissile 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyLaunchDefaultMissile(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyLaunchDefaultMissile, sending the same ID-only message.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyLaunchDefaultMissile; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyLaunchDefaultMissile, (RmiID)RmiIDList.RmiID_NotifyLaunchDefaultMissile);
        }

        /// <summary>
        /// Sends one int after RmiID_NotifyMissileHitResult. For example, nHitResult 0 is written
        /// as 0, with no mapping applied here.
        /// </summary>
        public bool NotifyMissileHitResult(HostID remote, RmiContext rmiContext, int nHitResult)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMissileHitResult; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nHitResult);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMissileHitResult, (RmiID)RmiIDList.RmiID_NotifyMissileHitResult);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyMissileHitResult 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyMissileHitResult(HostID[] remotes, RmiContext rmiContext, int nHitResult)
        {
            // Array overload of NotifyMissileHitResult with the same single int field.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMissileHitResult; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nHitResult);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMissileHitResult, (RmiID)RmiIDList.RmiID_NotifyMissileHitResult);
        }

        /// <summary>
        /// Sends one int HP value. For example, nHP 250 gives RmiID_NotifyRepairHP followed by 250.
        /// The layout matches NotifyCurrentHP, and only the ID tells the two apart.
        /// </summary>
        public bool NotifyRepairHP(HostID remote, RmiContext rmiContext, int nHP)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyRepairHP; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nHP);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyRepairHP, (RmiID)RmiIDList.RmiID_NotifyRepairHP);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyRepairHP 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyRepairHP(HostID[] remotes, RmiContext rmiContext, int nHP)
        {
            // Array overload of NotifyRepairHP with the same single int.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyRepairHP; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nHP);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyRepairHP, (RmiID)RmiIDList.RmiID_NotifyRepairHP);
        }
        /// <summary>
        /// Sends one int HP value after RmiID_NotifyCurrentHP. No clamp to a maximum is made here,
        /// so even a value above NotifyMaxHP's figure is written as given.
        /// </summary>
        public bool NotifyCurrentHP(HostID remote, RmiContext rmiContext, int nHP)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentHP; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nHP);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentHP, (RmiID)RmiIDList.RmiID_NotifyCurrentHP);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCurrentHP 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCurrentHP(HostID[] remotes, RmiContext rmiContext, int nHP)
        {
            // Array overload of NotifyCurrentHP, sending the same single int to every listed host.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentHP; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nHP);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentHP, (RmiID)RmiIDList.RmiID_NotifyCurrentHP);
        }

        /// <summary>
        /// Sends two ints, damage ratio then shield time. For example, (50, 3) is written as the
        /// ID, 50, 3. Neither value is scaled or checked before writing.
        /// </summary>
        public bool NotifyUseMissileShield(HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseMissileShield; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDamageRatio);
            Marshaler.Write(__msg, nShieldTime);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseMissileShield, (RmiID)RmiIDList.RmiID_NotifyUseMissileShield);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUseMissileShield 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUseMissileShield(HostID[] remotes, RmiContext rmiContext, int nDamageRatio, int nShieldTime)
        {
            // Array overload of NotifyUseMissileShield with the same ratio-then-time order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseMissileShield; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDamageRatio);
            Marshaler.Write(__msg, nShieldTime);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseMissileShield, (RmiID)RmiIDList.RmiID_NotifyUseMissileShield);
        }

        /// <summary>
        /// Sends two ints, boost ratio then boost time. For example, (150, 5) is written as the ID,
        /// 150, 5 and sent to {remote}.
        /// </summary>
        public bool NotifyUseBoost(HostID remote, RmiContext rmiContext, int nBoostRatio, int nBoostTime)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseBoost; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nBoostRatio);
            Marshaler.Write(__msg, nBoostTime);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseBoost, (RmiID)RmiIDList.RmiID_NotifyUseBoost);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUseBoost 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUseBoost(HostID[] remotes, RmiContext rmiContext, int nBoostRatio, int nBoostTime)
        {
            // Array overload of NotifyUseBoost with the same two-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseBoost; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nBoostRatio);
            Marshaler.Write(__msg, nBoostTime);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseBoost, (RmiID)RmiIDList.RmiID_NotifyUseBoost);
        }

        /// <summary>
        /// Sends one int duration after RmiID_NotifyUseDodging. For example, 2 is written as 2, and
        /// zero is sent like any other value.
        /// </summary>
        public bool NotifyUseDodging(HostID remote, RmiContext rmiContext, int nDodgingTime)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseDodging; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDodgingTime);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseDodging, (RmiID)RmiIDList.RmiID_NotifyUseDodging);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyUseDodging 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyUseDodging(HostID[] remotes, RmiContext rmiContext, int nDodgingTime)
        {
            // Array overload of NotifyUseDodging with the same single int field.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseDodging; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDodgingTime);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseDodging, (RmiID)RmiIDList.RmiID_NotifyUseDodging);
        }

        /// <summary>
        /// Sends one int charge level after RmiID_NotifyLockOnChargeWarning. For example, level 3
        /// is written as 3, with no bounds applied here.
        /// </summary>
        public bool NotifyLockOnChargeWarning(HostID remote, RmiContext rmiContext, int nLockOnChargeLevel)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyLockOnChargeWarning; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nLockOnChargeLevel);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyLockOnChargeWarning, (RmiID)RmiIDList.RmiID_NotifyLockOnChargeWarning);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyLockOnChargeWarning 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyLockOnChargeWarning(HostID[] remotes, RmiContext rmiContext, int nLockOnChargeLevel)
        {
            // Array overload of NotifyLockOnChargeWarning with the same single int.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyLockOnChargeWarning; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nLockOnChargeLevel);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyLockOnChargeWarning, (RmiID)RmiIDList.RmiID_NotifyLockOnChargeWarning);
        }

        /// <summary>
        /// Sends two ints, aircraft ID then aircraft level. For example, (1002, 7) is written as
        /// the ID, 1002, 7.
        /// </summary>
        public bool NotifySelectAircraft(HostID remote, RmiContext rmiContext, int nAircraftID, int nAircraftLevel)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectAircraft; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nAircraftID);
            Marshaler.Write(__msg, nAircraftLevel);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectAircraft, (RmiID)RmiIDList.RmiID_NotifySelectAircraft);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifySelectAircraft 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifySelectAircraft(HostID[] remotes, RmiContext rmiContext, int nAircraftID, int nAircraftLevel)
        {
            // Array overload of NotifySelectAircraft with the same ID-then-level order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectAircraft; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nAircraftID);
            Marshaler.Write(__msg, nAircraftLevel);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectAircraft, (RmiID)RmiIDList.RmiID_NotifySelectAircraft);
        }

        /// <summary>
        /// Sends three ints in the order machine gun ID, turret level, bullet level. For example,
        /// (30, 4, 2) is written as the ID, 30, 4, 2.
        /// </summary>
        public bool NotifySelectMachinegun(HostID remote, RmiContext rmiContext, int nMachinegunID, int nTurretLevel, int nBulletLevel)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectMachinegun; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMachinegunID);
            Marshaler.Write(__msg, nTurretLevel);
            Marshaler.Write(__msg, nBulletLevel);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectMachinegun, (RmiID)RmiIDList.RmiID_NotifySelectMachinegun);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifySelectMachinegun 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifySelectMachinegun(HostID[] remotes, RmiContext rmiContext, int nMachinegunID, int nTurretLevel, int nBulletLevel)
        {
            // Array overload of NotifySelectMachinegun with the same three-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectMachinegun; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMachinegunID);
            Marshaler.Write(__msg, nTurretLevel);
            Marshaler.Write(__msg, nBulletLevel);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectMachinegun, (RmiID)RmiIDList.RmiID_NotifySelectMachinegun);
        }

        /// <summary>
        /// Sends two ints, missile ID then missile count. For example, (501, 6) is written as the
        /// ID, 501, 6; a count of zero is not rejected.
        /// </summary>
        public bool NotifySelectMissile(HostID remote, RmiContext rmiContext, int nMissileID, int nMissileCount)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectMissile; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMissileID);
            Marshaler.Write(__msg, nMissileCount);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectMissile, (RmiID)RmiIDList.RmiID_NotifySelectMissile);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifySelectMissile 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifySelectMissile(HostID[] remotes, RmiContext rmiContext, int nMissileID, int nMissileCount)
        {
            // Array overload of NotifySelectMissile with the same two-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectMissile; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMissileID);
            Marshaler.Write(__msg, nMissileCount);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectMissile, (RmiID)RmiIDList.RmiID_NotifySelectMissile);
        }

        /// <summary>
        /// Sends three ints in the order turret enchant, fighter enchant, bullet item. For example,
        /// (1, 0, 1) is written as the ID, 1, 0, 1. They are ints rather than flags, so any value
        /// passes.
        /// </summary>
        public bool NotifyBuffState(HostID remote, RmiContext rmiContext, int nUseTurretEnchant, int nUseFighterEnchant, int nUseBulletItem)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyBuffState; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nUseTurretEnchant);
            Marshaler.Write(__msg, nUseFighterEnchant);
            Marshaler.Write(__msg, nUseBulletItem);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyBuffState, (RmiID)RmiIDList.RmiID_NotifyBuffState);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyBuffState 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyBuffState(HostID[] remotes, RmiContext rmiContext, int nUseTurretEnchant, int nUseFighterEnchant, int nUseBulletItem)
        {
            // Array overload of NotifyBuffState with the same three-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyBuffState; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nUseTurretEnchant);
            Marshaler.Write(__msg, nUseFighterEnchant);
            Marshaler.Write(__msg, nUseBulletItem);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyBuffState, (RmiID)RmiIDList.RmiID_NotifyBuffState);
        }

        /// <summary>
        /// Sends two ints, the current max HP first and the original max HP second. For example,
        /// (1200, 1000) is written as the ID, 1200, 1000. No check is made on how the two relate.
        /// </summary>
        public bool NotifyMaxHP(HostID remote, RmiContext rmiContext, int nMaxHP, int nOriginalMaxHP)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMaxHP; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMaxHP);
            Marshaler.Write(__msg, nOriginalMaxHP);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMaxHP, (RmiID)RmiIDList.RmiID_NotifyMaxHP);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyMaxHP 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyMaxHP(HostID[] remotes, RmiContext rmiContext, int nMaxHP, int nOriginalMaxHP)
        {
            // Array overload of NotifyMaxHP with the same two-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyMaxHP; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMaxHP);
            Marshaler.Write(__msg, nOriginalMaxHP);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyMaxHP, (RmiID)RmiIDList.RmiID_NotifyMaxHP);
        }

        /// <summary>
        /// Sends one int after RmiID_NotifyCurrentMovement; the value is written as given.
        /// </summary>
        public bool NotifyCurrentMovement(HostID remote, RmiContext rmiContext, int nMovement)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentMovement; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMovement);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentMovement, (RmiID)RmiIDList.RmiID_NotifyCurrentMovement);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCurrentMovement 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCurrentMovement(HostID[] remotes, RmiContext rmiContext, int nMovement)
        {
            // Array overload of NotifyCurrentMovement with the same single int.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentMovement; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nMovement);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentMovement, (RmiID)RmiIDList.RmiID_NotifyCurrentMovement);
        }

        /// <summary>
        /// Sends one int after RmiID_NotifyCurrentPilotage; no range is enforced before writing.
        /// </summary>
        public bool NotifyCurrentPilotage(HostID remote, RmiContext rmiContext, int nPilotage)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentPilotage; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nPilotage);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentPilotage, (RmiID)RmiIDList.RmiID_NotifyCurrentPilotage);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCurrentPilotage 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCurrentPilotage(HostID[] remotes, RmiContext rmiContext, int nPilotage)
        {
            // Array overload of NotifyCurrentPilotage with the same single int field.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentPilotage; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nPilotage);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentPilotage, (RmiID)RmiIDList.RmiID_NotifyCurrentPilotage);
        }

        /// <summary>
        /// Sends one int after RmiID_NotifyCurrentMissileDodgePossibility. For example, 25 is
        /// written as 25, with no conversion to a fraction in this method.
        /// </summary>
        public bool NotifyCurrentMissileDodgePossibility(HostID remote, RmiContext rmiContext, int nDodgePossibility)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentMissileDodgePossibility; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDodgePossibility);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentMissileDodgePossibility, (RmiID)RmiIDList.RmiID_NotifyCurrentMissileDodgePossibility);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCurrentMissileDodgePossibility 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCurrentMissileDodgePossibility(HostID[] remotes, RmiContext rmiContext, int nDodgePossibility)
        {
            // Array overload of NotifyCurrentMissileDodgePossibility with the same single int.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentMissileDodgePossibility; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nDodgePossibility);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentMissileDodgePossibility, (RmiID)RmiIDList.RmiID_NotifyCurrentMissileDodgePossibility);
        }

        /// <summary>
        /// Sends one int after RmiID_NotifyCurrentGearCost; the value goes out exactly as passed.
        /// </summary>
        public bool NotifyCurrentGearCost(HostID remote, RmiContext rmiContext, int nGearCost)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentGearCost; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nGearCost);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentGearCost, (RmiID)RmiIDList.RmiID_NotifyCurrentGearCost);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCurrentGearCost 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCurrentGearCost(HostID[] remotes, RmiContext rmiContext, int nGearCost)
        {
            // Array overload of NotifyCurrentGearCost with the same single int field.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentGearCost; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nGearCost);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentGearCost, (RmiID)RmiIDList.RmiID_NotifyCurrentGearCost);
        }

        /// <summary>
        /// ID-only message: RmiID_NotifyCompleteBattleInfoSending with no fields after it.
        /// </summary>
        public bool NotifyCompleteBattleInfoSending(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCompleteBattleInfoSending; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCompleteBattleInfoSending, (RmiID)RmiIDList.RmiID_NotifyCompleteBattleInfoSending);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyCompleteBattleInfoSending 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyCompleteBattleInfoSending(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyCompleteBattleInfoSending, sending the same ID-only message.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCompleteBattleInfoSending; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCompleteBattleInfoSending, (RmiID)RmiIDList.RmiID_NotifyCompleteBattleInfoSending);
        }

        /// <summary>
        /// Sends two ints, turret damage then missile damage. For example, (80, 300) is written as
        /// the ID, 80, 300.
        /// </summary>
        public bool NotifyDamageInfo(HostID remote, RmiContext rmiContext, int nTurretDamage, int nMissileDamage)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyDamageInfo; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nTurretDamage);
            Marshaler.Write(__msg, nMissileDamage);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyDamageInfo, (RmiID)RmiIDList.RmiID_NotifyDamageInfo);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyDamageInfo 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyDamageInfo(HostID[] remotes, RmiContext rmiContext, int nTurretDamage, int nMissileDamage)
        {
            // Array overload of NotifyDamageInfo with the same two-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyDamageInfo; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nTurretDamage);
            Marshaler.Write(__msg, nMissileDamage);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyDamageInfo, (RmiID)RmiIDList.RmiID_NotifyDamageInfo);
        }

        /// <summary>
        /// The only call here that mixes types: an int followed by a string. For example, (2, "on")
        /// is written as the ID, 2, "on".
        /// </summary>
        public bool NotifyGeneralInfo(HostID remote, RmiContext rmiContext, int nInfoType, string strInfoValue)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyGeneralInfo; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            // The int must precede the string, and the receiver has to read an int and then a
            // string in that order.
            Marshaler.Write(__msg, nInfoType);
            Marshaler.Write(__msg, strInfoValue);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyGeneralInfo, (RmiID)RmiIDList.RmiID_NotifyGeneralInfo);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyGeneralInfo 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyGeneralInfo(HostID[] remotes, RmiContext rmiContext, int nInfoType, string strInfoValue)
        {
            // Array overload of NotifyGeneralInfo with the same int-then-string layout.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyGeneralInfo; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nInfoType);
            Marshaler.Write(__msg, strInfoValue);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyGeneralInfo, (RmiID)RmiIDList.RmiID_NotifyGeneralInfo);
        }
        /// <summary>
        /// ID-only message carrying RmiID_NotifyRetreatBattle, with no further data.
        /// </summary>
        public bool NotifyRetreatBattle(HostID remote, RmiContext rmiContext)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyRetreatBattle; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyRetreatBattle, (RmiID)RmiIDList.RmiID_NotifyRetreatBattle);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifyRetreatBattle 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifyRetreatBattle(HostID[] remotes, RmiContext rmiContext)
        {
            // Array overload of NotifyRetreatBattle, sending the same ID-only message.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyRetreatBattle; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyRetreatBattle, (RmiID)RmiIDList.RmiID_NotifyRetreatBattle);
        }

        /// <summary>
        /// Sends three ints: aircraft ID, aircraft level, then strAircraftSkin. For example, (1002,
        /// 7, 3) is written as the ID, 1002, 7, 3.
        /// </summary>
        public bool NotifySelectAircraftSkin(HostID remote, RmiContext rmiContext, int nAircraftID, int nAircraftLevel, int strAircraftSkin)
        {
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectAircraftSkin; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nAircraftID);
            Marshaler.Write(__msg, nAircraftLevel);
            // strAircraftSkin is declared int, so this call resolves to the int Write overload,
            // and the receiver must read an int in this third position.
            Marshaler.Write(__msg, strAircraftSkin);

            HostID[] remotes = new HostID[1] { remote };
            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectAircraftSkin, (RmiID)RmiIDList.RmiID_NotifySelectAircraftSkin);

        }
        /// <summary>
        /// <para>Proud.RmiContext 를 참조하는 NotifySelectAircraftSkin 오버로드입니다.</para>
        /// <para>(Summary inherited from stub)</para>
        /// </summary>
        ///
        public bool NotifySelectAircraftSkin(HostID[] remotes, RmiContext rmiContext, int nAircraftID, int nAircraftLevel, int strAircraftSkin)
        {
            // Array overload of NotifySelectAircraftSkin with the same three-int order.
            Message __msg;

            RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifySelectAircraftSkin; // Send RMI ID
            __msg = new Message();
            __msg.Write(__rmiID);
            Marshaler.Write(__msg, nAircraftID);
            Marshaler.Write(__msg, nAircraftLevel);
            Marshaler.Write(__msg, strAircraftSkin);

            return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifySelectAircraftSkin, (RmiID)RmiIDList.RmiID_NotifySelectAircraftSkin);
        }

        /// <summary>
        /// Sends one string after RmiID_NotifyOsType to one host; OsInfo is written without checks.
        /// </summary>
        public bool NotifyOsType( HostID remote, RmiContext rmiContext , string OsInfo )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyOsType; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,OsInfo);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyOsType, (RmiID)RmiIDList.RmiID_NotifyOsType);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyOsType 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyOsType(HostID[] remotes,RmiContext rmiContext, string OsInfo)
        {
            // Array overload of NotifyOsType with the same one-string payload.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyOsType; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,OsInfo);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyOsType, (RmiID)RmiIDList.RmiID_NotifyOsType);						
		}		
        /// <summary>
        /// Sends one int after RmiID_NotifyIsTurretEnchantByContributionPoint. It travels as an
        /// int, so values other than 0 or 1 are written unchanged.
        /// </summary>
        public bool NotifyIsTurretEnchantByContributionPoint( HostID remote, RmiContext rmiContext, int nIsTurretEnchantByContributionPoint )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyIsTurretEnchantByContributionPoint; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nIsTurretEnchantByContributionPoint);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyIsTurretEnchantByContributionPoint, (RmiID)RmiIDList.RmiID_NotifyIsTurretEnchantByContributionPoint);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyIsTurretEnchantByContributionPoint 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyIsTurretEnchantByContributionPoint(HostID[] remotes, RmiContext rmiContext, int nIsTurretEnchantByContributionPoint)
        {
            // Array overload of NotifyIsTurretEnchantByContributionPoint with the same single int.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyIsTurretEnchantByContributionPoint; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nIsTurretEnchantByContributionPoint);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyIsTurretEnchantByContributionPoint, (RmiID)RmiIDList.RmiID_NotifyIsTurretEnchantByContributionPoint);						
		}		
        /// <summary>
        /// Same two-int layout as NotifyUseMissileShield, damage ratio then shield time, but under
        /// its own ID. For example, (40, 5) is written as the ID, 40, 5.
        /// </summary>
        public bool NotifyUseTurretShield( HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseTurretShield; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nDamageRatio);
			Marshaler.Write(__msg,nShieldTime);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseTurretShield, (RmiID)RmiIDList.RmiID_NotifyUseTurretShield);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyUseTurretShield 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyUseTurretShield(HostID[] remotes, RmiContext rmiContext, int nDamageRatio, int nShieldTime)
        {
            // Array overload of NotifyUseTurretShield with the same ratio-then-time order.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseTurretShield; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nDamageRatio);
			Marshaler.Write(__msg,nShieldTime);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseTurretShield, (RmiID)RmiIDList.RmiID_NotifyUseTurretShield);						
		}		
		/// <summary>
		/// Sends one int duration after RmiID_NotifyUseTurretDamageEnchant. Four enchant calls
		/// share this one-int shape and differ only in their ID.
		/// </summary>
		public bool NotifyUseTurretDamageEnchant( HostID remote, RmiContext rmiContext, int nEnchantTime )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseTurretDamageEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseTurretDamageEnchant, (RmiID)RmiIDList.RmiID_NotifyUseTurretDamageEnchant);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyUseTurretDamageEnchant 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyUseTurretDamageEnchant(HostID[] remotes, RmiContext rmiContext, int nEnchantTime)
        {
            // Array overload of NotifyUseTurretDamageEnchant with the same single int.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseTurretDamageEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseTurretDamageEnchant, (RmiID)RmiIDList.RmiID_NotifyUseTurretDamageEnchant);						
		}		
		/// <summary>
		/// Sends one int duration after RmiID_NotifyUseMissileDamageEnchant. For example, 10 is
		/// written as 10.
		/// </summary>
		public bool NotifyUseMissileDamageEnchant( HostID remote, RmiContext rmiContext, int nEnchantTime )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseMissileDamageEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseMissileDamageEnchant, (RmiID)RmiIDList.RmiID_NotifyUseMissileDamageEnchant);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyUseMissileDamageEnchant 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyUseMissileDamageEnchant(HostID[] remotes, RmiContext rmiContext, int nEnchantTime)
        {
            // Array overload of NotifyUseMissileDamageEnchant with the same single int.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseMissileDamageEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseMissileDamageEnchant, (RmiID)RmiIDList.RmiID_NotifyUseMissileDamageEnchant);						
		}		
		/// <summary>
		/// Sends one int duration after RmiID_NotifyUseTurretCriticalPossibilityEnchant, with no
		/// range check.
		/// </summary>
		public bool NotifyUseTurretCriticalPossibilityEnchant( HostID remote, RmiContext rmiContext, int nEnchantTime )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseTurretCriticalPossibilityEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseTurretCriticalPossibilityEnchant, (RmiID)RmiIDList.RmiID_NotifyUseTurretCriticalPossibilityEnchant);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyUseTurretCriticalPossibilityEnchant 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyUseTurretCriticalPossibilityEnchant(HostID[] remotes, RmiContext rmiContext, int nEnchantTime)
        {
            // Array overload of NotifyUseTurretCriticalPossibilityEnchant with the same single
            // int.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseTurretCriticalPossibilityEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseTurretCriticalPossibilityEnchant, (RmiID)RmiIDList.RmiID_NotifyUseTurretCriticalPossibilityEnchant);						
		}		
		/// <summary>
		/// Sends one int duration after RmiID_NotifyUseMissileCriticalPossibilityEnchant; only the
		/// ID separates it from the other enchant calls.
		/// </summary>
		public bool NotifyUseMissileCriticalPossibilityEnchant( HostID remote, RmiContext rmiContext, int nEnchantTime )
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseMissileCriticalPossibilityEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseMissileCriticalPossibilityEnchant, (RmiID)RmiIDList.RmiID_NotifyUseMissileCriticalPossibilityEnchant);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyUseMissileCriticalPossibilityEnchant 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyUseMissileCriticalPossibilityEnchant(HostID[] remotes, RmiContext rmiContext, int nEnchantTime)
        {
            // Array overload of NotifyUseMissileCriticalPossibilityEnchant with the same single
            // int.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyUseMissileCriticalPossibilityEnchant; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nEnchantTime);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyUseMissileCriticalPossibilityEnchant, (RmiID)RmiIDList.RmiID_NotifyUseMissileCriticalPossibilityEnchant);						
		}		
        /// <summary>
        /// Sends two ints, pilot card ID then pilot card level. For example, (77, 3) is written as
        /// the ID, 77, 3.
        /// </summary>
        public bool NotifyCurrentPilotCardInfo(HostID remote, RmiContext rmiContext , int nPilotCardID , int nPilotCardLevel)
        {
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentPilotCardInfo; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nPilotCardID);
			Marshaler.Write(__msg,nPilotCardLevel);

			HostID[] remotes = new HostID[1] {remote};
			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentPilotCardInfo, (RmiID)RmiIDList.RmiID_NotifyCurrentPilotCardInfo);		
						
		}
		/// <summary>
		/// <para>Proud.RmiContext 를 참조하는 NotifyCurrentPilotCardInfo 오버로드입니다.</para>
		/// <para>(Summary inherited from stub)</para>
		/// </summary>
		///
		public bool NotifyCurrentPilotCardInfo(HostID[] remotes,RmiContext rmiContext, int nPilotCardID, int nPilotCardLevel)
        {
            // Array overload of NotifyCurrentPilotCardInfo with the same ID-then-level order.
            Message __msg;
		
			RmiID __rmiID = (RmiID)RmiIDList.RmiID_NotifyCurrentPilotCardInfo; // Send RMI ID
			__msg = new Message();
			__msg.Write(__rmiID);
			Marshaler.Write(__msg,nPilotCardID);
			Marshaler.Write(__msg,nPilotCardLevel);

			return base.RmiSend(remotes, rmiContext, __msg, RmiName_NotifyCurrentPilotCardInfo, (RmiID)RmiIDList.RmiID_NotifyCurrentPilotCardInfo);						
		}		

        /// <summary>
        /// Lets the RmiProxy base query this proxy's ID set. It returns the table held by Common
        /// rather than one built in this class, so the IDs written by the send methods are looked
        /// up there.
        /// </summary>
        public override Nettention.Proud.RmiID[] GetRmiIDList      
        {
            get { return Common.RmiIDList; }
        }
		
		/// <summary>
		/// Reports Common's stored count as is. Nothing in this class computes it from the array,
		/// so the count and the list agree only if Common keeps them in step.
		/// </summary>
		public override int GetRmiIDListCount
		{
			get { return Common.RmiIDListCount; }
		}
    }
}
