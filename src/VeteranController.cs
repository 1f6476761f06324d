using UnityEngine;
using System;
using brisaVik.Weapons;

/// <summary>
/// The player's controller (on the player prefab and on the menu's model). Each physics step it
/// reads VirtualInput: Horizontal and LookHorizontal turn and Vertical walks at the speeds of the
/// player's stats, Jump jumps, Fire acts on the ScoringObjectActivator's target when there is one
/// or else attacks with the current weapon, FireAlt attacks with the secondary weapon. While the
/// controls are locked it stands still.
/// </summary>
public class VeteranController : MonoBehaviour {

	[Serializable]
	public class WeaponBinding {
		public GameManager.WeaponType weaponType;
		public AbstractWeapon weapon;
	}

	/// <summary>
	/// The weapons the model carries, on its children; each one's object is shown only while it is
	/// equipped or current.
	/// </summary>
	public WeaponBinding[] weapons = new WeaponBinding[0];

	public GameManager.WeaponType primaryWeapon;
	public GameManager.WeaponType secondaryWeapon;

	public float jumpSpeed = 6;

	/// <summary>
	/// The crosshair shown while the current weapon is a ranged one (none on the menu's model):
	/// its marker prefab, the layers it locks on and its normal and locked sprites.
	/// </summary>
	public WeaponCrosshair crosshair;
	public Marker3D crosshairMarker;
	public LayerMask crosshairVictims;
	public string crosshairSprite;
	public string crosshairLockedSprite;

	EntityStats.Stats stats = new EntityStats.Stats();
	Player player;
	ScoringObjectActivator activator;
	int current = -1;
	bool[] equipped;
	bool fireHeld;
	bool acted;
	bool jumpHeld;
	float jumpTime = -1;
	RangedWeapon crosshairWeapon;

	AbstractWeapon currentWeapon {
		get { return current >= 0 ? weapons[current].weapon : null; }
	}

	public int ammo {
		get { return currentWeapon != null ? currentWeapon.ammo : 0; }
	}

	public int maxAmmo {
		get { return currentWeapon != null ? currentWeapon.maxAmmo : 0; }
	}

	void Awake () {
		equipped = new bool[weapons.Length];
		foreach (WeaponBinding b in weapons) {
			b.weapon.weaponOwner = gameObject;
			b.weapon.gameObject.SetActive(false);
		}
		activator = GetComponent<ScoringObjectActivator>();
	}

	void OnEnable () {
		player = GetComponent<Player>();
		if (player != null) player.onPlayerStatsChanged += HandleonPlayerStatsChanged;
		if (GameRoot.instance != null) GameRoot.Game.onWeaponChanged += HandleonWeaponChanged;
	}

	void OnDisable () {
		if (player != null) player.onPlayerStatsChanged -= HandleonPlayerStatsChanged;
		if (GameRoot.instance != null) GameRoot.Game.onWeaponChanged -= HandleonWeaponChanged;
	}

	void HandleonPlayerStatsChanged (PlayerData data) {
		stats = data.currentStats;
	}

	void HandleonWeaponChanged () {
		SwitchWeapon(GameRoot.Game.selectedWeaponType);
	}

	int IndexOf (GameManager.WeaponType weaponType) {
		return Array.FindIndex(weapons, b => b.weaponType == weaponType);
	}

	/// <summary>
	/// An equipped weapon is carried for the mission with full ammo; unequipped it is put away.
	/// </summary>
	public void EquipWeapon (GameManager.WeaponType weaponType, bool equip) {
		int i = IndexOf(weaponType);
		if (i < 0) return;
		equipped[i] = equip;
		weapons[i].weapon.gameObject.SetActive(equip || i == current);
		if (equip) weapons[i].weapon.Reload();
	}

	/// <summary>
	/// Makes the weapon of that type current (None: no weapon); the previous one is put away
	/// unless equipped.
	/// </summary>
	public void SwitchWeapon (GameManager.WeaponType weaponType) {
		Debug.Log("VeteranController > switch weapon to " + weaponType);
		if (current >= 0 && !equipped[current]) weapons[current].weapon.gameObject.SetActive(false);
		current = IndexOf(weaponType);
		if (current >= 0) weapons[current].weapon.gameObject.SetActive(true);
		if (crosshair == null) return;
		RangedWeapon ranged = currentWeapon as RangedWeapon;
		if (ranged == null) {
			crosshair.Hide();
			return;
		}
		// One marker at a time: a new ranged weapon replaces the last one's.
		if (ranged != crosshairWeapon) {
			GameRoot.UI.DestroyMarkerFor(crosshair.transform);
			crosshair.Init(ranged, crosshairMarker, crosshairVictims, crosshairSprite, crosshairLockedSprite);
			crosshairWeapon = ranged;
		}
		crosshair.Show();
	}

	public void Reload () {
		if (currentWeapon != null) currentWeapon.Reload();
	}

	void FixedUpdate () {
		bool locked = GameRoot.instance != null && GameRoot.Game.controlsLocked;
		float turn = locked ? 0 : VirtualInput.GetAxis(VirtualInput.Axis.Horizontal) + VirtualInput.GetAxis(VirtualInput.Axis.LookHorizontal);
		float walk = locked ? 0 : VirtualInput.GetAxis(VirtualInput.Axis.Vertical);
		bool jump = !locked && VirtualInput.GetButton(VirtualInput.Button.Jump);
		bool fire = !locked && VirtualInput.GetButton(VirtualInput.Button.Fire);
		bool fireAlt = !locked && VirtualInput.GetButton(VirtualInput.Button.FireAlt);

		if (rigidbody != null && !rigidbody.isKinematic) {
			transform.Rotate(0, turn * stats.turnSpeed * Time.fixedDeltaTime, 0);
			Vector3 velocity = transform.forward * walk * stats.moveSpeed;
			velocity.y = rigidbody.velocity.y;
			// A jump (one per press, none in the air) is a set arc under Physics.gravity that ends
			// back at the height it left from.
			if (jumpTime >= 0) {
				jumpTime += Time.fixedDeltaTime;
				velocity.y = jumpSpeed + Physics.gravity.y * jumpTime;
				if (jumpTime >= -2 * jumpSpeed / Physics.gravity.y) {
					jumpTime = -1;
					velocity.y = 0;
				}
			} else if (jump && !jumpHeld) {
				jumpTime = 0;
				velocity.y = jumpSpeed;
			}
			rigidbody.velocity = velocity;
		}
		jumpHeld = jump;

		// Acting on a target takes one press, which attacks no more until Fire is released; a
		// held Fire keeps attacking.
		if (!fire) acted = false;
		if (fire && activator != null && activator.canActivate) {
			if (!fireHeld) {
				activator.Activate();
				acted = true;
			}
		} else if (fire && currentWeapon != null && !acted) {
			// A ranged weapon shoots at the crosshair's aim point.
			if (currentWeapon == crosshairWeapon) crosshairWeapon.Attack(crosshair.position);
			else currentWeapon.Attack();
		}
		fireHeld = fire;

		int alt = IndexOf(secondaryWeapon);
		if (fireAlt && alt >= 0 && weapons[alt].weapon.gameObject.activeSelf) weapons[alt].weapon.Attack();
	}
}
