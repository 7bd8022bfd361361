using UnityEngine;

public class UVScroll : MonoBehaviour {
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	Vector2 uvOffset = Vector2.zero;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		uvOffset += ( uvAnimationRate * Time.deltaTime );		
		// Keeps only the fractional part, so the offset stays within -1 to 1. Casting to int
		// truncates toward zero, so a negative rate stays negative.
		uvOffset.x = uvOffset.x - (int)uvOffset.x;
		uvOffset.y = uvOffset.y - (int)uvOffset.y;

		renderer.material.mainTextureOffset = uvOffset;
	}
}
