/*
 * Pools bullet objects in two separate lists, one for player shots and one for enemy shots, and
 * draws an FPS readout. Shooters get a bullet from GetPlayerBulletInstance or
 * GetEnemyBulletInstance. These reuse the first entry whose IsUsing is false, or instantiate a new
 * one when every entry is busy. Bullets return themselves by setting IsUsing to false. The lists
 * only grow, so their size settles at the peak number of bullets alive at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BulletManager_profile : MonoBehaviour
{
	public GUIStyle TextStyle;
	public GUIStyle ShadowTextStyle;

	List<BulletMove_profile> _playerBulletList = new List<BulletMove_profile>();
	List<BulletMove_profile> _enemyBulletList = new List<BulletMove_profile>();
	public List<BulletMove_profile> PlayerBulletList { get { return _playerBulletList; } }
	public List<BulletMove_profile> EnemyBulletList { get { return _enemyBulletList; } }
	
	void Awake()
	{
		Application.targetFrameRate = 400;
	}	
	
	// Use this for initialization
	void Start ()
	{
		InitBulletList();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public BulletMove_profile GetPlayerBulletInstance( UnityEngine.Object _res, Vector3 _pos, Quaternion _rot, float _scl )
	{
		int nIndex = GetUnusingPlayerBullet();
		BulletMove_profile bulletObj = null;
		if ( 0 <= nIndex )
		{
			bulletObj = _playerBulletList[ nIndex ];
			// Position and rotation are set before IsUsing becomes true, because the IsUsing
			// setter runs InitBullet, which steps the bullet forward from its current transform.
			bulletObj.gameObject.SetActive( true );
			bulletObj.transform.position = _pos;
			bulletObj.transform.rotation = _rot;
			bulletObj.transform.localScale = new Vector3( _scl, _scl, _scl );
			bulletObj.IsUsing = true;
			return bulletObj;
		}else{
			// Used when no pooled bullet is free. The resource must carry a BulletMove_profile
			// component. The new object is parented under this manager and joins the pool already
			// marked in use.
			GameObject newObj = (GameObject)Instantiate( _res, _pos, _rot );
			newObj.transform.localScale = new Vector3( _scl, _scl, _scl );
			bulletObj = newObj.GetComponent<BulletMove_profile>();
			bulletObj.transform.parent = transform;
			_playerBulletList.Add( bulletObj );
			return bulletObj;
		}
	}

	public BulletMove_profile GetEnemyBulletInstance( UnityEngine.Object _res, Vector3 _pos, Quaternion _rot, float _scl )
	{
		int nIndex = GetUnusingEnemyBullet();
		BulletMove_profile bulletObj = null;
		if ( 0 <= nIndex )
		{
			bulletObj = _enemyBulletList[ nIndex ];
			bulletObj.gameObject.SetActive( true );
			bulletObj.transform.position = _pos;
			bulletObj.transform.rotation = _rot;
			bulletObj.transform.localScale = new Vector3( _scl, _scl, _scl );
			bulletObj.IsUsing = true;
			return bulletObj;
		}else{
			GameObject newObj = (GameObject)Instantiate( _res, _pos, _rot );
			newObj.transform.localScale = new Vector3( _scl, _scl, _scl );
			bulletObj = newObj.GetComponent<BulletMove_profile>();
			bulletObj.transform.parent = transform;
			_enemyBulletList.Add( bulletObj );
			return bulletObj;
		}
	}

	int GetUnusingPlayerBullet()
	{
		// Linear scan that returns the first free index, or -1 when the list is empty or every
		// bullet is in use.
		for( int i = 0; i < _playerBulletList.Count; i++ )
		{
			BulletMove_profile _bullet = _playerBulletList[ i ];
			if ( !_bullet.IsUsing )
			{
				return i;
			}
		}
		return -1;
	}
	
	int GetUnusingEnemyBullet()
	{
		for( int i = 0; i < _enemyBulletList.Count; i++ )
		{
			BulletMove_profile _bullet = _enemyBulletList[ i ];
			if ( !_bullet.IsUsing )
			{
				return i;
			}
		}
		return -1;
	}
	
	void InitBulletList()
	{
		UnityEngine.Object res = Resources.Load( "EnemyBullet_LV001_profile" );
		UnityEngine.Object playerRes = Resources.Load( "Bullet_LV001_profile" );
		// Creates one bullet of each kind at startup and then marks it free, so the first shot of
		// each kind reuses it instead of instantiating.
		BulletMove_profile _bullet = GetEnemyBulletInstance( res, new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity, 1 );
		BulletMove_profile _playerBullet = GetPlayerBulletInstance( playerRes, new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity, 1 );
		_bullet.IsUsing = false;
		// Setting IsUsing to false has already moved the bullet to y = -1000; this line parks it
		// further down, at y = -10000.
		_bullet.transform.position = new Vector3( 0, -10000, 0 );
		_playerBullet.IsUsing = false;
		_playerBullet.transform.position = new Vector3( 0, -10000, 0 );
	}
	
	// Display the FPS(frame par second).
	void OnGUI()
	{
		string strFps = string.Empty;
		int nFps = 0;
		if (Time.deltaTime > 0f)
		{
			// Frame time becomes a whole rate by truncation: a 0.016 s frame gives 62.5, shown as
			// 62. A zero frame time leaves 0.
			nFps = (int)(1 / Time.deltaTime);
		}
		strFps += nFps.ToString();
		
		strFps += " FPS( ";
		strFps += Screen.width.ToString();
		strFps += " x ";
		strFps += Screen.height.ToString();
		strFps += " ) : ";
		
		// The shadow copy is drawn first and 2 pixels to the right, so the main label sits on top
		// of it.
		GUI.Label( new Rect( 12.0f, 10.0f, Screen.width - 18, Screen.height - 20 ), strFps, ShadowTextStyle );
		GUI.Label( new Rect( 10.0f, 10.0f, Screen.width - 20, Screen.height - 20 ), strFps, TextStyle );
	}
}
