/*
 * Boots the game and turns text commands into input. Boot has to run once before Execute: it
 * starts Engine with the identifier, sets reachability, gives AndroidDevice the agent class name,
 * stores the load sounds as resources, registers every scene builder and only then loads "Load".
 * Execute maps a line's first word to Engine calls, clicks a button through its onClick, or
 * installs a package. Bad numbers, missing words and unknown objects are printed as "cannot do",
 * and the run goes on.
 */
using System;
using System.Globalization;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The host: sets the player settings, registers the placeholder assets and the scene builders,
/// loads scene "Load" and runs the player's commands.
/// </summary>
public static class Host
{
    public const string Identifier = "com.example.poetrygame";

    public static void Boot(bool reachable = true)
    {
        Engine.Boot(Identifier);
        Engine.Reachable = reachable;
        // AndroidDevice answers agent calls only when the class name matches this, so it is set
        // before any scene is loaded.
        AndroidDevice.agentClass = Const.Instance.JAVA_CLASS;
        foreach (var path in new[] { "JYLY/Audios/Load/TakeOut", "JYLY/Audios/Dog/Dog_Sound_heihei", "JYLY/Audios/Load/ThrowOut",
                     "JYLY/Audios/Load/CrystalBreak", "JYLY/Audios/Load/TittleAppear", "JYLY/Audios/Load/Tittle", "XTS/Audios/nowifi" })
            Engine.resources[path] = Clip(path.Substring(path.LastIndexOf('/') + 1));
        Scenes.Register();
        Engine.LoadScene("Load");
    }

    /// <summary>Runs one command line; false once the program is to end.</summary>
    public static bool Execute(string line)
    {
        // Runs of spaces count as one, and a blank line gives no words, which the switch maps to
        // the empty case.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture parses "1.5" the same under every locale. A non-number throws
        // FormatException and a missing word throws IndexOutOfRangeException, and both are caught
        // below.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "wait":
                    Engine.Wait(Number(1));
                    break;
                case "tap":
                    Engine.Press(words.Length == 3 ? V(Number(1), Number(2)) : Position(words[1]));
                    Engine.Release();
                    break;
                case "drag":
                    var from = Position(words[1]);
                    var to = V(Number(2), Number(3));
                    Engine.Press(from);
                    // Frames 1 to 15 move by fifteenths of the way, so the last move lands exactly
                    // on the target before the release.
                    for (int frame = 1; frame <= 15; frame++)
                        Engine.Move(Vector2.Lerp(from, to, frame / 15f));
                    Engine.Release();
                    break;
                // Only "key escape" matches; other keys fall to default. A bare "key" throws in
                // this guard, which is inside the try, so it is reported.
                case "key" when words[1] == "escape":
                    Engine.Escape();
                    break;
                case "click":
                    // Invoke runs the listeners directly, with no press, so the button's position
                    // plays no part.
                    var button = Find(words[1]).GetComponent<Button>() ?? throw new ArgumentException(words[1] + " is not a button");
                    button.onClick.Invoke();
                    break;
                case "install":
                    AndroidDevice.Install(words[1]);
                    Engine.Print("installed " + words[1]);
                    Engine.Focus();
                    break;
                case "show":
                    foreach (var shown in Engine.Show())
                        Engine.Print(shown);
                    break;
                case "quit":
                    return false;
                default:
                    Engine.Print("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Engine.Print($"cannot do \"{line}\": {e.Message}");
        }
        // Also ends the loop when something in the game has set Engine.quitRequested, not only on
        // quit.
        return !Engine.quitRequested;
    }

    /// <summary>An object by its name; an app item of the more-apps panel by its package.</summary>
    static GameObject Find(string name) =>
        Engine.Find(name) ?? Engine.Find(go => go.GetComponent<Extend_ScrollViewAppsItem>()?.app.packageName == name)
        ?? throw new ArgumentException("no active object " + name);

    /// <summary>
    /// The world position of an active object found by name, or of a more-apps item found by its
    /// package name.
    /// </summary>
    static Vector2 Position(string name) => Find(name).transform.position;
}
