/*
 * Exercises each weapon type in AtlasCity: ammo counts, hits, impact effects, reloads and rocket
 * blasts. Hits are checked through target health and by counting spawned effect clones with
 * World.count. The gun and rocket helpers reload the scene for every test, and gun zeroes accuracy
 * before anything fires.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests
{
    /// <summary>
    /// Path prefix for the weapons under the player's camera.
    /// </summary>
    const string hero = "Player/Camera/PolyHero/";

    static T gun<T>(string tag) where T : Weapon
    {
        World.load("AtlasCity");
        T weapon = World.find<T>(hero + tag);
        // Set to zero before any shot; a later test shows assignAccuracy setting it again from the
        // tag.
        weapon.accuracy = 0;
        return weapon;
    }

    [Fact]
    public void gunSpendsARoundHitsTheFirstColliderAndReloads()
    {
        WeaponGun aug = gun<WeaponGun>("AUG");
        // The AUG starts with a full magazine of 30 and 210 in reserve.
        Assert.Equal(30, aug.ammo);
        Assert.Equal(210, aug.totalAmmo);
        aug.attack();
        Assert.Equal("29 / 210", World.find<Text>("Canvas/GameRuntimeUI/Ammo").text);
        // The first shot hits the citizen, leaving it at 40 health and creating one person impact.
        Assert.Equal(40, World.find<PolyCitizen>("Citizen").health);
        Assert.Equal(1, World.count("BulletImpactPerson(Clone)"));
        // Turning the player to a yaw of 270 aims the next shot at a structure.
        GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 270, 0);
        aug.attack();
        Assert.Equal(1, World.count("BulletImpactStructure(Clone)"));
        // Two rounds are spent, so the reload takes 2 from the reserve: 210 - 2 = 208.
        aug.reload();
        Assert.Equal(30, aug.ammo);
        Assert.Equal(208, aug.totalAmmo);
        aug.refillAmmo();
        Assert.Equal(210, aug.totalAmmo);
    }

    [Fact]
    public void reloadTakesWhatIsLeftWhenTheReserveIsShort()
    {
        WeaponGun aug = gun<WeaponGun>("AUG");
        // With 12 in the magazine and only 10 in reserve, reload moves all 10, giving 22 and 0.
        aug.ammo = 12;
        aug.totalAmmo = 10;
        // The test expects true on the first call and false on the second, with nothing changed in
        // between.
        Assert.True(aug.getAbleToReload());
        Assert.False(aug.getAbleToReload());
        aug.reload();
        Assert.Equal(22, aug.ammo);
        Assert.Equal(0, aug.totalAmmo);
    }

    [Fact]
    public void accuracyIsRestoredForEachTagAndAnUnknownTagLeavesTheGunEmpty()
    {
        WeaponGun aug = gun<WeaponGun>("AUG");
        // The AUG tag sets accuracy back to 25; the AUG_Gold tag gives 0 even after accuracy was
        // set to 9.
        aug.assignAccuracy();
        Assert.Equal(25, aug.accuracy);
        aug.gameObject.tag = "AUG_Gold";
        aug.accuracy = 9;
        aug.assignAccuracy();
        Assert.Equal(0, aug.accuracy);
        GameObject toy = new GameObject("Toy");
        toy.tag = "Toy";
        // A tag that matches no weapon leaves the magazine size at 0, so the gun cannot attack.
        WeaponGun unknown = toy.AddComponent<WeaponGun>();
        Assert.Equal(0, unknown.magazineSize);
        Assert.False(unknown.getAbleToAttack());
    }

    [Fact]
    public void shotgunFiresFifteenPelletsAndLoadsOneShellACall()
    {
        SPAS_12 shotgun = gun<SPAS_12>("SPAS_12");
        // One shot uses one shell (8 down to 7) and spawns 15 pellet tracers.
        shotgun.attack();
        Assert.Equal(7, shotgun.ammo);
        Assert.Equal(15, World.count("BulletShell(Clone)"));
        Assert.True(shotgun.getAbleToReload());
        // Each reload loads a single shell: the magazine goes back to 8 and the reserve drops by
        // one to 39. The reload flag is off once the magazine is full.
        shotgun.reload();
        Assert.Equal(8, shotgun.ammo);
        Assert.Equal(39, shotgun.totalAmmo);
        Assert.False(shotgun.playerAnimator.GetBool("reload"));
        // With 5 loaded and 2 in reserve, the first reload gives 6 and keeps the flag on because
        // another shell can go in. The second gives 7, empties the reserve and clears the flag.
        shotgun.ammo = 5;
        shotgun.totalAmmo = 2;
        Assert.True(shotgun.getAbleToReload());
        shotgun.reload();
        Assert.True(shotgun.playerAnimator.GetBool("reload"));
        shotgun.reload();
        Assert.Equal(7, shotgun.ammo);
        Assert.False(shotgun.playerAnimator.GetBool("reload"));
    }

    [Fact]
    public void plasmaBeamHitsTargetsBeforeTheWallThenCoolsDownAndReloads()
    {
        Leviathan leviathan = gun<Leviathan>("Leviathan");
        Animator animator = leviathan.GetComponent<Animator>();
        Assert.True(leviathan.getAbleToAttack());
        // The beam hurts the citizen but not the enemy, and leaves one plasma mark on a structure.
        leviathan.attack();
        Assert.True(World.find<PolyCitizen>("Citizen").health < 100);
        Assert.Equal(100, World.find<PolyEnemy>("Enemy").health);
        Assert.Equal(1, World.count("PlasmaImpactStructure(Clone)"));
        // Attacking is blocked at frame 29 and allowed again by frame 31.
        World.frames(29);
        Assert.False(leviathan.getAbleToAttack());
        World.frames(2);
        Assert.True(leviathan.getAbleToAttack());
        // Reloading starts the absorb particles. Attacking is then blocked for at least 195 frames
        // and allowed again within 10 more.
        Assert.True(leviathan.getAbleToReload());
        ParticleSystem absorb = World.find<ParticleSystem>(hero + "Leviathan/LeviathanLocator/Character1_Handle/Character1_RightHand/AbsorbParticles");
        Assert.True(absorb.isPlaying);
        World.frames(195);
        Assert.False(leviathan.getAbleToAttack());
        World.frames(10);
        Assert.True(leviathan.getAbleToAttack());
        // These two animation-event methods are sent directly; together they stop the particles
        // and clear both animator flags.
        leviathan.SendMessage("setAbsorbActive");
        leviathan.SendMessage("setBooleansFalse");
        Assert.False(absorb.isPlaying);
        Assert.False(animator.GetBool("fire"));
        Assert.False(animator.GetBool("reload"));
    }

    [Fact]
    public void tracerFadesOutOverTwentyFrames()
    {
        gun<WeaponGun>("AUG").attack();
        LineRenderer line = World.find<LineRenderer>("BulletShell(Clone)");
        // After 19 of the 20 frames the alpha is 1/20 = .05. The next frame destroys the tracer,
        // which Unity's bool conversion reports as false.
        World.frames(19);
        Assert.Equal(.05f, line.endColor.a, 3);
        Assert.True(line);
        Host.Frame();
        Assert.False(line);
    }

    static Rocket rocket(Vector3 position)
    {
        World.load("AtlasCity");
        // The rocket is built from scratch with its rigidbody and collider, and one frame runs
        // before it is returned.
        GameObject g = new GameObject("Rocket", typeof(Rigidbody), typeof(BoxCollider), typeof(Rocket));
        g.transform.position = position;
        Host.Frame();
        return g.GetComponent<Rocket>();
    }

    [Fact]
    public void rocketExplodesOnceDamagingTargetsAndEnemiesAndDazingThePlayer()
    {
        Rocket r = rocket(new Vector3(1, 1, 0));
        GameObject.Find("Citizen").transform.position = new Vector3(3, 1, 0);
        GameObject.Find("Enemy").transform.position = new Vector3(0, 1, -3);
        // The player's own collider does not set it off.
        r.SendMessage("OnTriggerEnter", World.find<Collider>("Player"));
        Assert.True(r);
        r.SendMessage("OnTriggerEnter", World.find<Collider>("AtlasCity/Ground"));
        // A second hit on the ground adds no second explosion.
        r.SendMessage("OnTriggerEnter", World.find<Collider>("AtlasCity/Ground"));
        Assert.Equal(1, World.count("Explosion(Clone)"));
        // The player, citizen and enemy all drop to -150 and the player is dazed; the giant keeps
        // its 1000.
        Assert.Equal(-150, World.find<PlayerController>("Player").health);
        Assert.Equal(5f / 3, World.find<FirstPersonController>("Player").m_WalkSpeed, 3);
        Assert.Equal(-150, World.find<PolyCitizen>("Citizen").health);
        Assert.Equal(-150, World.find<PolyEnemy>("Enemy").health);
        Assert.Equal(1000, World.find<PolyGiant>("Giant").health);
        // The rocket is gone one frame after it explodes.
        Host.Frame();
        Assert.False(r);
    }

    [Fact]
    public void rocketIgnoresABorderAndOnlyDazesAPlayerOutsideTwo()
    {
        Rocket r = rocket(new Vector3(3, 1, 0));
        // Retagging the wall as Border lets the rocket pass it without exploding.
        GameObject.Find("Wall").tag = "Border";
        r.SendMessage("OnTriggerEnter", World.find<Collider>("AtlasCity/Wall"));
        Assert.Equal(0, World.count("Explosion(Clone)"));
        r.SendMessage("OnTriggerEnter", World.find<Collider>("AtlasCity/Ground"));
        // The explosion at x = 3 leaves the player unhurt but still turns on the blur.
        Assert.Equal(100, World.find<PlayerController>("Player").health);
        Assert.True(World.find<UnityStandardAssets.ImageEffects.MotionBlur>("Player/Camera").enabled);
    }
}
