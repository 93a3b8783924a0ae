/*
 * Covers the city's world objects: barricade placement, damage and upgrades, body-part damage, rag
 * dolls and their blast, enemy animation events, the day and night lightmap switcher, and the mini
 * map. Each test loads AtlasCity afresh and reads GameController.enemyTargets and
 * GameController.citizens as static collections. Objects are moved into place by hand, and trigger
 * and animation methods are sent directly instead of waiting for physics or animation.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests
{
    static Barricade barricade()
    {
        World.load("AtlasCity");
        // The barricade starts held under the player's camera and is not yet placed.
        return World.find<Barricade>("Player/Camera/Barricade");
    }

    [Fact]
    public void barricadeIsPlacedTakesDamageOnlyOncePlacedAndBreaks()
    {
        Barricade b = barricade();
        Material material = b.GetComponent<MeshRenderer>().material;
        Color saved = material.color;
        // The preview turns green when placement is allowed and red when it is not.
        b.setAbleToPlace(true);
        Assert.Equal(Color.green, material.color);
        b.setAbleToPlace(false);
        Assert.Equal(Color.red, material.color);
        // Damage before placing is ignored, so health stays at 800.
        b.dealDamage(500);
        Assert.Equal(800, b.health);
        // Placing detaches it from the camera, turns on its collider and nav-mesh obstacle,
        // restores the saved colour, plays the place sound, and adds it to the enemy targets.
        b.place();
        Assert.Null(b.transform.parent);
        Assert.True(b.GetComponent<Collider>().enabled);
        Assert.True(b.GetComponent<NavMeshObstacle>().enabled);
        Assert.Equal(saved, material.color);
        Assert.Equal("BarricadePlaceSound", b.GetComponent<AudioSource>().played.Single().name);
        Assert.Contains(b, GameController.enemyTargets);
        // 800 damage breaks it. Two frames later there is one break effect, it has left the
        // targets, and it is destroyed.
        b.dealDamage(800);
        World.frames(2);
        Assert.Equal(1, World.count("BarricadeBreak(Clone)"));
        Assert.DoesNotContain(b, GameController.enemyTargets);
        Assert.False(b);
    }

    [Fact]
    public void barricadePlacedHighIsNoTargetAndUpgradesWithATurret()
    {
        Barricade b = barricade();
        // Placed 3 units up, it is not added to the enemy targets.
        b.transform.position = new Vector3(0, 3, 2);
        b.place();
        Assert.Empty(GameController.enemyTargets.OfType<Barricade>());
        b.upgrade();
        Assert.True(b.checkUpgraded());
        // The turret's private barricade field is read by reflection to check that it points back
        // at this barricade.
        Assert.Same(b, World.field<Barricade>(b.GetComponentInChildren<TurretController>(), "barricade"));
        b.downGrade();
        Assert.False(b.checkUpgraded());
    }

    [Fact]
    public void bodyPartsTakeThePersonsHealthAndAHeadHitCountsDouble()
    {
        World.load("AtlasCity");
        // Each part starts with its person's health, except the enemy head, which starts at 50.
        Assert.Equal(100, World.find<BodyPartController>("Citizen/Head").health);
        Assert.Equal(100, World.find<BodyPartController>("Enemy/Body").health);
        Assert.Equal(50, World.find<BodyPartController>("Enemy/Head").health);
        BodyPartController head = World.find<BodyPartController>("Citizen/Head");
        // A head hit counts double: 10 damage takes 20, leaving 80 on both the head and the
        // citizen.
        head.dealDamage(10);
        Assert.Equal(80, head.health);
        Assert.Equal(80, World.find<PolyCitizen>("Citizen").health);
        // Another 40, doubled to 80, empties the head and swaps the mesh to NoHead.
        head.dealDamage(40);
        Assert.Equal("NoHead", World.find<SkinnedMeshRenderer>("Citizen/Mesh").sharedMesh.name);
    }

    [Fact]
    public void ragDollClaimsTheFreeGiantAndPulsesBetweenGiantAndRunnerColours()
    {
        World.load("AtlasCity");
        CitizenRagDollController[] ragDolls = Object.FindObjectsOfType<CitizenRagDollController>();
        Assert.True(ragDolls[0].taken);
        Assert.Same(ragDolls[0], World.find<PolyGiant>("Giant").currentRagDoll);
        Assert.False(ragDolls[1].taken);
        // Giant green is 0 and runner green .5: green falls while a ragdoll goes toward the giant.
        Material taken = ragDolls[0].GetComponentInChildren<SkinnedMeshRenderer>().material, free = ragDolls[1].GetComponentInChildren<SkinnedMeshRenderer>().material;
        // After 45 frames the claimed rag doll's green is below .5. Fifty frames later it has
        // risen again, while the free one's is lower still.
        World.frames(45);
        float green = taken.color.g;
        Assert.True(green < .5f);
        World.frames(50);
        Assert.True(taken.color.g > green);
        Assert.True(free.color.g < green);
        // Turning kinematic off shows up on the rigidbody straight away.
        ragDolls[0].setRigidBodyKinematic(false);
        Assert.False(ragDolls[0].rb.isKinematic);
    }

    [Fact]
    public void ragDollBlastInfectsLiveHumansDamagesOtherTargetsAndIsDestroyed()
    {
        Barricade b = barricade();
        CitizenRagDollController ragDoll = Object.FindObjectsOfType<CitizenRagDollController>()[0];
        CitizenRagDollTriggerChecker trigger = ragDoll.GetComponentInChildren<CitizenRagDollTriggerChecker>();
        PolyCitizen citizen = World.find<PolyCitizen>("Citizen");
        PlayerController player = World.find<PlayerController>("Player");
        b.place();
        // Around the rag doll, the barricade is 4 units off, the citizen 3 and the player 5.
        b.transform.position = ragDoll.transform.position + new Vector3(4, 0, 0);
        citizen.transform.position = ragDoll.transform.position + new Vector3(0, 0, 3);
        player.transform.position = ragDoll.transform.position + new Vector3(0, 0, -5);
        player.health = 0;
        // Contact with the wall does not set off the blast.
        trigger.SendMessage("OnTriggerEnter", World.find<Collider>("AtlasCity/Wall"));
        Assert.Equal(0, World.count("RagDollBlood(Clone)"));
        // Contact with the citizen's body does: it spawns one sound object and one blood effect.
        trigger.SendMessage("OnTriggerEnter", World.find<Collider>("Citizen/Body"));
        Assert.Equal(1, World.count("RagdollSoundObject(Clone)"));
        Assert.Equal(1, World.count("RagDollBlood(Clone)"));
        Assert.True(citizen.infected);
        // The citizen is infected but not hurt, and is tinted 85% of the way from a skin colour
        // toward runnerColor.
        Assert.Equal(Color.Lerp(new Color(.8f, .7f, .6f), ragDoll.runnerColor, .85f), citizen.GetComponentInChildren<SkinnedMeshRenderer>().material.color);
        Assert.Equal(100, citizen.health);
        // The barricade loses 100 (800 to 700), and the player's health goes from 0 to -100.
        Assert.Equal(700, b.health);
        Assert.Equal(-100, player.health);
        Host.Frame();
        // The rag doll is destroyed on the next frame.
        Assert.False(ragDoll);
    }

    [Fact]
    public void enemyAnimationEventsPlayTheSoundAndAttackTheNearestTargetInReach()
    {
        World.load("AtlasCity");
        EnemyAnimationEvents events = World.find<EnemyAnimationEvents>("Enemy");
        events.playSound();
        Assert.Equal("EnemySound0", events.GetComponent<AudioSource>().played.Single().name);
        PolyCitizen citizen = World.find<PolyCitizen>("Citizen");
        // At its starting distance the citizen is out of reach; once moved 1 unit away it loses 1
        // health.
        events.attack();
        Assert.Equal(100, citizen.health);
        citizen.transform.position = events.transform.position + new Vector3(1, 0, 0);
        events.attack();
        Assert.Equal(99, citizen.health);
    }

    [Fact]
    public void lightmapsSortNaturallyAndSwitchBetweenDayAndNight()
    {
        World.load("AtlasCity");
        LightMapSwitcher switcher = World.find<LightMapSwitcher>("LightMapSwitcher");
        // Names sort by their number, so 2 comes before 10, unlike a plain string sort.
        Assert.Equal(new[] { "Lightmap-2_comp_dir", "Lightmap-10_comp_dir" }, switcher.DayNear.Select(t => t.name));
        Assert.Null(GameObject.Find("AtlasCity/Lights"));
        // Night turns on the city's lights, makes the camera background black and loads the night
        // lightmaps; day undoes all three.
        LightMapSwitcher.SetToNight();
        Assert.NotNull(GameObject.Find("AtlasCity/Lights"));
        Assert.Equal(Color.black, Camera.main.backgroundColor);
        Assert.Equal("NightLightmap-2_comp_light", LightmapSettings.lightmaps[0].lightmapLight.name);
        LightMapSwitcher.SetToDay();
        Assert.Null(GameObject.Find("AtlasCity/Lights"));
        Assert.Equal(Color.white, Camera.main.backgroundColor);
        Assert.Equal("Lightmap-2_comp_dir", LightmapSettings.lightmaps[0].lightmapDir.name);
        // setU(.1) shifts the ground's lightmap offset to .1 - .0016 and sets its x scale to
        // 1.003501.
        LightMapSwitcher.setU(.1f);
        Renderer ground = World.find<Renderer>("AtlasCity/Ground");
        Assert.Equal(0, ground.lightmapIndex);
        Assert.Equal(.1f - .0016f, ground.lightmapScaleOffset.z, 5);
        Assert.Equal(1.003501f, ground.lightmapScaleOffset.x, 5);
    }

    [Fact]
    public void nearAndFarOfDifferentLengthsBuildNoLightmaps()
    {
        World.load("AtlasCity");
        GameObject g = new GameObject("Switcher");
        // The switcher is inactive for the first SetToNight call and active for the second.
        g.SetActive(false);
        LightMapSwitcher switcher = g.AddComponent<LightMapSwitcher>();
        // The near arrays hold 2 textures and the far arrays 1, so no lightmaps are built and the
        // setting stays null.
        switcher.DayNear = switcher.NightNear = new Texture2D[2];
        switcher.DayFar = switcher.NightFar = new Texture2D[1];
        LightMapSwitcher.SetToNight();
        g.SetActive(true);
        LightMapSwitcher.SetToNight();
        Assert.Null(LightmapSettings.lightmaps);
    }

    [Fact]
    public void miniMapHasADotForEachPurchasableAndPersonThatFollowsAndGoesOnDeath()
    {
        World.load("AtlasCity");
        // The map has one question-mark dot, one barricade-upgrade dot and three generic dots.
        Assert.Equal(1, World.count("QuestionMarkDot(Clone)"));
        Assert.Equal(1, World.count("BarricadeUpgradeDot(Clone)"));
        Assert.Equal(3, World.count("GenericDot(Clone)"));
        PolyCitizen citizen = World.find<PolyCitizen>("Citizen");
        citizen.transform.position = new Vector3(10, 1, 50);
        Host.Frame();
        // The vectors are compared as strings, so they only need to match to the precision Vector3
        // prints.
        Assert.Equal(new Vector3(120, 2.4f, 0).ToString(), citizen.miniMapDot.localPosition.ToString());
        Host.mouse = new Vector2(45, 0);
        World.frames(2);
        // A mouse x of 45 held for two frames turns the player's map dot to 270 around z.
        Assert.Equal(270f, World.find<Transform>("Canvas/GameRuntimeUI/MiniMap/PlayerMiniMapDot(Clone)").rotation.eulerAngles.z, 2);
        RectTransform dot = citizen.miniMapDot;
        // Killing the citizen destroys its map dot but leaves it in GameController.citizens.
        citizen.dealDamage(100);
        Host.Frame();
        Assert.False(dot);
        Assert.Contains(citizen, GameController.citizens);
    }
}
