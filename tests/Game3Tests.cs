/*
 * Checks the memory-card game (mode 2), where each round deals pairs of the current area's animals
 * face down. Cards reaches the panel's MainGame3UIManager directly to read which animal each card
 * holds, its colour sprite and its animal sprite, and Pairs groups card indices by animal. The
 * second test plays a mismatch, a match and then all six rounds, whose face-down counts are 4, 4,
 * 6, 6, 8 and 8.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Game3Tests
{
    static MainGame3UIManager Cards()
    {
        return GameObject.Find("MainGame3UIPanel").GetComponent<MainGame3UIManager>();
    }

    static int ClosedCards(string screen)
    {
        return Player.Sprites(screen, "MainGame3UIPanel/grid/card").Count(s => s == "cardback");
    }

    // The two cards of each animal of the round.
    static int[][] Pairs()
    {
        var cards = Cards().animalIndexList;
        // Distinct keeps first-seen order: for the animals [3, 5, 5, 3] this gives [[0, 3], [1,
        // 2]].
        return cards.Distinct().Select(a => Enumerable.Range(0, cards.Count).Where(i => cards[i] == a).ToArray()).ToArray();
    }

    [Fact]
    public void ModeTwoDealsPairsOfAsiasAnimalsOneColourAPair()
    {
        using var p = new Player(clearSave: true);
        string screen = Player.Screen(p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeMode 2", "wait 1"));
        Assert.DoesNotContain("MainMenuUIPanel", screen);
        Assert.Contains("MainGame3UIPanel/level \"第1/6题\"", screen);
        Assert.Equal(4, ClosedCards(screen));
        int[][] pairs = Pairs();
        Assert.Equal(2, pairs.Length);
        Assert.All(pairs, pair => Assert.Equal(2, pair.Length));
        // Single throws when a pair's two cards differ in colour, so this checks one colour within
        // each pair and then different colours across the two pairs.
        var colours = pairs.Select(pair => pair.Select(i => Cards().animalColorSprites[i].color).Distinct().Single()).ToArray();
        Assert.NotEqual(colours[0], colours[1]);
        Assert.All(Cards().animalSprites.Take(4), s => Assert.StartsWith("1_", s.spriteName));
    }

    [Fact]
    public void AMismatchTurnsBackAndAllPairsFoundDealTheNextRound()
    {
        using var p = new Player(clearSave: true);
        p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeMode 2", "wait 1");
        int[][] pairs = Pairs();
        // The trailing "\n" keeps "ui_turncardwrong" out of the count; three parts mean two turns,
        // so choosing the already open card again turns nothing.
        string printed = p.Do("MainGame3UIPanel ChooseAnimal " + pairs[0][0], "MainGame3UIPanel ChooseAnimal " + pairs[0][0], "MainGame3UIPanel ChooseAnimal " + pairs[1][0], "wait 2");
        Assert.Equal(3, printed.Split("sound: ui_turncard\n").Length);
        Assert.Contains("sound: ui_turncardwrong", printed);
        // After the mismatch and "wait 2", both chosen cards are face down again, so all four are
        // closed.
        Assert.Equal(4, ClosedCards(Player.Screen(printed)));
        // The matched pair turns twice, and choosing its matched card again afterwards adds no
        // turn, so again three parts and two cards stay open.
        printed = p.Do("MainGame3UIPanel ChooseAnimal " + pairs[0][0], "MainGame3UIPanel ChooseAnimal " + pairs[0][1], "wait 2", "MainGame3UIPanel ChooseAnimal " + pairs[0][1], "wait 2");
        Assert.Equal(3, printed.Split("sound: ui_turncard\n").Length);
        Assert.DoesNotContain("ui_turncardwrong", printed);
        Assert.Equal(2, ClosedCards(Player.Screen(printed)));
        Assert.Contains("第1/6题", Player.Screen(printed));
        // Finding the last pair ends round 1; "wait 3.5" lets round 2 be dealt.
        printed = p.Do("MainGame3UIPanel ChooseAnimal " + pairs[1][0], "MainGame3UIPanel ChooseAnimal " + pairs[1][1], "wait 3.5");
        for (int level = 2; level <= 6; level++)
        {
            Assert.Contains("第" + level + "/6题", Player.Screen(printed));
            Assert.Equal(new[] { 4, 4, 6, 6, 8, 8 }[level - 1], ClosedCards(Player.Screen(printed)));
            foreach (int[] pair in Pairs())
            {
                printed = p.Do("MainGame3UIPanel ChooseAnimal " + pair[0], "MainGame3UIPanel ChooseAnimal " + pair[1], "wait 1.5");
            }
            printed = p.Do("wait 2");
        }
        Assert.Contains("finish/label \"你的记忆力超越了[FFF800]亚洲[-]之颠\"", printed);
        Assert.Contains("AdPopup/name \"非洲\"", printed);
        p.Do("AdPopup Close");
        p.AssertBackToMenu("MainGame3UIPanel");
    }

    [Fact]
    public void TheGuidesThirdStepStartsTheMemoryCards()
    {
        // A save at guide step 2 makes Enter go straight to the memory cards and advance the step
        // to 3.
        using var p = new Player(prefs: "{\"guide\":2}");
        Assert.Contains("MainGame3UIPanel/level \"第1/6题\"", p.Do("MainMenuUIPanel Enter", "wait 1"));
        Assert.Equal(3, PlayerPrefs.GetInt("guide"));
    }
}
