/*
 * Builds the game's one scene from code: camera, weapon drops, animal spawner, two players with
 * guns, a laser on Player2's arm, and the GameManager that links them. Templates come from
 * Host.Prefab and stay out of the running scene until Object.Instantiate copies them. Program
 * calls Load once at start, and Host calls it again through Host.Loader after a level load has
 * cleared the scene.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Lays out the game's one scene in code, in place of the editor's scene file. Art and sound are
/// blank placeholders: textures with only a name, and objects holding an AudioSource.
/// </summary>
public static class Scene
{
    public const float FrameTime = 0.02f;

    /// <summary>Runs that many seconds of frames.</summary>
    public static void Run(float seconds)
    {
        // Rounds to the nearest whole frame. For example, 1 second gives 50 + 0.5, so 50 frames,
        // and 0.015 gives 1.25, so 1 frame. Anything below about 0.01, or negative, runs no
        // frames.
        for (int i = (int)(seconds / FrameTime + 0.5f); i > 0; i--)
            Host.Step(FrameTime);
    }

    public static void Load()
    {
        // The camera is a child of FloorCameraShake, so the Shake added to that parent moves the
        // camera too. Make sets the position after parenting, so the camera stays at world (0,
        // 300, 0).
        GameObject camera = Make("MainCamera", new Vector3(0, 300, 0), Make("FloorCameraShake", Vector3.zero, null).transform);
        camera.transform.parent.gameObject.AddComponent<Shake>();

        DropController drops = Make("DropController", Vector3.zero, null).AddComponent<DropController>();
        drops.dropRate = 25;
        drops.weaponDrops = new List<GameObject> { Host.Prefab("Weapon1"), Host.Prefab("Weapon2") };

        AnimalSpawn spawner = Make("AnimalSpawner", new Vector3(0, 0, 300), null).AddComponent<AnimalSpawn>();
        spawner.maxAnimals = 6;
        spawner.spawnRadius = 150;
        // The spawner keeps up to six animals within 150 of (0, 0, 300), picking Animal or
        // Elephant at random. The animal placed below is in its list from the start, so it counts
        // toward the six.
        spawner.animals = new[] { Animal("Animal", false), Animal("Elephant", true) };
        // One animal stands in Player1's line of fire.
        spawner.animalsInScene.Add((GameObject)Object.Instantiate(spawner.animals[0], new Vector3(-5, 0, 0), Quaternion.identity));

        GameObject player1 = Player(PlayerController.PLAYER.Player1, new Vector3(-45, 0, 0), 90);
        // Facing 90 turns Player1's forward from +z to +x, and -90 turns Player2's to -x. The two
        // players, at x -45 and 45, face each other across the animal at x -5.
        GameObject player2 = Player(PlayerController.PLAYER.Player2, new Vector3(45, 0, 0), -90);
        // Child 0 of child 0 is Player2's Arm. The laser sits 15 along Player2's forward, at (30,
        // 0, 0), and moves with the arm.
        Laser laser = Make("Laser", player2.transform.position + player2.transform.forward * 15, player2.transform.GetChild(0).GetChild(0)).AddComponent<Laser>();
        laser.LaserBeam = Prefab("LaserBeam", new Vector3(2, 2, 200), "Untagged").transform;
        laser.LaserBeam.gameObject.AddComponent<LaserBeam>().laserUse = Sound("LaserSound");
        GameObject glow = Make("LaserGlow", laser.transform.position, laser.transform);
        glow.AddComponent<Renderer>();
        glow.AddComponent<LaserMatChanger>().textures = new Texture[] { Blank("tex_laser0"), Blank("tex_laser1"), Blank("tex_laser2"), Blank("tex_laserFire") };

        GameManager manager = Make("ScriptObject", Vector3.zero, null).AddComponent<GameManager>();
        // Each public Texture2D field of GameManager gets a blank texture named after the field.
        // This must come before the overlays, which read tex_startScreen and tex_menuScreen.
        foreach (FieldInfo field in typeof(GameManager).GetFields())
            if (field.FieldType == typeof(Texture2D))
                field.SetValue(manager, Blank(field.Name));
        manager.playersGO = new List<GameObject> { player1, player2 };
        manager.camera = camera;
        manager.customGuiSkin = new GUISkin { name = "customGuiSkin" };
        // Only the start screen begins opaque; the menu and win screens start at alpha 0.
        manager.startScreen = Overlay("StartScreen", manager.tex_startScreen, 1);
        manager.menuScreen = Overlay("MenuScreen", manager.tex_menuScreen, 0);
        manager.winScreen = Overlay("WinScreen", null, 0);
        manager.gameMusic = Sound("GameMusic");
        manager.winMusic = Sound("WinMusic");
        manager.godSpeakSound = Sound("GodSpeakSound");
    }

    /// <summary>
    /// The parent is set before the position, so position is read as a world position. A child also
    /// takes its parent's world rotation.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        if (parent != null) go.transform.rotation = parent.rotation;
        return go;
    }

    static GameObject Prefab(string name, Vector3 size, string tag)
    {
        GameObject go = Host.Prefab(name);
        go.tag = tag;
        go.transform.localScale = size;
        go.AddComponent<Collider>();
        return go;
    }

    static Texture2D Blank(string name) { return new Texture2D { name = name }; }

    static GameObject Sound(string name)
    {
        GameObject go = Host.Prefab(name);
        go.AddComponent<AudioSource>();
        return go;
    }

    static GUITexture Overlay(string name, Texture texture, float alpha)
    {
        GUITexture screen = Make(name, Vector3.zero, null).AddComponent<GUITexture>();
        screen.texture = texture;
        screen.color = new Color(1, 1, 1, alpha);
        return screen;
    }

    /// <summary>A root with the two-frame animation, its sprite as child 0 and the part that is hit as child 1.</summary>
    static GameObject Animal(string name, bool elephant)
    {
        GameObject animal = Host.Prefab(name);
        AnimalAnimationController frames = animal.AddComponent<AnimalAnimationController>();
        frames.texture01 = Blank("tex_" + name + "1");
        frames.texture02 = Blank("tex_" + name + "2");
        // Sprite is made first, so it is child 0; Body, made next, is child 1, which is the order
        // the summary relies on.
        Make("Sprite", Vector3.zero, animal.transform).AddComponent<Renderer>();
        GameObject body = Make("Body", Vector3.zero, animal.transform);
        body.tag = "Animal";
        body.transform.localScale = new Vector3(10, 10, 10);
        body.AddComponent<Collider>();
        AnimalDestroy kill = body.AddComponent<AnimalDestroy>();
        kill.bloodSpatter = new[] { Host.Prefab("Blood1"), Host.Prefab("Blood2"), Host.Prefab("Blood3"), Host.Prefab("Blood4") };
        GameObject gib = Host.Prefab("Gibs");
        Make("Gib", Vector3.zero, gib.transform).AddComponent<GibsExplosion>();
        kill.gibsObjects = new[] { gib };
        kill.weaponPickUp = Host.Prefab("WeaponPickUp");
        kill.weaponPickUp.AddComponent<PickUpController>();
        kill.animalDieSound = Sound("AnimalDieSound");
        if (elephant) body.AddComponent<ElephantAI>();
        return animal;
    }

    /// <summary>A player out of play until the round starts, with a Gun three levels below it.</summary>
    static GameObject Player(PlayerController.PLAYER number, Vector3 position, float facing)
    {
        // The player is named Player1 or Player2 from the enum. Its spawn point is a separate root
        // at the same place, so the spawn point stays put when the player moves.
        GameObject player = Make(number.ToString(), position, null);
        player.tag = "Player";
        player.transform.rotation = Quaternion.Euler(0, facing, 0);
        player.transform.localScale = new Vector3(10, 10, 10);
        player.AddComponent<Collider>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.playerNumber = number;
        controller.spawnPoint = Make("SpawnPoint" + ((int)number + 1), position, null).transform;
        controller.rockPile = Host.Prefab("RockPile");
        // Body is the player's child 0 and Arm is Body's child 0, which is the path Load follows
        // to hang the laser on Player2's arm.
        GameObject arm = Make("Arm", position, Make("Body", position, player.transform).transform);
        Gun gun = Make("Gun", position + player.transform.forward * 10, arm.transform).AddComponent<Gun>();
        GameObject bullet = Prefab("Bullet", new Vector3(1, 1, 1), "Untagged");
        bullet.AddComponent<Bullet>().Explosion = Host.Prefab("Explosion").transform;
        gun.Bullet = bullet.transform;
        gun.rifleUse = Sound("RifleSound");
        // The player is deactivated last, after its children are built. While it is inactive,
        // Host.Step runs none of its behaviours.
        player.SetActive(false);
        return player;
    }
}
