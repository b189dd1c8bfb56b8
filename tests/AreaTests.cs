using System.Linq;
using UnityEngine;
using Xunit;

public class AreaTests
{
    /// <summary>
    /// The panel is matched as a regex prefix followed by any non-space path, so labels in nested
    /// children count; animal sprites are told from the map sprite by their underscore ("2_05"
    /// against "map2").
    /// </summary>
    static void AssertArea(string printed, string panel, int area, string name)
    {
        string screen = Player.Screen(printed);
        Assert.Matches(panel + "\\S*/name \"" + name + "\"", screen);
        Assert.Matches(panel + "\\S*/map \\[map" + area + "\\]", screen);
        string[] animals = Player.Sprites(screen, panel + "/").Where(s => s.Contains('_')).ToArray();
        Assert.Equal(7, animals.Distinct().Count());
        Assert.All(animals, a => Assert.StartsWith(area + "_", a));
    }

    [Fact]
    public void ChangeAreaTurnsTheBookOnceAClickAndWraps()
    {
        using var p = new Player(prefs: "{\"map2\":1,\"map3\":1,\"map7\":1}");
        p.Do("MainMenuUIPanel Enter");
        // Each command runs one frame, so the second click comes while the first turn is still
        // under way; the expected area 2, not 3, shows that it does not move the book again.
        string printed = p.Do("MainMenuUIPanel ChangeArea 1", "MainMenuUIPanel ChangeArea 1", "wait 1");
        AssertArea(printed, "MainMenuUIPanel", 2, "非洲");
        Assert.Equal(new Color(0.95686275f, 0.93333334f, 0.4627451f), GameObject.Find("map").GetComponent<UISprite>().color);
        // Worked steps: from area 2, -1 gives 1, and -1 again wraps to 7, which the seeded "map7"
        // keeps unlocked.
        AssertArea(p.Do("MainMenuUIPanel ChangeArea -1", "wait 1", "MainMenuUIPanel ChangeArea -1", "wait 1"), "MainMenuUIPanel", 7, "南极和北极");
        // From 7, +1 wraps forward to area 1, which is open on every save (see StartTests), so no
        // AdPopup appears.
        printed = p.Do("MainMenuUIPanel ChangeArea 1", "wait 1");
        Assert.DoesNotContain("AdPopup", printed);
        Assert.Contains("menu/name \"亚洲\"", Player.Screen(printed));
    }

    [Fact]
    public void ALockedAreaOpensAdPopupAndItsAdUnlocksIt()
    {
        using var p = new Player(clearSave: true);
        p.Do("MainMenuUIPanel Enter");
        // With clearSave only area 1 is open, so -1 wraps to the locked area 7 and AdPopup shows
        // that area.
        AssertArea(p.Do("MainMenuUIPanel ChangeArea -1"), "AdPopup", 7, "南极和北极");
        string screen = Player.Screen(p.Do("AdPopup Close", "wait 1"));
        Assert.DoesNotContain("AdPopup", screen);
        Assert.Contains("menu/name \"亚洲\"", screen);
        // Closing the popup returns the menu to Asia and leaves area 7 locked in the save.
        Assert.Equal(0, PlayerPrefs.GetInt("map7"));
        Assert.Contains("AdPopup/title \"看视频获得[FFED00]非洲[-]动物\"", p.Do("MainMenuUIPanel ChangeArea 1"));
        // The stub activity answers PlayAd with OnAdPlayed one frame later; "wait 3" leaves time
        // for the popup to close and the book to turn to area 2.
        string printed = p.Do("AdPopup PlayAd", "wait 3");
        Assert.Contains("activity: PlayAd", printed);
        Assert.DoesNotContain("AdPopup", Player.Screen(printed));
        AssertArea(printed, "MainMenuUIPanel", 2, "非洲");
        // A new run on the same save must find area 2 still open, so the unlock was written to
        // PlayerPrefs.
        p.Restart();
        Assert.DoesNotContain("AdPopup", p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeArea 1", "wait 1"));
    }
}
