using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game from a fresh device folder, with the output captured.</summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        var folder = Path.Combine(Path.GetTempPath(), "xts-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Engine.output = output;
        // A new run of the program starts with no saved data read and the poem list on its first page.
        ForgetSavedData();
        typeof(XTS_ScrollGroup).GetField("placedCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Host.Boot();
    }

    /// <summary>Runs the commands as the host would read them; returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands)
            Host.Execute(command);
        return output.ToString().Substring(start);
    }

    /// <summary>From the start, past the privacy notice, to the hub.</summary>
    protected void Hub() => Run("wait 6", "click ReadMe", "wait 0.1");

    /// <summary>Drops the loaded progress, so the next access reads the saved file as a new run would.</summary>
    protected static void ForgetSavedData() =>
        typeof(XTS_UserData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    /// <summary>The page whose toggle is on, among the children of the named toggle group.</summary>
    protected static int PageOn(string toggleGroup)
    {
        var toggles = Engine.Find(toggleGroup).transform;
        return Enumerable.Range(0, toggles.childCount).Single(i => toggles.GetChild(i).GetComponent<Toggle>().isOn);
    }
}
