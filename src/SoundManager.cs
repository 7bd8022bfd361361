using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 사운드 정보
/// </summary>
[System.Serializable]
public class SoundSetting
{
	public string			SoundName = string.Empty;	//게임 내 재생 시, 사용하는 사운드의 Key값
	public AudioClip		SoundClip;					//사운드 파일 리소스 객체
	public SoundType		SoundType;					//사운드 타입 : 효과음 or 배경음
	
	private AudioSource		SoundSource_;				//각각의 사운드 파일을 재생하기 위해, 컴포넌트로 할당되는 사운드 참조 객체
	public AudioSource		SoundSource
	{
		get { return SoundSource_; }
		set { SoundSource_ = value; }
	}
}

/// <summary>
/// Singleton that owns one AudioSource per playable entry and survives scene loads; the most
/// recently awakened instance becomes Instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public List<SoundSetting>	SoundSettingList;			//사운드 정보를 저장하는 리스트. Inspector에서 사운드 정보를 직접 추가할 수 있다.

	//매니져 싱글톤
	private static SoundManager StaticInstance = null;
	public static SoundManager Instance
	{
		get { return StaticInstance; }
	}
	
	//사운드 ID를 Key로 사운드 객체를 저장하는 사전형 배열
	private Dictionary<string, SoundSetting> SoundSettingMap = new Dictionary<string, SoundSetting>();
	//BGM 사운드만 저장하는 리스트
	private List<SoundSetting>				BGMSoundSettingList = new List<SoundSetting>();
	//현재 재생되고 있지 않은, 마지막으로 보여졌던 BGM 사운드 객체
	private SoundSetting					CurrentBGMSoundSetting = null;

	//마지막으로 갱신된 사운드 효과음 설정 값 정보
	private bool							IsEnableEffectSound = true;
	//마지막으로 갱신된 사운드 배경음 설정 값 정보
	private bool							IsEnableBGMSound = true;
	
	//사운드 객체 싱글톤 초기화
	void Awake()
	{
		StaticInstance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start()
	{
		SoundSettingMap.Clear();
		BGMSoundSettingList.Clear();
		
		foreach (SoundSetting iter in SoundSettingList)
		{//등록된 사운드 클립 수만큼 반복한다.
			// Entries with an empty name or no clip get no AudioSource and never enter the map, so
			// playing them by name does nothing.
			if (iter.SoundName != string.Empty
			&&  iter.SoundClip != null)
			{//사운드 이름과 클립이 모두 할당되어 있다면,
				// Each entry has its own AudioSource, so different sounds can overlap, and
				// replaying the same name restarts that one sound.
				iter.SoundSource = gameObject.AddComponent<AudioSource>();
				iter.SoundSource.clip = iter.SoundClip;
				
				//Add to Map
				SoundSettingMap[iter.SoundName] = iter;
				
				// BGM loops and is also listed so StopAllBGM can stop every track.
				if (iter.SoundType == SoundType.BGM)
				{//BGM 타입의 사운드일 경우에는 반복재생 설정을한다.
					iter.SoundSource.loop = true;
					BGMSoundSettingList.Add(iter);
				}
			}
		}
	}
	
	//TestCode
	float		TestElapsedTime = 0.0f;
	
	void Test()
	{
		TestElapsedTime += Time.deltaTime;
		if (TestElapsedTime > 2.0f)
		{
			TestElapsedTime = 0.0f;
			Play("Repair");
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Turning effects off only blocks new effect sounds; sounds already playing carry on.
		if (IsEnableEffectSound != GameManager.Instance.EnableEffectSound)
		{
			IsEnableEffectSound = GameManager.Instance.EnableEffectSound;
		}
		
		if (IsEnableBGMSound != GameManager.Instance.EnableBGMSound)
		{
			IsEnableBGMSound = GameManager.Instance.EnableBGMSound;
			// Turning BGM back on starts nothing here; PlayCurrentBGM restarts the remembered
			// track.
			if (IsEnableBGMSound == false)
			{
				StopAllBGM();
			}
		}
		
		if (GameManager.Instance.IsPlayingBattleScene == true)
		{
			UpdatePilotVoiceSound();
		}
	}
	
	//조종사 음성
	private int			EquipPilotCardID = -1;
	private int			nGender = 0;
	
	/// <summary>
	/// Reloads the three voice clips only when the equipped pilot card changes. Unknown cards and
	/// any gender other than 1 get the YoungMan set.
	/// </summary>
	void UpdatePilotVoiceSound()
	{
		if (PlayerInfomation.Instance)
		{
			// EquipPilotCardID starts at -1, so the first battle frame loads a set unless the card
			// ID is also -1.
			if (EquipPilotCardID != PlayerInfomation.Instance.EquipPCard)
			{
				EquipPilotCardID = PlayerInfomation.Instance.EquipPCard;
				
				nGender = 0;
				if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(EquipPilotCardID) == true)
				{
					nGender = DataTable.Instance.m_mapItemPilotCardData[EquipPilotCardID].PcardGender;
				}
				
				string			AssetNameMissileReadyVoice = string.Empty;
				string			AssetNameDodgeHowAbout = string.Empty;
				string			AssetNameDodgeTrustMe = string.Empty;
				
				switch (nGender)
				{
					case 0:
					default:
						AssetNameMissileReadyVoice = "MissileReady_YoungMan";
						AssetNameDodgeTrustMe = "TrustMe_YoungMan";
						AssetNameDodgeHowAbout = "HowAbout_YoungMan";
						break;
					case 1:
						AssetNameMissileReadyVoice = "MissileReady_YoungLady";
						AssetNameDodgeTrustMe = "TrustMe_YoungLady";
						AssetNameDodgeHowAbout = "HowAbout_YoungLady";
						break;
				}
					
				//미사일 준비 완료 조종사 음성
				if (SoundSettingMap.ContainsKey("MissileReadyVoice") == true)
				{
					SoundSetting			Setting = SoundSettingMap["MissileReadyVoice"];
					
					// Only the clip is swapped, so the entry keeps its key, type and AudioSource.
					Setting.SoundClip = (AudioClip)Resources.Load(AssetNameMissileReadyVoice);
					Setting.SoundSource.clip = Setting.SoundClip;
				}
				if (SoundSettingMap.ContainsKey("Dodge") == true)
				{
					SoundSetting			Setting = SoundSettingMap["Dodge"];
					
					Setting.SoundClip = (AudioClip)Resources.Load(AssetNameDodgeTrustMe);
					Setting.SoundSource.clip = Setting.SoundClip;
				}
				if (SoundSettingMap.ContainsKey("DodgeHowAbout") == true)
				{
					SoundSetting			Setting = SoundSettingMap["DodgeHowAbout"];
					
					Setting.SoundClip = (AudioClip)Resources.Load(AssetNameDodgeHowAbout);
					Setting.SoundSource.clip = Setting.SoundClip;
				}
			}
		}
	}

	//사운드 재생
	public void Play(string soundName)
	{
		if (SoundSettingMap.ContainsKey(soundName) == true)
		{
			SoundSetting			Setting;
			Setting = SoundSettingMap[soundName];
			
			if (Setting.SoundType == SoundType.Effect)
			{//사운드 타입이 효과음 일 경우, 사운드 효과음 설정값을 유효성 검사한다.
				if (IsEnableEffectSound == true)
				{
					Setting.SoundSource.Play();
				}
			}
			else if (Setting.SoundType == SoundType.BGM)
			{//사운드 타입이 배경음 일 경우, 이전 BGM 과 동일하지 않을 경우, 이전 BGM 을 정지시키고, 사운드 배경음 설정값을 유효성 검사를 한다.
				// The request is remembered even while BGM is disabled, so PlayCurrentBGM can
				// start it later. Asking again for the same track does nothing, even if it has
				// been stopped.
				if (CurrentBGMSoundSetting != Setting)
				{
					CurrentBGMSoundSetting = Setting;
					
					if (IsEnableBGMSound == true)
					{
						// Stopping the others first keeps only one BGM playing.
						StopAllBGM();
						
						Setting.SoundSource.Play();
						
						GameManager.Instance.DisplayLog("Play BGM Sound - " + soundName);
					}
				}
			}
		}
	}
	
	//사운드 딜레이 후 재생
	public void PlayDelayed(string soundName, float delayTime)
	{
		if (SoundSettingMap.ContainsKey(soundName) == true)
		{
			SoundSetting			Setting;
			Setting = SoundSettingMap[soundName];
			
			if (Setting.SoundType == SoundType.Effect)
			{//사운드 타입이 효과음 일 경우, 사운드 효과음 설정값을 유효성 검사한다.
				if (IsEnableEffectSound == true)
				{
					Setting.SoundSource.PlayDelayed(delayTime);
				}
			}
			else if (Setting.SoundType == SoundType.BGM)
			{//사운드 타입이 배경음 일 경우, 이전 BGM 과 동일하지 않을 경우, 이전 BGM 을 정지시키고, 사운드 배경음 설정값을 유효성 검사를 한다.
				if (CurrentBGMSoundSetting != Setting)
				{
					CurrentBGMSoundSetting = Setting;
					
					if (IsEnableBGMSound == true)
					{
						StopAllBGM();
						
						Setting.SoundSource.PlayDelayed(delayTime);
						
						GameManager.Instance.DisplayLog("PlayDelayed BGM Sound - " + soundName);
					}
				}
			}
		}
	}
	
	//사운드 정지
	public void Stop(string soundName)
	{
		if (SoundSettingMap.ContainsKey(soundName) == true)
		{
			SoundSetting			Setting;
			Setting = SoundSettingMap[soundName];
			// Stop ignores type and settings. It does not clear the remembered BGM, so use
			// PlayCurrentBGM to restart that track.
			Setting.SoundSource.Stop();
		}
	}
	
	//모든 BGM 배경음 정지
	public void StopAllBGM()
	{
		foreach (SoundSetting iter in BGMSoundSettingList)
		{
			iter.SoundSource.Stop();
		}
		
		GameManager.Instance.DisplayLog("Stop All BGM Sound");
	}
	
	//현재 BGM 재생
	public void PlayCurrentBGM()
	{
		if (CurrentBGMSoundSetting != null)
		{
			// Plays without checking the BGM setting.
			CurrentBGMSoundSetting.SoundSource.Play();
			GameManager.Instance.DisplayLog("Play BGM Sound - " + CurrentBGMSoundSetting.SoundName);
		}
	}
	
	//미사일 준비 완료 알림 사운드 + 조종사 음성
	public void PlayMissileReadySound()
	{
		bool			bIsBirdMissile = false;
		
		// Bird voice lines are used only for the two listed EquipItem4 IDs while special missiles
		// remain; everything else gets the standard alarm and voice.
		if ((PlayerInfomation.Instance.EquipItem4 == 5000800) || (PlayerInfomation.Instance.EquipItem4 == 5000900))
		{
			if (GameManager.Instance.PlayerMissileLauncherScript != null
			&&  GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount > 0)
			{
				bIsBirdMissile = true;
			}
		}

		if (bIsBirdMissile == true)
		{
			string			AssetNameMissileReadyVoice = "BirdMissileReady_";
			
			// nGender is the last value set in UpdatePilotVoiceSound, and 0 until a battle frame
			// has run.
			switch (nGender)
			{
				case 0:
				default:
					AssetNameMissileReadyVoice += "Man";
					break;

				case 1:
					AssetNameMissileReadyVoice += "Lady";
					break;
			}
			
			int				BirdMissileReadyType = 0;
			if (GameManager.Instance.PlayerLockOnBoxScript)
			{
				BirdMissileReadyType = GameManager.Instance.PlayerLockOnBoxScript.LockOnGaugeState;
				// Clamped to 0..3, e.g. gender 1 with gauge state 5 gives
				// "BirdMissileReady_Lady3".
				BirdMissileReadyType = Mathf.Max(0, Mathf.Min(BirdMissileReadyType, 3));
			}
			
			// The name is a map key, so each variant needs its own SoundSettingList entry; an
			// unregistered name plays nothing.
			AssetNameMissileReadyVoice += BirdMissileReadyType.ToString();
			
			//미사일 준비 완료 알림 사운드
			Play("BirdMissileReadyAlram");
			
			//미사일 준비 완료 조종사 음성
			PlayDelayed(AssetNameMissileReadyVoice, 0.5f);
		}
		else
		{
			//미사일 준비 완료 알림 사운드
			Play("MissileReadyAlram");
			
			//미사일 준비 완료 조종사 음성
			PlayDelayed("MissileReadyVoice", 0.5f);
		}
	}
	
	//스페셜 미사일 고갈 사운드 + 조종사 음성
	public void PlaySpecialMissileEmptySound()
	{
		bool			bIsBirdMissile = false;
		
		if ((PlayerInfomation.Instance.EquipItem4 == 5000800) || (PlayerInfomation.Instance.EquipItem4 == 5000900))
		{
			if (GameManager.Instance.PlayerMissileLauncherScript != null
			&&  GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount == 0)
			{
				bIsBirdMissile = true;
			}
		}

		if (bIsBirdMissile == true)
		{
			// Played after 3 seconds, e.g. "BirdMissileEmpty_Man".
			string			AssetNameMissileReadyVoice = "BirdMissileEmpty_";
			
			switch (nGender)
			{
				case 0:
				default:
					AssetNameMissileReadyVoice += "Man";
					break;

				case 1:
					AssetNameMissileReadyVoice += "Lady";
					break;
			}

			//스페셜 미사일 고갈 조종사 음성
			PlayDelayed(AssetNameMissileReadyVoice, 3.0f);
		}
	}
}
