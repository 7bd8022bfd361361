/*
 * Runs one randomly chosen battle mission per match and records whether the player won it.
 * MissionStart resets state and, outside tutorials, draws mission numbers until
 * CheckMissionAvailabe accepts one. GetMission then builds a Mission whose onUpdate and
 * onLastUpdate closures poll GameManager counters. Update calls onUpdate every frame, and
 * FinalUpdate must be called once the battle ends to run onLastUpdate and fail any mission still
 * unfinished. Every outcome goes through SetMissionResult, which sets mIsSuccess, the flag that
 * IsWin and both reward getters read.
 */
using UnityEngine;

public class MissionUI : MonoBehaviour {

	/// <summary>
	/// Holds one mission's callbacks and its finished flag; the owning MissionUI decides when each
	/// callback runs.
	/// </summary>
	public class Mission {
		public delegate void OnUpdate();
		public delegate void OnLastUpdate();

		public bool IsFinished;
		public OnUpdate onUpdate;
		public OnLastUpdate onLastUpdate;
		
		public void Update(){
			if(onUpdate != null){
				onUpdate();
			}
		}
		
		public void LastUpdate(){
			if(onLastUpdate != null){
				onLastUpdate();
			}
		}
		
		/// <summary>
		/// Clearing onUpdate stops further per-frame checks once a result is set, so a later frame
		/// cannot overturn it. onLastUpdate is kept, but FinalUpdate skips it because IsFinished is
		/// now true.
		/// </summary>
		public void Finish(){
			IsFinished = true;
			onUpdate = null;
		}
	}
	
	public UILabel MissionLabel;
	public GameObject SuccessObj;
	
	/// <summary>
	/// Upper bound for the random draw, where it is exclusive, and inclusive bound for
	/// ForceMissionNumber; with 20 the draw yields 1 to 19.
	/// </summary>
	public int MaxMissionNumber = 20; // for test
	/// <summary>
	/// When between 1 and MaxMissionNumber, this replaces the drawn number inside GetMission, after
	/// the availability check, so the forced mission skips that check while the label and rewards
	/// use it; 0 keeps the draw.
	/// </summary>
	public int ForceMissionNumber;

	public bool LevelReqEnable = true;
	string ArchivementID = string.Empty;
	
	/// <summary>
	/// Current mission, its number and its result. MissionStart resets all three, and while the
	/// mission is null, Update and FinalUpdate do nothing and both reward getters return 0.
	/// </summary>
	private Mission mCurrentMission;
	private int mCurrentMissionNumber;
	private bool mIsSuccess;
	
	int GetMissionNumber()
	{
		return mCurrentMissionNumber;
	}

	// Use this for initialization
	void Start () {
	}
	
	public void ResetUI()
	{
	}
	
	/// <summary>
	/// Must run before each battle. For a tutorial no mission is created, so IsWin stays false and
	/// both rewards return 0.
	/// </summary>
	public void MissionStart(bool isTutorial)
	{
		print("Mission Start!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		mCurrentMission = null;
		mCurrentMissionNumber = 0;
		mIsSuccess = false;
		
		MissionLabel.text = string.Empty;
		
		if(isTutorial == false) {
			GetRandomMissionOnStart();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the mission has finished, its Update does nothing because Finish cleared onUpdate.
		if(mCurrentMission != null)
		{
			mCurrentMission.Update();
			if(gameObject.activeInHierarchy == false) {
				StopAllCoroutines();
			}
		}
	}
	
	/// <summary>
	/// Call once after the battle ends. onLastUpdate may record a success; if the mission is still
	/// unfinished afterwards, including missions with no end check, a failure is recorded.
	/// </summary>
	public void FinalUpdate()
	{
		if(mCurrentMission != null && mCurrentMission.IsFinished == false) {
			mCurrentMission.LastUpdate();
			
			if(mCurrentMission.IsFinished == false) {
				SetMissionResult(mCurrentMission, false); // Mission Fail
			}
		}
	}
	
	public bool IsWin()
	{
		return mIsSuccess;
	}
	
	/// <summary>
	/// Keeps drawing numbers until one passes CheckMissionAvailabe; the check may also rewrite the
	/// number, as a draw of 1 becomes 2.
	/// </summary>
	void GetRandomMissionOnStart()
	{
		int myLevel = PlayerInfomation.Instance.Level;
		while(true)
		{
			// The int overload of Random.Range excludes its upper bound, so MaxMissionNumber
			// itself is never drawn.
			mCurrentMissionNumber = Random.Range(1, MaxMissionNumber);
			
			bool available = CheckMissionAvailabe();
			if(available)
				break;
		}
		
		if(LevelReqEnable == false) {
			PlayerInfomation.Instance.Level = myLevel;
		}

		mCurrentMission = GetMission();
		
		// Mission text keys start at 5000 for mission 1, so mission 4 reads key 5003. When the key
		// is absent the label shows the literal text null.
		int missionKey = mCurrentMissionNumber + 5000 - 1;
		
		string missionText = "null";
		if( StringDictionary.IsContain(missionKey) ) {
			missionText = string.Format(StringDictionary.GetString(missionKey));
		}
		
		MissionLabel.text = missionText;
	}
	
	/// <summary>
	/// Gold is paid only after a successful non-boss mission; a boss battle, no mission or a failed
	/// mission gives 0. Reward keys start at 50000 for mission 1, so mission 12 reads key 50011.
	/// </summary>
	public int GetMissionGoldReward(bool IsBoss = false)
	{
		if (IsBoss) {
			return 0;
		}
		
		if(mCurrentMission != null)
		{
			int missionKey = GetMissionNumber() + 50000 - 1;
			if(mIsSuccess)
				return DataTable.Instance.m_mapRewardMission[missionKey].MissionGoldReward;
			else
				return 0;
		}
		
		return 0;
	}

	/// <summary>
	/// Same rules and key as the gold reward, reading the experience value instead.
	/// </summary>
	public int GetMissionExpReward(bool IsBoss = false)
	{
		if (IsBoss) {
			return 0;
		}
		
		if(mCurrentMission != null)
		{
			int missionKey = GetMissionNumber() + 50000 - 1;
			if(mIsSuccess)
				return DataTable.Instance.m_mapRewardMission[missionKey].MissionExpReward;
			else
				return 0;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Decides whether a drawn number may be used, from the battle type and the player's level. A
	/// number with no case, such as anything above 26, counts as available.
	/// </summary>
	bool CheckMissionAvailabe()
	{
		print("CheckMissionAvailabe : " + mCurrentMissionNumber);
		switch(mCurrentMissionNumber)
		{
		// Missions 1 and 2 are only allowed in boss NPC battles, and either draw is rewritten to
		// 2.
		case 1:
		case 2:
		{
			if(GameManager.Instance.IsBossNPCBattle == false) {
				return false;
			} else {
				mCurrentMissionNumber = 2;
			}
		}
		break;
		
		case 3:
			break;
			
		case 4:
			if(PlayerInfomation.Instance.Level < 10) {
				return false;
			}
			break;
			
		case 5:
			if(PlayerInfomation.Instance.Level < 20) {
				return false;
			}
			break;
			
		// Missions 6 to 9 are rejected on every draw; they can still be set through
		// ForceMissionNumber.
		case 6:
			return false;
			
		case 7:
			return false;

		case 8:
			return false;
			
		case 9:
			return false;
			
		case 10:
			if(PlayerInfomation.Instance.Level < 5) {
				return false;
			}
			break;

		case 11:
			if(PlayerInfomation.Instance.Level < 10) {
				return false;
			}
			break;
			
		case 12:
			if(PlayerInfomation.Instance.Level < 15) {
				return false;
			}
			break;
			
		case 13:
			if(PlayerInfomation.Instance.Level < 15) {
				return false;
			}
			break;
			
		// Mission 14 needs a non-single game mode, an enemy level above the player's and a player
		// level of at least 5. For example, a level 8 player facing a level 8 enemy is rejected.
		case 14:
			if (GameManager.Instance.IsCurrentSingleGameMode) {
				return false;
			}
			if (GameManager.Instance.CurrentEnemyLevel <= PlayerInfomation.Instance.Level ) {
				return false;
			}
			if(PlayerInfomation.Instance.Level < 5) {
				return false;
			}
			break;
			
		case 15:
			break;
		
		// Missions 16 and 17 are rejected on every draw, like 6 to 9.
		case 16:
			return false;
			
		case 17:
			return false;
			
		case 18:
			break;
			
		case 19:
			if(PlayerInfomation.Instance.Level < 10) {
				return false;
			}
			break;

		case 20:
			if(PlayerInfomation.Instance.Level < 20) {
				return false;
			}
			break;

		case 21:
			if(PlayerInfomation.Instance.Level < 1) {
				return false;
			}
			break;

		case 22:
			if(PlayerInfomation.Instance.Level < 10) {
				return false;
			}
			break;
			
		case 23:
			if(PlayerInfomation.Instance.Level < 20) {
				return false;
			}
			break;

		case 24:
			if(PlayerInfomation.Instance.Level < 1) {
				return false;
			}
			break;
			
		case 25:
			if(PlayerInfomation.Instance.Level < 10) {
				return false;
			}
			break;

		case 26:
			if(PlayerInfomation.Instance.Level < 20) {
				return false;
			}
			break;

        default:
            break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Builds the Mission for mCurrentMissionNumber by attaching closures that read GameManager
	/// state each time they are called. Success calls pass an achievement ID; failure calls pass
	/// none.
	/// </summary>
	Mission GetMission()
	{
		Mission mission = new Mission();

		if(ForceMissionNumber > 0 && ForceMissionNumber <= MaxMissionNumber)
		{
			mCurrentMissionNumber = ForceMissionNumber;
		}
		
		switch(mCurrentMissionNumber)
		{
		// Missions 1 and 2 get no callbacks, so they end only in FinalUpdate, which records a
		// failure.
		case 1:
		case 2:
			break;
			
		case 3:
		case 4:
		case 5:
		{
			// The hit target depends on the turret's fire type, so PlayerTurretScript must be set
			// before this runs. Bullets need targets of 100, 200 or 300 for missions 3, 4 and 5;
			// other fire types need 15, 30 or 45.
			int missionCount = 100;
			if(GameManager.Instance.PlayerTurretScript.GunFireType == GunFireType.Bullet)
			{
				if(mCurrentMissionNumber <= 3) {
					missionCount = 100;
				}
				if(mCurrentMissionNumber == 4) {
					missionCount = 200;
				}
				if(mCurrentMissionNumber == 5) {
					missionCount = 300;
				}
			}
			else
			{
				if(mCurrentMissionNumber <= 3) {
					missionCount = 15;
				}
				if(mCurrentMissionNumber == 4) {
					missionCount = 30;
				}
				if(mCurrentMissionNumber == 5) {
					missionCount = 45;
				}
			}
			
			mission.onUpdate = () => {
				// The test is strictly greater, so with a target of 100 the mission succeeds on
				// the 101st hit. mCurrentMissionNumber is read from the field each time the
				// closure runs, not captured.
				if(GameManager.Instance.PlayerHitCount > missionCount)	{
					LogManager.ShowLog("!********! Update Mission : " + mCurrentMissionNumber 
						+ "  HitCount:" + GameManager.Instance.PlayerHitCount
						+ "  MissionCount:" + missionCount
						); 
					
					if(mCurrentMissionNumber <= 3) {
						string achievementID =  "com.privetor.metalskies.ach.002";
						achievementID = "ACHIEVEMENT_ID_002";
						SetMissionResult(mission, true, achievementID);
					}
					if(mCurrentMissionNumber == 4) {
						string achievementID =  "com.privetor.metalskies.ach.003";
						achievementID = "ACHIEVEMENT_ID_003";
						SetMissionResult(mission, true, achievementID);
					}
					if(mCurrentMissionNumber == 5) {
						string achievementID =  "com.privetor.metalskies.ach.004";
						achievementID = "ACHIEVEMENT_ID_004";
						SetMissionResult(mission, true, achievementID);
					}
				} 
			};
		}
		break;
		
		case 6:
		{
			// Adds up the remaining bullets of the left, right and every extra gun, and the
			// mission succeeds once the total is 0. Without a turret script the total stays 0.
			mission.onUpdate = () => {
				int turrentBulletCount = 0;
				if(GameManager.Instance.PlayerTurretScript != null)
				{
					turrentBulletCount += GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletCount;
					turrentBulletCount += GameManager.Instance.PlayerTurretScript.RightGunFire.BulletCount;
					foreach(var gunfire in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
					{
						turrentBulletCount += gunfire.BulletCount;
					}
				}
				
				if (turrentBulletCount == 0) {
					string achievementID =  "com.privetor.metalskies.ach.005";
					achievementID = "ACHIEVEMENT_ID_005";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		case 7:
		{
			// Firing any missile fails mission 7 at once. Otherwise the end check needs a win with
			// the missile count still at 0.
			mission.onUpdate = () => {
				if(GameManager.Instance.PlayerMissileFireCount > 0){
					SetMissionResult(mission, false); // Mission Fail
				}
			};
			
			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle && GameManager.Instance.PlayerMissileFireCount == 0) {
					string achievementID =  "com.privetor.metalskies.ach.006";
					achievementID = "ACHIEVEMENT_ID_006";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;
		
		case 8:
		{
			// Missions 8 and 9 are judged only at the end: a win where the final blow came from a
			// missile, or from bullets for mission 9.
			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle && GameManager.Instance.EnemyFinalDamagedByMissile){
					string achievementID =  "com.privetor.metalskies.ach.007";
					achievementID = "ACHIEVEMENT_ID_007";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		case 9:
		{
			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle
						&& GameManager.Instance.EnemyFinalDamagedByBullet){
					string achievementID =  "com.privetor.metalskies.ach.008";
					achievementID = "ACHIEVEMENT_ID_008";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		
		case 10:
		{
			// Missions 10 and 11 succeed as soon as a missile hits the trunk, or the wings for
			// mission 11.
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedTrunkByMissile){
					string achievementID =  "com.privetor.metalskies.ach.009";
					achievementID = "ACHIEVEMENT_ID_009";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		case 11:
		{
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedWingsByMissile){
					string achievementID =  "com.privetor.metalskies.ach.010";
					achievementID = "ACHIEVEMENT_ID_010";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		case 12:
		{
			// Missions 12 and 13 fail when a missile hits the trunk, or the wings for mission 13.
			// Otherwise they succeed at the end on a win.
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedTrunkByMissile){
					SetMissionResult(mission, false); // Mission Fail
				}
			};
			
			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle) {
					string achievementID =  "com.privetor.metalskies.ach.011";
					achievementID = "ACHIEVEMENT_ID_011";
					SetMissionResult(mission, true, achievementID);
				} 
			};
		}
		break;
		
		case 13:
		{
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedWingsByMissile){
					SetMissionResult(mission, false); // Mission Fail
				}
			};
			
			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle) {
					string achievementID =  "com.privetor.metalskies.ach.012";
					achievementID = "ACHIEVEMENT_ID_012";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		case 14:
		{
			// Mission 14 has no per-frame check and succeeds at the end on any win.
			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle) {
					string achievementID =  "com.privetor.metalskies.ach.013";
					achievementID = "ACHIEVEMENT_ID_013";
					SetMissionResult(mission, true, achievementID);
				} 
			};
		}
		break;

		case 15:
		{
			mission.onUpdate = () => {
				// Succeeds once the enemy has lost at least 5000 HP, measured as max HP minus
				// current HP. For example, max 12000 and current 7000 gives exactly 5000 and
				// succeeds.
				if(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP - 
						GameManager.Instance.EnemyAircraftScript.AirCraftHP >= 5000){
					string achievementID =  "com.privetor.metalskies.ach.014"; 
					achievementID = "ACHIEVEMENT_ID_014";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;
		
		case 16:
		{
			// Missions 16 and 17 fail on any missile or bullet hit to the trunk, or to the wings
			// for mission 17. Otherwise they succeed at the end on a win.
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedTrunkByMissile 
						|| GameManager.Instance.EnemyDamagedTrunkByBulletCount > 0){
					SetMissionResult(mission, false); 
				}
			};

			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle) {
					string achievementID =  "com.privetor.metalskies.ach.015";
					achievementID = "ACHIEVEMENT_ID_015";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;
		
		case 17:
		{
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedWingsByMissile || GameManager.Instance.EnemyDamagedWingsByBulletCount > 0){
					SetMissionResult(mission, false); 
				}
			};

			mission.onLastUpdate = () => {
				if(GameManager.Instance.IsPlayerWinOnBattle) {
					string achievementID =  "com.privetor.metalskies.ach.016";
					achievementID = "ACHIEVEMENT_ID_016";
					SetMissionResult(mission, true, achievementID);
				} 
			};
		}
		break;
		
		case 18:
		case 19:
		case 20:
		{
			// Wing-hit targets for missions 18, 19 and 20 are 50, 100 and 150 with bullets and 8,
			// 15 and 22 otherwise. The test is at least, so reaching the target exactly succeeds.
			int missionCount = 50;
			if (GameManager.Instance.PlayerTurretScript.GunFireType == GunFireType.Bullet) {
				if(mCurrentMissionNumber == 18) {
					missionCount = 50;
				}
				if(mCurrentMissionNumber == 19) {
					missionCount = 100;
				}
				if(mCurrentMissionNumber == 20) {
					missionCount = 150;
				}
			} else {
				if(mCurrentMissionNumber == 18) {
					missionCount = 8;
				}
				if(mCurrentMissionNumber == 19) {
					missionCount = 15;
				}
				if(mCurrentMissionNumber == 20) {
					missionCount = 22;
				}
			}
			
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedWingsByBulletCount >= missionCount) {
					if(mCurrentMissionNumber == 18)
					{
						string achievementID =  "com.privetor.metalskies.ach.017";
						achievementID = "ACHIEVEMENT_ID_017";
						SetMissionResult(mission, true, achievementID);
					}
					if(mCurrentMissionNumber == 19)
					{
						string achievementID =  "com.privetor.metalskies.ach.018";
						achievementID = "ACHIEVEMENT_ID_018";
						SetMissionResult(mission, true, achievementID);
					}
					if(mCurrentMissionNumber == 20)
					{
						string achievementID =  "com.privetor.metalskies.ach.019";
						achievementID = "ACHIEVEMENT_ID_019";
						SetMissionResult(mission, true, achievementID);
					}
				}
			};
		}
		break;
		
		case 21:
		case 22:
		case 23:
		{
			// Same targets as missions 18 to 20, counted on bullet hits to the trunk for missions
			// 21 to 23.
			int missionCount = 50;
			if (GameManager.Instance.PlayerTurretScript.GunFireType == GunFireType.Bullet) {
				if(mCurrentMissionNumber == 21) {
					missionCount = 50;
				}
				if(mCurrentMissionNumber == 22) {
					missionCount = 100;
				}
				if(mCurrentMissionNumber == 23) {
					missionCount = 150;
				}
			} else {
				if(mCurrentMissionNumber == 21) {
					missionCount = 8;
				}
				if(mCurrentMissionNumber == 22) {
					missionCount = 15;
				}
				if(mCurrentMissionNumber == 23) {
					missionCount = 22;
				}
			}
			
			mission.onUpdate = () => {
				if(GameManager.Instance.EnemyDamagedTrunkByBulletCount >= missionCount) {
					if(mCurrentMissionNumber == 21)
					{
						string achievementID =  "com.privetor.metalskies.ach.020";
						achievementID = "ACHIEVEMENT_ID_020";
						SetMissionResult(mission, true, achievementID);
					}
					if(mCurrentMissionNumber == 22)
					{
						string achievementID =  "com.privetor.metalskies.ach.021";
						achievementID = "ACHIEVEMENT_ID_021";
						SetMissionResult(mission, true, achievementID);
					}
					if(mCurrentMissionNumber == 23)
					{
						string achievementID =  "com.privetor.metalskies.ach.022";
						achievementID = "ACHIEVEMENT_ID_022";
						SetMissionResult(mission, true, achievementID);
					}
				}
			};
		}
		break;
		
		case 24:
		{
			// Missions 24, 25 and 26 fail on the first missed missile. They succeed once missile
			// hits exceed 0, 1 or 2, that is after 1, 2 or 3 hits.
			mission.onUpdate = () => { 
				if(GameManager.Instance.PlayerMissileMissCount > 0){
					SetMissionResult(mission, false); // Mission Fail
				}
				if(GameManager.Instance.PlayerMissileHitCount > 0) {
					string achievementID =  "com.privetor.metalskies.ach.023";
					achievementID = "ACHIEVEMENT_ID_023";
					SetMissionResult(mission, true, achievementID);
				} 
			};
		}
		break;
		
		case 25:
		{
			mission.onUpdate = () => {
				if(GameManager.Instance.PlayerMissileMissCount > 0){
					SetMissionResult(mission, false); // Mission Fail
				}
				if(GameManager.Instance.PlayerMissileHitCount > 1) {
					string achievementID =  "com.privetor.metalskies.ach.024";
					achievementID = "ACHIEVEMENT_ID_024";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;
		
		case 26:
		{
			mission.onUpdate = () => {
				if(GameManager.Instance.PlayerMissileMissCount > 0){
					SetMissionResult(mission, false); // Mission Fail
				}
				if(GameManager.Instance.PlayerMissileHitCount > 2) {
					string achievementID =  "com.privetor.metalskies.ach.025";
					achievementID = "ACHIEVEMENT_ID_025";
					SetMissionResult(mission, true, achievementID);
				}
			};
		}
		break;

		// A number with no case logs an error and returns a Mission with no callbacks, which
		// FinalUpdate then records as failed.
		default:
			LogManager.ShowLogError("Mission Number error");
			break;
		}
		
		return mission;
	}
	
	/// <summary>
	/// Every mission outcome passes through here. Finish stops further onUpdate checks, and
	/// mIsSuccess takes the given result. On success a non-empty achievement ID is reported and
	/// SuccessObj is shown; a failure leaves SuccessObj as it is.
	/// </summary>
	void SetMissionResult(Mission mission, bool bSuccess, string _AchievementsID = "")
	{
		LogManager.ShowLog("_________________________________________________________");
		LogManager.ShowLog("SetMissionResult(" + bSuccess + ", " + _AchievementsID + ")");
		LogManager.ShowLog("_________________________________________________________");

		mission.Finish();
		mIsSuccess = bSuccess;

		if ( mIsSuccess ) {
			if ( !string.IsNullOrEmpty(_AchievementsID) ) {
				SocialManager.Instance.SetAchievements( _AchievementsID, string.Empty, 0 ); 
			}
			
			SuccessObj.SetActive(mIsSuccess);
		}
	}
}
