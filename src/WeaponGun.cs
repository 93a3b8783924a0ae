/*
 * Hitscan gun logic shared by the weapon subclasses. initialize reads per-weapon stats keyed on
 * the object's tag, fills the magazine, and finds the spawn points, prefabs and an audio source by
 * name. attack spends a round, reports the new counts to GameController and fires a ray from the
 * screen centre with random pixel spread, drawing a tracer from the muzzle. Reloading has two
 * steps: getAbleToReload checks the conditions and starts the reload animation, then reload moves
 * rounds from reserve to magazine.
 */
using UnityEngine;

public class WeaponGun : Weapon{
	protected Transform bulletShellSpawnPoint;
	protected GameObject bulletShell;
	protected Transform bulletLineStart;
	protected GameObject bulletImpactPerson;
	protected GameObject bulletImpactStructure;
	protected AudioSource playerAnimatorAudioSource;

	protected int targetPenetration;

	void Awake(){
		initialize ();
	}

	protected virtual void initialize(){
		// assignStats must run first, because ammo is filled from the magazineSize it sets.
		assignStats ();
		ammo = magazineSize;

		// These children must exist under the weapon, because fireBullet reads their positions.
		bulletShellSpawnPoint = transform.FindChild ("BulletShellSpawnPoint");
		bulletShell = (GameObject)Resources.Load ("Prefabs/BulletShell");
		bulletLineStart = transform.Find ("BulletLineStart");

		bulletImpactPerson = (GameObject)Resources.Load ("Prefabs/BulletImpactPerson");
		bulletImpactStructure = (GameObject)Resources.Load ("Prefabs/BulletImpactStructure");

		// Found by a fixed hierarchy path, so the scene must contain Player/Camera/PolyHero with
		// an AudioSource.
		playerAnimatorAudioSource = GameObject.Find ("Player/Camera/PolyHero").GetComponent<AudioSource>();
	}

	public override void assignStats(){
		// Stats are chosen by the GameObject tag. An unlisted tag leaves every stat at its earlier
		// value, and savedTotalAmmo still copies totalAmmo. Each value is cast to int, which drops
		// any fraction.
		switch (gameObject.tag) {
		case "AUG":
			zoom = (int)Stats.AUG.zoom;
			damage = (int)Stats.AUG.damage;
			range = (int)Stats.AUG.range;
			magazineSize = (int)Stats.AUG.magazineSize;
			totalAmmo = (int)Stats.AUG.totalAmmo;
			accuracy = (int)Stats.AUG.accuracy;
			cost = (int)Stats.AUG.cost;
			automatic = true;
			targetPenetration = (int)Stats.AUG.targetPenetration;
			break;
		case "AUG_Gold":
			zoom = (int)Stats.AUG_Gold.zoom;
			damage = (int)Stats.AUG_Gold.damage;
			range = (int)Stats.AUG_Gold.range;
			magazineSize = (int)Stats.AUG_Gold.magazineSize;
			totalAmmo = (int)Stats.AUG_Gold.totalAmmo;
			accuracy = (int)Stats.AUG_Gold.accuracy;
			cost = (int)Stats.AUG_Gold.cost;
			automatic = true;
			targetPenetration = (int)Stats.AUG_Gold.targetPenetration;
			break;
		
		case "MK48":
			zoom = (int)Stats.MK48.zoom;
			damage = (int)Stats.MK48.damage;
			range = (int)Stats.MK48.range;
			magazineSize = (int)Stats.MK48.magazineSize;
			totalAmmo = (int)Stats.MK48.totalAmmo;
			accuracy = (int)Stats.MK48.accuracy;
			cost = (int)Stats.MK48.cost;
			automatic = true;
			targetPenetration = (int)Stats.MK48.targetPenetration;
			break;
		case "MK48_Gold":
			zoom = (int)Stats.MK48_Gold.zoom;
			damage = (int)Stats.MK48_Gold.damage;
			range = (int)Stats.MK48_Gold.range;
			magazineSize = (int)Stats.MK48_Gold.magazineSize;
			totalAmmo = (int)Stats.MK48_Gold.totalAmmo;
			accuracy = (int)Stats.MK48_Gold.accuracy;
			cost = (int)Stats.MK48_Gold.cost;
			automatic = true;
			targetPenetration = (int)Stats.MK48_Gold.targetPenetration;
			break;

		case "SPAS_12":
			zoom = (int)Stats.SPAS_12.zoom;
			damage = (int)Stats.SPAS_12.damage;
			range = (int)Stats.SPAS_12.range;
			magazineSize = (int)Stats.SPAS_12.magazineSize;
			totalAmmo = (int)Stats.SPAS_12.totalAmmo;
			accuracy = (int)Stats.SPAS_12.accuracy;
			cost = (int)Stats.SPAS_12.cost;
			automatic = false;
			targetPenetration = (int)Stats.SPAS_12.targetPenetration;
			break;
		case "SPAS_12_Gold":
			zoom = (int)Stats.SPAS_12_Gold.zoom;
			damage = (int)Stats.SPAS_12_Gold.damage;
			range = (int)Stats.SPAS_12_Gold.range;
			magazineSize = (int)Stats.SPAS_12_Gold.magazineSize;
			totalAmmo = (int)Stats.SPAS_12_Gold.totalAmmo;
			accuracy = (int)Stats.SPAS_12_Gold.accuracy;
			cost = (int)Stats.SPAS_12_Gold.cost;
			automatic = false;
			targetPenetration = (int)Stats.SPAS_12_Gold.targetPenetration;
			break;

		case "Colt_M1911":
			zoom = (int)Stats.Colt_M1911.zoom;
			damage = (int)Stats.Colt_M1911.damage;
			range = (int)Stats.Colt_M1911.range;
			magazineSize = (int)Stats.Colt_M1911.magazineSize;
			totalAmmo = (int)Stats.Colt_M1911.totalAmmo;
			accuracy = (int)Stats.Colt_M1911.accuracy;
			cost = (int)Stats.Colt_M1911.cost;
			automatic = false;
			targetPenetration = (int)Stats.Colt_M1911.targetPenetration;
			break;

		case "Bazooka":
			zoom = (int)Stats.Bazooka.zoom;
			damage = (int)Stats.Bazooka.damage;
			range = (int)Stats.Bazooka.range;
			magazineSize = (int)Stats.Bazooka.magazineSize;
			totalAmmo = (int)Stats.Bazooka.totalAmmo;
			accuracy = (int)Stats.Bazooka.accuracy;
			cost = (int)Stats.Bazooka.cost;
			// This case sets no targetPenetration, so the field keeps whatever value it already
			// had.
			automatic = false;
			break;

		case "AK47":
			zoom = (int)Stats.AK47.zoom;
			damage = (int)Stats.AK47.damage;
			range = (int)Stats.AK47.range;
			magazineSize = (int)Stats.AK47.magazineSize;
			totalAmmo = (int)Stats.AK47.totalAmmo;
			accuracy = (int)Stats.AK47.accuracy;
			cost = (int)Stats.AK47.cost;
			automatic = true;
			targetPenetration = (int)Stats.AK47.targetPenetration;
			break;
		
		case "SIG":
			zoom = (int)Stats.SIG.zoom;
			damage = (int)Stats.SIG.damage;
			range = (int)Stats.SIG.range;
			magazineSize = (int)Stats.SIG.magazineSize;
			totalAmmo = (int)Stats.SIG.totalAmmo;
			accuracy = (int)Stats.SIG.accuracy;
			cost = (int)Stats.SIG.cost;
			automatic = true;
			targetPenetration = (int)Stats.SIG.targetPenetration;
			break;
		case "Leviathan":
			zoom = (int)Stats.Leviathan.zoom;
			damage = (int)Stats.Leviathan.damage;
			range = (int)Stats.Leviathan.range;
			magazineSize = (int)Stats.Leviathan.magazineSize;
			totalAmmo = (int)Stats.Leviathan.totalAmmo;
			accuracy = (int)Stats.Leviathan.accuracy;
			cost = (int)Stats.Leviathan.cost;
			automatic = false;
			// Set to a fixed 3 rather than read from Stats.
			targetPenetration = 3;
			break;
		}

		// Taken after the switch so refillAmmo can restore the reserve to this starting amount.
		savedTotalAmmo = totalAmmo;
	}

	public override void refillAmmo(){
		// Only the reserve is restored; the rounds in the magazine are left as they are.
		totalAmmo = savedTotalAmmo;
		GameController.setAmmo (ammo, totalAmmo);
	}

	/// <summary>
	/// Resets accuracy to the same values assignStats uses; a tag not listed here keeps its current
	/// accuracy.
	/// </summary>
	public override void assignAccuracy(){
		switch (gameObject.tag) {
		case "AUG":
			accuracy = (int)Stats.AUG.accuracy;
			break;
		case "AUG_Gold":
			accuracy = (int)Stats.AUG_Gold.accuracy;
			break;
		case "MK48":
			accuracy = (int)Stats.MK48.accuracy;
			break;
		case "MK48_Gold":
			accuracy = (int)Stats.MK48_Gold.accuracy;
			break;

		case "SPAS_12":
			accuracy = (int)Stats.SPAS_12.accuracy;
			break;
		case "SPAS_12_Gold":
			accuracy = (int)Stats.SPAS_12_Gold.accuracy;
			break;

		case "Colt_M1911":
			accuracy = (int)Stats.Colt_M1911.accuracy;
			break;

		case "Bazooka":
			accuracy = (int)Stats.Bazooka.accuracy;
			break;

		case "AK47":
			accuracy = (int)Stats.AK47.accuracy;
			break;
		
		case "SIG":
			accuracy = (int)Stats.SIG.accuracy;
			break;
		
		case "Leviathan":
			accuracy = (int)Stats.Leviathan.accuracy;
			break;
		}
	}

	public override bool getAbleToAttack(){
		// There is no cooldown here: any loaded round allows an attack.
		return ammo > 0;
	}

	public override void attack(){
		// The round is spent and GameController updated before the shot, so the reported count
		// already leaves it out.
		ammo--;
		GameController.setAmmo (ammo, totalAmmo);

		fireBullet ();
	}

	protected virtual void fireBullet(){
		GameObject bulletShellInstance = Instantiate (bulletShell, bulletShellSpawnPoint.position, transform.rotation) as GameObject;

		// With int bounds, Random.Range excludes the upper bound, so accuracy 5 gives a pixel
		// offset from -5 to 4 on each axis, and accuracy 0 gives none. Screen.width / 2 is integer
		// division, so a width of 1921 gives 960.
		Vector3 accuracyVector = new Vector3 (Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy));
		Ray bulletRay = Camera.main.ScreenPointToRay (accuracyVector + new Vector3 (Screen.width / 2, Screen.height / 2));
		
		LineRenderer lr = bulletShellInstance.GetComponent<LineRenderer> ();
		lr.SetPosition (0, bulletLineStart.position);
		// The tracer runs from the muzzle for the full range along the camera ray's direction,
		// whether or not the ray hits anything.
		lr.SetPosition (1, bulletLineStart.position + bulletRay.direction * range);
		bulletShellInstance.GetComponent<Rigidbody> ().AddForce (bulletShellSpawnPoint.up * 75);

		// Layers 8, 9, 11 and 12 are tested together, so a wall or structure in front of a target
		// stops the shot.
		int hitMask = ((1 << 12) | (1 << 11) | (1 << 9) | (1 << 8));
		RaycastHit hit;
		// Only the nearest hit within range counts, so one shot damages at most one target.
		if (Physics.Raycast (bulletRay, out hit, range, hitMask)) {
			Targetable target = hit.collider.GetComponent<Targetable> ();
			
			// A collider with a Targetable takes damage and gets a person impact; anything else on
			// these layers gets a structure impact.
			if(target != null){
				target.dealDamage (damage);
				Instantiate (bulletImpactPerson, hit.point, Quaternion.identity);
			}
			else{
				Instantiate (bulletImpactStructure, hit.point, Quaternion.identity);
			}
		}
	}

	public override bool getAbleToReload(){
		// The player animator's reload flag marks a reload in progress, so a second request during
		// a reload is refused.
		if (!playerAnimator.GetBool ("reload") && ammo < magazineSize && totalAmmo > 0) {
			playerAnimator.SetBool ("reload", true); 
			return true;
		} 

		return false;
	}

	public override void reload(){
		// For example, with a magazine of 30 and 12 rounds loaded, 18 are needed. A reserve of 10
		// gives ammo 22 and reserve 0, while a reserve of 50 gives ammo 30 and reserve 32.
		int ammoNeeded = magazineSize - ammo;
		if (totalAmmo < ammoNeeded) {
			ammo += totalAmmo;
			totalAmmo = 0;
		} else {
			ammo += ammoNeeded;
			totalAmmo -= ammoNeeded;
		}

		GameController.setAmmo (ammo, totalAmmo);
	}
}
