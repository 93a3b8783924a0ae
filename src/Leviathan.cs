/*
 * A single-shot plasma gun built on WeaponGun. Awake runs the shared initialize, then Start
 * replaces the line start, shell and structure-impact prefab that it loaded with plasma versions.
 * A canFire flag gates both firing and reloading: attack clears it for 0.6 s and a granted reload
 * clears it for 4 s, and each time an Invoke of resetCanFire sets it back. A shot stops at the
 * first wall or structure but damages every player or enemy box-cast along the path in front of
 * it.
 */
using UnityEngine;

public class Leviathan : WeaponGun {
	Animator animator;
	bool canFire;
	ParticleSystem absorbParticles;
	GameObject fireParticles;

	void Awake(){
		initialize ();

		animator = GetComponent<Animator> ();
	}

	void Start () {
		bulletLineStart = transform.FindChild("LeviathanLocator/Character1_Handle/Character1_RightHand/BulletLineStart");
		absorbParticles = transform.FindChild("LeviathanLocator/Character1_Handle/Character1_RightHand/AbsorbParticles").GetComponent<ParticleSystem>();
		fireParticles = (GameObject)Resources.Load ("Prefabs/PlasmaFire");

		bulletImpactStructure = (GameObject)Resources.Load ("Prefabs/PlasmaImpactStructure");
		bulletShell = (GameObject)Resources.Load ("Prefabs/PlasmaShell");

		canFire = true;
	}

	public override void attack(){
		ammo--;
		GameController.setAmmo (ammo, totalAmmo);
		
		// Until the 0.6 s Invoke sets canFire back, getAbleToAttack and getAbleToReload both
		// return false.
		canFire = false;
		Invoke ("resetCanFire", .6f);
		fireBullet ();
	}

	protected override void fireBullet(){
		GameObject bulletShellInstance = Instantiate (bulletShell, bulletShellSpawnPoint.position, transform.rotation) as GameObject;
		
		Vector3 accuracyVector = new Vector3 (Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy));
		Ray bulletRay = Camera.main.ScreenPointToRay (accuracyVector + new Vector3 (Screen.width / 2, Screen.height / 2));
		
		LineRenderer lr = bulletShellInstance.GetComponent<LineRenderer> ();
		lr.SetPosition (0, bulletLineStart.position);
		lr.SetPosition (1, bulletLineStart.position + bulletRay.direction * range);
		bulletShellInstance.GetComponent<Rigidbody> ().AddForce (bulletShellSpawnPoint.up * 75);

		Instantiate(fireParticles, bulletLineStart.position, Quaternion.identity);
	
		int playerEnemyMask = (1 << 8) | (1 << 9);
		int wallStructureLayerMask = (1 << 11) | (1 << 12);
		
		// Starting at float.MaxValue means that, with no wall in range, every box-cast hit counts
		// as in front.
		float minWall = float.MaxValue;
		RaycastHit hit;
		if (Physics.Raycast(bulletRay, out hit, range, wallStructureLayerMask)) {
			// Measured from the camera ray origin, the same point the box-cast hits are measured
			// from below, so the two distances compare directly.
			float distance = Vector3.Distance (bulletRay.origin, hit.point);
			
			lr.SetPosition(1, hit.point);
			Instantiate(bulletImpactStructure, hit.point, Quaternion.identity);
			
			minWall = distance;
		}

		// Box cast for player and enemy
		RaycastHit[] hits;
		// Vector3.one/7 is the half-extent, so the box is about 0.29 units across. BoxCastAll
		// returns every collider along the path, so one shot can damage several targets.
		hits = Physics.BoxCastAll (bulletLineStart.position, Vector3.one/7, bulletRay.direction, Quaternion.identity, range, playerEnemyMask);
		for (int i = 0; i < hits.Length; i++) {
			Targetable target = hits [i].collider.GetComponent<Targetable> ();

			bool inFrontOfWall = Vector3.Distance (hits [i].point, bulletRay.origin) < minWall;
			if (inFrontOfWall && target != null) {
				target.dealDamage (damage);
			}
		}
	}

	void setAbsorbActive(){
		absorbParticles.Stop ();
	}

	public override bool getAbleToReload(){
		// canFire is checked here too, so a reload cannot start during the post-shot cooldown. The
		// 4 s lockout then blocks firing while the gun reloads.
		if (!playerAnimator.GetBool ("reload") && ammo < magazineSize && totalAmmo > 0 && canFire) { 
			playerAnimator.SetBool ("reload", true); 
			animator.SetBool ("reload", true);

			absorbParticles.Play();

			canFire = false;
			Invoke("resetCanFire", 4f);
			return true;
		} 

		return false;
	}

	void resetCanFire(){
		canFire = true;
	}

	public override bool getAbleToAttack(){
		if (ammo > 0 && canFire) {
			animator.SetBool ("fire", true);	
			return true;
		}

		return false;
	}

	/// <summary>
	/// Clears the fire and reload flags that getAbleToAttack and getAbleToReload set on this gun's
	/// animator.
	/// </summary>
	void setBooleansFalse(){
		animator.SetBool ("reload", false);
		animator.SetBool ("fire", false);
	}
}
