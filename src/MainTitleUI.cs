/*
 * Controls the title screen. Start points every child UIAnchor at the main UI's ortho camera, and
 * Show and Hide toggle the screen and switch between login and lobby music. Each frame, the
 * device's acceleration nudges a texture within ±15 local units.
 */
using UnityEngine;

public class MainTitleUI : MonoBehaviour {
	public	bool			 OnlyGuest3GMode;
	public	GameObject		 GuestLoginButtonUI;
	public	GameObject		 KakaoLoginButtonUI;
	public	GameObject		 AlramLabelUI;
	public 	UILabel			CurrentClientVersion;
	public 	Transform		TextureTransformObject;
	
	void Start()
	{
		if( GameManager.Instance )
		{
			UIAnchor[] anchors = gameObject.GetComponentsInChildren< UIAnchor >();
			foreach(UIAnchor anc in anchors ) anc.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
		}
	}
	
	void Update()
	{	
		CalcShakeByAcceleration();
	}
	
	public void Show()
	{
		if( AssetBundleManager.Instance && AssetBundleManager.Instance.TextureTransformObject )
		{
			// The title texture starts at the same local offset as AssetBundleManager's texture
			// object.
			TextureTransformObject.localPosition = AssetBundleManager.Instance.TextureTransformObject.localPosition;
		}
		
		gameObject.SetActive( true );
		
		if( CurrentClientVersion )
		{
			if( AssetBundleManager.Instance )
			{
				CurrentClientVersion.text = AssetBundleManager.Instance.ClientVersion;
			}
			else
			{
				// Without an AssetBundleManager, the label shows fixed text instead of a version.
				CurrentClientVersion.text = "Test_Build";
			}
		}
		if( SoundManager.Instance )
		{
			SoundManager.Instance.Play("LoginBGM");
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive( false );
		if( SoundManager.Instance )
		{
			SoundManager.Instance.Play("LobbyBGM");
		}
	}
	
	//-------------------------------------------------
	//           Title Screen Shaking
	//-------------------------------------------------
	void CalcShakeByAcceleration()
	{
		if( TextureTransformObject )
		{	
			float acc_x = Input.acceleration.x;
			float acc_y = Input.acceleration.y;
			float pow   = 1.0f;
			// Each axis moves only if the result stays strictly inside (-15, 15). For example, x
			// at 14.5 with acc_x 0.8 would give 15.3, so x stays 14.5 that frame. Z is always
			// reset to 0.
			if( TextureTransformObject.localPosition.x + acc_x * pow < 15 &&
				TextureTransformObject.localPosition.x + acc_x * pow > -15 )
				TextureTransformObject.localPosition = new Vector3( TextureTransformObject.localPosition.x + acc_x * pow, TextureTransformObject.localPosition.y, 0 );
			
			if( TextureTransformObject.localPosition.y + acc_y * pow < 15 &&
				TextureTransformObject.localPosition.y + acc_y * pow > -15 )
				TextureTransformObject.localPosition = new Vector3( TextureTransformObject.localPosition.x, TextureTransformObject.localPosition.y + acc_y * pow, 0 );
		}  
	}
	//-------------------------------------------------
}
