/*
 * A base weapon that holds ammo and stat fields, with virtual attack, reload and stat hooks that
 * do nothing or return false unless a subclass overrides them.
 */
using UnityEngine;

public class Weapon : Item {
	public Animator playerAnimator;

	protected int damage;
	protected int range;
	/// <summary>
	/// A snapshot of the starting reserve, which WeaponGun.refillAmmo restores.
	/// </summary>
	public int savedTotalAmmo;

	// Ammo
	public int ammo;
	public int magazineSize;
	public int totalAmmo;

	public int zoom;
	public int accuracy;

	public bool automatic;
	protected bool ableToAttack;

	public virtual bool getAbleToAttack(){
		return ableToAttack;
	}

	public virtual void refillAmmo(){
	}

	public virtual void attack(){
	}

	public virtual void assignStats(){
	}

	public virtual void assignAccuracy(){
	}

	public virtual bool getAbleToReload(){
		return false;
	}

	public virtual void reload(){
	}
}
