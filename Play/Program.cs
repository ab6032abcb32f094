// The start: does the host's part. It opens the main menu, plays the lines typed on standard input
// (KEY... SECONDS, wait SECONDS, click METHOD, hover METHOD) and prints what happens after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine(Do("wait 0"));
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
    }

    /// <summary>
    /// Plays one input line and returns what was logged, then the status line.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var keys = words.SkipLast(1).Where(w => w != "wait").Select(w => Enum.TryParse(w, true, out KeyCode k) ? k : (KeyCode?)null).ToList();
        if (words.Length == 2 && (words[0] == "click" || words[0] == "hover"))
        {
            if (!Press(words[1], words[0] == "click"))
            {
                return $"no button calls {words[1]} here";
            }
        }
        else if (words.Length > 0 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && !keys.Contains(null))
        {
            Engine.Run(seconds, keys.Select(k => k.Value).ToArray());
        }
        else
        {
            return $"can't read \"{line}\": type KEY... SECONDS, wait SECONDS, click METHOD or hover METHOD";
        }
        return string.Concat(Counted(Engine.Log).Select(l => l + "\n")) + Status();
    }

    /// <summary>
    /// Presses or hovers the on-screen button that calls a public method of a script in the open
    /// scene, with ButtonFX's sound.
    /// </summary>
    static bool Press(string method, bool click)
    {
        var button = Engine.All<MonoBehaviour>()
            .Select(b => (script: b, method: b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
            .FirstOrDefault(b => b.method != null);
        if (button.method == null)
        {
            return false;
        }
        var fx = Engine.All<ButtonFX>().FirstOrDefault();
        if (!click)
        {
            fx?.HoverButton();
            return true;
        }
        fx?.ClickButton();
        button.method.Invoke(button.script, null);
        Engine.Run(0);
        return true;
    }

    static string Status()
    {
        string status = $"t {Time.time:0.00} | {SceneManager.GetActiveScene().name} | time x{Time.timeScale}";
        foreach (var p in Engine.All<PlayerController>())
        {
            var energies = p.playerEnergies;
            var upgrades = p.GetComponent<PlayerUpgrades>();
            status += $" | player ({p.transform.position.x:0.0}, {p.transform.position.y:0.0}) blue {Bar(energies.blueEnergySlider)} green {Bar(energies.greenEnergySlider)}"
                + $" level {p.GetComponent<PlayerEXP>().Level} points {upgrades.upgradePoints}";
        }
        foreach (var g in Engine.All<EnergyGenerator>())
        {
            status += $" | generator {Bar(g.blueEnergySlider)}{(g.cantUse ? " disabled" : "")}";
        }
        foreach (var m in Engine.All<GameManager>())
        {
            status += string.Concat(m.transformers.Select((t, i) => $" | T{i + 1} blue {Bar(t.blueEnergySlider)} green {Bar(t.greenEnergySlider)} {t.currentSprite.sprite?.name}"));
            var enemies = Engine.All<MonoBehaviour>().Where(b => b is EnemyAI || b is SuckerAI);
            status += $" | enemies:{string.Concat(enemies.Select(e => $" {e.GetType().Name} ({e.transform.position.x:0.0}, {e.transform.position.y:0.0})"))} | spawnTime {m.enemySpawner.spawnTime}";
        }
        status += $" | on: {string.Join(", ", Scenes.Panels.Where(p => p != null && p.activeSelf).Select(p => p.name))}";
        status += $" | sounds: {string.Join(", ", Counted(Engine.Played))}";
        Engine.Played.Clear();
        Engine.Log.Clear();
        return status;
    }

    /// <summary>
    /// Each line once, with how many times it came when more than once.
    /// </summary>
    static IEnumerable<string> Counted(List<string> lines) => lines.GroupBy(l => l).Select(g => g.Key + (g.Count() > 1 ? $" x{g.Count()}" : ""));

    static string Bar(UnityEngine.UI.Slider slider) => $"{slider.value:0.0}/{slider.maxValue:0.#}";
}
