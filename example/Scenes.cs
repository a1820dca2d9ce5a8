/*
 * Builds the two scenes in code: each object is created with Make, and the fields of the game
 * scripts are set to point at one another as an editor would. MainMenu and Game are the builders
 * that Game.Begin registers; Host.Load calls one and then sends Awake to the scripts of active
 * objects. The mixer and clips are static, so both scenes and every reload share the same
 * instances. Bullet and enemy templates are built like other objects and then taken out of the
 * scene by Host.MakePrefab. Menus and puzzles are built active and switched off at the end.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The scenes of the build order as the editor would hold them: scene 0 the main menu, scene 2 the
/// game. Rooms: room 1 is x -10 to 10 and z -10 to 10, room 2 lies west of x -10, room 3 north of z 10.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The floor is put on this layer, and the player's groundMask is 1 &lt;&lt; 3 = 8, a mask with
    /// only this layer.
    /// </summary>
    const int GroundLayer = 3;

    // Assets shared by both scenes.
    public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };
    /// <summary>
    /// Order matters: indexes 0 to 5 are handed to the SetAudioClip fields below in this order, so
    /// a reorder swaps the sounds.
    /// </summary>
    static readonly AudioClip[] clips = new[] { "idle", "bossEncounter", "WinMenu", "LostMenu", "GunShot", "EnemyDead" }
        .Select(n => new AudioClip { name = n }).ToArray();

    public static void MainMenu()
    {
        // The buttons call the menu script's own PlayGame and QuitGame; the sliders pass true for
        // mainMenu.
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        MakeButton("Play", menu.transform, menu.PlayGame);
        MakeButton("Quit", menu.transform, menu.QuitGame);
        MakeVolumeSlider("Music", menu.transform, true, true);
        MakeVolumeSlider("Sound", menu.transform, false, true);
    }

    public static void Game()
    {
        // If its 50 by 1 by 40 box is centred here, the floor spans x -40 to 10, z -10 to 30 and y
        // -1 to 0. That area lies under all three rooms and every spawn area below.
        GameObject floor = Make("Floor", new Vector3(-15f, -0.5f, 10f));
        floor.layer = GroundLayer;
        MakeBox(floor, new Vector3(50f, 1f, 40f), false);

        GameObject audio = Make("Audio");
        audio.tag = "AudioSource";
        var sound = audio.AddComponent<SetAudioClip>();
        sound.audioSource = Make("Music", Vector3.up, audio.transform).AddComponent<AudioSource>();
        sound.audioSourceFX = Make("Effects", Vector3.up, audio.transform).AddComponent<AudioSource>();
        sound.idle = clips[0];
        sound.bossEncounter = clips[1];
        sound.WinMenu = clips[2];
        sound.LostMenu = clips[3];
        sound.GunShot = clips[4];
        sound.EnemyDead = clips[5];
        // The music source plays the idle clip on awake.
        sound.audioSource.clip = sound.idle;
        sound.audioSource.Play();

        var healthBar = Make("HealthBar").AddComponent<HealthBar>();
        healthBar.slider = healthBar.gameObject.AddComponent<Slider>();
        var oxygenBar = Make("OxygenBar").AddComponent<OxygenBar>();
        oxygenBar.slider = oxygenBar.gameObject.AddComponent<Slider>();
        var roomText = Make("Room").AddComponent<Text>();

        var score = Make("ScoreCounter").AddComponent<ScoreCounter>();
        var endGame = Make("EndGameMenu").AddComponent<EndGameMenu>();
        // The menus reach each other through these fields: EndGameMenu gets the score and the
        // sound, and PauseMenu gets EndGameMenu and UpgradesMenu.
        endGame.scoreCounter = score;
        endGame.setAudioClip = sound;
        var pause = Make("PauseMenu").AddComponent<PauseMenu>();
        pause.endGameMenu = endGame;
        var upgrades = Make("UpgradesMenu").AddComponent<UpgradesMenu>();
        upgrades.upgradedColor = Color.green;
        pause.upgradesMenu = upgrades;

        // The win and lose panels are children of EndGameMenu. Only the win panel has ScoreText;
        // highScoreText holds the win panel's text first and the lose panel's second.
        endGame.WinMenuUI = Make("WinMenu", Vector3.up, endGame.transform);
        score.scoreText = MakeText("ScoreText", endGame.WinMenuUI.transform);
        Text winHighScore = MakeText("HighScoreText", endGame.WinMenuUI.transform);
        MakeButton("Restart", endGame.WinMenuUI.transform, pause.Restart);
        MakeButton("Quit", endGame.WinMenuUI.transform, pause.Quit);
        endGame.LoseMenuUI = Make("LoseMenu", Vector3.up, endGame.transform);
        score.highScoreText = new[] { winHighScore, MakeText("HighScoreText", endGame.LoseMenuUI.transform) };
        MakeButton("Restart", endGame.LoseMenuUI.transform, pause.Restart);
        MakeButton("Quit", endGame.LoseMenuUI.transform, pause.Quit);

        pause.pauseMenuUI = Make("PauseMenuUI", Vector3.up, pause.transform);
        MakeButton("Resume", pause.pauseMenuUI.transform, pause.ResumeFromPause);
        MakeButton("Restart", pause.pauseMenuUI.transform, pause.Restart);
        MakeButton("Quit", pause.pauseMenuUI.transform, pause.Quit);
        MakeVolumeSlider("Music", pause.pauseMenuUI.transform, true, false);
        MakeVolumeSlider("Sound", pause.pauseMenuUI.transform, false, false);

        upgrades.upgradeMenuUI = Make("UpgradeMenu", Vector3.up, upgrades.transform);
        // Each upgrade button also carries a Text with its label. upgrades.text is filled by
        // index, so it must have at least two slots when UpgradesMenu is added.
        upgrades.text[0] = MakeButton("Equipment", upgrades.upgradeMenuUI.transform, upgrades.EquipmentUpgrade).gameObject.AddComponent<Text>();
        upgrades.text[1] = MakeButton("Weapon", upgrades.upgradeMenuUI.transform, upgrades.WeaponUpgrade).gameObject.AddComponent<Text>();
        upgrades.text[0].text = "Equipment";
        upgrades.text[1].text = "Weapon";

        // At y 1, with a groundCheck one unit below, the check sits at y 0, the top face of the
        // floor if the floor's box is centred.
        GameObject player = Make("Player", Vector3.up);
        player.tag = "Player";
        var controller = player.AddComponent<CharacterController>();
        controller.size = new Vector3(1f, 2f, 1f);
        player.AddComponent<Renderer>();
        Transform groundCheck = Make("GroundCheck", new Vector3(0f, -1f, 0f), player.transform).transform;
        Transform firePoint = Make("FirePoint", Vector3.forward, player.transform).transform;

        GameObject rig = Make("CameraRig", new Vector3(0f, 15f, 0f));
        GameObject view = Make("Main Camera", new Vector3(0f, 0f, -10f), rig.transform);
        view.tag = "MainCamera";
        // With the rig at y 15 and this child 10 back, the camera sits at (0, 15, -10). Pitched 55
        // degrees down, its line of sight reaches y 0 near z 0.5, close to where the player
        // starts.
        view.transform.localRotation = Quaternion.Euler(55f, 0f, 0f);

        var walk = player.AddComponent<PlayerController>();
        walk.controller = controller;
        walk.camRig = rig.transform;
        walk.cam = view.AddComponent<Camera>();
        walk.bulletPoint = firePoint;
        walk.groundCheck = groundCheck;
        walk.groundMask = new LayerMask { value = 1 << GroundLayer };

        var follow = rig.AddComponent<CameraController>();
        follow.cameraTransform = view.transform;
        follow.Player = walk;
        follow.movementTime = 5f;
        follow.zoomAmount = new Vector3(0f, -1f, 1f);
        follow.zoomInMax = -6f;
        follow.zoomOutMax = 6f;

        var health = player.AddComponent<PlayerHealth>();
        health.maxHealth = 100f;
        health.endGameMenu = endGame;
        health.healthBar = healthBar;

        var tasks = player.AddComponent<TaskInput>();
        tasks.scoreCounter = score;
        tasks.endGameMenu = endGame;
        tasks.taskBarSpeed = 20f;
        tasks.addScore = 1f;

        var oxygen = player.AddComponent<PlayerOxygen>();
        oxygen.maxOxygen = 100;
        oxygen.damage = 1f;
        oxygen.oxygenBar = oxygenBar;
        oxygen.taskInput = tasks;
        oxygen.playerHealth = health;

        // The bullet template: a 0.2 trigger box with a Rigidbody. MakePrefab takes it out of the
        // scene, so it gets no messages and is never found. The player and both enemy templates
        // hold this same object.
        GameObject bullet = Make("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Renderer>();
        MakeBox(bullet, new Vector3(0.2f, 0.2f, 0.2f), true);
        Host.MakePrefab(bullet);

        var shoot = player.AddComponent<PlayerShoot>();
        shoot.fireRate = 0.25f;
        shoot.bulletForce = 20f;
        shoot.firePoint = firePoint;
        shoot.bulletPrefab = bullet;
        shoot.setAudioClip = sound;
        shoot.taskInput = tasks;

        var rooms = Make("RoomIndicator").AddComponent<RoomIndicator>();
        // The two marks sit on the room borders: x -10 for room 2 and z 10 for room 3.
        rooms.roomPoints = new[] { Make("Room2Mark", new Vector3(-10f, 0f, 0f)).transform, Make("Room3Mark", new Vector3(0f, 0f, 10f)).transform };
        rooms.player = player.transform;
        rooms.roomIndicator = roomText;

        GameObject spawnerObject = Make("EnemySpawner");
        spawnerObject.tag = "EnemySpawner";
        var spawner = spawnerObject.AddComponent<EnemySpawner>();
        // Enemy and boss differ only in health, 20 and 60, and in the boss flag; both come back as
        // prefabs.
        spawner.enemy = MakeEnemy("Enemy", 20, false, bullet);
        spawner.enemyBoss = MakeEnemy("Boss", 60, true, bullet);
        spawner.upgradesMenu = upgrades;
        spawner.roomIndicator = rooms;
        spawner.setAudioClip = sound;
        // Each pair is two opposite corners under the spawner at the origin, so local positions
        // are world positions. Room 1 gets x and z from -8 to 8, two units inside its walls at
        // ±10.
        spawner.room1Spawn = MakeCorners(spawnerObject, -8f, -8f, 8f, 8f);
        spawner.room2Spawn = MakeCorners(spawnerObject, -38f, -8f, -12f, 8f);
        spawner.room3Spawn = MakeCorners(spawnerObject, -38f, 12f, -30f, 28f);

        Make("TaskEventManager").AddComponent<TaskEventManager>();
        // Task ids 0, 1 and 2 match the array index; the Radio at (-34, 25) is in room 3.
        tasks.taskControllerArray = new[] { MakeTask("Task0", 0, 6f, 6f), MakeTask("Task1", 1, -6f, 6f), MakeTask("Radio", 2, -34f, 25f) };
        // The loop runs to taskBarSlider's own length and reads taskControllerArray at the same
        // index, so that array needs at least as many entries.
        for (int i = 0; i < tasks.taskBarSlider.Length; i++)
        {
            tasks.taskBarSlider[i] = Make(tasks.taskControllerArray[i].name + "Bar").AddComponent<ProgBar>();
            tasks.taskBarSlider[i].slider = tasks.taskBarSlider[i].gameObject.AddComponent<Slider>();
            tasks.taskBarSlider[i].slider.maxValue = 100f;
        }

        GameObject wires = Make("WirePuzzle");
        var puzzle = wires.AddComponent<Puzzle>();
        // Four straight pieces at x -7, -5, -4 and -2, all at y 1 and z -2 under WirePuzzle.
        puzzle.straightWire = new[] { MakePiece("WireBefore0", -7f, wires.transform), MakePiece("WireAfter0", -5f, wires.transform),
            MakePiece("WireBefore1", -4f, wires.transform), MakePiece("WireAfter1", -2f, wires.transform) };
        puzzle.straightWireBefore = new Renderer[1];
        puzzle.straightWireAfter = new Renderer[1];
        puzzle.straight2WireBefore = new Renderer[1];
        puzzle.straight2WireAfter = new Renderer[1];
        puzzle.LshapeWire = new[] { MakePiece("LWire0", -6f, wires.transform), MakePiece("LWire1", -3f, wires.transform) };
        // LWire1 starts turned 180 degrees about z; LWire0 is left unturned.
        puzzle.LshapeWire[1].transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        foreach (GameObject wire in puzzle.LshapeWire)
        {
            wire.AddComponent<RotateWire>();
            MakeBox(wire, new Vector3(2f, 2f, 2f), true);
        }
        puzzle.rotateWireColor = new Renderer[2];
        puzzle.rotateWire = new RotateWire[2];
        puzzle.desiredRotation = new[] { 180f, 180f };
        puzzle.compareRotation = new Quaternion[2];
        puzzle.rotateValue = new Quaternion[2];
        puzzle.puzzleDone = new bool[2];
        puzzle.myColor = Color.green;
        puzzle.rotateSpeed = 5f;
        // Door1 sits on x -10, the border of rooms 1 and 2, with its halves at z 4 and z 2.
        puzzle.door = MakeDoor("Door1", true, new Vector3(-10f, 1f, 4f), new Vector3(-10f, 1f, 2f));
        wires.SetActive(false);

        GameObject panels = Make("PanelPuzzle");
        var panelPuzzle = panels.AddComponent<Puzzle2>();
        for (int i = 0; i < panelPuzzle.panel.Length; i++)
        {
            // A three-wide grid with a spacing of two units: i % 3 - 1 picks the column and i / 3
            // - 1 the row. So panel 0 is at x -24, z -2, panel 4 at x -22, z 0, and panel 5 at x
            // -20, z 0.
            GameObject panel = Make("Panel" + i, new Vector3(-22f + 2f * (i % 3 - 1), 1f, 2f * (i / 3 - 1)), panels.transform);
            panel.AddComponent<Renderer>();
            panel.AddComponent<Puzzle2TriggerArea>();
            MakeBox(panel, new Vector3(1f, 2f, 1f), true);
            panelPuzzle.panel[i] = panel;
        }
        // Door2 sits on z 10, the border of room 3, with its halves at x -33 and x -35.
        panelPuzzle.door = MakeDoor("Door2", false, new Vector3(-33f, 1f, 10f), new Vector3(-35f, 1f, 10f));
        panels.SetActive(false);
        tasks.puzzle = new[] { wires, panels };

        // Hidden only after everything under them has been built.
        endGame.WinMenuUI.SetActive(false);
        endGame.LoseMenuUI.SetActive(false);
        pause.pauseMenuUI.SetActive(false);
        upgrades.upgradeMenuUI.SetActive(false);
    }

    /// <summary>
    /// The parent is set before localPosition, so the position is taken relative to the parent;
    /// with no parent it is the world position.
    /// </summary>
    static GameObject Make(string name, Vector3 position = new Vector3(), Transform parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = position;
        return made;
    }

    static void MakeBox(GameObject owner, Vector3 size, bool trigger)
    {
        var box = owner.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    static Text MakeText(string name, Transform parent) => Make(name, Vector3.up, parent).AddComponent<Text>();

    /// <summary>
    /// Returned so a caller can add more components to the button's object, as the upgrade buttons
    /// do.
    /// </summary>
    static Button MakeButton(string name, Transform parent, Action call)
    {
        var button = Make(name, Vector3.up, parent).AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    // A slider from 0.0001 to 1 that starts at 1 and hands each change to SetVolume.
    static void MakeVolumeSlider(string name, Transform parent, bool music, bool mainMenu)
    {
        GameObject made = Make(name, Vector3.up, parent);
        var slider = made.AddComponent<Slider>();
        slider.minValue = 0.0001f;
        slider.value = 1f;
        var volume = made.AddComponent<SetVolume>();
        volume.slider = slider;
        volume.mixer = mixer;
        volume.music = music;
        volume.MainMenu = mainMenu;
        slider.onValueChanged.AddListener(volume.SetLevel);
    }

    /// <summary>
    /// Tagged Enemy, with a solid 1 by 2 by 1 box and its own FirePoint child one unit ahead;
    /// MakePrefab then takes both out of the scene.
    /// </summary>
    static GameObject MakeEnemy(string name, int health, bool boss, GameObject bullet)
    {
        GameObject made = Make(name);
        made.tag = "Enemy";
        made.AddComponent<Renderer>();
        MakeBox(made, new Vector3(1f, 2f, 1f), false);
        var enemy = made.AddComponent<Enemy>();
        enemy.maxEnemyHealth = health;
        enemy.EnemyBoss = boss;
        enemy.bulletPrefab = bullet;
        enemy.firePoint = Make("FirePoint", Vector3.forward, made.transform).transform;
        return Host.MakePrefab(made);
    }

    /// <summary>
    /// Both corners are named SpawnCorner; the first takes (x0, z0) and the second (x1, z1).
    /// </summary>
    static Transform[] MakeCorners(GameObject spawner, float x0, float z0, float x1, float z1) =>
        new[] { Make("SpawnCorner", new Vector3(x0, 0f, z0), spawner.transform).transform, Make("SpawnCorner", new Vector3(x1, 0f, z1), spawner.transform).transform };

    /// <summary>
    /// TriggerArea and TaskController both get the same id.
    /// </summary>
    static GameObject MakeTask(string name, int id, float x, float z)
    {
        GameObject task = Make(name, new Vector3(x, 1f, z));
        MakeBox(task, new Vector3(2f, 2f, 2f), true);
        task.AddComponent<TriggerArea>().id = id;
        task.AddComponent<TaskController>().id = id;
        return task;
    }

    static GameObject MakePiece(string name, float x, Transform parent)
    {
        GameObject piece = Make(name, new Vector3(x, 1f, -2f), parent);
        piece.AddComponent<Renderer>();
        return piece;
    }

    /// <summary>
    /// The two halves are child objects with renderers, placed at the given right and left
    /// positions.
    /// </summary>
    static Door MakeDoor(string name, bool first, Vector3 right, Vector3 left)
    {
        var door = Make(name).AddComponent<Door>();
        door.firstDoor = first;
        door.doorR = Make(name + "R", right, door.transform).transform;
        door.doorL = Make(name + "L", left, door.transform).transform;
        door.doorR.gameObject.AddComponent<Renderer>();
        door.doorL.gameObject.AddComponent<Renderer>();
        return door;
    }
}
