using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the detachable parts that AirCraftCollider finds by index.
/// </summary>
public class AirCraftResourceSetting : MonoBehaviour
{
	public List<GameObject> DestructedObjects;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
