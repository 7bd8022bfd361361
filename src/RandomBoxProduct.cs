/*
 * Runs the random box opening presentation on the shared 3D UI. Show first records the current
 * aircraft, skin, stage activity and camera rect and depth. It then aims the perspective camera at
 * the background texture, shows the box image for the given item and starts a coroutine that plays
 * the box animation until SkipMessage clears the play flag. Hide stops that coroutine and the
 * animation, hides the box and calls Recovery to put back the recorded stages, aircraft and camera
 * rect. Show must run before Hide, because Recovery reads the fields that Show fills.
 */
using UnityEngine;
using System.Collections;

public class RandomBoxProduct : MonoBehaviour {

	/// <summary>
	/// Set together with the object's active state in Show and Hide, and exposed read-only through
	/// GameObjectActivity.
	/// </summary>
	bool GameObjectActivity_;
	public bool GameObjectActivity
	{
		get { return GameObjectActivity_; }
	}

	//// 현재 디스플레이 중인 항공기 정보
	int nPrevDisplayAircraftID;
	int nPrevDisplayAircraftSkinID;
		
	// 이전 카메라와 UI 활성화 상태
	bool bPrevMain3DUIAircraftActivity;
	bool bPrevMain3DUITurretActivity;
	bool bPrevMain3dUIActivity;
	bool bPrevPerspectiveCameraActivity;

	// 이전 카메라 depth 와 rect
	float PrevPerspectiveCameraDepthfloat = 5.0f;
	Rect PrevPerspectiveCameraRect;
	
	bool bIsPremiumRandomBox;
	float fPlayTime = 15.0f;

	float fCurTime;
	bool bIsPlay;
	bool bIsSkip;
	public bool IsPlay { get { return bIsPlay; } }
	public bool IsSkip{ get { return bIsSkip; } }

	public GameObject goBackgroundTexture;

	// Use this for initialization
	void Start () {
	}

	void Update () {
	}

	// 연출 시작
	public void Show ( int nRandomIndex )
	{
		GameObjectActivity_ = true;
		this.gameObject.SetActive(GameObjectActivity_);

		// These reads must come before SetProductEnvironment, which turns off the turntable and
		// turret stage and moves the camera; otherwise the saved values would be the altered ones.
		nPrevDisplayAircraftID = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetCurrentDisplayAircraftID();
		nPrevDisplayAircraftSkinID = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetCurrentDisplayAircraftSkinID();
		bPrevMain3DUIAircraftActivity = GameManager.Instance.MainUI.Main3DUI.TurnTable.gameObject.activeInHierarchy;
		bPrevMain3DUITurretActivity = GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.gameObject.activeInHierarchy;
		bPrevPerspectiveCameraActivity = GameManager.Instance.MainUI.PerspectiveCamera.gameObject.activeInHierarchy;
		bPrevMain3dUIActivity = GameManager.Instance.MainUI.Main3DUI.gameObject.activeInHierarchy;

		// 이전 카메라 상태
		PrevPerspectiveCameraRect = GameManager.Instance.MainUI.PerspectiveCamera.rect;
		PrevPerspectiveCameraDepthfloat = GameManager.Instance.MainUI.PerspectiveCamera.depth;		

		SetProductEnvironment();

		GameManager.Instance.MainUI.Main3DUI.gameObject.SetActive(true);
		string strImagePath = string.Empty;
		// On an unknown index this logs and returns before the box is shown or the coroutine
		// starts; the state saved above still lets Hide restore the camera and stages.
		if (DataTable.Instance.m_mapItemBase.ContainsKey(nRandomIndex) == true)
		{
			strImagePath = DataTable.Instance.m_mapItemBase[nRandomIndex].DResource;
		}
		else
		{
			GameManager.Instance.DisplayLog("[Error : RandomBoxOpenProduct] Not Found Index " + nRandomIndex);
			return;
		}

		GameManager.Instance.MainUI.Main3DUI.ShowRandomBox(strImagePath);

		StartCoroutine(Product());
	}

	void Init ()
	{
		// Reset at the start of each Product run so that a skip left over from an earlier opening
		// does not end the new one at once.
		bIsPlay = true;
		bIsSkip = false;
	}

	// 연출 종료
	public void Hide ()
	{
		// Stopping the coroutine first keeps a running Product from calling StopRandomBoxAnimation
		// after the box has already been hidden.
		StopAllCoroutines();

		GameManager.Instance.MainUI.Main3DUI.StopRandomBoxAnimation();
		GameManager.Instance.MainUI.Main3DUI.HideRandomBox();

		Recovery();
		GameObjectActivity_ = false;
		this.gameObject.SetActive(GameObjectActivity_);
	}

	// 상자 출력을 위한 설정할 것들 / 카메라 설정
	public void SetProductEnvironment()
	{
		LogManager.ShowLog("RandomBoxProduct::SetProductEnvironment()");

		// 아이템 아이콘은 3D이므로 BG의 화면 좌표를 기준으로 PerspectiveCamera의 rect를 설정
		float fScreenRatio = (float)Screen.width / (float)Screen.height;
		// Treats the background position as coordinates where height spans -1 to 1 and width spans
		// -ratio to ratio, and maps both into 0..1 viewport space. Example at 1920x1080 with the
		// background at the origin and scale 1: ratio 1.778, centre (0.5, 0.5), width 0.281 and
		// height 0.5, so the rect starts near (0.360, 0.249).
		float fRectCenterX = (goBackgroundTexture.transform.position.x / fScreenRatio + 1.0f) * 0.5f;
		float fRectCenterY = (goBackgroundTexture.transform.position.y + 1.0f) * 0.5f;
		float fRectWidth = 0.5f * goBackgroundTexture.transform.lossyScale.x / fScreenRatio;
		float fRectHeight = 0.5f * goBackgroundTexture.transform.lossyScale.y;
		// One-pixel offsets in viewport units, which nudge the rect one pixel right and one pixel
		// down.
		float fBorderOffsetX = 1.0f / Screen.width;
		float fBorderOffsetY = 1.0f / Screen.height;
		Rect ReChangeRect = new Rect(fRectCenterX - 0.5f * fRectWidth + fBorderOffsetX , fRectCenterY - 0.5f * fRectHeight - fBorderOffsetY, fRectWidth, fRectHeight);
		
		// GND의 AircraftDisplayStage는 원래 꺼져 있어야 한다.
		GameManager.Instance.MainUI.Main3DUI.TurnTable.gameObject.SetActive(false);
		GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.gameObject.SetActive(false);

		// 조명 카메라를 켜고 BG와 동일한 화면에 출력하기 위해 Rect와 depth 설정
		GameManager.Instance.MainUI.PerspectiveCamera.gameObject.SetActive(true);
		GameManager.Instance.MainUI.PerspectiveCamera.rect = ReChangeRect;
		// Depth 7 draws this camera over cameras of lower depth, such as the depth of 5 that
		// Recovery writes back.
		GameManager.Instance.MainUI.PerspectiveCamera.depth = 7.0f;
	}

	// 상자 출력을 위해 설정했던 것들을  원래 되돌리기
	public void Recovery()
	{
		// 이전 카메라 상태로
		GameManager.Instance.MainUI.PerspectiveCamera.gameObject.SetActive(bPrevPerspectiveCameraActivity);
		GameManager.Instance.MainUI.Main3DUI.gameObject.SetActive(bPrevMain3dUIActivity);
		GameManager.Instance.MainUI.PerspectiveCamera.rect = PrevPerspectiveCameraRect;
		GameManager.Instance.MainUI.PerspectiveCamera.depth = 5.0f;
		LogManager.ShowLog("RandomBoxProduct  Recovery()_ PerspectiveCamera.depth = " + GameManager.Instance.MainUI.PerspectiveCamera.depth.ToString());
		
		// 이전 항공기 디스플레이 상태대로
		GameManager.Instance.MainUI.Main3DUI.TurnTable.gameObject.SetActive(bPrevMain3DUIAircraftActivity);
		GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.gameObject.SetActive(bPrevMain3DUITurretActivity);
		
		// Sets the shader float _Blender to 1 on every renderer under the aircraft stage, then
		// ChangeAircraft shows the aircraft and skin saved in Show; reading material gives each
		// renderer its own material instance.
		Renderer[] Objects = GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.GetComponentsInChildren<Renderer>();
		foreach(Renderer Object in Objects)
		{
			Object.material.SetFloat("_Blender", 1);
		}
		GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft(nPrevDisplayAircraftID, nPrevDisplayAircraftSkinID);
	}

	IEnumerator Product ()
	{
		// 시작
		fCurTime = 0.0f;
		Init();

		GameManager.Instance.MainUI.Main3DUI.PlayRandomBoxAnimation();
		
		// Waits one frame at a time; only SkipMessage ends this loop, since nothing else here
		// clears bIsPlay.
		while(bIsPlay == true)
		{
			// 중간에 스킵 입력 대기 
			yield return null;
		}

		GameManager.Instance.MainUI.Main3DUI.StopRandomBoxAnimation();
		bIsPlay = false;
		yield return null;
    }

	/// <summary>
	/// Ends the presentation early; RandomBoxResultUI polls IsSkip to stop waiting for the box
	/// animation.
	/// </summary>
	public void SkipMessage()
	{
		bIsSkip = true;
		bIsPlay = false;
	}
}
