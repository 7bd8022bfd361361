using UnityEngine;

/// <summary>
/// Ani Mode 전용
/// </summary>

public class Rotator : MonoBehaviour {
	
	private float _zRotation = 0f; //z축회전값
	public  float Speed = 1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//z리니어 회전
		_zRotation += Time.deltaTime * 1000.0f * Speed;
		// Wrapped to stay under 360 so the float keeps its precision during long runs; at speed 1
		// this turns 1000 degrees per second.
		_zRotation = _zRotation % 360.0f;
		
		Quaternion rot = transform.localRotation;
		rot.eulerAngles = new Vector3(0.0f, 0.0f, _zRotation);
		transform.localRotation = rot;
	}
}
