/*
 * Base weapon state machine. Attack starts a warm-up from Idle, or fires at once from Cooldown
 * when repeatTime is positive, and refuses while the clip is empty. Update moves WarmingUp to
 * Firing after delayTime and calls Fire, then Firing to Cooldown after repeatTime, then Cooldown
 * to Idle after cooldownTime and calls End. DoUpdate gives subclasses a per-frame hook.
 * ValidateTarget checks a target's listeners against range.
 */
using UnityEngine;
using System;

namespace brisaVik.Weapons
{
	public class AbstractWeapon : MonoBehaviour {
		
		public float range;
		public enum RangeCheckTransform{ Self, Owner };
		
		public AudioClip[] fireSounds;
		public AudioClip emptyClipSound;
		
		public float delayTime = 0.1f;
		public float cooldownTime = 0.1f;
		public float repeatTime = 0;
		
		public float powerScale = 1;
		
		/// <summary>
		/// A maxAmmo of 0 disables the empty-clip check in Attack.
		/// </summary>
		public int maxAmmo = 0;
		public int ammo = 0;
		
		protected WeaponState weaponState = WeaponState.Idle;
		
		protected enum WeaponState{ Idle, WarmingUp, Firing, Cooldown };
		
		/// <summary>
		/// Starting at float.MinValue lets the first empty-clip sound play without waiting.
		/// </summary>
		protected float lastUseTime = float.MinValue;
		
		public GameObject weaponOwner;
		public RangeCheckTransform rangeCheck = RangeCheckTransform.Self;
		
		public virtual bool Attack()
		{
			// An empty clip plays its sound at most once per delayTime + repeatTime, e.g. 0.1 + 0
			// gives one click per 0.1 s while Attack is called. It always returns false.
			if( maxAmmo > 0 && ammo == 0 )
			{
				if( ( Time.time - lastUseTime >= delayTime + repeatTime ) && emptyClipSound != null )
				{
					if( audio != null )
					{
						audio.PlayOneShot( emptyClipSound );
					}else{
						AudioSource.PlayClipAtPoint( emptyClipSound, transform.position );
					}
					lastUseTime = Time.time;
				}
				
				return false;
			}
			
			if( weaponState == WeaponState.Idle )
			{
				lastUseTime = Time.time;
				weaponState = WeaponState.WarmingUp;
				return true;
			}else if( repeatTime > 0 && weaponState == WeaponState.Cooldown ){
				
				lastUseTime = Time.time;
				weaponState = WeaponState.Firing;
				
				Fire();
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// With the defaults (delay 0.1, repeat 0, cooldown 0.1), Attack at t=0 fires at about 0.1,
		/// enters Cooldown on the next frame and returns to Idle around 0.2.
		/// </summary>
		void Update()
		{
			switch( weaponState )
			{
			case WeaponState.WarmingUp:
				if( Time.time - lastUseTime >= delayTime )
				{
					weaponState = WeaponState.Firing;
					lastUseTime = Time.time;
					
					Fire();
				}
				break;
				
			case WeaponState.Firing:
				if( Time.time - lastUseTime >= repeatTime )
				{
					lastUseTime = Time.time;
					weaponState = WeaponState.Cooldown;
				}
				break;
				
			case WeaponState.Cooldown:
				if( Time.time - lastUseTime >= cooldownTime )
				{
					weaponState = WeaponState.Idle;
					
					End();
				}
				break;
			}
			
			DoUpdate();
		}

		protected virtual void DoUpdate(){ }
		
		/// <summary>
		/// Overrides that skip the base call also skip the ammo decrement and the randomly chosen
		/// fire sound.
		/// </summary>
		protected virtual void Fire ()
		{
			ammo -- ;

			if( fireSounds.Length > 0 )
			{
				if( audio != null )
				{
					audio.PlayOneShot( fireSounds[ UnityEngine.Random.Range( 0, fireSounds.Length ) ] );
				}else{
					AudioSource.PlayClipAtPoint( fireSounds[ UnityEngine.Random.Range( 0, fireSounds.Length ) ], transform.position );
				}
			}
		}
		
		protected virtual void End ()
		{

		}
		
		public virtual bool isReady
		{
			get { return weaponState == WeaponState.Idle || ( repeatTime > 0 && weaponState == WeaponState.Cooldown ); }
		}
		
		public virtual bool isAttacking
		{
			get { return weaponState == WeaponState.Firing || weaponState == WeaponState.WarmingUp; }
		}
		
		public virtual bool continueAttack
		{
			get { return weaponState != WeaponState.Idle; }
		}
		
		/// <summary>
		/// Forces Cooldown from any state, so End still runs after cooldownTime.
		/// </summary>
		public virtual void Stop()
		{
			lastUseTime = Time.time;
			weaponState = WeaponState.Cooldown;
		}
		
		/// <summary>
		/// True when any listener passes the range check.
		/// </summary>
		public virtual bool ValidateTarget( DestroyableObject destroyable )
		{
			return Array.Exists( destroyable.listeners, ValidateTargetListener );
		}
		
		/// <summary>
		/// Measures from this weapon or from weaponOwner, as rangeCheck selects. Comparing squared
		/// lengths avoids a square root, e.g. range 5 accepts a squared distance up to 25.
		/// </summary>
		public virtual bool ValidateTargetListener( DamageListener listener )
		{
			Transform checkTarget = rangeCheck == RangeCheckTransform.Self ? transform : weaponOwner.transform;
			
			Vector3 delta = listener.GetBestHitPointFor( checkTarget.position, float.MaxValue ) - checkTarget.position;
			
			return delta.sqrMagnitude <= range * range;
		}
		
		public void Reload()
		{
			ammo = maxAmmo;
		}
	}
}
