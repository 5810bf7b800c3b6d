using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example afresh for a test and types its commands; statics outlive a scene, so they are reset first.
static class Harness
{
    static StringWriter output;

    static readonly Type[] Statics = { typeof(Engine), typeof(Time), typeof(Input), typeof(Application), typeof(iPhoneSettings),
        typeof(ControllerDevice), typeof(Facebook.FB), typeof(PlayGameServices), typeof(GPGManager), typeof(AdmobAdAgent),
        typeof(GameBehv), typeof(ScoresXML) };

    static Dictionary<FieldInfo, object> initial;

    // Puts every static back as it was before the first run: values as they were, collections new and empty.
    public static void Begin(params string[] first)
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in Statics)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            object v = field.Value;
            if (v is Array) v = Array.CreateInstance(v.GetType().GetElementType(), ((Array)v).Length);
            else if (v is System.Collections.IEnumerable && !(v is string)) v = Activator.CreateInstance(v.GetType());
            field.Key.SetValue(null, v);
        }
        output = new StringWriter();
        Console.SetOut(output);
        Player.Start();
        Do(first);
    }

    // Types the commands and returns what they printed.
    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands) Player.Command(c);
        return output.ToString().Substring(from);
    }

    // Where ScoresXML keeps the high scores.
    public static string ScoreFile() { return (string)typeof(ScoresXML).GetField("_FileName", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }

    public static void ToMenu() { Do("wait 4.1"); }

    public static void ToGame() { Do("wait 4.1", "tap Start", "wait 0.1"); }

    // Plays a run that ends at once, with the given results, then waits for the game-over scene.
    public static void ToGameover(int score, int bananas, int phase)
    {
        ToGame();
        GameBehv.score = score;
        GameBehv.bananaCount = bananas;
        GameBehv.currentPhase = phase;
        GameBehv.lives = 0;
        Assert.Contains("loaded Gameover Scene", Do("wait 2.5"));
        Do("wait 0.2");
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    public static bool Shown(string name) { return Find(name).renderer.enabled; }

    public static GameObject Ship { get { return Find("Player Ship"); } }

    // Waits for a spawned clone of that name, and its first frame.
    public static GameObject Spawned(string name)
    {
        for (int i = 0; i < 600 && Find(name) == null; i++) Engine.Frame();
        Engine.Frame();
        return Find(name);
    }

    // Moves every other collider far off the play area, puts the object on the ship and runs a frame.
    public static void Meet(GameObject other)
    {
        foreach (GameObject go in Engine.objects)
        {
            if (go.collider != null && go != Ship && go != other) go.transform.position += new Vector3(0, 1000, 0);
        }
        other.transform.position = Ship.transform.position;
        Engine.Frame();
    }
}
