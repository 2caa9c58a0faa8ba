// Test helper: each test gets a fresh scene from the start's Host, its own PlayerPrefs file, the
// static fields of the scripts and the engine stand-in as they were before any test, and the log.
// The PlayerPrefs file goes when the test ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    static List<KeyValuePair<FieldInfo, object>> statics;
    readonly string prefsFile = Path.GetTempFileName();
    protected Host host;
    protected StringWriter log;

    protected Game() { Fresh(""); }

    public void Dispose() { File.Delete(prefsFile); }

    /// <summary>A new run of the program on a PlayerPrefs file that holds these lines.</summary>
    protected void Fresh(string prefs)
    {
        var fields = new[] { typeof(GameGUIFSM), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())
            .Where(t => !t.IsGenericTypeDefinition && !t.IsDefined(typeof(CompilerGeneratedAttribute), false))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral);
        if (statics == null) statics = fields.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
        foreach (var s in statics)
        {
            object now = s.Key.GetValue(null);
            if (!s.Key.IsInitOnly) s.Key.SetValue(null, s.Value);
            else if (now is Array) Array.Clear((Array)now, 0, ((Array)now).Length);
            else if (now != null && now.GetType().GetMethod("Clear", Type.EmptyTypes) != null) now.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(now, null);
        }
        File.WriteAllText(prefsFile, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
        Console.SetError(log = new StringWriter());
        UnityEngine.Random.seed = 7;
        host = new Host();
    }

    /// <summary>Plays the actions and returns the last screen line.</summary>
    protected string Do(params string[] actions)
    {
        string line = host.Screen();
        foreach (string action in actions) line = host.Do(action);
        return line;
    }

    /// <summary>Play, OK on car 0, and the 2 s until the game runs.</summary>
    protected string Ride() { return Do("tap Play", "tap OK", "wait 2.1"); }

    /// <summary>A ride on this much gas, played until it runs dry.</summary>
    protected string RideUntilDry(int gas = 1000)
    {
        Gui.GasCount = gas;
        Ride();
        return RunDry();
    }

    /// <summary>A ride on this much gas that runs dry, is skipped, and ends.</summary>
    protected string EndRide(int gas = 1000)
    {
        RideUntilDry(gas);
        return Do("tap Skip", "wait 4");
    }

    /// <summary>Plays until the gas has run out and the Buy Gas panel shows.</summary>
    protected string RunDry()
    {
        for (int i = 0; i < 40 && !Gui.BuyGas.activeSelf; i++) Do("wait 1");
        return host.Screen();
    }

    protected static GameGUIFSM Gui { get { return GameGUIFSM.Instance; } }
    protected static BikeFSM Bike { get { return Gui.bike; } }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    protected static Vehicle Traffic(string name)
    {
        return Gui.bike.Police_ref.vm.vehicles.Select(v => v.GetComponent<Vehicle>()).First(v => v.name.EndsWith(name));
    }
}
