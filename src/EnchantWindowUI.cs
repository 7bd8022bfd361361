/*
 * Frames a 3D aircraft in the main UI's perspective camera and plays a skin enchant animation over
 * it. Show saves the camera rect and depth, the turntable and turret flags and the shown aircraft
 * and skin, then shows the requested aircraft, or the first fighter a skin fits, and hides itself
 * if a lookup fails. Reset then either fills the fighter name and description or starts the
 * EnchantProcessAnimation coroutine. The coroutine drives materials, a sweep line and an
 * experience slider once per frame, then calls ShowEnchantResult. Update raises EnchantComplete
 * 1.5 seconds later, and Hide restores everything it saved and destroys the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnchantWindowUI : MonoBehaviour
{
	//서버 데이타
	public int index;

	/// <summary>
	/// Camera viewport saved by Show before CalcHangarPerspectivecameraRect overwrites it. Hide
	/// writes it back.
	/// </summary>
	UnityEngine.Rect PrevPerspectiveCameraRect;

	/// <summary>
	/// Activity flags handed in by the caller. Hide applies them to the turntable and turret stage,
	/// whatever their state while the window was open.
	/// </summary>
	bool bPrevMain3DUIAircraftActivity;
	bool bPrevMain3DUITurretActivity;

	float PrevPerspectiveCameraDepthfloat = 5.0f;

    /// <summary>
    /// Aircraft and skin shown before the window opened. Hide switches the display stage back to
    /// them.
    /// </summary>
    int nPrevDisplayAircraftID;
    int nPrevDisplayAircraftSkinID;

    /// <summary>
    /// Set by Show and read by Reset and the coroutine for table lookups, so Show has to run before
    /// Reset.
    /// </summary>
    int FighterIndex = 0;
    int SkinIndex = 0;

	/* 기체 및 스킨 탑재 수 있는 기체 정보 */
	public GameObject BackBoardTexture;

	public GameObject EnchantLineSprite;

	/* 스킨 강화 정보 */
	public UILabel CountLabel;
	public UISlider EnchantSlider;
	public UILabel EnchantSliderLabel;

	public GameObject SkinEnchantViewerObject;
	public GameObject SkinEnchantProcessingObject;
	public UILabel SKinPrevLevelLabel;
	public GameObject SkinEnchantResultObject;
	public UILabel SkinNameLabel;

	/// <summary>
	/// Loop condition of the coroutine. PushWindow clears it to cut the animation short, and the
	/// loop exits at its next check.
	/// </summary>
	bool EnchantAnimationProcess = false;
	bool _EnchantSkip = false;
	public bool EnchantAniProcess { get { return EnchantAnimationProcess; } }
	public bool EnchantSkip { get { return _EnchantSkip; } }

	/// <summary>
	/// Read-only to callers, who can poll it. It is set by Update 1.5 seconds after the result
	/// appears, and also by Hide and the cancel button.
	/// </summary>
	bool EnchantComplete_ = false;
	public bool EnchantComplete { get { return EnchantComplete_; } }

	private bool bShowComplete = false;

	/// <summary>
	/// The coroutine raises PrevSkinLevel each time the slider wraps, so after a run it tracks the
	/// level the slider has reached rather than the value passed to Reset.
	/// </summary>
	private int PrevSkinLevel = 0;
	private int CurrSkinLevel = 0;
	private int PrevSkinExp = 0;
	private int CurrSkinExp = 0;

	/// <summary>
	/// Frames per half of the sweep. Reset overwrites it with 100, so a full left-then-right run
	/// lasts about 200 frames.
	/// </summary>
	public float SplitRatio = 30.0f;	// 30 FPS 기준
	private float ShowCompleteTime = 1.0f;

	/* 기체 정보 */
	public GameObject NormalViewerObject;
	public UILabel FighterNameLabel;
	public UILabel FighterDescLabel;

	bool EnchantMode = true;

	bool bIsMail = false;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// The countdown starts at zero in ShowEnchantResult. Completion is flagged on the first
		// frame after more than 1.5 seconds have accumulated.
		if ( true == bShowComplete ) {
			if ( ShowCompleteTime > 1.5f ) {
				EnchantComplete_ = true;
				bShowComplete = false;
			} else {
				ShowCompleteTime += Time.deltaTime;
			}
		}
	}
	
	public void Show ( int FighterIndex_, int Skinindex_, bool bPrevMain3DUIAircraftActivity_, bool bPrevMain3DUITurretActivity_ )
	{
		bIsMail = false;
		// When the mail window is open it is hidden, and bIsMail makes Hide reopen it.
		if( null != GameManager.Instance.MainUI && null != GameManager.Instance.MainUI.MailUI ) {
			bIsMail = true;
			GameManager.Instance.MainUI.MailUI.Hide();
		}

		this.gameObject.SetActive( true );

		bPrevMain3DUIAircraftActivity = bPrevMain3DUIAircraftActivity_;
		bPrevMain3DUITurretActivity = bPrevMain3DUITurretActivity_;

		// Saved before CalcHangarPerspectivecameraRect changes the camera, so Hide can put the
		// original viewport and depth back.
		PrevPerspectiveCameraRect = GameManager.Instance.MainUI.PerspectiveCamera.rect;
		PrevPerspectiveCameraDepthfloat = GameManager.Instance.MainUI.PerspectiveCamera.depth;

		// 이전 3D 오브젝트 정보 백업
        nPrevDisplayAircraftID = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetCurrentDisplayAircraftID();
        nPrevDisplayAircraftSkinID = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetCurrentDisplayAircraftSkinID();

        FighterIndex = FighterIndex_;
        SkinIndex = Skinindex_;

		GameManager.Instance.MainUI.Main3DUI.TurnTable.gameObject.SetActive( true );

		// A nonzero fighter index wins. Otherwise the skin's SkinUseFighterIndex1 fighter is shown
		// wearing that skin. If neither index gives a table hit, the window closes at once.
		if ( FighterIndex != 0 )
        {
			CalcHangarPerspectivecameraRect();

			if (DataTable.Instance.m_mapItemFighter.ContainsKey(FighterIndex))
			{
				GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft( FighterIndex, SkinIndex );
			}
			else
			{
				Hide();
				return;
			}
        }
        else if( SkinIndex != 0 )
        {
			CalcHangarPerspectivecameraRect();

            CItemFighter tItemFighter = new CItemFighter();
			FighterSkinData tFighterSkinData = new FighterSkinData();
			if (DataTable.Instance.m_AllSkinData.ContainsKey(SkinIndex))
			{
				tFighterSkinData = DataTable.Instance.m_AllSkinData[SkinIndex];
				if (DataTable.Instance.m_mapItemFighter.ContainsKey(tFighterSkinData.SkinUseFighterIndex1))
				{
					tItemFighter = DataTable.Instance.m_mapItemFighter[tFighterSkinData.SkinUseFighterIndex1];
                    GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft( tItemFighter.Index, tFighterSkinData.Index );
				}
				else
				{
					Hide();
					return;
				}
			}
			else
			{
				Hide();
				return;
			}
        }
        else
        {
			Hide();
			return;
        }
	}

	public void Hide ()
	{
		GameManager.Instance.MainUI.PerspectiveCamera.depth = 5.0f;

		LogManager.ShowLog("EnchantWindowUI_  Hide()_ PerspectiveCamera.depth = " + GameManager.Instance.MainUI.PerspectiveCamera.depth);

		// Stops the enchant coroutine before the materials and camera are restored, so it cannot
		// write to them afterwards.
		StopAllCoroutines();

		GameManager.Instance.MainUI.PerspectiveCamera.rect = PrevPerspectiveCameraRect;
		GameManager.Instance.MainUI.PerspectiveCamera.depth = PrevPerspectiveCameraDepthfloat;

		GameManager.Instance.MainUI.Main3DUI.TurnTable.gameObject.SetActive( bPrevMain3DUIAircraftActivity );
		GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.gameObject.SetActive( bPrevMain3DUITurretActivity );
		// The sweep leaves "_Blender" mid-value on the aircraft materials, so it is reset to 1 on
		// every renderer.
		Renderer[] RendererList = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetComponentsInChildren<Renderer>();

		foreach ( Renderer renderer in RendererList )
		{
			renderer.material.SetFloat( "_Blender", 1 );
		}

		GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft( nPrevDisplayAircraftID, nPrevDisplayAircraftSkinID );

		EnchantComplete_ = true;

		this.gameObject.SetActive( false );

		if( bIsMail ) {
			GameManager.Instance.MainUI.StartMailUI();
		}
		// The window destroys itself, so each instance is shown only once.
		DestroyObject(this.gameObject);
	}

	public void Reset ( bool IsEnchantMode = true, int PrevSkinLevel_ = 0, int CurrSkinLevel_ = 0, int PrevSkinExp_ = 0, int CurrSkinExp_ = 0 )
	{
		// Forces 100 steps per half sweep, replacing the inspector value before the coroutine
		// reads it.
		SplitRatio = 100.0f;
		SkinEnchantViewerObject.SetActive( IsEnchantMode );
		NormalViewerObject.SetActive( !IsEnchantMode );

		EnchantMode = IsEnchantMode;
		_EnchantSkip = false;

		PrevSkinLevel = PrevSkinLevel_;
		CurrSkinLevel = CurrSkinLevel_;
		PrevSkinExp = PrevSkinExp_;
		CurrSkinExp = CurrSkinExp_;

		if( true == IsEnchantMode ) {
			// 데이타 초기화
			EnchantComplete_ = false;
			bShowComplete = false;

			// 강화 진행 Enchant
			EnchantAnimationProcess = true;

			if ( null != SkinNameLabel )
			{
				if (DataTable.Instance.m_AllSkinData.ContainsKey(this.SkinIndex))
				{
					string szName = StringDictionary.GetString(DataTable.Instance.m_AllSkinData[this.SkinIndex].NameID);
					SkinNameLabel.text = szName;
				}
				else
				{
					SkinNameLabel.text = string.Empty;
				}
				
			}

			StartCoroutine( EnchantProcessAnimation() );
		} 
		else
		{
			CItemFighter tItemFighter = new CItemFighter();
			// Normal mode indexes the fighter table directly, so it relies on Show having opened
			// with a fighter index that exists.
			tItemFighter = DataTable.Instance.m_mapItemFighter[this.FighterIndex];

			if ( null != FighterNameLabel )
			{
				string szName = StringDictionary.GetString(tItemFighter.NameID);
				FighterNameLabel.text = szName;
			}

			if ( null != FighterDescLabel )
			{
				FighterDescLabel.text = StringDictionary.GetString(tItemFighter.Description);
			}

			return;
		}
	}

	IEnumerator EnchantProcessAnimation ()
	{
		SkinEnchantProcessingObject.gameObject.SetActive( true );
		SkinEnchantResultObject.gameObject.SetActive( false );
		float fEnchantvalue = 1.0f;
		// The line starts at the right edge of the backboard, half its x scale from the centre.
		float fLinePositionvalue = BackBoardTexture.transform.localScale.x / 2;

		bool bEnchantToLeftAnimation = false;
		bool bEnchantToRightAnimation = false;

		UITexture enchantLineTexture = null;
		Color enchantLineTextureColor = Color.white;

		if( null != EnchantLineSprite ) {
			EnchantLineSprite.SetActive( true );
			EnchantLineSprite.transform.localPosition = new Vector3( fLinePositionvalue, 0, 0 );
			enchantLineTexture = EnchantLineSprite.GetComponentInChildren<UITexture>();
			if( null != enchantLineTexture ) {
				enchantLineTextureColor = enchantLineTexture.color;
				// The line starts invisible. The sweep formula sets its alpha every frame from
				// here on.
				enchantLineTextureColor.a = 0;
				enchantLineTexture.color = enchantLineTextureColor;
			}					

			TweenAlpha tweenAlpha = EnchantLineSprite.GetComponent<TweenAlpha>();
			if( null != tweenAlpha ) {
				// TweenAlpha is disabled so it does not fight the alpha the loop writes.
				tweenAlpha.enabled = false;
			}
		}

		MeshRenderer[] meshRendererList = null;

		EnchantAnimationProcess = true;
		bEnchantToLeftAnimation = true;

		float fEnchantslidervalue = 0;
		if ( null != EnchantSlider )
		{
			
			bool bEnchantSlider = false;

			if (DataTable.Instance.m_AllSkinData.ContainsKey(this.SkinIndex) && (DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC.ContainsKey(PrevSkinLevel)))
			{
				bEnchantSlider = true;
			}

			if ( true == bEnchantSlider )
			{
				// Experience as a fraction of the level's UpgradeNum. For example, 20 of 100 gives
				// 0.2.
				float fbeforevalue = (float)PrevSkinExp / (float)(DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC[PrevSkinLevel].UpgradeNum);
				float faftervalue = (float)CurrSkinExp / (float)(DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC[CurrSkinLevel].UpgradeNum);
				EnchantSlider.gameObject.SetActive( true );
				EnchantSlider.sliderValue = fbeforevalue;

				if ( null != EnchantSliderLabel )
				{
					string szString = "";
					szString += PrevSkinExp.ToString();
					szString += "/";
					szString += DataTable.Instance.m_AllSkinData[SkinIndex].SkinLevelDiC[PrevSkinLevel].UpgradeNum.ToString();

					EnchantSliderLabel.text = szString;
				}
				if( PrevSkinLevel == CurrSkinLevel )
				{
					// The fill is split across the roughly 2 × SplitRatio frames of the sweep. For
					// example, going from 0.2 to 0.6 with SplitRatio 100 adds 0.4 / 200 = 0.002
					// per frame.
					fEnchantslidervalue = ( faftervalue - fbeforevalue ) / ( SplitRatio * 2.0f );
				}
				else if( CurrSkinLevel > PrevSkinLevel )
				{
					// The fill is summed across levels. For example, from 0.8 at level 1 to 0.5 at
					// level 3 gives 0.2 + 1 + 0.5 = 1.7, so each of 200 frames adds 0.0085.
					for( int i = PrevSkinLevel; i <= CurrSkinLevel; i++ )
					{
						if( i == PrevSkinLevel ) fEnchantslidervalue += ( 1.0f - fbeforevalue );
						else if( i == CurrSkinLevel ) fEnchantslidervalue += ( faftervalue );
						else fEnchantslidervalue += ( 1.0f );
					}

					fEnchantslidervalue = fEnchantslidervalue / ( SplitRatio * 2.0f );
				}
			}
			else
			{
				EnchantSlider.gameObject.SetActive( false );
				EnchantSlider.sliderValue = 0.0f;

				if ( null != EnchantSliderLabel )
				{
					EnchantSliderLabel.text = string.Empty;
				}
			}
		}

		if ( SoundManager.Instance )
		{
			SoundManager.Instance.Play( "SkinUpgrading" );
		}

		float nSkyIntensity = 2;
		// Each pass advances one step and yields, so one step runs per frame.
		while( EnchantAnimationProcess )
		{
			if( bEnchantToLeftAnimation && EnchantAnimationProcess )
			{
				// Texture 를 쓰지 않고 Cubemap 반사 조정을 이용하여 수식 만들기
				if( fEnchantvalue - 1.0f/SplitRatio > 0 )
				{
					bEnchantToLeftAnimation = true;
					fEnchantvalue = fEnchantvalue - 1.0f/SplitRatio;
					fLinePositionvalue = fLinePositionvalue - BackBoardTexture.transform.localScale.x/SplitRatio;

					if ( null != EnchantSlider )
					{
						// Once the slider would reach 1 it wraps to 0, and the shown level goes up
						// by one, but only if the next level exists in the skin's table.
						if ( EnchantSlider.sliderValue + fEnchantslidervalue < 1.0f )
						{
							EnchantSlider.sliderValue = EnchantSlider.sliderValue + fEnchantslidervalue;
						}
						else
						{
							EnchantSlider.sliderValue = 0.0f;
							if(DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC.ContainsKey(PrevSkinLevel+1))
								PrevSkinLevel++;
						}
					}
				}
				else
				{
					// Turn point: the line jumps to the left edge, the blend restarts at 0, the
					// sky intensity flashes to 20 and the sound plays again.
					bEnchantToLeftAnimation = false;
					fLinePositionvalue = -(BackBoardTexture.transform.localScale.x/2);
					bEnchantToRightAnimation = true;
					fEnchantvalue = 0.0f;

					if( null != EnchantLineSprite )
					{
						EnchantLineSprite.transform.localPosition = new Vector3( fLinePositionvalue, 0, 0 );
						if( null != enchantLineTexture )
						{
							enchantLineTextureColor.a = 0;
							enchantLineTexture.color = enchantLineTextureColor;
						}
					}

					nSkyIntensity = 20;
					foreach ( MeshRenderer renderer in meshRendererList )
					{
						renderer.material.SetFloat( "_SkyIntensity", nSkyIntensity );
					}

					if( SoundManager.Instance ) {
						SoundManager.Instance.Play( "SkinUpgrading" );
					}
				}

				// 기체반사
				meshRendererList = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetComponentsInChildren<MeshRenderer>();
				if( null != meshRendererList ) {
					foreach ( MeshRenderer renderer in meshRendererList ) {
						renderer.material.SetFloat( "_Blender", fEnchantvalue );
					}
				}

				if( null != EnchantLineSprite ) {
					EnchantLineSprite.transform.localPosition = new Vector3( fLinePositionvalue, 0, 0 );

					if( null != enchantLineTexture ) {
						// This parabola peaks at 1 when the blend is 0.5. It reaches zero near
						// 0.053 and 0.947, and goes negative toward the ends.
						enchantLineTextureColor.a = -5 * Mathf.Pow( ( fEnchantvalue - 0.5f ), 2 ) + 1;
						enchantLineTexture.color = enchantLineTextureColor;
					}
				}
			}
			else if( bEnchantToRightAnimation && EnchantAnimationProcess )
			{
				// Texture 를 쓰지 않고 Cubemap 반사 조정을 이용하여 수식 만들기
				if( fEnchantvalue + 1.0f/SplitRatio < 1 )
				{
					fEnchantvalue = fEnchantvalue + 1.0f/SplitRatio;
					fLinePositionvalue = fLinePositionvalue + BackBoardTexture.transform.localScale.x / SplitRatio;

					// After the flash the intensity drops 0.5 per frame, 36 frames from 20 to 2,
					// then flashes back to 20.
					if( nSkyIntensity > 2 )
					{
						nSkyIntensity -= ( 0.5f );
						foreach ( MeshRenderer renderer in meshRendererList )
						{
							renderer.material.SetFloat( "_SkyIntensity", nSkyIntensity );
						}
					}
					else
					{
						nSkyIntensity = 20;
						foreach ( MeshRenderer renderer in meshRendererList )
						{
							renderer.material.SetFloat( "_SkyIntensity", nSkyIntensity );
						}
					}

					if ( null != EnchantSlider )
					{
						if ( EnchantSlider.sliderValue + fEnchantslidervalue < 1.0f )
						{
							EnchantSlider.sliderValue = EnchantSlider.sliderValue + fEnchantslidervalue;
						}
						else
						{
							EnchantSlider.sliderValue = 0.0f;

							if(DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC.ContainsKey(PrevSkinLevel+1))
								PrevSkinLevel++;
						}
					}
				}
				else
				{
					// The blend reaching 1 ends the loop. The line is parked at the right edge
					// where it began.
					EnchantAnimationProcess = false;
					bEnchantToRightAnimation = false;
                    fEnchantvalue = 1.0f;
					fLinePositionvalue = (BackBoardTexture.transform.localScale.x/2);
				}

                // 기체반사
                meshRendererList = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetComponentsInChildren<MeshRenderer>();
				if( null != meshRendererList ) {
					foreach ( MeshRenderer renderer in meshRendererList ) {
						renderer.material.SetFloat( "_Blender", fEnchantvalue );
					}
				}

				if( null != EnchantLineSprite ) {
					EnchantLineSprite.transform.localPosition = new Vector3( fLinePositionvalue, 0, 0 );

					if( null != enchantLineTexture ) {
						enchantLineTextureColor.a = -5 * Mathf.Pow( ( fEnchantvalue - 0.5f ), 2 ) + 1;
						enchantLineTexture.color = enchantLineTextureColor;
					}
				}
			}

			if ( null != SKinPrevLevelLabel )
			{
				SKinPrevLevelLabel.text = "+" + PrevSkinLevel.ToString();
			}

			if ( null != EnchantSliderLabel )
			{
				if( PrevSkinLevel > 0 )
				{
					// The label shows the slider fraction converted back to points of the current
					// level's UpgradeNum. At level 0 a placeholder string from StringDictionary is
					// shown instead.
					EnchantSliderLabel.text = ( ( int )( EnchantSlider.sliderValue * DataTable.Instance.m_AllSkinData[ SkinIndex ].SkinLevelDiC[PrevSkinLevel].UpgradeNum ) ).ToString() + "/" + DataTable.Instance.m_AllSkinData[SkinIndex].SkinLevelDiC[PrevSkinLevel].UpgradeNum.ToString();
				}
				else
				{
					EnchantSliderLabel.text = StringDictionary.GetString( "계산중" ) + "..";
				}
			}

			yield return null;
		}

		if( SoundManager.Instance ) {
			SoundManager.Instance.Stop( "SkinUpgrading" );
		}

		/* 강화 이펙트 재생 + Cubemap 재질 변경 */
		if( null != GameManager.Instance.MainUI.Main3DUI ) {
            GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ShowUpgradeEffect();
		}

		if( SoundManager.Instance ) {
			SoundManager.Instance.Play( "SkinUpgradeComplete" );
		}

		// Materials return to their resting values: blend 1 and sky intensity 2.
		meshRendererList = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetComponentsInChildren<MeshRenderer>();
		if( null != meshRendererList ) {
			foreach ( MeshRenderer renderer in meshRendererList ) {
				renderer.material.SetFloat( "_Blender", 1 );
				renderer.material.SetFloat( "_SkyIntensity", 2 );
			}
		}

		// The result uses the final level and experience from Reset, so a run cut short by
		// PushWindow still shows the real outcome.
		ShowEnchantResult( CurrSkinLevel );
	}

	public void CalcHangarPerspectivecameraRect()
	{
		LogManager.ShowLog("HangarWindow::CalcHangarPerspectivecameraRect()");

		float fApectRatio = (float)Screen.width/Screen.height;
		// The math maps world x in −aspect..aspect and world y in −1..1 to viewport 0..1. For
		// example, with aspect 16/9, x = 0.889 becomes (0.5 + 1) × 0.5 = 0.75.
		float fPositionX = ( ( BackBoardTexture.transform.position.x /fApectRatio ) + 1 ) *0.5f;
		float fPositionY = ( ( BackBoardTexture.transform.position.y ) + 1 ) * 0.5f;

		float fScaleX = ( 0.5f * BackBoardTexture.transform.lossyScale.x ) / fApectRatio;
		float fScaleY = ( 0.5f * BackBoardTexture.transform.lossyScale.y );

		float width = 1.0f / Screen.width;
		float height = 1.0f / Screen.height;

		// The rect is centred on the backboard and shifted one pixel right and one pixel down.
		Rect rt = new Rect(fPositionX - ( fScaleX*0.5f)+ width, fPositionY - ( fScaleY*0.5f )- height, fScaleX, fScaleY );

		GameManager.Instance.MainUI.PerspectiveCamera.rect = rt;

		// Depth 7 draws this camera above others at the usual 5. Hide restores the saved depth.
		GameManager.Instance.MainUI.PerspectiveCamera.depth = 7.0f;
	}

	void ShowEnchantResult( int CurrSkinLevel )
	{
		if ( null != CountLabel )
		{
			CountLabel.text = "+" + CurrSkinLevel.ToString();
		}

		if ( null != EnchantSlider )
		{
			bool bEnchantSlider = false;
			if (DataTable.Instance.m_AllSkinData.ContainsKey(this.SkinIndex) && DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC.ContainsKey(PrevSkinLevel))
			{
				bEnchantSlider = true;
			}
			
			if ( true == bEnchantSlider )
			{
				float fbeforevalue = DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC[CurrSkinLevel].UpgradeNum;
				// A zero UpgradeNum is treated as the top level: the slider is filled and string
				// 1055 is shown in place of a count.
				if( DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC[CurrSkinLevel].UpgradeNum == 0 )
				{
					EnchantSlider.sliderValue = 1;
					if ( null != EnchantSliderLabel ) EnchantSliderLabel.text = StringDictionary.GetString(1055);//최대레벨 도달!!
				}
				else
				{
					// For example, 30 experience at a level with UpgradeNum 120 sets the slider to
					// 0.25 and the label to "30/120".
					EnchantSlider.sliderValue = ( ((float)CurrSkinExp / fbeforevalue ) );
					if ( null != EnchantSliderLabel )
					{
						string szString = ""; 
						szString += CurrSkinExp.ToString();
						szString += "/";
						szString += DataTable.Instance.m_AllSkinData[this.SkinIndex].SkinLevelDiC[CurrSkinLevel].UpgradeNum.ToString();

						EnchantSliderLabel.text = szString;
					}
				}
			}
		}

		// This starts the Update countdown and swaps the processing view for the result view.
		bShowComplete = true;
		ShowCompleteTime = 0.0f;
		EnchantAnimationProcess = false;

		SkinEnchantProcessingObject.gameObject.SetActive( false );
		SkinEnchantResultObject.gameObject.SetActive( true );
	}

	void PushWindow()
	{
		LogManager.ShowLog("EnchantWindow_PushWindow()");

		if( EnchantMode )
		{
			if( EnchantAnimationProcess )
			{
				// A tap during the animation only sets the skip flag and stops the loop. The
				// coroutine itself then shows the result.
				_EnchantSkip = true;
				EnchantAnimationProcess = false;
			}
			else
			{
				
			}
		}
		else
		{

		}
	}

	void PushCancelButton()
	{
		// The completion flag is raised before Hide, although Hide also sets it.
		EnchantComplete_ = true;
		Hide();
	}
}
