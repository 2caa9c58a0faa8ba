// The start: registers Scene as level 0, loads it, then plays it from host actions read one a line
// from standard input (tap, hold, release, tilt, key, wait, hit, send, width), printing after each
// one line of what the screen shows. It ends at the end of input or at Application.Quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Host keeps one piece of state of its own, the object a hold left pressed; everything it prints
/// is read back from the scene through GameGUIFSM.Instance.
/// </summary>
public class Host
{
    /// <summary>
    /// Keys are single-layer culling masks, 1 &lt;&lt; layer, so the GUI camera names a screen only
    /// when it shows exactly one of these layers; with Ride = 8 the key is 256.
    /// </summary>
    static readonly Dictionary<int, string> screens = new Dictionary<int, string>
    {
        { 1 << Scene.Menu, "menu" }, { 1 << Scene.Cars, "cars" }, { 1 << Scene.Ride, "ride" },
        { 1 << Scene.Pause, "pause" }, { 1 << Scene.Quit, "quit" }, { 1 << Scene.Next, "next" },
    };
    GameObject held;

    public Host()
    {
        PlayerLoop.RegisterLevel(0, Scene.Build);
        Application.LoadLevel(0);
        PlayerLoop.Frame();
    }

    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine(host.Do(line));
        }
    }

    /// <summary>Plays one host action and returns the screen line after it.</summary>
    public string Do(string action)
    {
        // A null separator splits on any run of whitespace and empty entries are dropped, so "tap
        // Play" still gives the action and its argument; Main never passes a blank line here.
        string[] words = action.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                GameObject tapped = OnScreen(arg);
                // A tap is a press and a lift in two separate frames, so scripts see the down and
                // the up apart.
                if (tapped) { Press(tapped); Lift(tapped); }
                break;
            case "hold":
                held = OnScreen(arg);
                if (held) Press(held);
                break;
            case "release":
                if (held) Lift(held);
                held = null;
                break;
            case "tilt":
                // No frame runs for tilt unless the GUI is still missing, so the new acceleration
                // is first read by the next action that runs frames.
                Input.acceleration = new Vector3(Number(arg), 0, 0);
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                PlayerLoop.Frame();
                break;
            case "wait":
                // Seconds become a frame count through Math.Round, which rounds halves to even; if
                // FrameTime were 0.02, "wait 1" would run 50 frames, and a zero or negative wait
                // runs none.
                for (int i = (int)Math.Round(Number(arg) / PlayerLoop.FrameTime); i > 0; i--) PlayerLoop.Frame();
                break;
            case "hit":
                GameObject a = Find(arg), b = Find(words.Length > 2 ? words[2] : "Bike");
                if (a && b) PlayerLoop.Frame(() => Contact(a, b));
                break;
            case "send":
                GameObject receiver = Find(arg);
                if (receiver) PlayerLoop.Frame(() => receiver.SendMessage(words[2]));
                break;
            case "width":
                UnityEngine.Screen.width = (int)Number(arg);
                break;
            default:
                Console.Error.WriteLine("unknown action: " + action);
                break;
        }
        // Keeps the game moving while the level is still loading, since tilt and width run no
        // frame of their own.
        if (!GameGUIFSM.Instance) PlayerLoop.Frame();
        return Screen();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go) Console.Error.WriteLine("no active object " + name);
        return go;
    }

    static Camera Gui { get { return GameGUIFSM.Instance.camera; } }

    static bool Visible(GameObject go)
    {
        // Objects on layers outside the screens map always count as visible; an object on a screen
        // layer counts only while its bit is in the GUI camera's culling mask.
        return !screens.ContainsKey(1 << go.layer) || (Gui.cullingMask & 1 << go.layer) != 0;
    }

    /// <summary>A button can be touched while it is active, its collider is on, and its screen shows.</summary>
    static GameObject OnScreen(string name)
    {
        GameObject go = Find(name);
        if (go && (!Visible(go) || go.collider == null || !go.collider.enabled))
        {
            Console.Error.WriteLine(name + " is not on screen");
            return null;
        }
        return go;
    }

    static void Touching(GameObject go, TouchPhase phase)
    {
        Input.touches.Clear();
        // Only one touch exists at a time, placed where the GUI camera sees the object.
        Input.touches.Add(new Touch { phase = phase, position = Gui.WorldToScreenPoint(go.transform.position) });
    }

    void Press(GameObject go)
    {
        // The Began touch and OnMouseDown happen inside the frame; afterwards the touch stays
        // Stationary for every later frame until Lift clears it.
        PlayerLoop.Frame(() => { Touching(go, TouchPhase.Began); go.SendMessage("OnMouseDown"); });
        Touching(go, TouchPhase.Stationary);
    }

    void Lift(GameObject go)
    {
        PlayerLoop.Frame(() => { Touching(go, TouchPhase.Ended); go.SendMessage("OnMouseUp"); });
        Input.touches.Clear();
    }

    static void Contact(GameObject a, GameObject b)
    {
        Collider ca = a.collider, cb = b.collider;
        if (ca == null || cb == null) Console.Error.WriteLine("a contact needs two colliders");
        else if (!ca.enabled || !cb.enabled) Console.Error.WriteLine("a collider is off: no contact");
        else if (ca.isTrigger || cb.isTrigger)
        {
            // If either collider is a trigger, both objects get OnTriggerEnter with the other's
            // collider; otherwise each gets OnCollisionEnter built from the other's collider.
            a.SendMessage("OnTriggerEnter", cb);
            b.SendMessage("OnTriggerEnter", ca);
        }
        else
        {
            a.SendMessage("OnCollisionEnter", new Collision(cb));
            b.SendMessage("OnCollisionEnter", new Collision(ca));
        }
    }

    /// <summary>The screen, each active text that shows as name=text, and the bike's z, speed and state.</summary>
    public string Screen()
    {
        if (!GameGUIFSM.Instance) return "loading";
        string screen;
        // Any mask that is not a single screen, such as two screens shown at once, is printed as
        // its number.
        if (!screens.TryGetValue(Gui.cullingMask, out screen)) screen = Gui.cullingMask.ToString();
        // Whitespace runs collapse to one space so multi-line text stays on the one screen line.
        var texts = UnityEngine.Object.FindObjectsOfType<TextMesh>()
            .Where(t => t.gameObject.activeInHierarchy && Visible(t.gameObject) && t.text.Length > 0)
            .Select(t => t.name + "=" + Regex.Replace(t.text, @"\s+", " ").Trim());
        BikeFSM bike = GameGUIFSM.Instance.bike;
        return string.Format(CultureInfo.InvariantCulture, "{0} | {1} | z={2:F1} speed={3:F0} state={4}",
            screen, string.Join(" ", texts), bike.transform.position.z, bike.speed, bike.State);
    }
}
