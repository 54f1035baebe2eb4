/*
 * Drives the game from the console. It registers the built scenes, loads "Start" and runs one
 * frame so the scene's scripts wake and start, then reads commands until input ends. Each command
 * goes to Host (click, tap, wait) or loads a scene. After every known command, even one that
 * failed on a bad number or an unknown scene, Show prints the scene, its active screens and its
 * active texts.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays Unity's part: loads scene "Start", then runs the typed commands, one a line.
Scenes.Register();
SceneManager.LoadScene("Start");
Host.Frame();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    try
    {
        switch (words[0])
        {
            case "click":
                if (!Host.Click(argument)) Console.WriteLine("no active control named " + argument);
                break;
            case "tap":
                Host.Tap();
                break;
            case "wait":
                // Run rounds seconds times 60 to whole frames, so "wait 0.5" runs 30 frames.
                Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "load":
                SceneManager.LoadScene(argument);
                Host.Frame();
                break;
            default:
                Console.WriteLine("commands: click NAME, tap, wait SECONDS, load SCENE");
                // continue skips Show, so an unknown command prints only the usage line.
                continue;
        }
    }
    catch (Exception e) when (e is FormatException || e is System.Collections.Generic.KeyNotFoundException)
    {
        Console.WriteLine("cannot " + line + ": " + e.Message);
    }
    Show();
}

// Prints the scene, its active screens (the Canvas's active children) and every active Text.
static void Show()
{
    Transform canvas = GameObject.Find("Canvas").transform;
    var screens = Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name);
    var texts = Host.All.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => t.text);
    Console.WriteLine($"[scene {Host.scene}] screens: {string.Join(", ", screens)}; texts: {string.Join(" | ", texts)}");
}
