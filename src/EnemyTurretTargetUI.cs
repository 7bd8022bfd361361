/*
 * Pulses the object's x and y scale between 1.4 and 1.7 times its starting scale on a one-second
 * sine cycle. The z scale keeps its original value.
 */
using UnityEngine;

public class EnemyTurretTargetUI : MonoBehaviour {
	
	float ElapsedTime = 0;

	Vector3 OriginalScale = new Vector3();
	Vector3 LocalScale = new Vector3();
	float MinScale = 1.4f;
	float MaxScale = 1.7f;
	float ScaleAnimationCycle = 1.0f;

	void Start () {
        LocalScale = OriginalScale = this.transform.localScale;
	}
	
	void Update () {
		ElapsedTime += Time.deltaTime;
		// The factor is the midpoint 1.55 plus 0.15 × sin(2πt). At t = 0.25 s it peaks at 1.7.
		float fScalevalue = ((MinScale+MaxScale)*0.5f) + (((MaxScale-MinScale)*0.5f)*Mathf.Sin( ElapsedTime*3.1415927f*2 ));

		LocalScale.x = OriginalScale.x * fScalevalue;
		LocalScale.y = OriginalScale.y * fScalevalue;

        this.transform.localScale = LocalScale;
	}
}
