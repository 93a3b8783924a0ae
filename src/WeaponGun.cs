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

	/// <summary>
	/// assignStats must run first, because ammo is filled from the magazineSize it sets.
	/// </summary>
	protected virtual void initialize(){
		assignStats ();
		ammo = magazineSize;

		bulletShellSpawnPoint = transform.FindChild ("BulletShellSpawnPoint");
		bulletShell = (GameObject)Resources.Load ("Prefabs/BulletShell");
		bulletLineStart = transform.Find ("BulletLineStart");

		bulletImpactPerson = (GameObject)Resources.Load ("Prefabs/BulletImpactPerson");
		bulletImpactStructure = (GameObject)Resources.Load ("Prefabs/BulletImpactStructure");

		// Throws at startup if this object path or its AudioSource is missing from the scene.
		playerAnimatorAudioSource = GameObject.Find ("Player/Camera/PolyHero").GetComponent<AudioSource>();
	}

	/// <summary>
	/// Stats depend on the GameObject tag; with an unknown tag every field stays at its default, so
	/// magazineSize is 0 and the gun starts empty.
	/// </summary>
	public override void assignStats(){
		switch (gameObject.tag) {
		case "AUG":
			zoom = 6;
			damage = 30;
			range = 300;
			magazineSize = 30;
			totalAmmo = 210;
			accuracy = 25;
			cost = 1000;
			automatic = true;
			targetPenetration = 3;
			break;
		case "AUG_Gold":
			zoom = 6;
			damage = 60;
			range = 300;
			magazineSize = 40;
			totalAmmo = 320;
			accuracy = 0;
			cost = 5000;
			automatic = true;
			targetPenetration = 3;
			break;
		
		case "MK48":
			zoom = 50;
			damage = 40;
			range = 300;
			magazineSize = 90;
			totalAmmo = 270;
			accuracy = 40;
			cost = 2000;
			automatic = true;
			targetPenetration = 4;
			break;
		case "MK48_Gold":
			zoom = 50;
			damage = 65;
			range = 300;
			magazineSize = 90;
			totalAmmo = 360;
			accuracy = 30;
			cost = 6500;
			automatic = true;
			targetPenetration = 4;
			break;

		case "SPAS_12":
			zoom = 50;
			damage = 20;
			range = 16;
			magazineSize = 8;
			totalAmmo = 40;
			accuracy = 80;
			cost = 1500;
			automatic = false;
			targetPenetration = 2;
			break;
		case "SPAS_12_Gold":
			zoom = 50;
			damage = 25;
			range = 20;
			magazineSize = 12;
			totalAmmo = 60;
			accuracy = 60;
			cost = 5500;
			automatic = false;
			targetPenetration = 3;
			break;

		case "Colt_M1911":
			zoom = 50;
			damage = 15;
			range = 100;
			magazineSize = 9;
			totalAmmo = 72;
			accuracy = 20;
			cost = 500;
			automatic = false;
			targetPenetration = 2;
			break;

		// Bazooka sets no targetPenetration, so it keeps whatever value it had before.
		case "Bazooka":
			zoom = 50;
			damage = 250;
			range = 5;
			magazineSize = 1;
			totalAmmo = 8;
			accuracy = 40;
			cost = 2000;
			automatic = false;
			break;

		case "AK47":
			zoom = 50;
			damage = 40;
			range = 100;
			magazineSize = 32;
			totalAmmo = 256;
			accuracy = 30;
			cost = 1250;
			automatic = true;
			targetPenetration = 3;
			break;
		
		case "SIG":
			zoom = 50;
			damage = 36;
			range = 100;
			magazineSize = 38;
			totalAmmo = 266;
			accuracy = 25;
			cost = 1250;
			automatic = true;
			targetPenetration = 3;
			break;
		case "Leviathan":
			zoom = 50;
			damage = 150;
			range = 40;
			magazineSize = 3;
			totalAmmo = 21;
			accuracy = 10;
			cost = 3000;
			automatic = false;
			targetPenetration = 3;
			break;
		}

		// Records the tag's starting reserve so refillAmmo can restore it.
		savedTotalAmmo = totalAmmo;
	}

	public override void refillAmmo(){
		// Only the reserve is refilled; the loaded magazine stays as it is.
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
			accuracy = 25;
			break;
		case "AUG_Gold":
			accuracy = 0;
			break;
		case "MK48":
			accuracy = 40;
			break;
		case "MK48_Gold":
			accuracy = 30;
			break;

		case "SPAS_12":
			accuracy = 80;
			break;
		case "SPAS_12_Gold":
			accuracy = 60;
			break;

		case "Colt_M1911":
			accuracy = 20;
			break;

		case "Bazooka":
			accuracy = 40;
			break;

		case "AK47":
			accuracy = 30;
			break;
		
		case "SIG":
			accuracy = 25;
			break;
		
		case "Leviathan":
			accuracy = 10;
			break;
		}
	}

	public override bool getAbleToAttack(){
		return ammo > 0;
	}

	public override void attack(){
		ammo--;
		GameController.setAmmo (ammo, totalAmmo);

		fireBullet ();
	}

	protected virtual void fireBullet(){
		GameObject bulletShellInstance = Instantiate (bulletShell, bulletShellSpawnPoint.position, transform.rotation) as GameObject;

		// Random offset of up to ±accuracy pixels from the screen centre; with accuracy 25 the aim
		// point can land up to 25 pixels off on each axis. The z part has no effect on
		// ScreenPointToRay.
		Vector3 accuracyVector = new Vector3 (Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy));
		Ray bulletRay = Camera.main.ScreenPointToRay (accuracyVector + new Vector3 (Screen.width / 2, Screen.height / 2));
		
		LineRenderer lr = bulletShellInstance.GetComponent<LineRenderer> ();
		lr.SetPosition (0, bulletLineStart.position);
		// The tracer is drawn at full range even when the ray hits something nearer.
		lr.SetPosition (1, bulletLineStart.position + bulletRay.direction * range);
		bulletShellInstance.GetComponent<Rigidbody> ().AddForce (bulletShellSpawnPoint.up * 75);

		int hitMask = ((1 << 12) | (1 << 11) | (1 << 9) | (1 << 8));
		RaycastHit hit;
		// Only the first collider on these four layers is hit, so targetPenetration plays no part
		// here.
		if (Physics.Raycast (bulletRay, out hit, range, hitMask)) {
			Targetable target = hit.collider.GetComponent<Targetable> ();
			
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
		// The animator's reload flag stops a new reload from starting while one is already
		// playing.
		if (!playerAnimator.GetBool ("reload") && ammo < magazineSize && totalAmmo > 0) {
			playerAnimator.SetBool ("reload", true); 
			return true;
		} 

		return false;
	}

	public override void reload(){
		// Example: magazine 30, ammo 12, reserve 10: 18 are needed but only 10 are left, so ammo
		// becomes 22 and the reserve 0.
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
