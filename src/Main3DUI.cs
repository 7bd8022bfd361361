/*
 * Runs the 3D preview area: a turntable that spins on its own or follows horizontal mouse drags, a
 * matching scene, a random box, and pilot card animations. Each Show method switches off the other
 * stages. The Hide methods bring back the turntable and matching object from the flags last set by
 * TurnOnMatchingObject and TurnOffMatchingObject. Spawned box and card objects are loaded from
 * Resources, parented under their stage, and moved so that their pose relative to the camera
 * equals their pose relative to a basis object. The random box and pilot card play and stop
 * methods share bIsPlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class Main3DUI : MonoBehaviour {
	
	
	public	AircraftDisplayStage	AircraftDisplayStage;
	public	AircraftDisplayStage	MatchingPlayerAircraftDisplayStage;
	public	AircraftDisplayStage	MatchingEnemyAircraftDisplayStage;
	public	GameObject				TurnTable;
	public	TurretDisplayStage		TurretDisplayStage;
	public	GameObject				MatchingObject;
	
	/// <summary>
	/// Accumulated yaw in degrees. It is never wrapped, because Quaternion.Euler accepts any angle.
	/// </summary>
	private	float					TurntableAngleY;
	public	MeshRenderer			DisplayTurnTableMeshRenderer;
	public	float					TurnTableSpeedRatio = 0.5f;
	
	private	bool					ActiveAutoRotation;
	private	bool					ActiveManualRotation;
	/// <summary>
	/// Direction of the idle spin. Drags set it so that, after release, the table keeps turning the
	/// same way the drag turned it.
	/// </summary>
	private	bool					Turnright;
	/// <summary>
	/// These two flags record which of the matching object and the turntable the Hide methods
	/// restore. Since bIsTurnTableActivity starts false, hiding before any TurnOffMatchingObject
	/// call leaves the turntable inactive.
	/// </summary>
	private bool					bIsMatchingActivity;
	private bool					bIsTurnTableActivity = false;
	private bool					bIsPlay = false;
	
	/// <summary>
	/// Both are reset to the current mouse position after each drag frame, so their x difference is
	/// the movement within one frame.
	/// </summary>
	private Vector3					StartPoint;
	private Vector3					EndPoint;
	
	public  bool IsPlay 	
	{
		get { return bIsPlay; }
	}
	
	//Random Box---------------------------
	public	GameObject				RandomBoxDisplayStage;
	private GameObject				RandomBoxObject;
	
	//Pilot Card------------------
	public	GameObject				PilotCardDisplayStage;
	private List<GameObject>		PilotCardObjectList;
	
	public 	GameObject 				RandomBoxObj 
	{
		get {return RandomBoxObject;}
	}
	
	private List<GameObject> PilotCardObj
	{
		get{return PilotCardObjectList;}
	}
	//----------------------------------------
	
	void Start () {
		// The player's matching stage rolls right and the enemy's rolls left.
		if( MatchingPlayerAircraftDisplayStage != null )
			MatchingPlayerAircraftDisplayStage.MovingRightRollTurn	= true;
			
		if( MatchingEnemyAircraftDisplayStage != null )
			MatchingEnemyAircraftDisplayStage.MovingRightRollTurn	= false;
	}
	
	
	void Update () {
	
		//Check Touch Begin
		if( Input.GetMouseButtonDown( 0 ) )
		{
			// A drag only starts when the press lands inside the perspective camera's pixel rect.
			if( GameManager.Instance.MainUI.PerspectiveCamera.pixelRect.Contains( Input.mousePosition ) )
			{
				StartPoint				= Input.mousePosition;
				ActiveManualRotation	= true;
			}
		}
		
		//Check Touch EndScene
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			ActiveManualRotation		= false;
		}
		
		//Turn On
		if( ActiveManualRotation && !ActiveAutoRotation )
		{
			// Outside the rect, EndPoint keeps last frame's position, which equals StartPoint
			// after the reset below, so no rotation is added.
			if( GameManager.Instance.MainUI.PerspectiveCamera.pixelRect.Contains( Input.mousePosition ) )
			{
				EndPoint	= Input.mousePosition;
			}
			
			if( StartPoint.x - EndPoint.x != 0 )
			{
				if( StartPoint.x - EndPoint.x < 0 )
				 	Turnright		= false;
				else
					Turnright		= true;
					
				// For example, moving the mouse 20 px left in a frame gives 20 * 0.5 * 0.02 s =
				// +0.2 degrees and sets Turnright.
				TurntableAngleY		+= (StartPoint.x - EndPoint.x) * TurnTableSpeedRatio * Time.deltaTime;
			}
			
			TurnTable.transform.rotation		= Quaternion.Euler( 0, TurntableAngleY, 0 );
			StartPoint			= Input.mousePosition;
			EndPoint			= Input.mousePosition;
		}
		
		else
		{
			// Reached when no drag is active or when auto rotation is on, so auto mode ignores
			// drags. In either mode the table idles at TurnTableSpeedRatio degrees per second in
			// the Turnright direction.
			if( !Turnright )
			{
				TurntableAngleY		-= TurnTableSpeedRatio * Time.deltaTime;
				TurnTable.transform.rotation		= Quaternion.Euler( 0, TurntableAngleY, 0 );	
			}
			
			else
			{
				TurntableAngleY		+= TurnTableSpeedRatio * Time.deltaTime;
				TurnTable.transform.rotation		= Quaternion.Euler( 0, TurntableAngleY, 0 );	
			}
		}	
	}
	
	/// <summary>
	/// Also hides the turret stage. TurnOffMatchingObject does not show it again.
	/// </summary>
	public void TurnOnMatchingObject()
	{
		MatchingObject.SetActive( true ); 
		TurnTable.SetActive( false );
		RandomBoxDisplayStage.SetActive( false );
		PilotCardDisplayStage.SetActive( false );
		this.TurretDisplayStage.gameObject.SetActive(false);
		bIsTurnTableActivity = false;
		bIsMatchingActivity = true;
	}
	
	public void TurnOffMatchingObject()
	{
		MatchingObject.SetActive( false );
		RandomBoxDisplayStage.SetActive( false );
		PilotCardDisplayStage.SetActive( false );
		TurnTable.SetActive( true );
		bIsTurnTableActivity = true;
		bIsMatchingActivity = false;
	}
	
	//Rotating fighter left or right automatic
	public void ActiveAutoFightRotation()
	{
		// Resets the yaw, then makes the idle spin increase the angle.
		InitFighterRotation();
		Turnright = true;
		ActiveAutoRotation = true;
	}
	
	public void ActiveManualFightRotation()
	{
		InitFighterRotation();
		ActiveAutoRotation		= false;
	}
	
	public void InitFighterRotation()
	{
		TurntableAngleY		= 125f;
		TurnTable.transform.rotation = Quaternion.Euler( 0, TurntableAngleY, 0 );
	}
	
	public void ShowRandomBox( string strResourceName )
	{
		TurnTable.SetActive( false );
		MatchingObject.SetActive( false );
		PilotCardDisplayStage.SetActive( false );
		RandomBoxDisplayStage.SetActive( true );
		
		// Any earlier box is destroyed first, so only one box is held at a time.
		if( RandomBoxObject != null )
		{
			Destroy( RandomBoxObject );
			RandomBoxObject = null;
		}
	
		UnityEngine.Object obj	= Resources.Load( strResourceName );
		// If the resource is missing, the stage is shown empty and RandomBoxObject stays null.
		if( obj != null )
		{
			RandomBoxObject = (GameObject)Instantiate( obj );
			RandomBoxObject.transform.parent 					= RandomBoxDisplayStage.transform;
			RandomBoxObject.transform.localPosition 			= Vector3.zero;
			RandomBoxObject.transform.localRotation 			= Quaternion.identity;
			
			AnimationCallbackEffect	AnimationCallbackEffectTM	= RandomBoxObject.GetComponent<AnimationCallbackEffect>();
					
			if( AnimationCallbackEffectTM != null )
			{
				if( AnimationCallbackEffectTM.BasisObjectForCameraTM != null )
				{
					
					Transform bufferCamraPosition	= AnimationCallbackEffectTM.BasisObjectForCameraTM.transform;
					Transform targetCameraPosition	= GameManager.Instance.MainUI.PerspectiveCamera.transform;
					
					Vector3 _pos 	 = Vector3.zero;
					// These dot products give the box's position along the basis object's right,
					// up and forward axes, and _rot is its rotation relative to the basis. The
					// basis object's scale is not applied.
					_pos.x 			=   Vector3.Dot (bufferCamraPosition.right  , RandomBoxObject.transform.position - bufferCamraPosition.transform.position);
					_pos.y 			=   Vector3.Dot (bufferCamraPosition.up     , RandomBoxObject.transform.position - bufferCamraPosition.transform.position);
					_pos.z 			=   Vector3.Dot (bufferCamraPosition.forward, RandomBoxObject.transform.position - bufferCamraPosition.transform.position);
				    Quaternion _rot 	 =  Quaternion.Inverse (bufferCamraPosition.rotation) * RandomBoxObject.transform.rotation;
					
					// The same offset and rotation are re-expressed in the camera's frame. The box
					// then sits in front of the camera the way it sat relative to the basis.
					Vector3 _t_pos = targetCameraPosition.position + targetCameraPosition.rotation * _pos;
					Quaternion _t_rot= targetCameraPosition.rotation * _rot;
					
					RandomBoxObject.transform.position 	= _t_pos;
			    	RandomBoxObject.transform.rotation 	= _t_rot;
				}
			}
			
		}
			
	}
	
	public void HideRandomBox()
	{
		if( RandomBoxObject != null )
		{
			// bIsPlay is cleared only when a box existed.
			bIsPlay = false;
			Destroy( RandomBoxObject );
			RandomBoxObject = null;
		}
		
		PilotCardDisplayStage.SetActive( false );
		RandomBoxDisplayStage.SetActive( false );
		// Restores whichever of turntable and matching object was last chosen.
		TurnTable.SetActive( bIsTurnTableActivity );
		MatchingObject.SetActive( bIsMatchingActivity );
	}
	
	public void PlayRandomBoxAnimation()
	{
		if( RandomBoxObject != null )
		{
			bIsPlay = true;
			RandomBoxObject.animation.Play();
		}
	}
	
	public void StopRandomBoxAnimation()
	{
		if( RandomBoxObject != null )
		{
			bIsPlay = false;
			RandomBoxObject.animation.Stop();
		}
	}
	
	public void ShowPilotCardAnimaion( List<string> aniResourceList , PilotCardItemInfo pCardInfo )
	{
		TurnTable.SetActive( false );
		MatchingObject.SetActive( false );
		RandomBoxDisplayStage.SetActive( false );
		PilotCardDisplayStage.SetActive( true );
		
		// Local scale and offset for each PilotCard placed under an animation's link object.
		Vector3 pCardScale   = new Vector3( 0.004f , 0.004f , 0.004f );
		Vector3 pCardPos     = new Vector3( 0f , 0f , 0f );
		
		// Old cards are destroyed and the list is reused, or it is created on first use.
		if( PilotCardObjectList != null )
		{
			for( int i = 0; i < PilotCardObjectList.Count; i++ )
			{
				if (null != PilotCardObjectList[i])
				{
					Destroy( PilotCardObjectList[i] );
				}
			}
			
			PilotCardObjectList.Clear();
		}
		else
		{
			PilotCardObjectList = new List<GameObject>();
		}
		
		for( int n = 0; n < aniResourceList.Count; n++ )
		{
			UnityEngine.Object obj	= Resources.Load( aniResourceList[n] );
			
			if( obj )
			{
				// i indexes the card added here even if an earlier resource returned null.
				int i = PilotCardObjectList.Count;
				PilotCardObjectList.Add( (GameObject)Instantiate( obj ) );
				PilotCardObjectList[i].transform.parent				= PilotCardDisplayStage.transform;
				PilotCardObjectList[i].transform.localPosition 		= Vector3.zero;
				PilotCardObjectList[i].transform.localRotation 		= Quaternion.identity;
				
				AnimationCallbackEffect	AnimationCallbackEffectTM	= PilotCardObjectList[i].GetComponent<AnimationCallbackEffect>();
					
				if( AnimationCallbackEffectTM != null )
				{
					if( AnimationCallbackEffectTM.BasisObjectForCameraTM != null )
					{
						
						Transform bufferCamraPosition	= AnimationCallbackEffectTM.BasisObjectForCameraTM.transform;
						Transform targetCameraPosition	= GameManager.Instance.MainUI.PerspectiveCamera.transform;
						
						Vector3 	_pos 		= Vector3.zero;
						// This is the same basis-to-camera repositioning as in ShowRandomBox,
						// applied to each spawned animation.
						_pos.x 					= Vector3.Dot (bufferCamraPosition.right  , PilotCardObjectList[i].transform.position - bufferCamraPosition.transform.position);
						_pos.y 					= Vector3.Dot (bufferCamraPosition.up     , PilotCardObjectList[i].transform.position - bufferCamraPosition.transform.position);
						_pos.z 					= Vector3.Dot (bufferCamraPosition.forward, PilotCardObjectList[i].transform.position - bufferCamraPosition.transform.position);
						Quaternion 	_rot 		= Quaternion.Inverse (bufferCamraPosition.rotation) * PilotCardObjectList[i].transform.rotation;
						
						Vector3 	_t_pos 	= targetCameraPosition.position + targetCameraPosition.rotation * _pos;
						Quaternion 	_t_rot	= targetCameraPosition.rotation * _rot;
						
						PilotCardObjectList[i].transform.position 	= _t_pos;
				    	PilotCardObjectList[i].transform.rotation 	= _t_rot;
						
						// Each animation with a link object gets its own PilotCard, shown in
						// ECDP_ANI mode with pCardInfo. PilotCardAniUI ends up holding the script
						// of the last card created.
						if( null != AnimationCallbackEffectTM.LinkObjectForDisplay )
						{
							Object		pCardObj			= Resources.Load( "PilotCard" );
							GameObject	pCardBuffer			= (GameObject)Instantiate( pCardObj , Vector3.zero , Quaternion.identity );
							PilotCard 	pCardScript			= pCardBuffer.GetComponent<PilotCard>();
							
							pCardBuffer.transform.parent			= AnimationCallbackEffectTM.LinkObjectForDisplay.transform;
							pCardBuffer.transform.localPosition 	= pCardPos;
							pCardBuffer.transform.localScale		= pCardScale;
							pCardBuffer.transform.localRotation 	= Quaternion.identity;
							
							pCardScript.Show( ECardDisplayType.ECDP_ANI, pCardInfo );
							
							//display detail ui pilotcard for animaition effect
							if ( null != GameManager.Instance.MainUI.PilotCardAniUI )
							{
								GameManager.Instance.MainUI.PilotCardAniUI.PilotCardScript = pCardScript;
							}
						}
					}
				}
			}
		}
	}
	
	public void HidePilotCardAnimation()
	{
		if( PilotCardObjectList != null )
		{
			for( int i = 0; i < PilotCardObjectList.Count; i++ )
			{
				if( PilotCardObjectList[i] )
				{
					Destroy( PilotCardObjectList[i] );
				}
			}
			
			PilotCardObjectList.Clear();
			// Nulling the list makes the Play and Stop methods do nothing until
			// ShowPilotCardAnimaion runs again.
			PilotCardObjectList = null;
		}
		
		PilotCardDisplayStage.SetActive( false );
		RandomBoxDisplayStage.SetActive( false );
		TurnTable.SetActive( bIsTurnTableActivity );
		MatchingObject.SetActive( bIsMatchingActivity );
	}
	
	public void PlayPilotCardAnimation()
	{
		// The bIsPlay guard keeps repeated calls from restarting the animations. Because the
		// random box methods also set bIsPlay, a box set to playing blocks this too.
		if( PilotCardObjectList != null && !bIsPlay )
		{
			bIsPlay = true;
			
			for( int i = 0; i < PilotCardObjectList.Count; i++ )
			{
				PilotCardObjectList[i].animation.Play();
			}
		}
	}
	
	public void StopPilotCardAnimation()
	{
		if( PilotCardObjectList != null && bIsPlay )
		{
			bIsPlay = false;
			
			for( int i = 0; i < PilotCardObjectList.Count; i++ )
			{
				PilotCardObjectList[i].animation.Stop();
			}
		}
	}
	
	public bool IsPlayPilotCardAnimation( int nIndex )
	{
		// Indexes at or past the list's Count return false.
		return PilotCardObjectList.Count > nIndex ? PilotCardObjectList[nIndex].animation.isPlaying : false;
	}
}
