/*
 * Checks the picture-book game (mode 0): entering it from the menu on the chosen area, stepping
 * through that area's animals with ChangeAnimal in both directions with wrap-around, and replaying
 * the current animal's sound.
 */
using Xunit;

public class Game1Tests
{
    [Fact]
    public void ModeZeroStartsThePictureBookOfTheChosenArea()
    {
        // "guide" 10 is the value clearSave leaves, under which no guide step is shown (see
        // StartTests), so ChangeMode reaches the game.
        using var p = new Player(prefs: "{\"guide\":10,\"map2\":1}");
        p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeArea 1", "wait 1");
        string printed = p.Do("MainMenuUIPanel ChangeMode 0", "wait 1");
        Assert.Contains("music stopped: ui_bgm", printed);
        Assert.Contains("sound: 2_01", printed);
        string screen = Player.Screen(printed);
        Assert.DoesNotContain("MainMenuUIPanel", screen);
        Assert.Contains("MainGame1UIPanel/animal1 [2_01]", screen);
        Assert.Contains("MainGame1UIPanel/name \"大猩猩\"", screen);
    }

    [Fact]
    public void ChangeAnimalSlidesWrapsAndPlaysEachAnimalsSound()
    {
        using var p = new Player(clearSave: true);
        p.Do("MainMenuUIPanel Enter", "MainMenuUIPanel ChangeMode 0", "wait 1");
        string printed = p.Do("MainGame1UIPanel ChangeAnimal 1", "wait 2");
        Assert.Contains("sound: 1_02", printed);
        Assert.Equal(new[] { "1_02" }, Player.Sprites(Player.Screen(printed), "MainGame1UIPanel/animal"));
        Assert.Contains("name \"大熊猫\"", Player.Screen(printed));
        // Worked wrap: from 1_02, -1 gives 1_01 and -1 again gives 1_14, the last of Asia's
        // fourteen animals.
        printed = p.Do("MainGame1UIPanel ChangeAnimal -1", "wait 2", "MainGame1UIPanel ChangeAnimal -1", "wait 2");
        Assert.Contains("sound: 1_01", printed);
        Assert.Contains("sound: 1_14", printed);
        Assert.Contains("name \"北极狐\"", Player.Screen(printed));
        // +1 from 1_14 wraps back to 1_01.
        Assert.Contains("name \"大象\"", p.Do("MainGame1UIPanel ChangeAnimal 1", "wait 2"));
        printed = p.Do("MainGame1UIPanel PlayAudio", "MainGame1UIPanel PlayAudio", "wait 2");
        // Split giving two parts means exactly one "sound: 1_01" in this output for the two
        // presses.
        Assert.Equal(2, printed.Split("sound: 1_01").Length);
        p.AssertBackToMenu("MainGame1UIPanel");
    }
}
