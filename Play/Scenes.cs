// The scenes that the scripts load, built from the project's classes, with the fields wired as the
// Unity editor's inspector would. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder below only creates and wires objects. Engine.Load runs it with Engine.loading set,
/// so AddComponent calls no Awake, and every new component gets Awake only after the builder
/// returns. The order of wiring inside a builder therefore never meets a half-initialised script.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Canvases, panels and room cameras, which the status shows when they are on.
    /// </summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>
    /// The order gives the build indices: MainMenu is 0 and opens first. Credits reuses the menu
    /// builder, so unlike the other three scenes it builds no AudioManager.
    /// </summary>
    public static void Start()
    {
        Engine.Start(("MainMenu", () =>
        {
            Audio();
            Menu();
        }), ("Game", () => Level(false)), ("Tutorial", () => Level(true)), ("Credits", Menu));
    }

    static void Audio()
    {
        string[] names = { "Theme", "HoverOver", "ClickButton", "Absorb", "Damaged", "EnemyAbsorb", "LevelUp" };
        // Only Theme loops. Each clip carries its sound's name, which is what AudioSource.Play
        // records in Engine.Played and the status line prints.
        new GameObject("AudioManager").AddComponent<AudioManager>().sounds = Array.ConvertAll(names,
            n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1, loop = n == "Theme" });
    }

    static void Menu()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<MainMenu>();
        menu.AddComponent<ButtonFX>();
    }

    static void Level(bool tutorial)
    {
        Audio();
        // The player's body is not a trigger. Contacts are only reported when at least one side is
        // a trigger, so it meets the generator, transformers, rooms and enemies, which all are.
        var body = At("Player", "Player", 0, 0, 0.5f, false);
        var player = body.AddComponent<PlayerController>();
        player.moveSpeed = 5;
        body.AddComponent<Rigidbody2D>();
        var energies = player.playerEnergies = body.AddComponent<PlayerEnergies>();
        energies.blueEnergySlider = Bar();
        energies.greenEnergySlider = Bar();
        var exp = body.AddComponent<PlayerEXP>();
        var upgrades = exp.playerUpgrade = body.AddComponent<PlayerUpgrades>();
        exp.playerEnergy = upgrades.playerEnergies = energies;
        exp.levelCount = new GameObject("LevelText").AddComponent<TMP_Text>();
        upgrades.player = player;
        upgrades.playerEXP = exp;
        upgrades.upgradeShopUI = Panel("Shop");
        // maxUpgradeLevel is read here as the field's initial value, because no script has had
        // Awake yet.
        upgrades.hold_UpgradeSlider = Bar(upgrades.maxUpgradeLevel);
        upgrades.moveSpeed_UpgradeSlider = Bar(upgrades.maxUpgradeLevel);
        upgrades.absorbGiveSpeed_UpgradeSlider = Bar(upgrades.maxUpgradeLevel);
        upgrades.upgradePtCount = new GameObject("PointsText").AddComponent<TMP_Text>();

        // At (0,5) with radius 1.5, the player's centre must come within 1.5 + 0.5 = 2.0 of it to
        // touch.
        var generator = player.energyGenerator = At("EnergyGenerator", "EnergyGenerator", 0, 5, 1.5f, true).AddComponent<EnergyGenerator>();
        generator.blueEnergySlider = Bar();
        generator.currentSprite = generator.gameObject.AddComponent<SpriteRenderer>();
        // The generator starts on its blue sprite; the transformers' renderers get no sprite here.
        generator.currentSprite.sprite = generator.blueSprite = new Sprite { name = "blue" };
        generator.redSprite = new Sprite { name = "red" };

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.player = player;
        // This order is the index that the tests and the status use: T1 at (-6,-4), T2 at (6,-4),
        // and T3 at (20,0), which lies inside the East room.
        manager.transformers = new[] { Transformer(manager, -6, -4, tutorial), Transformer(manager, 6, -4, tutorial), Transformer(manager, 20, 0, tutorial) };
        manager.gameOverCanvas = Panel("GameOver");
        // Both end canvases carry GameOver. Panels start inactive, so Engine.All, and with it
        // Press, finds their buttons only once a script turns the canvas on.
        manager.gameOverCanvas.AddComponent<GameOver>();
        manager.winGameCanvas = Panel("Win");
        manager.winGameCanvas.AddComponent<GameOver>();

        var spawner = manager.enemySpawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
        spawner.energyGenerator = generator;
        spawner.player = player;
        // Prefab index 0 is EnemyAI and 1 is SuckerAI.
        spawner.enemies = new[] { Enemy<EnemyAI>(), Enemy<SuckerAI>() };

        var pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.gameObject.AddComponent<ButtonFX>();
        pause.pauseMenuUI = Panel("Pause");
        pause.controlsUI = Panel("Controls");

        // The Hub (origin, radius 9) and East (20,0, radius 6) rooms do not overlap, and their
        // camera panels start off.
        At("Hub", "Untagged", 0, 0, 9, true).AddComponent<Room>().virtualCam = Panel("HubCamera");
        At("East", "Untagged", 20, 0, 6, true).AddComponent<Room>().virtualCam = Panel("EastCamera");
    }

    static Transformer Transformer(GameManager manager, float x, float y, bool tutorial)
    {
        var t = At("Transformer", "Transformer", x, y, 1.5f, true).AddComponent<Transformer>();
        t.gameManager = manager;
        t.isTutorial = tutorial;
        // The win threshold of 90 needs room above the default maximum of 50.
        t.maxBlueEnergy = 100;
        t.blueEnergySlider = Bar();
        t.greenEnergySlider = Bar();
        t.currentSprite = t.gameObject.AddComponent<SpriteRenderer>();
        t.blueSprite = new Sprite { name = "blue" };
        t.redSprite = new Sprite { name = "red" };
        t.greenSprite = new Sprite { name = "green" };
        return t;
    }

    /// <summary>
    /// The prefab lies outside Engine.objects, so it gets no Awake, Start, Update or contacts. Only
    /// copies made by Object.Instantiate take part, and its trigger keeps the default radius 0.5.
    /// </summary>
    static GameObject Enemy<T>() where T : Component, new()
    {
        var enemy = Engine.Prefab(typeof(T).Name);
        enemy.AddComponent<T>();
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<CircleCollider2D>().isTrigger = true;
        return enemy;
    }

    /// <summary>
    /// An object named and tagged as given, at x, y, with a circle collider of that radius.
    /// </summary>
    static GameObject At(string name, string tag, float x, float y, float radius, bool isTrigger)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector2(x, y);
        var collider = o.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return o;
    }

    static Slider Bar(float maxValue = 1)
    {
        // A new slider has maxValue 1 and value 0; the value stays 0 whatever maximum is set.
        var slider = new GameObject("Slider").AddComponent<Slider>();
        slider.maxValue = maxValue;
        return slider;
    }

    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        // Panels is static and nothing here clears it, so it keeps the panels of earlier scenes.
        // After a load those are destroyed and compare equal to null, which is why readers filter
        // on p != null.
        panel.SetActive(false);
        Panels.Add(panel);
        return panel;
    }
}
