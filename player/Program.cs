// The Unity player's part: makes the start object and runs the frame loop, reading typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UIFrameWork;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// player [--device=ID] [--auto] [--server=IP:PORT]. Commands, one a line: show, world,
/// click NAME [N], down NAME, up NAME, type NAME TEXT, press X Y, release, key CODE, wait SECONDS,
/// quit. At the end of input it quits once the pending commands are done.
/// </summary>
public static class Program
{
    private static double waitUntil;

    public static void Main(string[] args)
    {
        string ip = null;
        int port = 0;
        bool auto = false;
        foreach (string arg in args)
        {
            if (arg.StartsWith("--device="))
            {
                Host.DeviceId = arg.Substring(9);
            }
            else if (arg == "--auto")
            {
                auto = true;
            }
            else if (arg.StartsWith("--server="))
            {
                string[] parts = arg.Substring(9).Split(':');
                ip = parts[0];
                port = int.Parse(parts[1]);
            }
        }
        AppInit app = new GameObject("AppInit").AddComponent<AppInit>();
        app.isAutoEnterGame = auto;
        if (ip != null)
        {
            NetWorkManager.instance.m_defaultIp = ip;
            NetWorkManager.instance.m_defaultPort = port;
        }

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.Add("quit");
        }) { IsBackground = true }.Start();

        // Frames in real time, about 30 a second; commands run after each frame, on this thread.
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            double now = clock.Elapsed.TotalSeconds;
            Host.Step((float)(now - last));
            last = now;
            string command;
            while (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryTake(out command))
            {
                if (command.Trim() == "quit")
                {
                    return;
                }
                try
                {
                    Run(command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries), clock.Elapsed.TotalSeconds);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            Thread.Sleep(Math.Max(1, 33 - (int)((clock.Elapsed.TotalSeconds - now) * 1000)));
        }
    }

    private static void Run(string[] words, double now)
    {
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "show":
                Show();
                break;
            case "world":
                World();
                break;
            case "click":
                Host.Click(words.Length > 2 ? Find(words[1], int.Parse(words[2])) : Find(words[1]));
                break;
            case "down":
                Host.Down(Find(words[1]));
                break;
            case "up":
                Host.Up(Find(words[1]));
                break;
            case "type":
                UIInput.Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
                break;
            case "press":
                Host.Press(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "release":
                Host.Release();
                break;
            case "key":
                Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "wait":
                waitUntil = now + double.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            default:
                Console.WriteLine("commands: show, world, click NAME [N], down NAME, up NAME, type NAME TEXT, press X Y, release, key CODE, wait SECONDS, quit");
                break;
        }
    }

    /// <summary>Each shown window under the UI root: its name, then its visible texts, inputs and buttons.</summary>
    private static void Show()
    {
        foreach (GameObject root in Host.Roots)
        {
            if (root.GetComponent<UICenterMasterManager>() == null)
            {
                continue;
            }
            foreach (Transform layer in root.transform)
            {
                foreach (Transform window in layer)
                {
                    if (window.gameObject.activeSelf)
                    {
                        Console.WriteLine(window.name);
                        ShowParts(window);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each monster on the field: its name, position, level label and the emote or prop shown over
    /// it; then each plot with its position and animation.
    /// </summary>
    private static void World()
    {
        foreach (RoleBase role in ObjectManager.GetInstance().AllRoles)
        {
            MonsterInfoCtrl info = role.monsterInfo;
            if (info != null)
            {
                Console.WriteLine("monster " + info.txt_name.text + " at " + Position(role.objTran) + " level " + info.txt_level.text
                    + Over("emote", info.chatImage) + Over("prop", info.propImage));
            }
        }
        foreach (ObjectBase obj in ObjectManager.GetInstance().AllObjects)
        {
            PlotItem plot = obj as PlotItem;
            if (plot != null)
            {
                Spine.TrackEntry anim = plot.objCtrl.skeletonAnim != null && plot.objCtrl.skeletonAnim.state != null ? plot.objCtrl.skeletonAnim.state.GetCurrent(0) : null;
                Console.WriteLine("plot " + plot.plotInfo.PlotName + " at " + Position(plot.objTran) + (anim != null ? " " + anim.Animation.Name : ""));
            }
        }
    }

    private static string Position(Transform t)
    {
        return Mathf.RoundToInt(t.position.x) + "," + Mathf.RoundToInt(t.position.y);
    }

    /// <summary>" kind sprite" when the image is shown over the monster, else nothing.</summary>
    private static string Over(string kind, Image image)
    {
        return image.gameObject.activeInHierarchy ? " " + kind + " " + (image.sprite != null ? image.sprite.name : "") : "";
    }

    private static void ShowParts(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Text text = child.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
            {
                Console.WriteLine("  text " + child.name + ": " + text.text);
            }
            InputField input = child.GetComponent<InputField>();
            if (input != null)
            {
                Console.WriteLine("  input " + child.name + ": " + input.text);
            }
            if (child.GetComponent<Button>() != null)
            {
                Console.WriteLine("  button " + child.name);
            }
            ShowParts(child);
        }
    }

    /// <summary>
    /// The active object of that name, depth-first over the active objects, last child first: the
    /// one drawn on top, as a tap would reach it.
    /// </summary>
    private static GameObject Find(string name)
    {
        foreach (GameObject root in Host.Roots)
        {
            GameObject found = Find(root.transform, name);
            if (found != null)
            {
                return found;
            }
        }
        throw new ArgumentException("no active object " + name);
    }

    /// <summary>The n-th active object of that name (1-based), in the order show prints them.</summary>
    private static GameObject Find(string name, int n)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Host.Roots)
        {
            FindAll(root.transform, name, found);
        }
        if (n < 1 || n > found.Count)
        {
            throw new ArgumentException(found.Count + " active objects " + name);
        }
        return found[n - 1];
    }

    private static void FindAll(Transform t, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        if (t.name == name)
        {
            found.Add(t.gameObject);
        }
        foreach (Transform child in t)
        {
            FindAll(child, name, found);
        }
    }

    private static GameObject Find(Transform t, string name)
    {
        if (!t.gameObject.activeSelf)
        {
            return null;
        }
        if (t.name == name)
        {
            return t.gameObject;
        }
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject found = Find(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
