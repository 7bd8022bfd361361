/*
 * Pools player and enemy bullets as children of this object, reusing a bullet whose IsUsing flag
 * is off before instantiating a new copy of the loaded prefab. Each side keeps its own prefab,
 * collider scale and material. Changing the prefab or collider scale destroys that side's pooled
 * bullets so later requests build fresh ones, while changing the level swaps the material on the
 * existing ones. Prefabs come from the Weapon asset bundle and materials from the Effect bundle
 * through GameManager. Nothing here sets IsUsing to false, so a bullet returns to the pool only
 * when other code clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletManager : MonoBehaviour
{
	/// <summary>
	/// Both scales are applied on every hand-out, so a reused bullet does not keep a scale set on
	/// it while in flight.
	/// </summary>
	Vector3 normalBulletScale = Vector3.one * 1.0f;
	Vector3 grenadeBulletScale = Vector3.one * 1.0f;
	
	Material _playerBulletMaterial = null;
	Object _playerBulletResource = null;
	
	/// <summary>
	/// -1 matches no real level, so the first call with a real level loads a material.
	/// </summary>
	int _playerBulletLevel = -1;
	/// <summary>
	/// Name of the prefab now loaded; also the fallback used when a requested prefab fails to load.
	/// </summary>
	string _playerBulletResourceName = "PlayerBullet_LV001";
	/// <summary>
	/// Multiplier applied to each new bullet's capsule radius; pooled bullets keep the radius they
	/// were built with, hence the clear on change.
	/// </summary>
	float _playerBulletColliderScale = 1.0f;
	
	Material _enemyBulletMaterial = null;
	Object _enemyBulletResource = null;
	
	int _enemyBulletLevel = -1;
	string _enemyBulletResourceName = "EnemyBullet_LV001";
	float _enemyBulletColliderScale = 1.0f;
	
	public List<BulletMove> PlayerBulletList { get { return _playerBulletList;} }
	public List<BulletMove> EnemyBulletList { get { return _enemyBulletList;} }
	
	/// <summary>
	/// Bullets stay in these lists, active or not, until a clear destroys them; an index into a
	/// list is only valid until then.
	/// </summary>
	List<BulletMove> _playerBulletList = new List<BulletMove>();
	List<BulletMove> _enemyBulletList = new List<BulletMove>();
	
	public void Clear()
	{
		ClearPlayerBulletInstances();
		ClearEnemyBulletInstances();
	}
	
	/// <summary>
	/// Skips the load when the name matches the current one. A failed load falls back to the
	/// default prefab, and either way the pool is destroyed because its bullets came from the old
	/// prefab. Example: a scale of 1.5 after 1.0 only empties the pool, and new bullets then get
	/// the prefab radius times 1.5.
	/// </summary>
	public void SetPlayerBulletResource(string bulletResourceName, float bulletColliderScale = 1.0f)
	{
		bool requestedClear = false;
		
		if(bulletResourceName != _playerBulletResourceName)
		{
			_playerBulletResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", bulletResourceName);
			// Unity's object test: false when the bundle returned nothing.
			if(_playerBulletResource)
				_playerBulletResourceName = bulletResourceName;
			else
			{
				_playerBulletResourceName = "PlayerBullet_LV001";
				_playerBulletResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", _playerBulletResourceName);
			}
			
			requestedClear = true;
		}
		
		if(bulletColliderScale != _playerBulletColliderScale)
		{
			_playerBulletColliderScale = bulletColliderScale;
			requestedClear = true;
		}
		
		if(requestedClear)
			ClearPlayerBulletInstances();
	}
	
	/// <summary>
	/// Same rules as SetPlayerBulletResource, applied to the enemy pool.
	/// </summary>
	public void SetEnemyBulletResource(string bulletResourceName, float bulletColliderScale = 1.0f)
	{
		bool requestedClear = false;
	
		if(bulletResourceName != _enemyBulletResourceName)
		{
			_enemyBulletResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", bulletResourceName);
			if(_enemyBulletResource)
				_enemyBulletResourceName = bulletResourceName;
			else
			{
				_enemyBulletResourceName = "EnemyBullet_LV001";
				_enemyBulletResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", _enemyBulletResourceName);
			}
			requestedClear = true;
		}
		
		if(bulletColliderScale != _enemyBulletColliderScale)
		{
			_enemyBulletColliderScale = bulletColliderScale;
			requestedClear = true;
		}
		
		if(requestedClear)
			ClearEnemyBulletInstances();
	}
	
	private void ClearPlayerBulletInstances()
	{
		// DestroyImmediate removes the objects at once rather than at the end of the frame.
		foreach(BulletMove bullet in _playerBulletList)
			DestroyImmediate(bullet.gameObject);
		
		_playerBulletList.Clear();
	}
	
	private void ClearEnemyBulletInstances()
	{
		foreach(BulletMove bullet in _enemyBulletList)
			DestroyImmediate(bullet.gameObject);
		
		_enemyBulletList.Clear();
	}
	
	void Start ()
	{
		// Loads only when no Set call came first, since that call would already have set the
		// prefab for its side.
		if(_playerBulletResource == null)
		{
			_playerBulletResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", _playerBulletResourceName);
		}
		
		if(_enemyBulletResource == null)
		{
			_enemyBulletResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", _enemyBulletResourceName);
		}
		
		InitBulletList();
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Hands out the first bullet with IsUsing false, moved, rotated, rescaled and given the new
	/// velocity. If none is free, a new one is instantiated, parented here, given the collider
	/// scale and, for normal bullets, the level material, then added to the pool.
	/// </summary>
	public BulletMove GetPlayerBulletInstance(Vector3 _pos, Quaternion _rot, Vector3 _initVel)
	{
		int bullet_index = GetUnusingPlayerBullet();
		if(bullet_index >= 0)
		{
			BulletMove bullet = _playerBulletList[bullet_index];
			bullet.gameObject.SetActive(true);
			bullet.transform.position = _pos;
			bullet.transform.rotation = _rot;
			
			if(bullet.BulletType == BulletMove.Type.Normal)
				bullet.transform.localScale = normalBulletScale;
			else
				bullet.transform.localScale = grenadeBulletScale;
			
			bullet.InitialVelocity = _initVel;
			bullet.IsUsing = true;
			return bullet;
		}
		else
		{
			
			// A new instance keeps IsUsing as the prefab sets it; only the reuse path above sets
			// it to true.
			GameObject new_instance = (GameObject)Instantiate(_playerBulletResource, _pos, _rot);
			
			BulletMove bullet = new_instance.GetComponent<BulletMove>();
			
			if(bullet.BulletType == BulletMove.Type.Normal)
				bullet.transform.localScale = normalBulletScale;
			else
				bullet.transform.localScale = grenadeBulletScale;
			
			bullet.InitialVelocity = _initVel;
			
			bullet.transform.parent = this.transform;
			
			CapsuleCollider col = new_instance.GetComponent<CapsuleCollider>();
			if(col != null)
				col.radius *= _playerBulletColliderScale;
			
			// Only normal bullets take the level material; grenades keep the prefab's own.
			if(_playerBulletMaterial && bullet.BulletType == BulletMove.Type.Normal)
			{
				MeshRenderer mr = new_instance.GetComponentInChildren<MeshRenderer>();
				if(mr)
					mr.material = _playerBulletMaterial;
			}
			
			_playerBulletList.Add(bullet);
			return bullet;
		}
	}

	/// <summary>
	/// Mirror of GetPlayerBulletInstance for the enemy pool, with its prefab, collider scale and
	/// material.
	/// </summary>
	public BulletMove GetEnemyBulletInstance(Vector3 _pos, Quaternion _rot, Vector3 _initVel)
	{
		int bullet_index = GetUnusingEnemyBullet();
		if(bullet_index >= 0)
		{
			BulletMove bullet = _enemyBulletList[bullet_index];
			bullet.gameObject.SetActive(true);
			bullet.transform.position = _pos;
			bullet.transform.rotation = _rot;
			
			if(bullet.BulletType == BulletMove.Type.Normal)
				bullet.transform.localScale = normalBulletScale;
			else
				bullet.transform.localScale = grenadeBulletScale;
			
			bullet.InitialVelocity = _initVel;
			bullet.IsUsing = true;
			return bullet;
		}
		else
		{
			
			GameObject new_instance = (GameObject)Instantiate(_enemyBulletResource, _pos, _rot);
			
			BulletMove bullet = new_instance.GetComponent<BulletMove>();
			
			if(bullet.BulletType == BulletMove.Type.Normal)
				bullet.transform.localScale = normalBulletScale;
			else
				bullet.transform.localScale = grenadeBulletScale;
			
			bullet.InitialVelocity = _initVel;
			
			bullet.transform.parent = this.transform;
			
			CapsuleCollider col = new_instance.GetComponent<CapsuleCollider>();
			if(col != null)
				col.radius *= _enemyBulletColliderScale;
			
			if(_enemyBulletMaterial && bullet.BulletType == BulletMove.Type.Normal)
			{
				MeshRenderer mr = new_instance.GetComponentInChildren<MeshRenderer>();
				if(mr)
					mr.material = _enemyBulletMaterial;
			}
			
			_enemyBulletList.Add(bullet);
			return bullet;
		}
	}
	
	/// <summary>
	/// Linear scan from the front, so the lowest free index is reused first; -1 means the pool must
	/// grow.
	/// </summary>
	private int GetUnusingPlayerBullet()
	{
		for(int i = 0; i < _playerBulletList.Count; ++i)
		{
			BulletMove bullet = _playerBulletList[i];
			if(!bullet.IsUsing)
				return i;
		}
		
		return -1;
	}
	
	private int GetUnusingEnemyBullet()
	{
		for(int i = 0; i < _enemyBulletList.Count; ++i)
		{
			BulletMove bullet = _enemyBulletList[i];
			if(!bullet.IsUsing)
				return i;
		}
		
		return -1;
	}
	
	private void InitBulletList()
	{
	}
	
	/// <summary>
	/// Reloads only when the level changes. Any level other than 2 to 5 takes the level 1 material
	/// through the default label. If the load returns nothing, existing bullets keep their material
	/// and new ones keep the prefab's.
	/// </summary>
	public void SetPlayerBulletLevel(int bulletLevel)
	{
		if(_playerBulletLevel != bulletLevel)
		{
			_playerBulletLevel = bulletLevel;
			switch(_playerBulletLevel)
			{
			default:
			case 1:
				_playerBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV001");
				break;
			case 2:
				_playerBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV002");
				break;
			case 3:
				_playerBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV003");
				break;
			case 4:
				_playerBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV004");
				break;
			case 5:
				_playerBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV005");
				break;
			}
			
			if(_playerBulletMaterial)
				UpdatePlayerBulletMaterial();
		}
	}
	
	/// <summary>
	/// Same as SetPlayerBulletLevel, for the enemy side.
	/// </summary>
	public void SetEnemyBulletLevel(int bulletLevel)
	{
		if(_enemyBulletLevel != bulletLevel)
		{
			_enemyBulletLevel = bulletLevel;
			switch(_enemyBulletLevel)
			{
			default:
			case 1:
				_enemyBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV001");
				break;
			case 2:
				_enemyBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV002");
				break;
			case 3:
				_enemyBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV003");
				break;
			case 4:
				_enemyBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV004");
				break;
			case 5:
				_enemyBulletMaterial = (Material)GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Bullet_Material_LV005");
				break;
			}
			
			if(_enemyBulletMaterial)
				UpdateEnemyBulletMaterial();
		}
	}
	
	/// <summary>
	/// Applies the current material to the first MeshRenderer under each normal player bullet,
	/// whether in flight or idle.
	/// </summary>
	private void UpdatePlayerBulletMaterial()
	{
		for(int i = 0; i < _playerBulletList.Count; ++i)
		{
			BulletMove bullet = _playerBulletList[i];
			if(_playerBulletMaterial && bullet.BulletType == BulletMove.Type.Normal)
			{
				MeshRenderer mr = bullet.gameObject.GetComponentInChildren<MeshRenderer>();
				if(mr)
					mr.material = _playerBulletMaterial;
			}
		}
	}
	
	/// <summary>
	/// Applies the current material to the first MeshRenderer under every enemy bullet, whatever
	/// its type.
	/// </summary>
	private void UpdateEnemyBulletMaterial()
	{
		for(int i = 0; i < _enemyBulletList.Count; ++i)
		{
			BulletMove bullet = _enemyBulletList[i];
			if(_enemyBulletMaterial)
			{
				MeshRenderer mr = bullet.gameObject.GetComponentInChildren<MeshRenderer>();
				if(mr)
					mr.material = _enemyBulletMaterial;
			}
		}
	}
}
