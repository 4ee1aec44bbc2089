/*
 * Tests the scripts that no scene holds by building a scene named Test for each one. Build
 * registers a lambda that makes the objects and components, then loads that scene. The race tests
 * add a Racing_GamePlay, one FinishLine per line type and three tagged cars to the game scene.
 * They then send trigger messages in chosen orders to see which crossings count. The other tests
 * cover AI targeting, the kinematic switch for all cars, self-destruction, explosion push,
 * particle scaling and extinguishing, and the fire light and smoke sound, with positions and times
 * picked on either side of each threshold.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Effects;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using static Scenes;

/// <summary>The scripts that no scene of the example holds: each test builds what the script needs.</summary>
public class ScriptTests : SceneTest
{
    static void Build(Action build)
    {
        Engine.AddScene("Test", build);
        Load("Test");
    }

    /// <summary>
    /// Sends OnTriggerEnter to every FinishLine of the given type with the named car's collider, as
    /// if the car drove through it.
    /// </summary>
    static void Cross(FinishLine.finishType line, string who)
    {
        foreach (FinishLine l in UnityEngine.Object.FindObjectsOfType<FinishLine>())
            if (l.colType == line) l.gameObject.SendMessage("OnTriggerEnter", Get<Collider>(who));
    }

    // The race track is built into the game scene, as Level_Complete and Level_Fail need its HUD.
    static void Race()
    {
        PlayerPrefs.SetInt("levelConditions", 1);
        Build(() =>
        {
            Scenes.GamePlay();
            // The race is set to two laps; the enum loop makes one line for each finishType, each
            // pointing back at the race.
            var race = Make("Race").AddComponent<Racing_GamePlay>();
            race.laps = 2;
            foreach (FinishLine.finishType type in Enum.GetValues(typeof(FinishLine.finishType)))
            {
                var line = Make(type.ToString()).AddComponent<FinishLine>();
                line.colType = type;
                line.obj = race;
            }
            foreach (string name in new[] { "Player", "Enemy1", "Enemy2" })
            {
                var car = Make(name);
                car.tag = name == "Player" ? "Player" : "enemy";
                car.AddComponent<Collider>();
            }
        });
    }

    [Fact]
    public void Race_CountsOnlyLapsCrossedInOrder()
    {
        Race();
        // These six crossings are out of order or pass the reseter, and none of them counts: the
        // loop finds win still false before each lap.
        Cross(FinishLine.finishType.midline, "Player");
        Cross(FinishLine.finishType.postFinish, "Player");
        Cross(FinishLine.finishType.finishLine, "Player");
        Cross(FinishLine.finishType.midline, "Player");
        Cross(FinishLine.finishType.reseter, "Player");
        Cross(FinishLine.finishType.finishLine, "Player");
        // A lap counts when the car crosses postFinish, midline and then finishLine; the level is
        // won after the second such lap.
        for (int lap = 1; lap <= 2; lap++)
        {
            Assert.False(GameManager.Instance.win);
            Cross(FinishLine.finishType.postFinish, "Player");
            Cross(FinishLine.finishType.midline, "Player");
            Cross(FinishLine.finishType.finishLine, "Player");
        }
        Assert.True(GameManager.Instance.win);
    }

    [Fact]
    public void Race_TheFirstEnemyToFinishFailsTheLevel()
    {
        Race();
        // Neither Enemy2 crossing the finish without the earlier lines nor Enemy1's first finish
        // after them ends the level; Enemy1's second finish crossing does.
        Cross(FinishLine.finishType.postFinish, "Enemy1");
        Cross(FinishLine.finishType.midline, "Enemy1");
        Cross(FinishLine.finishType.finishLine, "Enemy2");
        Cross(FinishLine.finishType.finishLine, "Enemy1");
        Assert.False(GameManager.Instance.gameover || GameManager.Instance.win);
        Cross(FinishLine.finishType.finishLine, "Enemy1");
        Assert.True(GameManager.Instance.gameover);

        // After continuing, another finish crossing by Enemy2 does not end the game again.
        Press("GamePlay", "btnContinue");
        Cross(FinishLine.finishType.finishLine, "Enemy2");
        Assert.False(GameManager.Instance.gameover);
    }

    [Fact]
    public void AiCar_ChasesThePlayerOnlyWithinFifteen()
    {
        Build(() =>
        {
            // At x 10 the AI targets Player_Car, and moved to x 16 it turns to the WayPoint, so
            // the switch lies between the two, at 15 by the test's name.
            Make("Player_Car");
            var car = Make("AI", x: 10);
            car.AddComponent<CarAIControl>();
            car.AddComponent<checkDistance1>().WayPoint = Make("WayPoint", x: 50);
        });
        Frame();
        Assert.Equal("Player_Car", Get<CarAIControl>("AI").target.name);
        Find("AI").transform.localPosition = new Vector3(16, 0, 0);
        Frame();
        Assert.Equal("WayPoint", Get<CarAIControl>("AI").target.name);
    }

    [Fact]
    public void AllCars_TurnsEveryCarKinematicAndBack()
    {
        Build(() =>
        {
            var all = Make("Cars").AddComponent<All_Cars>();
            all.cars = new[] { Make("CarA"), Make("CarB") };
            foreach (GameObject car in all.cars) car.AddComponent<Rigidbody>();
        });
        // One frame runs before All_Cars.Static is used, so the scene's components have run a
        // frame.
        Frame();
        All_Cars.Static.kinematic_true();
        Assert.True(Get<Rigidbody>("CarA").isKinematic && Get<Rigidbody>("CarB").isKinematic);
        All_Cars.Static.kinematic_false();
        Assert.False(Get<Rigidbody>("CarA").isKinematic || Get<Rigidbody>("CarB").isKinematic);
    }

    [Fact]
    public void DestroSelf_RemovesTheObjectAfterItsTime()
    {
        Build(() => Make("Debris").AddComponent<destroSelf>().time = 1);
        // With time set to 1, the object is still there at 0.9 s and gone by 1.1 s.
        Engine.Run(0.9f);
        Assert.True(Shown("Debris"));
        Engine.Run(0.2f);
        Assert.False(Shown("Debris"));
    }

    [Fact]
    public void Explosion_PushesEachNearBodyOnceAway()
    {
        Build(() =>
        {
            var blast = Make("Explosion");
            blast.AddComponent<ParticleSystemMultiplier>();
            blast.AddComponent<ExplosionPhysicsForce>();
            var crate = Make("Crate", x: 3);
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<Collider>();
            Make("Lid", parent: crate).AddComponent<Collider>();
            Make("Far", x: 20).AddComponent<Rigidbody>().gameObject.AddComponent<Collider>();
        });
        // Nothing has pushed the crate before the first frame.
        Assert.Equal(0f, Get<Rigidbody>("Crate").velocity.magnitude);
        Frame();
        // From (0, -1, 0), the centre moved down by the multiplier, to the crate at (3, 0, 0),
        // with 4 x (1 - 3 / 10) of push.
        Vector3 v = Get<Rigidbody>("Crate").velocity;
        // The push of 2.8 acts along the unit vector from (0, -1, 0) to (3, 0, 0), that is (3, 1,
        // 0) / √10, giving these x and y values. The Lid's second collider on the same body does
        // not double the push, and Far, 20 away, gets none.
        Assert.Equal(2.8f * 3 / (float)Math.Sqrt(10), v.x, 3);
        Assert.Equal(2.8f / (float)Math.Sqrt(10), v.y, 3);
        Assert.Equal(0f, Get<Rigidbody>("Far").velocity.magnitude);
    }

    [Fact]
    public void Particles_ScaleAndExtinguish()
    {
        Build(() =>
        {
            var fire = Make("Fire");
            fire.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
            fire.AddComponent<ExtinguishableParticleSystem>();
            Make("Flames", parent: fire).AddComponent<ParticleSystem>();
        });
        ParticleSystem flames = Get<ParticleSystem>("Flames");
        // The multiplier reaches the child system: with 2 set on Fire, Flames reads a start size
        // of 2, a speed of 10 and a lifetime of 7.5.
        Assert.Equal(2f, flames.startSize);
        Assert.Equal(10f, flames.startSpeed);
        Assert.Equal(7.5f, flames.startLifetime);
        Assert.True(flames.isPlaying && flames.emission.enabled);
        // Calling Extinguish on the parent turns off the child's emission.
        Get<ExtinguishableParticleSystem>("Fire").Extinguish();
        Assert.False(flames.emission.enabled);
    }

    [Fact]
    public void FireLightFlickersUntilExtinguished_AndSmokePlaysAClip()
    {
        Build(() =>
        {
            var fire = Make("FireLight");
            fire.AddComponent<Light>();
            fire.AddComponent<FireLight>();
            var smoke = Make("Smoke");
            smoke.AddComponent<AudioSource>();
            smoke.AddComponent<SmokeParticles>().extinguishSounds = new[] { new AudioClip { name = "hiss" } };
        });
        var positions = new System.Collections.Generic.HashSet<Vector3>();
        // The flicker shows as movement: more than 20 distinct positions in 30 frames, all close
        // to (0, 1, 0), with the intensity kept between 0 and 2.
        for (int i = 0; i < 30; i++)
        {
            Frame();
            Vector3 p = Find("FireLight").transform.localPosition;
            positions.Add(p);
            Assert.InRange(Get<Light>("FireLight").intensity, 0f, 2f);
            Assert.InRange((p - Vector3.up).magnitude, 0f, 0.87f);
        }
        Assert.True(positions.Count > 20);
        // Once extinguished, the light is off and stays where it stopped for half a second.
        Get<FireLight>("FireLight").Extinguish();
        Vector3 stopped = Find("FireLight").transform.localPosition;
        Engine.Run(0.5f);
        Assert.False(Get<Light>("FireLight").enabled);
        Assert.Equal(stopped, Find("FireLight").transform.localPosition);

        // Smoke has only one clip to pick, so its source must hold hiss and be playing it.
        Assert.Equal("hiss", Get<AudioSource>("Smoke").clip.name);
        Assert.True(Get<AudioSource>("Smoke").isPlaying);
    }
}
