using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's and the game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh game with empty prefs and plays the example's scenes through its commands.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetError(TextWriter.Null);
        Console.SetOut(output);
        Engine.Reset();
        PlayerPrefs.Open(null);
        Scenes.Register();
        // Statics that a scene left before its end leaves set, as a new launch would not have them.
        playerControl.NoUp(); playerControl.NoDown(); playerControl.NoLeft(); playerControl.NoRight();
        credits.startCredits = false;
        levelToLoad.introduction = false;
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command, output);
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;
    protected static T Script<T>() where T : class => Engine.objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    protected static bool Sounding(string name, string clip) =>
        GameObject.Find(name).GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
