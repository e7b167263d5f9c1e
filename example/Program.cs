/*
 * Runs the game headless from standard input. It registers the scene builders and loads the Game
 * scene, then reads one command per line until input ends. Each command either drives the Input
 * class, advances the simulation through SceneManager.Run, or presses the screen's back-to-menu
 * button. After each wait, Status prints a one-line summary found by searching live scene objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host: loads the Game scene, then takes one command a line from standard input.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Both builders are registered before the first LoadScene, so a later load of either name has one
// to use.
SceneManager.builders["Game"] = Scenes.Game;
SceneManager.builders["Menu"] = Scenes.Menu;
SceneManager.LoadScene("Game");

string line;
while((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries makes a blank line an empty array, so FirstOrDefault returns null and the
    // null case skips it.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A missing argument becomes "", which makes known false and makes float.Parse throw
    // FormatException.
    string name = words.Length > 1 ? words[1] : "";
    // Enum.IsDefined matches exact KeyCode names only, so "w" is refused where "W" is accepted.
    bool known = name == "Fire1" || name == "Fire2" || name == "Fire3" || Enum.IsDefined(typeof(KeyCode), name);

    try
    {
        switch(words.FirstOrDefault())
        {
            case null:
                break;
            // The guarded cases must come before the bare press and release cases, which only
            // catch unknown names.
            case "press" when known:
                Input.Press(name);
                break;
            case "release" when known:
                Input.Release(name);
                break;
            case "press":
            case "release":
                Console.WriteLine("error: no button or key '" + name + "' (Fire1, Fire2, Fire3, T, W, S)");
                break;
            case "mouse":
                // With the invariant culture set above, "1.5" parses with a dot on every machine.
                Input.mousePosition = new Vector3(float.Parse(name), float.Parse(words.Length > 2 ? words[2] : ""), 0);
                break;
            case "wait":
                SceneManager.Run(float.Parse(name));
                Console.WriteLine(Status());
                break;
            case "menu":
                // A GoBackToMain exists only while an end screen is shown, so the null test tells
                // whether a screen is up.
                GoBackToMain button = UnityEngine.Object.FindObjectOfType<GoBackToMain>();
                if(button)
                {
                    button.returnToMenu();
                }else
                {
                    Console.WriteLine("error: no screen is shown");
                }
                break;
            default:
                Console.WriteLine("error: unknown command '" + words[0] + "' (press, release, mouse, wait, menu)");
                break;
        }
    }catch(FormatException)
    {
        Console.WriteLine("error: '" + line + "' needs a number");
    }
}

// Builds the status line: when a K_TrophyRefrence is in the scene, it lists each trophy sprite
// name ("none" for an empty renderer); otherwise it reports time to two decimals, the camera lane,
// player health, egg health, charge, kills left, each enemy as lane, x to one decimal and health,
// and the shown screen's name.
static string Status()
{
    K_TrophyRefrence menu = UnityEngine.Object.FindObjectOfType<K_TrophyRefrence>();
    if(menu)
    {
        return "menu | trophies: " + string.Join(", ", menu.thrRenderer.Select(r => r.sprite ? r.sprite.name : "none"));
    }

    J_Player player = UnityEngine.Object.FindObjectOfType<J_Player>();
    GoBackToMain screen = UnityEngine.Object.FindObjectOfType<GoBackToMain>();
    string enemies = string.Join(" ", UnityEngine.Object.FindObjectsOfType<J_Enemy>()
        .Select(e => $"[lane {e.spawnPlace} x {e.transform.position.x:0.0} health {e.health}]"));
    return $"t {Time.time:0.00} | lane {K_CameraMovement.currentLayer} | player {player.health}/{player.maxHealth} | eggs {K_EggMaster.currentHealth}"
        + $" | charge {K_EggMaster.charge} | left {K_SpawnManager.enemiesLeftToKill} | enemies {enemies} | screen {(screen ? screen.name : "none")}";
}
