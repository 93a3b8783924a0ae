/*
 * Holds fixed tuning numbers for weapons, tools, the player, scoring and enemies as members of
 * nested enums. Each value is a compile-time constant that is read by casting the member to int,
 * so (int)Stats.AK47.damage gives 40. The class has no fields or methods, and nothing in it
 * changes at run time.
 */
using UnityEngine;

public static class Stats{
	// Weapon stats
    public enum MK48{
        /// <summary>
        /// Members of one enum may share a value, as damage and accuracy both do at 40 here.
        /// Converting 40 back to a name with ToString or Enum.GetName can't tell them apart, so
        /// read values by member, not by value.
        /// </summary>
        zoom=50,
        damage=40,
        range=300,
        magazineSize=90,
        totalAmmo=270,
        accuracy=40,
        cost=2000,
        automatic=1,
        targetPenetration=4
    }
		
    public enum MK48_Gold{
        zoom=50,
        damage=65,
        range=300,
        magazineSize=90,
        totalAmmo=360,
        accuracy=30,
        cost=6500,
        automatic=1,
        targetPenetration=4
    }

    public enum AK47{
        zoom=50,
        damage=40,
        range=100,
        magazineSize=32,
        totalAmmo=256,
        accuracy=30,
        cost=1250,	
        automatic=1,
        targetPenetration=3
    }

    /// <summary>
    /// Bazooka declares no targetPenetration member, and neither does Leviathan, so code that names
    /// that member for every weapon won't compile for these two.
    /// </summary>
    public enum Bazooka{
        zoom=50,
        damage=250,
        range=5,
        magazineSize=1,
        totalAmmo=8,
        accuracy=40,
        cost=2000,	
        automatic=0
    }

    public enum Colt_M1911{
        zoom=50,
        damage=15,
        range=100,
        magazineSize=9,
        totalAmmo=72,
        accuracy=20,
        cost=500,
        automatic=0,
        targetPenetration=2
    }

    public enum SPAS_12{
        zoom=50,
        damage=20,
        range=16,
        magazineSize=8,
        totalAmmo=40,
        accuracy=80,
        cost=1500,	
        /// <summary>
        /// Only the two SPAS_12 enums declare bulletsPerShot.
        /// </summary>
        bulletsPerShot=15,
        automatic=0,
        targetPenetration=2
    }

    public enum SPAS_12_Gold{
        zoom=50,
        damage=25,
        range=20,
        magazineSize=12,
        totalAmmo=60,
        accuracy=60,
        cost=5500,	
        bulletsPerShot=15,
        automatic=0,
        targetPenetration=3
    }

    public enum AUG{
        zoom=6,
        damage=30,
        range=300,
        magazineSize=30,
        totalAmmo=210,
        accuracy=25,
        cost=1000,
        automatic=1,
        targetPenetration=3
    }
		
    public enum AUG_Gold{
        zoom=6,
        damage=60,
        range=300,
        magazineSize=40,
        totalAmmo=320,
        accuracy=0,
        cost=5000,
        automatic=1,
        targetPenetration=3
    }

    public enum SIG{
        zoom=50,
        damage=36,
        range=100,
        magazineSize=38,
        totalAmmo=266,
        accuracy=25,
        cost=1250,
        automatic=1,
        targetPenetration=3
    }

    public enum Leviathan{
        zoom=50,
        damage=150,
        range=40,
        magazineSize=3,
        totalAmmo=21,
        accuracy=10,
        cost=3000,
        automatic=0
    }

    /// <summary>
    /// Turret uses a different member set (fireRate, rotationSpeed, ammo) from the hand-held weapon
    /// enums, so code that reads those enums by member name can't read this one the same way.
    /// </summary>
    public enum Turret{
        fireRate=16,
        rotationSpeed=6,
        ammo=100,
        accuracy=3,
        range=50,
        damage=40
    }
    public enum Grenade{
        damage=200,
        range=5
    }
    public enum antidote{
        range=3
    }
    public enum barricade{
        health=800,
        upgradeCost=500
    }
    
    public enum player{
        meleeDamage=7,
        antidotes=2,
        grenades=4,
        barricades=4
    }
    /// <summary>
    /// Values are signed: a citizenHit plus a citizenKill sums to -110, while enemyHit plus
    /// enemyKill sums to 30.
    /// </summary>
    public enum points{
        citizenHit=-10,
        citizenKill=-100,
        citizenSave=50,
        infectedCitizenKill=-50,
        enemyHit=5,
        enemyKill=25
    }
    public enum polyPerson{
        damage=1
    }   
    /// <summary>
    /// Every value in polyEnemy is distinct, so each value maps back to exactly one name.
    /// </summary>
    public enum polyEnemy{
        walker=3,
        speedWalker=6,
        runner=4,
        crawler=5,
        boomer=7,
        summoner=8,
        minion=1,
        giant=75
    }
    public enum QuestionMark{
        cost=1000
    }
}
