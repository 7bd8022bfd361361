/*
 * Shows a logo for about one second, following the device between the two landscape orientations.
 * It then deactivates its own GameObject, which stops its Update.
 */
using UnityEngine;

/// <summary>
/// Logo management class.
/// </summary>
public class LogoManager : MonoBehaviour
{
	public GameObject PrivetorLogo;
	public GameObject CyroNexLogo;
	public bool LimitResolution = false;
	
	float ElapsedTime = 0;
	float CyroNexLogoEndTime = 1.00f;
	bool LoadAssetscene = false;

	void Awake()
	{
		if (LimitResolution)
		{
			if (Screen.width > 1280)
			{
				// Caps the width while keeping the aspect ratio: a 2560 x 1280 screen has ratio 2,
				// giving a windowed 1280 x 640. The int cast truncates any fractional height.
				float fAspectRatio = (float)Screen.width / (float)Screen.height;
				int nHeight = (int)(1280 / fAspectRatio);
				Screen.SetResolution( 1280, nHeight, false );
			}
		}
	}

	void Start ()
	{
		if (CyroNexLogo)
		{
			CyroNexLogo.SetActive(true);
		}
		CrittercismInit.SetLeaveBreadcrumb("Splash Scrren");
	}
	
	void Update ()
	{
		ElapsedTime += Time.deltaTime;
		
		if (ElapsedTime > CyroNexLogoEndTime)
		{
			gameObject.SetActive(false);
			return;
		}
		
		CheckScreenOrientation();
	}
	
	void CheckScreenOrientation()
	{
		// Check the screen orientation.
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			// Only the two landscape device readings are followed; portrait, face-up and other
			// readings leave the current orientation unchanged.
			if(Screen.orientation != ScreenOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;			
			}
		}
		else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			if(Screen.orientation != ScreenOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.LandscapeRight;	
			}
		}	
	}

	void InitPrivetorSDK()
	{
		// create GameObject
		GameObject go = new GameObject(typeof(PrivetorPackageManager).Name);
		go.transform.localPosition = Vector3.zero;
		go.transform.rotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		
		// Prevents this object to start Destroy() when loading a new scene
		DontDestroyOnLoad(go);
		
		// add script
		go.AddComponent<PrivetorPackageManager>();
	}
}
