/*
 * Holds a single set of weapon stats and fans them out to a left GunFire, a right GunFire and any
 * number of extra GunFire components. Every public method applies the same operation to each of
 * these guns in turn: left, then right, then every entry of the extra list. Start pushes the stats
 * and assigns the same effect resource to both the cooling and healing slots. After changing the
 * public fields, callers must call UpdateGunFireStats or UpdateGunFireSpeed again, because the
 * guns keep copies of the values rather than reading them from here.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisplayMachingun : MonoBehaviour {

	public GunFireType GunFireType;
	/// <summary>
	/// The left and right guns are optional. Unity's boolean test on a component is false both when
	/// it is null and when it has been destroyed, so a missing gun is skipped.
	/// </summary>
	public GunFire LeftGunFire = null;
	public GunFire RightGunFire = null;
	/// <summary>
	/// Unlike the left and right guns, this list is iterated with no null check. It must therefore
	/// be assigned, even if only as an empty list, or every method throws a NullReferenceException.
	/// </summary>
	public List<GunFire> ExtraGunFireList = null;

	public string BulletResourceName = "PlayerBullet_LV001";
	public string BulletHitResourceName = "Spark_base";
	public string BulletCriticalHitResourceName = "Spark_critical";
	public float BulletSpeed = 500f;
	public float FireCycle = 0.1f;
	public float FireSpeed = 1f;
	public float HeatValuePerShot = 0.07f;
	public int MaxGrenadeDotCount = 6;
	public int GrenadeDotDamage = 10;
	public float GrenadeDotDuration = 3f;
	public float GrenadeDotCycle = 1f;
	
	
	
	// Use this for initialization
	void Start () {
		// The stats are pushed before the effects are set, so each gun already has its type and
		// speeds when its effect resources are assigned.
		this.UpdateGunFireStats();
		this.SetCoolingEffect("FX_p_UiweponUp_001");
		this.SetHealingEffect("FX_p_UiweponUp_001");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetDisplayCameraOfGunFires(Camera displayCamera)
	{
		if (LeftGunFire) {
			LeftGunFire.CameraForDisplay = displayCamera;
		}
		if (RightGunFire) {
			RightGunFire.CameraForDisplay = displayCamera;
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.CameraForDisplay = displayCamera;
		}
	}
	
	/// <summary>
	/// Copies every stat field onto each gun, overwriting whatever that gun held before.
	/// </summary>
	public void UpdateGunFireStats() {
		if (LeftGunFire) {
			LeftGunFire.GunFireType = this.GunFireType;
			LeftGunFire.BulletSpeed = this.BulletSpeed;
			LeftGunFire.FireCycle = this.FireCycle;
			LeftGunFire.FireSpeed = this.FireSpeed;
			LeftGunFire.MaxGrenadeDotCount = this.MaxGrenadeDotCount;
			LeftGunFire.GrenadeDotDamage = this.GrenadeDotDamage;
			LeftGunFire.GrenadeDotDuration = this.GrenadeDotDuration;
			LeftGunFire.GrenadeDotCycle = this.GrenadeDotCycle;
			
			// Both counts are written as 9999 on every call, so each call also resets the gun's
			// current bullet count to that value.
			LeftGunFire.BulletCount = 9999;
			LeftGunFire.BulletMaxCount = 9999;
		}
		if (RightGunFire) {
			RightGunFire.GunFireType = this.GunFireType;
			RightGunFire.BulletSpeed = this.BulletSpeed;
			RightGunFire.FireCycle = this.FireCycle;
			RightGunFire.FireSpeed = this.FireSpeed;
			RightGunFire.MaxGrenadeDotCount = this.MaxGrenadeDotCount;
			RightGunFire.GrenadeDotDamage = this.GrenadeDotDamage;
			RightGunFire.GrenadeDotDuration = this.GrenadeDotDuration;
			RightGunFire.GrenadeDotCycle = this.GrenadeDotCycle;

			RightGunFire.BulletCount = 9999;
			RightGunFire.BulletMaxCount = 9999;
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.GunFireType = this.GunFireType;
			eachGunFire.BulletSpeed = this.BulletSpeed;
			eachGunFire.FireCycle = this.FireCycle;
			eachGunFire.FireSpeed = this.FireSpeed;
			eachGunFire.MaxGrenadeDotCount = this.MaxGrenadeDotCount;
			eachGunFire.GrenadeDotDamage = this.GrenadeDotDamage;
			eachGunFire.GrenadeDotDuration = this.GrenadeDotDuration;
			eachGunFire.GrenadeDotCycle = this.GrenadeDotCycle;
			
			eachGunFire.BulletCount = 9999;
			eachGunFire.BulletMaxCount = 9999;
		}
	}
	
	/// <summary>
	/// Copies FireSpeed alone, leaving the gun type, cycle, grenade values and bullet counts as
	/// they are. This makes it cheaper than a full stat update when only the firing rate changes.
	/// </summary>
	public void UpdateGunFireSpeed()
	{
		if (LeftGunFire) {
			LeftGunFire.FireSpeed = this.FireSpeed;
		}
		if (RightGunFire) {
			RightGunFire.FireSpeed = this.FireSpeed;
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.FireSpeed = this.FireSpeed;
		}
	}
	
	/// <summary>
	/// Only forwards the resource name to each gun; how that name is loaded and used is up to
	/// GunFire.
	/// </summary>
	public void SetCoolingEffect(string coolingEffectResourceName)
	{
		if (LeftGunFire) {
			LeftGunFire.SetCoolingEffect(coolingEffectResourceName);
		}
		if (RightGunFire) {
			RightGunFire.SetCoolingEffect(coolingEffectResourceName);
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.SetCoolingEffect(coolingEffectResourceName);
		}
	}
	
	public void SetHealingEffect(string healingEffectResourceName)
	{
		if (LeftGunFire) {
			LeftGunFire.SetHealingEffect(healingEffectResourceName);
		}
		if (RightGunFire) {
			RightGunFire.SetHealingEffect(healingEffectResourceName);
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.SetHealingEffect(healingEffectResourceName);
		}
	}

	/// <summary>
	/// The start and end effect methods take no arguments and act on whatever effect each gun was
	/// last given through the matching Set method.
	/// </summary>
	public void StartCoolingEffect()
	{
		if (LeftGunFire) {
			LeftGunFire.StartCoolingEffect();
		}
		if (RightGunFire) {
			RightGunFire.StartCoolingEffect();
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.StartCoolingEffect();
		}
	}
	
	public void EndCoolingEffect()
	{
		if (LeftGunFire) {
			LeftGunFire.EndCoolingEffect();
		}
		if (RightGunFire) {
			RightGunFire.EndCoolingEffect();
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.EndCoolingEffect();
		}
	}
	
	public void StartHealingEffect()
	{
		if (LeftGunFire) {
			LeftGunFire.StartHealingEffect();
		}
		if (RightGunFire) {
			RightGunFire.StartHealingEffect();
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.StartHealingEffect();
		}
	}
	
	public void EndHealingEffect()
	{
		if (LeftGunFire) {
			LeftGunFire.EndHealingEffect();
		}
		if (RightGunFire) {
			RightGunFire.EndHealingEffect();
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.EndHealingEffect();
		}
	}

	/// <summary>
	/// Firing starts and stops on every gun together. The guns are never driven one at a time from
	/// here.
	/// </summary>
	public void ForceStartFiring()
	{
		if (LeftGunFire) {
			LeftGunFire.ForceStartFiring();
		}
		if (RightGunFire) {
			RightGunFire.ForceStartFiring();
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.ForceStartFiring();
		}
	}
	
	public void ForceEndFiring()
	{
		if (LeftGunFire) {
			LeftGunFire.ForceEndFiring();
		}
		if (RightGunFire) {
			RightGunFire.ForceEndFiring();
		}
		foreach (GunFire eachGunFire in ExtraGunFireList) {
			eachGunFire.ForceEndFiring();
		}
	}
}
