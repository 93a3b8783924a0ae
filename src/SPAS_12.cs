/*
 * A shotgun: each attack spends one round but fires bulletsPerShot separate spread rays, and each
 * reload moves one round from reserve into the magazine.
 */
using UnityEngine;

public class SPAS_12 : WeaponGun {
	int bulletsPerShot;

	void Awake(){
		initialize ();
		bulletsPerShot = (int)Stats.SPAS_12.bulletsPerShot;
	}

	public override void attack(){
		ammo--;
		GameController.setAmmo (ammo, totalAmmo);

		for(int i=0; i<bulletsPerShot; i++)
			fireBullet ();
	}

	public override void reload(){
		if (totalAmmo > 0) {
			ammo++;
			totalAmmo--;

			GameController.setAmmo (ammo, totalAmmo);
		}

		// Ends the reload animation once the magazine is full or the reserve is empty.
		if (ammo == magazineSize || totalAmmo <= 0) {
			playerAnimator.SetBool ("reload", false);
		}
	}
}
