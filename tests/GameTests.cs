/*
 * Each test restarts the engine through Scenes.Start, opens a scene by clicking a menu button, and
 * drives it with the same input lines the host reads, through Program.Do. Assertions read live
 * objects through Engine.All and the registered panels. Some tests set slider values directly to
 * reach a state without playing up to it. Engine.Run plays 60 frames a second with 0.02 s fixed
 * steps, so a line of N seconds gives about 50 × N physics steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

// Plays each part of the game through the start's scenes and input lines.
public class GameTests
{
    /// <summary>
    /// Single throws when there is no active instance or more than one, so every use also asserts
    /// there is exactly one.
    /// </summary>
    static T One<T>() => Engine.All<T>().Single();
    static Transformer[] Transformers => One<GameManager>().transformers;
    static float PlayerBlue => One<PlayerEnergies>().blueEnergySlider.value;
    static Slider Generator => One<EnergyGenerator>().blueEnergySlider;
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The p != null filter skips panels destroyed by earlier scene loads.
    /// </summary>
    static bool On(string panel) => Scenes.Panels.Any(p => p != null && p.name == panel && p.activeSelf);

    /// <summary>
    /// The click runs one frame, and the scene load happens at the end of it. The new scene's
    /// scripts have had Awake but not Start; Start runs at the beginning of the next line's first
    /// frame.
    /// </summary>
    static void Open(string button, params string[] lines)
    {
        Scenes.Start();
        Do("click " + button);
        foreach (var line in lines)
        {
            Do(line);
        }
    }

    /// <summary>
    /// The copy enters the scene at once and gets Awake; its Start and first contacts come with the
    /// next frame.
    /// </summary>
    static void Spawn(int enemy, float x, float y) => Object.Instantiate(One<EnemySpawner>().enemies[enemy], new Vector2(x, y), Quaternion.identity);

    /// <summary>
    /// Do("wait 0") runs Run(0), which plays max(1, 0) = 1 frame, so the filled bar is seen once
    /// per loop.
    /// </summary>
    static void LevelUp(int times)
    {
        for (int i = 0; i < times; i++)
        {
            var green = One<PlayerEnergies>().greenEnergySlider;
            green.value = green.maxValue;
            Do("wait 0");
        }
    }

    [Fact]
    public void ThemePlaysOnceOneAudioManagerStaysAndButtonsSound()
    {
        Scenes.Start();
        // Theme is played exactly once during the first frame.
        Assert.EndsWith("sounds: Theme", Do("wait 0"));
        var first = One<AudioManager>();
        // Hover only plays ButtonFX's sound and calls nothing, so the scene stays MainMenu.
        Assert.EndsWith("sounds: HoverOver", Do("hover Play"));
        Assert.EndsWith("sounds: ClickButton", Do("click Play"));
        Assert.Same(first, One<AudioManager>());
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesAndQuitEnds()
    {
        foreach (var (button, scene) in new[] { ("Play", "Game"), ("Tutorial", "Tutorial"), ("Credits", "Credits") })
        {
            Open(button);
            Assert.Equal(scene, Scene);
        }
        // Back and Quit are found on the menu scripts that the Credits scene reuses.
        Do("click Back");
        Assert.Equal("MainMenu", Scene);
        Do("click Quit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void KeysMoveThePlayerAtMoveSpeedAndDiagonalsAreNotFaster()
    {
        // D held for 60 frames gives about 50 fixed steps of 0.02 s at moveSpeed 5, so x ≈ 5.
        Open("Play", "D 1");
        Vector2 start = One<PlayerController>().transform.position;
        Assert.Equal(5, start.x, 0.2);
        Do("W D 1");
        // W and D together still cover about 5 units, not 5√2 ≈ 7.07.
        Assert.Equal(5, Vector2.Distance(start, One<PlayerController>().transform.position), 0.2);
    }

    [Fact]
    public void ShiftDrawsFromTheGeneratorButNotWhenEmptyOrPastTheCap()
    {
        // 0.7 s at speed 5 moves the player 3.5 up. Its centre is then 1.5 from the generator at
        // (0,5), inside the 2.0 contact distance. The generator is still empty, so Shift gives
        // nothing.
        Open("Play", "W 0.7", "LeftShift 1");
        Assert.Equal(0, PlayerBlue);
        Do("wait 15");
        Do("LeftShift 8");
        Assert.Equal(30, PlayerBlue);
        Assert.Equal(20, Generator.value, 0.3);
        Do("wait 5.5");
        Assert.True(Generator.value > 21);
    }

    [Fact]
    public void GeneratorRegeneratesAfterTheWaitAndAHitDisablesIt()
    {
        Open("Play", "wait 4.9");
        Assert.Equal(0, Generator.value);
        Do("wait 2.1");
        Assert.Equal(10, Generator.value, 0.5);
        // The EnemyAI copy starts 3 units above the generator.
        Spawn(0, 0, 8);
        Do("wait 0.5");
        float disabled = Generator.value;
        Assert.Equal("red", One<EnergyGenerator>().currentSprite.sprite.name);
        Do("W 0.7");
        Do("LeftShift 1");
        Assert.Equal(0, PlayerBlue);
        Assert.Equal(disabled, Generator.value);
        Do("wait 4");
        Assert.False(One<EnergyGenerator>().cantUse);
        Assert.Equal("blue", One<EnergyGenerator>().currentSprite.sprite.name);
    }

    [Fact]
    public void SpaceGivesBlueForGreenAndEGivesGreenToTheShield()
    {
        // The moves trace (0,3.5), back to (0,0), then (-6,0), then (-6,-4): the player ends on T1
        // after charging at the generator.
        Open("Play", "W 0.7", "wait 15", "LeftShift 4", "S 0.7", "A 1.2", "S 0.8");
        var t1 = Transformers[0];
        Do("Space 2");
        Assert.Equal(10, PlayerBlue, 0.2);
        Assert.Equal(10f / 3, One<PlayerEnergies>().greenEnergySlider.value, 0.1);
        Assert.Equal(30, t1.blueEnergySlider.value, 0.2);
        float shield = t1.greenEnergySlider.value;
        Do("E 0.4");
        Assert.Equal(10f / 3 - 2, One<PlayerEnergies>().greenEnergySlider.value, 0.1);
        Assert.Equal(shield + 2 - 0.4f, t1.greenEnergySlider.value, 0.1);
    }

    [Fact]
    public void ShieldDrainsBeforeBlueCheatStopsItAndEmptyBlueLoses()
    {
        // After 59 s T3 still holds its 20 blue, and the next 6 s cost 5.
        Open("Play", "wait 59");
        var t3 = Transformers[2];
        Assert.Equal(20, t3.blueEnergySlider.value);
        Do("wait 6");
        Assert.Equal(15, t3.blueEnergySlider.value, 0.2);
        // Pressing C once stops the drain and pressing it again resumes it; the assertions compare
        // against the value held in between.
        Do("C 0.1");
        float held = t3.blueEnergySlider.value;
        Do("wait 5");
        Assert.Equal(held, t3.blueEnergySlider.value);
        Do("C 0.1");
        Do("wait 5");
        Assert.Equal(held - 5.1f, t3.blueEnergySlider.value, 0.2);
        Do("wait 20");
        Assert.True(On("GameOver"));
        Assert.Empty(Engine.All<PlayerController>());
    }

    [Fact]
    public void TheTutorialNeverLoses()
    {
        // Even after 120 s with every transformer's blue at 0, the tutorial shows no GameOver and
        // the player remains.
        Open("Tutorial", "wait 120");
        Assert.All(Transformers, t => Assert.Equal(0, t.blueEnergySlider.value));
        Assert.False(On("GameOver"));
        Assert.Single(Engine.All<PlayerController>());
    }

    [Fact]
    public void WinNeedsEveryTransformerAtTheThreshold()
    {
        Open("Play", "wait 1");
        // Two transformers at 90 and one at 89.9 must not win; all three at 90 must.
        Transformers[0].blueEnergySlider.value = Transformers[1].blueEnergySlider.value = 90;
        Transformers[2].blueEnergySlider.value = 89.9f;
        Do("wait 0.1");
        Assert.False(On("Win"));
        Transformers[2].blueEnergySlider.value = 90;
        Do("wait 0");
        Assert.True(On("Win"));
        Assert.Empty(Engine.All<PlayerController>());
    }

    [Fact]
    public void EnemiesSpawnAtRadiusAndEachEmptyShieldCutsSpawnTimeOnce()
    {
        Open("Play");
        // The loop advances one frame at a time, so the first spawn time is measured to within a
        // frame.
        while (Engine.All<EnemyAI>().Count + Engine.All<SuckerAI>().Count == 0)
        {
            Do("wait 0");
        }
        Assert.Equal(30, Time.time, 0.05);
        // The spawned enemy's body comes after the player's in the object list, and its distance
        // from the origin is checked.
        Vector2 enemy = Engine.All<Rigidbody2D>().Last().transform.position;
        Assert.Equal(6, enemy.magnitude, 0.01);
        Do("wait 31");
        // After an empty shield, spawnTime drops once to 24 and stays there 10 s later.
        Assert.Equal(24, One<EnemySpawner>().spawnTime);
        Do("wait 10");
        Assert.Equal(24, One<EnemySpawner>().spawnTime);
    }

    [Fact]
    public void EnemyAIDisablesTheGeneratorAndThePlayerRemovesIt()
    {
        Open("Play");
        // The EnemyAI copy starts 5 units above the generator.
        Spawn(0, 0, 10);
        Do("wait 0.5");
        Assert.False(One<EnergyGenerator>().cantUse);
        Do("wait 0.5");
        Assert.True(One<EnergyGenerator>().cantUse);
        Assert.Empty(Engine.All<EnemyAI>());
        // At (0,0.5) it is 0.5 from the player's centre, within 0.5 + 0.5 = 1.0, so it touches on
        // the next frame.
        Spawn(0, 0, 0.5f);
        Assert.EndsWith("sounds: Damaged", Do("wait 0.1"));
        Assert.Empty(Engine.All<EnemyAI>());
    }

    [Fact]
    public void SuckerDrainsItsTransformerShieldThenBlueAndThePlayerRemovesIt()
    {
        Open("Play");
        // The sucker starts 4 units above T3.
        Spawn(1, 20, 4);
        var t3 = Transformers[2];
        Assert.EndsWith("sounds: EnemyAbsorb", Do("wait 2"));
        Assert.Equal("red", t3.currentSprite.sprite.name);
        Assert.EndsWith("sounds: ", Do("wait 6"));
        Assert.Equal(20, t3.blueEnergySlider.value);
        Do("wait 4");
        Assert.Equal(0, t3.greenEnergySlider.value);
        Assert.InRange(t3.blueEnergySlider.value, 1, 19);
        // The second sucker lands on the player and is removed, leaving only the first one.
        Spawn(1, 0, 0.5f);
        Assert.EndsWith("sounds: Damaged", Do("wait 0.1"));
        Assert.Single(Engine.All<SuckerAI>());
    }

    [Fact]
    public void AFullGreenBarLevelsUpUntilMaxLevel()
    {
        Open("Play", "wait 0.1");
        var green = One<PlayerEnergies>().greenEnergySlider;
        green.value = 30;
        Assert.EndsWith("sounds: LevelUp", Do("wait 0"));
        var exp = One<PlayerEXP>();
        // Level, bar, text and points are checked together as one tuple.
        Assert.Equal((2, 0f, "2", 1), (exp.Level, green.value, exp.levelCount.text, One<PlayerUpgrades>().upgradePoints));
        Assert.Equal(36.3, green.maxValue, 0.01);
        LevelUp(20);
        Assert.Equal(15, exp.Level);
        Assert.Equal(green.maxValue, green.value);
    }

    [Fact]
    public void ShopFreezesTimeAndUpgradesCostAPointUntilTheCap()
    {
        // With timeScale 0, Frame adds nothing to the fixed clock or Time.time, so FixedUpdate and
        // physics stop while Update still runs each frame.
        Open("Play", "B 0.1");
        Assert.True(On("Shop"));
        Assert.Equal(0, Time.timeScale);
        Do("click CloseUI");
        Assert.Equal((false, 1f), (On("Shop"), Time.timeScale));
        var upgrades = One<PlayerUpgrades>();
        // With no points yet, the speed upgrade must leave moveSpeed at 5.
        Do("click UpgradePlayerSpeed");
        Assert.Equal(5, One<PlayerController>().moveSpeed);
        LevelUp(6);
        Do("click UpgradePlayerHold");
        Assert.Equal(36, One<PlayerEnergies>().blueEnergySlider.maxValue, 0.01);
        Do("click UpgradePlayerHold");
        Assert.Equal(51.84, One<PlayerEnergies>().blueEnergySlider.maxValue, 0.01);
        Do("click UpgradePlayerHold");
        Do("click UpgradePlayerHold");
        Do("click UpgradePlayerHold");
        // Level 5 is the cap: the fifth Hold click spends no point, leaving 2 of the 6 earned.
        Assert.Equal((5, 2), (upgrades.playerHoldCapacity_Level, upgrades.upgradePoints));
        Do("click UpgradePlayerSpeed");
        Do("click UpgradeAbsorbGive");
        Do("click UpgradeAbsorbGive");
        Assert.Equal((6f, 10f, "0"), (One<PlayerController>().moveSpeed, One<PlayerController>().increaseAmount, upgrades.upgradePtCount.text));
        Assert.Equal((5f, 2f, 2f), (upgrades.hold_UpgradeSlider.value, upgrades.moveSpeed_UpgradeSlider.value, upgrades.absorbGiveSpeed_UpgradeSlider.value));
    }

    [Fact]
    public void EscapeTogglesThePauseAndMenuLeaves()
    {
        // The Pause panel, and Controls inside it, are found only while on, because Press searches
        // active objects only.
        Open("Play", "Escape 0.1");
        Assert.Equal((true, 0f), (On("Pause"), Time.timeScale));
        Do("click Controls");
        Assert.True(On("Controls"));
        Do("click Close");
        Assert.False(On("Controls"));
        Do("Escape 0.1");
        Assert.Equal((false, 1f), (On("Pause"), Time.timeScale));
        Do("click Menu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void RetryReloadsTheLevelBeingPlayedAndMainMenuLeaves()
    {
        Open("Tutorial", "wait 1");
        foreach (var t in Transformers)
        {
            t.blueEnergySlider.value = 90;
        }
        Do("wait 0");
        // Retry is found on the canvas that the test's full transformers turned on, and it must
        // reload Tutorial, not Game.
        Do("click Retry");
        Assert.Equal("Tutorial", Scene);
        Assert.Single(Engine.All<PlayerController>());
        // The MainMenu click is found on whichever end canvas is active after 90 s.
        Open("Play", "wait 90", "click MainMenu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ThePlayersBodySwitchesRoomCamerasAndATriggerDoesNot()
    {
        Open("Play", "wait 0.1");
        Assert.Equal((true, false), (On("HubCamera"), On("EastCamera")));
        // 4 s at speed 5 carries the player from the Hub's centre to (20,0), the East room's
        // centre.
        Do("D 4");
        Assert.Equal((false, true), (On("HubCamera"), On("EastCamera")));
        // The probe is a trigger tagged Player at the origin, inside the Hub, yet the Hub camera
        // must stay off.
        var trigger = new GameObject("Probe") { tag = "Player" };
        trigger.AddComponent<CircleCollider2D>().isTrigger = true;
        Do("wait 0.1");
        Assert.False(On("HubCamera"));
    }
}
