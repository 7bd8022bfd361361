/*
 * Scales this object's transform so a layout built for BaseWidth x BaseHeight fits screens
 * narrower than that aspect. It also divides the near and far planes of up to three optional
 * cameras by the same ratio. Start does this once; SetInitScale can be called later and uses
 * appliedClipRatio so the clip planes change only by the difference from the ratio already
 * applied.
 */
using UnityEngine;

public class UIResolutionController : MonoBehaviour {

    public Camera BackBoardOrthogonalCamera;
    public Camera OrthogonalCamera;
    public Camera PopupOrthogonalCamera;

    /// <summary>
    /// Together with BaseHeight this sets the reference aspect; only their ratio and the screen
    /// size enter the calculation.
    /// </summary>
    public float BaseWidth = 1280; // 기본 해상도를 결정하자.
    public float BaseHeight = 720;

    // Ratio the camera clip planes are currently divided by.
    private float appliedClipRatio = 1.0f;

	// Use this for initialization
	void Start () {
		// Reference aspect divided by screen aspect. At 1024x768: 768 / 720 * 1280 = 1365.3, and
		// 1365.3 / 1024 = 1.333, so the transform is scaled to 0.75. At 1920x1080 the ratio is
		// exactly 1.0 and the scale stays 1.
		float aspectratio = ( (float)Screen.height / BaseHeight * BaseWidth ) / (float)Screen.width;

        if ( aspectratio > 1.0f )
        {
            if (BackBoardOrthogonalCamera)
            {
                BackBoardOrthogonalCamera.near = BackBoardOrthogonalCamera.near / aspectratio;
                BackBoardOrthogonalCamera.far = BackBoardOrthogonalCamera.far / aspectratio;
            }

            if (OrthogonalCamera)
            {
                OrthogonalCamera.near = OrthogonalCamera.near / aspectratio;
                OrthogonalCamera.far = OrthogonalCamera.far / aspectratio;
            }

            if (PopupOrthogonalCamera)
            {
                PopupOrthogonalCamera.near = PopupOrthogonalCamera.near / aspectratio;
                PopupOrthogonalCamera.far = PopupOrthogonalCamera.far / aspectratio;
            }

            appliedClipRatio = aspectratio;

            SetScale(new Vector3((1.0f / aspectratio), (1.0f / aspectratio), (1.0f / aspectratio)));
        }
        else
        {
            SetScale(new Vector3(1.0f, 1.0f, 1.0f));  
        }
	}

    /// <summary>
    /// Repeats the Start logic; the camera clip planes are rescaled relative to the ratio already
    /// applied, so repeated calls do not keep shrinking them.
    /// </summary>
    public void SetInitScale()
    {
        float aspectratio = ((float)Screen.height / BaseHeight * BaseWidth) / (float)Screen.width;

        if (aspectratio > 1.0f)
        {
            // Only the change since the last call is applied. If Start applied 1.333, a later call
            // on the same screen gives 1.0 and leaves the planes as they are, while a new ratio of
            // 1.5 divides them by 1.125.
            float clipRatio = aspectratio / appliedClipRatio;
            appliedClipRatio = aspectratio;

            if (BackBoardOrthogonalCamera)
            {
                BackBoardOrthogonalCamera.near = BackBoardOrthogonalCamera.near / clipRatio;
                BackBoardOrthogonalCamera.far = BackBoardOrthogonalCamera.far / clipRatio;
            }

            if (OrthogonalCamera)
            {
                OrthogonalCamera.near = OrthogonalCamera.near / clipRatio;
                OrthogonalCamera.far = OrthogonalCamera.far / clipRatio;
            }

            if (PopupOrthogonalCamera)
            {
                PopupOrthogonalCamera.near = PopupOrthogonalCamera.near / clipRatio;
                PopupOrthogonalCamera.far = PopupOrthogonalCamera.far / clipRatio;
            }

            SetScale(new Vector3((1.0f / aspectratio), (1.0f / aspectratio), (1.0f / aspectratio)));
        }
        else
        {
            // Only the scale is reset here; the clip planes and appliedClipRatio keep whatever was
            // last applied.
            SetScale(new Vector3(1.0f, 1.0f, 1.0f));
        }
    }

    private void SetScale(Vector3 scale)
    {
        gameObject.transform.localScale = scale;
    }
}
