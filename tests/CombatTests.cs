/*
 * Plays rounds of the game through the shared Play helpers and checks combat by reading the
 * objects in Host.Scene, component fields and drawn labels after stepping frames. Each test starts
 * from a freshly loaded scene, then covers one of: the first burst killing an animal, bullet hits
 * and lifetime, burst timing, the laser's charge-fire-shake cycle, pick-up drops, or how animals
 * react to damage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the guns, the laser and the animals, in a round.</summary>
public class CombatTests : Play
{
    /// <summary>
    /// The spawner is looked up by name on every access, so after the reload in the bullet test it
    /// returns the new scene's spawner, not a stale one.
    /// </summary>
    static AnimalSpawn Spawner { get { return GameObject.Find("AnimalSpawner").GetComponent<AnimalSpawn>(); } }

    static List<GameObject> Player1Bullets()
    {
        // Results follow Host.Scene order, so FirstOrDefault in the callers takes the first
        // Player1 bullet listed.
        return Host.Scene.Where(o => o.name == "Bullet(Clone)" && o.GetComponent<Bullet>().player == PlayerController.PLAYER.Player1).ToList();
    }

    [Fact]
    public void Player1sFirstBurstKillsTheAnimalInItsLine()
    {
        // Captured before the round starts, so the test can prove this exact animal is gone from
        // both the scene and the spawner's list afterwards.
        GameObject animal = Spawner.animalsInScene[0];
        StartRound();
        Assert.True(RunUntil(() => Shows("Player 1: 100"), 2));
        Assert.DoesNotContain(animal, Host.Scene);
        Assert.DoesNotContain(animal, Spawner.animalsInScene);
        Assert.Equal(10, Host.Scene.Count(o => o.name.StartsWith("Blood")));
        // At least one of the ten blood objects must land left of x = -5 or behind z = 0.
        Assert.Contains(Host.Scene.Where(o => o.name.StartsWith("Blood")), o => o.transform.position.x < -5 || o.transform.position.z < 0);
        Assert.Equal(1, Count("AnimalDieSound(Clone)"));
        // Single also asserts that exactly one Gib exists.
        GameObject gib = Host.Scene.Single(o => o.name == "Gib");
        Scene.Run(0.5f);
        Assert.True(gib.transform.position.x > 0 && System.Math.Abs(gib.transform.position.z) < 0.01f);
        // Half a second later the spawner has refilled back to maxAnimals.
        Assert.Equal(Spawner.maxAnimals, Spawner.animalsInScene.Count);
        Assert.True(Shows("Player 1: 100") && Shows("Player 2: 0"));
    }

    [Fact]
    public void BulletHitsAPlayerOrIsGoneAfterFiveSeconds()
    {
        StartRound();
        GameObject bullet = null;
        // The assignment inside the lambda keeps the bullet from the frame it first appears.
        Assert.True(RunUntil(() => (bullet = Player1Bullets().FirstOrDefault()) != null, 1));
        Assert.True(RunUntil(() => Player(0).health < 100, 5));
        Assert.Equal(80, Player(0).health);
        Assert.Equal(-50, Player(0).transform.position.x, 3);
        Assert.DoesNotContain(bullet, Host.Scene);

        // A second, fresh scene with the first animal removed and SpawnPoint2 moved away before
        // the round, so the next bullet can only disappear by its lifetime.
        Host.Clear();
        Scene.Load();
        Object.Destroy(Spawner.animalsInScene[0]);
        GameObject.Find("SpawnPoint2").transform.position = new Vector3(45, 0, -300);
        StartRound();
        Assert.True(RunUntil(() => (bullet = Player1Bullets().FirstOrDefault()) != null, 1));
        // Present at 4.9 s and gone by 5.1 s after appearing brackets the five-second lifetime.
        Scene.Run(4.9f);
        Assert.Contains(bullet, Host.Scene);
        Scene.Run(0.2f);
        Assert.DoesNotContain(bullet, Host.Scene);
    }

    [Fact]
    public void GunFiresBurstsOfThreeThenCoolsDown()
    {
        StartRound();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<float> shots = new List<float>();
        // The HashSet stops a bullet seen on later frames from being timed twice, so each entry is
        // one shot's first frame.
        while (shots.Count < 6)
        {
            Host.Step(Scene.FrameTime);
            foreach (GameObject bullet in Player1Bullets())
                if (seen.Add(bullet)) shots.Add(Time.time);
        }
        // Three shots 0.25 s apart, then 0.5 s before the next burst: e.g. 0, 0.25, 0.5, 1.0,
        // 1.25, 1.5; ±0.03 allows for frame steps.
        float[] gaps = { 0.25f, 0.25f, 0.5f, 0.25f, 0.25f };
        for (int i = 0; i < gaps.Length; i++)
            Assert.InRange(shots[i + 1] - shots[i], gaps[i] - 0.03f, gaps[i] + 0.03f);
    }

    [Fact]
    public void LaserChargesFiresShakesTheFloorAndKills()
    {
        // Guns off so only the laser can kill or score.
        DisarmPlayers();
        Renderer glow = Player(1).transform.GetComponentInChildren<LaserMatChanger>().gameObject.renderer;
        StartRound();
        Dictionary<string, float> shown = new Dictionary<string, float>();
        float start = Time.time;
        while (!shown.ContainsKey("tex_laserFire"))
        {
            Host.Step(Scene.FrameTime);
            Texture texture = glow.material.mainTexture;
            if (texture != null && !shown.ContainsKey(texture.name)) shown[texture.name] = Time.time;
            // Fails instead of looping forever if the fire texture never shows.
            Assert.True(Time.time - start < 11);
        }
        // Gaps are compared rounded to one decimal: 2 s, 2 s, then 4 s before firing.
        Assert.Equal(2, shown["tex_laser1"] - shown["tex_laser0"], 1);
        Assert.Equal(2, shown["tex_laser2"] - shown["tex_laser1"], 1);
        Assert.Equal(4, shown["tex_laserFire"] - shown["tex_laser2"], 1);

        GameObject beam = Host.Scene.Single(o => o.name == "LaserBeam(Clone)");
        Assert.Equal(glow.transform.position.x - 100, beam.transform.position.x, 2);
        // One more frame for the beam's hit to register.
        Host.Step(Scene.FrameTime);
        Assert.True(Player(0).isDead && !Player(0).gameObject.activeSelf);
        Assert.Equal(1, Count("RockPile(Clone)"));
        Assert.True(Shows("Player 2: 100"));
        Assert.NotEqual(0, GameObject.Find("FloorCameraShake").transform.position.y);
        // The beam lasts between 1.9 and 2.1 s; three seconds later the floor shake is back at
        // rest.
        Scene.Run(1.9f);
        Assert.Contains(beam, Host.Scene);
        Scene.Run(0.2f);
        Assert.DoesNotContain(beam, Host.Scene);
        Scene.Run(3);
        Assert.Equal(0, GameObject.Find("FloorCameraShake").transform.position.y);
    }

    [Theory]
    [InlineData(100, 1000)]
    [InlineData(0, 0)]
    public void KillDropsAPickUpAtTheDropRate(float rate, int drops)
    {
        DropController controller = GameObject.Find("DropController").GetComponent<DropController>();
        // Copied before the kills because the controller empties weaponDrops as it hands them out.
        List<GameObject> weapons = controller.weaponDrops.ToList();
        controller.dropRate = rate;
        Host.Step(Scene.FrameTime);
        GameObject animal = Spawner.animalsInScene[0];
        // Each kill of a live animal runs whole; at a rate of 0 a single drop in 1000 would show.
        for (int kill = 0; kill < 1000; kill++)
            animal.transform.GetChild(1).GetComponent<AnimalDestroy>().ApplyDamage(20, PlayerController.PLAYER.Player2);
        Host.Step(Scene.FrameTime);
        Assert.DoesNotContain(animal, Host.Scene);
        List<PickUpController> pickUps = Host.Scene.Select(o => o.GetComponent<PickUpController>()).Where(p => p != null).ToList();
        Assert.Equal(drops, pickUps.Count);
        if (drops == 0) return;
        // The first two pick-ups carry the listed weapons in order and the third carries none.
        Assert.Equal(weapons, pickUps.Take(2).Select(p => p.currentWeaponPickup));
        Assert.Null(pickUps[2].currentWeaponPickup);
        Assert.Empty(controller.weaponDrops);
    }

    [Fact]
    public void AnimalsOutsideTheAreaSurviveElephantsDieAndFramesSwap()
    {
        Host.Step(Scene.FrameTime);
        GameObject animal = Spawner.animalsInScene[0];
        Renderer sprite = animal.transform.GetChild(0).gameObject.renderer;
        // The sprite swaps from frame 2 to frame 1 within 1.02 s.
        Assert.Equal("tex_Animal2", sprite.material.mainTexture.name);
        Scene.Run(1.02f);
        Assert.Equal("tex_Animal1", sprite.material.mainTexture.name);

        // At x = 950 the same damage leaves the animal alive.
        animal.transform.position = new Vector3(950, 0, 0);
        animal.transform.GetChild(1).GetComponent<AnimalDestroy>().ApplyDamage(20, PlayerController.PLAYER.Player1);
        Host.Step(Scene.FrameTime);
        Assert.Contains(animal, Host.Scene);

        GameObject elephant = (GameObject)Object.Instantiate(Spawner.animals[1], Vector3.zero, Quaternion.identity);
        // A single point of damage is enough to remove an elephant.
        elephant.transform.GetChild(1).GetComponent<ElephantAI>().ApplyDamage(1);
        Host.Step(Scene.FrameTime);
        Assert.DoesNotContain(elephant, Host.Scene);
    }
}
