/*
 * Checks the finding game (mode 1): each of six rounds names an animal and shows slots holding the
 * current area's animals, and only the named slot ends the round. Round reads the last printed
 * screen, turns the name label back into an animal number through GameData's name table and finds
 * that sprite among the slots; PlayRoundsToTheEnd answers each remaining round correctly while
 * checking the slot counts 3, 3, 4, 4, 5, 5.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class Game2Tests
{
    // The slots' sprites and the slot of the animal that the round names.
    static (string[] icons, int right) Round(string printed)
    {
        string screen = Player.Screen(printed);
        string name = Regex.Match(screen, "MainGame2UIPanel/name \"(.*)\"").Groups[1].Value;
        // The name's place in the world's table plus one is the animal number, written with two
        // digits in the sprite name: the third name of world 1 gives "1_03". A name not in the
        // table gives IndexOf -1, so id 0 and right -1.
        int id = Array.IndexOf(new GameData().animalNameArray[GameManager.WorldIndex - 1], name) + 1;
        // The "wrong" marks that wrong choices leave under a slot also match the prefix and are
        // dropped, so indices count slots only.
        string[] icons = Player.Sprites(screen, "MainGame2UIPanel/grid/animal").Where(s => s != "wrong").ToArray();
        return (icons, Array.IndexOf(icons, GameManager.WorldIndex + "_" + id.ToString("00")));
    }

    static string PlayRoundsToTheEnd(Player p, string printed, int first)
    {
        for (int level = first; level <= 6; level++)
        {
            Assert.Contains("第" + level + "/6题", Player.Screen(printed));
            Assert.Equal(new[] { 3, 3, 4, 4, 5, 5 }[level - 1], Round(printed).icons.Length);
            // Round is read again from the same screen; ChooseAnimal takes the 0-based slot index,
            // and "wait 3" lets the next round appear.
            printed = p.Do("MainGame2UIPanel ChooseAnimal " + Round(printed).right, "wait 3");
        }
        return printed;
    }

    [Fact]
    public void ModeOneStartsTheFindingGameOnAsia()
    {
        using var p = new Player(clearSave: true);
        string printed = p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeMode 1", "wait 1");
        Assert.DoesNotContain("MainMenuUIPanel", Player.Screen(printed));
        Assert.Contains("MainGame2UIPanel/level \"第1/6题\"", printed);
        var (icons, right) = Round(printed);
        Assert.Equal(3, icons.Distinct().Count(s => s.StartsWith("1_")));
        Assert.InRange(right, 0, 2);
    }

    [Fact]
    public void OnlyTheNamedAnimalEndsTheRoundAndSixRoundsOfferTheNextArea()
    {
        using var p = new Player(clearSave: true);
        string printed = p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeMode 1", "wait 1");
        int right = Round(printed).right;
        // Always another of the first round's three slots: right 2 gives 0.
        int wrong = (right + 1) % 3;
        printed = p.Do("MainGame2UIPanel ChooseAnimal " + wrong, "wait 1");
        Assert.Contains("sound: ui_selectwrong", printed);
        // Slot objects are numbered from one, so index 0 is "animal1".
        Assert.Contains("grid/animal" + (wrong + 1) + "/wrong [wrong]", Player.Screen(printed));
        Assert.Contains("第1/6题", Player.Screen(printed));
        // Substring(2) drops the "1_" prefix: "07" becomes 7, the name at index 6 of Asia's table.
        string name = new GameData().animalNameArray[0][int.Parse(Round(printed).icons[right].Substring(2)) - 1];
        // A wrong choice after the right one must play no wrong sound, since the round is already
        // answered.
        printed = p.Do("MainGame2UIPanel ChooseAnimal " + right, "MainGame2UIPanel ChooseAnimal " + wrong);
        Assert.Contains("sound: ui_selectright", printed);
        Assert.DoesNotContain("ui_selectwrong", printed);
        Assert.Contains("answer \"答对啦!没错我就是[FFF800]" + name + "[-]\"", Player.Screen(printed));
        printed = PlayRoundsToTheEnd(p, p.Do("wait 3"), 2);
        Assert.Contains("finish/label \"[FFF800]亚洲[-]动物已经成了你的伙伴\"", printed);
        // Asia is finished with only Asia open, so the popup offers area 2.
        Assert.Contains("AdPopup/name \"非洲\"", printed);
        p.Do("AdPopup Close");
        p.AssertBackToMenu("MainGame2UIPanel");
    }

    [Fact]
    public void WithEveryAreaOpenTheEndOffersNone()
    {
        // All seven areas are open, so there is no locked area for the end to offer.
        using var p = new Player(prefs: "{\"guide\":10,\"map2\":1,\"map3\":1,\"map4\":1,\"map5\":1,\"map6\":1,\"map7\":1}");
        string printed = PlayRoundsToTheEnd(p, p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeMode 1", "wait 1"), 1);
        Assert.Contains("finish/label", printed);
        Assert.DoesNotContain("AdPopup", printed);
    }

    [Fact]
    public void TheGuidesSecondStepStartsTheFindingGame()
    {
        // An empty save: the first Enter sets "guide" to 1 (see StartTests), so after Restart the
        // second Enter follows the guide's second step.
        using var p = new Player();
        p.Do("MainMenuUIPanel Enter");
        p.Restart();
        Assert.Contains("MainGame2UIPanel/level \"第1/6题\"", p.Do("MainMenuUIPanel Enter", "wait 1"));
        Assert.Equal(2, PlayerPrefs.GetInt("guide"));
    }
}
