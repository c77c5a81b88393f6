// The host's part: Unity would start the game and turn keys, buttons and touches into input. This loads
// the main menu, then reads typed commands, one a line, until the end of input or until the game quits.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main opens the prefs file and registers the scene builders before loading scene 0, because that
/// load already builds the menu and runs its first Awake and Start. After that, each typed line
/// goes to Do, which splits it into words and turns them into Input changes and Engine.Run calls.
/// Game time therefore passes only through wait, tap and swipe. Click, move and Show act on
/// Engine.objects directly without running a frame, so a scene load or collider contact they cause
/// shows only after the next command that runs frames.
/// </summary>
public static class Host
{
    static void Main()
    {
        PlayerPrefs.Open("prefs.txt");
        // Engine.Open looks up key 0 in the table Register fills; without it the load only logs
        // that the scene is not in the build, and no object exists.
        Scenes.Register();
        Engine.Open(0);
        // Quit is checked before each read, so a command that quits the game ends the loop without
        // consuming more input.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line, Console.Out);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any locale; text that isn't a number
    /// throws FormatException, which Do reports.
    /// </summary>
    static float F(string number) => float.Parse(number, CultureInfo.InvariantCulture);

    public static void Do(string line, TextWriter output)
    {
        // Empty entries are dropped, so extra spaces don't shift the arguments, and a blank line
        // gives no words and falls to the null case.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument (IndexOutOfRange), a bad number (Format) or a name Find can't see
        // (NullReference) prints "can't do"; any other exception leaves Do.
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: break;
                // Run rounds to whole frames of 0.02 s: "wait 1" runs 50 frames, while "wait 0.01"
                // gives 0.5, which rounds to 0 and runs none.
                case "wait": Engine.Run(F(w[1])); break;
                // The button counts as down only from the next frame, when Input.NextFrame copies
                // the held set.
                case "hold": Input.Hold(w[1], true); break;
                case "release": Input.Hold(w[1], false); break;
                // One frame down then one frame up, so GetButtonDown is true in the first frame
                // and GetButtonUp in the second.
                case "tap":
                    Input.Hold(w[1], true);
                    Engine.Run(Engine.FrameTime);
                    Input.Hold(w[1], false);
                    Engine.Run(Engine.FrameTime);
                    break;
                case "click": Click(w[1], output); break;
                case "swipe":
                    // Three frames at (200 + offset, 300): "swipe -80" touches at 200, then 120,
                    // then ends at 120.
                    foreach (var (phase, x) in new[] { (TouchPhase.Began, 0f), (TouchPhase.Moved, F(w[1])), (TouchPhase.Ended, F(w[1])) })
                    {
                        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(200 + x, 300) } };
                        Engine.Run(Engine.FrameTime);
                    }
                    // Cleared, so frames after the swipe see no touch.
                    Input.touches = new Touch[0];
                    break;
                // Find skips inactive objects, so an absent or hidden name gives null and prints
                // "can't do"; any contact the move causes comes from the next frame's overlap
                // pass.
                case "move": GameObject.Find(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
                case "show": Show(output); break;
                default: output.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            output.WriteLine("can't do: " + line);
        }
    }

    /// <summary>Calls a public method of the scene's script of that class, as a UI button or pointer event would.</summary>
    static void Click(string target, TextWriter output)
    {
        // Expects "Class.Method". A type that isn't found skips parts[1] through the
        // null-conditional and reports no button, but a found type with no dot throws, and Do
        // reports that.
        string[] parts = target.Split('.');
        Type type = typeof(gameMenu).Assembly.GetType(parts[0]);
        // Takes the first match in scene order, including components on inactive objects, since
        // Engine.objects is not filtered here.
        var script = type == null ? null : Engine.objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        // Only parameterless methods match, so overloads that take arguments are never chosen.
        var method = type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, Type.EmptyTypes);
        if (script == null || method == null)
        {
            output.WriteLine("no such button here: " + target);
            return;
        }
        // A static method runs without the instance. An exception from the game's method goes to
        // the log on standard error, not to output.
        try { method.Invoke(method.IsStatic ? null : script, null); }
        catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
    }

    static void Show(TextWriter output)
    {
        output.WriteLine($"scene {Engine.sceneIndex} {Engine.sceneName}  timeScale {Time.timeScale}  volume {AudioListener.volume:0.00}");
        // Inactive objects are left out, though Click can still reach them.
        foreach (var go in Engine.objects.Where(o => o.activeSelf))
        {
            Quaternion q = go.transform.rotation;
            // Yaw about world y in degrees: Euler(0, 90, 0) gives q = (0, 0.707, 0, 0.707), so
            // atan2(1, 0) = 90.
            double yaw = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y)) * 180 / Math.PI;
            // Roll about z is printed only beyond half a degree, so upright objects show yaw
            // alone.
            double roll = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z)) * 180 / Math.PI;
            string line = $"  {go.name} {go.transform.position} yaw {yaw:0}";
            if (Math.Abs(roll) > 0.5) line += $" roll {roll:0}";
            var text = go.GetComponent<Text>();
            if (text != null) line += $" text \"{text.text}\"";
            var image = go.GetComponent<Image>();
            if (image != null) line += $" alpha {image.color.a:0.00}";
            var zone = go.GetComponent<zBlackTrigger>();
            if (zone != null) line += $" material alpha {zone.blackFadeMaterial.color.a:0.00}";
            // isPlaying runs on the real clock, so a clip still ends while timeScale is 0.
            var sounds = go.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToList();
            if (sounds.Count > 0) line += " sound " + string.Join(", ", sounds);
            var anim = go.GetComponent<Animator>();
            // lastTrigger keeps the last trigger ever set; it is never cleared.
            if (anim?.lastTrigger != null) line += " anim " + anim.lastTrigger;
            output.WriteLine(line);
        }
    }
}
