using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the player's scene on a save of its own, and gives what was printed since the last commands.
public class Player : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string save = Path.GetTempFileName();

    public Player(bool clearSave = false, string prefs = "{}")
    {
        File.WriteAllText(save, prefs);
        // Points the player's prefs at this test's own file; must be set before Start reads it.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", save);
        // Captured before Start so startup prints are included.
        Console.SetOut(output);
        UnityPlayer.Start(clearSave);
    }

    // A new run of the player on the same save.
    public void Restart()
    {
        UnityPlayer.Start(false);
    }

    public string Do(params string[] commands)
    {
        Array.ForEach(commands, UnityPlayer.Run);
        string printed = output.ToString();
        // Cleared so the next Do returns only what its own commands printed.
        output.GetStringBuilder().Clear();
        // Any exception printed during the commands fails the test.
        Assert.DoesNotContain("Exception", printed);
        return printed;
    }

    // A game's BackToMenu closes it and shows the menu's cover again.
    public void AssertBackToMenu(string panel)
    {
        string screen = Screen(Do(panel + " BackToMenu"));
        Assert.Contains("MainMenuUIPanel/cover [cover]", screen);
        Assert.DoesNotContain(panel, screen);
    }

    // The last screen that the commands printed.
    public static string Screen(string printed)
    {
        // The printed text must hold at least one screen marker, or Substring throws on index -1.
        return printed.Substring(printed.LastIndexOf("-- screen --"));
    }

    public static string[] Sprites(string screen, string under)
    {
        // Takes the bracketed sprite after any path beginning with under, e.g. grid/card2
        // [cardback] gives cardback.
        return Regex.Matches(screen, Regex.Escape(under) + @"\S* \[(.*)\]").Select(m => m.Groups[1].Value).ToArray();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(save);
    }
}
