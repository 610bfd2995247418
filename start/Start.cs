using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// What Unity's player does for this game: creates the object "Main", runs frames in real time, and
/// stands in for the screen and the hands. Commands, one a line on standard input:
///   show               print the visible labels of the open windows (path, tab, text) and the
///                      text of a shown web view
///   click NAME         click the object NAME (a name or the end of a path below the UI root); an
///                      object whose collider is switched off is not hit; the tap's mouse button
///                      is down and up in the two frames after
///   type NAME TEXT     type TEXT into the UIInput on NAME: the input is selected, what it held is
///                      replaced by TEXT as typed keys, and the keyboard's done submits it
///   back               press the device's back key (Escape), down in the next frame
///   wait N             let N frames (1/30 s each) pass before the next command
///   quit
/// Argument: the resource folder (default src/Resources below the current folder).
/// </summary>
public static class Start
{
    const float FrameTime = 1f / 30f;

    public static void Main(string[] args)
    {
        UnityEngine.Resources.RootPath = Path.GetFullPath(args.Length > 0 ? args[0] : "src/Resources");
        new GameObject("Main", typeof(global::Main));

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.Add("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        int waitFrames = 0;
        while (true)
        {
            EngineLoop.Step(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
            string cmd;
            if (waitFrames > 0)
            {
                waitFrames--;
            }
            else if (lines.TryTake(out cmd))
            {
                if (cmd.Trim() == "quit")
                {
                    Application.Quit();
                    return;
                }
                waitFrames = Run(cmd);
            }
        }
    }

    /// <summary>Runs one command; returns the frames to wait.</summary>
    public static int Run(string line)
    {
        string[] cmd = line.Trim().Split(new[] { ' ' }, 3);
        try
        {
            switch (cmd[0])
            {
                case "show":
                    foreach (UILabel label in UIRoot().GetComponentsInChildren<UILabel>())
                    {
                        Console.WriteLine("{0}\t{1}", PathOf(label.transform), label.text);
                    }
                    foreach (UniWebView view in UnityEngine.Object.FindObjectsOfType<UniWebView>())
                    {
                        if (view.Shown && view.Text != null)
                        {
                            Console.WriteLine("web view\t{0}", view.Text);
                        }
                    }
                    Console.WriteLine("--");
                    return 0;
                case "click":
                    // a tap, as NGUI delivers it: press, release, click
                    GameObject go = Find(cmd[1]).gameObject;
                    if (go.collider != null && !go.collider.enabled)
                    {
                        throw new ArgumentException("the collider of " + cmd[1] + " is switched off");
                    }
                    UICamera.Notify(go, "OnPress", true);
                    UICamera.Notify(go, "OnPress", false);
                    UICamera.Notify(go, "OnClick", null);
                    Input.Tap();
                    return 0;
                case "type":
                    // as a phone's keyboard types: select, erase, the keys, then done ('\n')
                    GameObject field = Find(cmd[1]).gameObject;
                    UIInput input = field.GetComponent<UIInput>();
                    UICamera.Notify(field, "OnSelect", true);
                    UICamera.Notify(field, "OnInput", new string('\b', input.text.Length) + (cmd.Length > 2 ? cmd[2] : string.Empty));
                    UICamera.Notify(field, "OnInput", "\n");
                    return 0;
                case "back":
                    Input.Press(KeyCode.Escape);
                    return 0;
                case "wait":
                    return int.Parse(cmd[1]);
            }
            Console.WriteLine("unknown command: " + cmd[0]);
        }
        catch (Exception e)
        {
            Console.WriteLine("command failed: " + e.Message);
        }
        return 0;
    }

    static Transform UIRoot()
    {
        return global::Main.instance.UICamera.transform;
    }

    static string PathOf(Transform t)
    {
        string path = t.name;
        for (t = t.parent; t && t != UIRoot(); t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    /// <summary>The first active object under the UI root whose path is NAME or ends with /NAME.</summary>
    public static Transform Find(string name)
    {
        foreach (Transform t in UIRoot().GetComponentsInChildren<Transform>())
        {
            string path = PathOf(t);
            if (path == name || path.EndsWith("/" + name))
            {
                return t;
            }
        }
        throw new ArgumentException("no active object " + name);
    }
}
