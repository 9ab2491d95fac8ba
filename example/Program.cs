/*
 * Runs one named scene from the command line as a text-driven host. Main checks the scene name,
 * points persistent data at the save folder (or a temp slots-save folder) and reads AD_READY. It
 * then hooks level loads so a loaded level with a builder gets built, and builds the first scene.
 * After that it reads commands from standard input: click simulates a click, wait runs the frame
 * loop, and show prints the active hierarchy.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: builds a scene as its scene file would hold it, then takes clicks and time from
/// standard input and prints the screen.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // A missing or unknown scene name prints the known names and exits with code 2.
        if (args.Length == 0 || !Scenes.Names.Contains(args[0]))
        {
            Console.WriteLine("usage: Example SCENE [SAVE_FOLDER]; scenes: " + string.Join(", ", Scenes.Names));
            return 2;
        }
        Application.persistentDataPath = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "slots-save");
        Directory.CreateDirectory(Application.persistentDataPath);
        // Only the exact value "1" marks a full-screen ad as ready.
        Engine.AdManager.Instance.HasFullScreenAdReady = Environment.GetEnvironmentVariable("AD_READY") == "1";
        FrameLoop.LevelLoaded += OnLevelLoaded;
        Scenes.Build(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "click":
                    // The optional index picks among clickable items with the same name, so "click
                    // Tile 2" clicks the third.
                    Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same whatever the machine's
                    // locale.
                    FrameLoop.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return 0;
                default:
                    Console.WriteLine("commands: click NAME [N], wait SECONDS, show, quit");
                    break;
            }
        }
        return 0;
    }

    private static void OnLevelLoaded(string level)
    {
        var target = UnityEngine.Object.FindObjectOfType<LoadTarget>();
        // Prints the level and, when a LoadTarget exists, the machine, load type and high-roller
        // flag it holds.
        Console.WriteLine("level " + level + (target == null ? string.Empty : " machine=" + target.MachineName + " type=" + target.LoadType + " highRoller=" + target.IsHighRoller));
        // Levels with no builder are only reported.
        if (Scenes.Names.Contains(level))
        {
            Scenes.Build(level);
        }
    }

    /// <summary>
    /// Clicks the Nth active, enabled item whose object has that name.
    /// </summary>
    private static void Click(string name, int index)
    {
        // Inactive objects and disabled items are filtered out before Skip, so the index counts
        // only clickable items.
        var item = FrameLoop.SceneObjects.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<tk2dUIItem>()).Where(i => i != null && i.enabled).Skip(index).FirstOrDefault();
        if (item == null)
        {
            Console.WriteLine("nothing to click: " + name);
            return;
        }
        FrameLoop.Guard(item.SimulateClick);
    }

    private static void Show()
    {
        // Starts only from root objects with no hide flags.
        foreach (var root in FrameLoop.SceneObjects.Where(o => o.transform.parent == null && o.hideFlags == HideFlags.None))
        {
            Show(root, 0);
        }
    }

    private static void Show(GameObject gameObject, int depth)
    {
        // An inactive object hides its whole subtree.
        if (!gameObject.activeSelf)
        {
            return;
        }
        var transform = gameObject.transform;
        // Position is printed in world space; scale and rotation are local and printed only when
        // they differ from identity.
        var line = new string(' ', depth * 2) + gameObject.name + " " + transform.position;
        if (transform.localScale != Vector3.one)
        {
            line += " scale=" + transform.localScale;
        }
        if (transform.localRotation.eulerAngles != Vector3.zero)
        {
            line += " rot=" + transform.localRotation.eulerAngles;
        }
        var text = gameObject.GetComponent<tk2dTextMesh>();
        var audio = gameObject.GetComponent<AudioSource>();
        if (audio != null)
        {
            line += " audio=" + audio.clip.name + " volume=" + audio.volume;
        }
        if (text != null)
        {
            // Newlines are escaped so each object stays on one output line.
            line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
        }
        var sprite = gameObject.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            line += " sprite=" + sprite.spriteName + (sprite.color.a < 1f ? " alpha=" + sprite.color.a : string.Empty);
        }
        var clipped = sprite as tk2dClippedSprite;
        if (clipped != null)
        {
            line += " clip=" + clipped.ClipRect.width;
        }
        var item = gameObject.GetComponent<tk2dUIItem>();
        if (item != null && !item.enabled)
        {
            // "off" marks a disabled item, which Click skips.
            line += " off";
        }
        Console.WriteLine(line);
        foreach (Transform child in transform)
        {
            Show(child.gameObject, depth + 1);
        }
    }
}
