/*
 * Checks the game's start and shared helpers: the cover with its music and logo sound, clearSave
 * wiping the save and skipping the guide, opening the book onto Asia with the first guide step,
 * quitting through the activity on Escape or Backspace, AudioManager's per-sound objects and
 * single looping music, MyTools' time formats and index lookups, and the delayed components
 * AutoDeactive, AutoActive and AutoRelase.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheCoverWithItsMusicAndUnlocksAsia()
    {
        using var p = new Player();
        string printed = p.Do("wait 2");
        Assert.Contains("music: ui_bgm", printed);
        Assert.Contains("sound: ui_logo", printed);
        Assert.Contains("MainMenuUIPanel/cover [cover]", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("map1"));
        // ChangeArea and ChangeMode sent while the cover is still shown must leave the screen as
        // it was.
        Assert.Equal(Player.Screen(printed), Player.Screen(p.Do("MainMenuUIPanel ChangeArea 1", "MainMenuUIPanel ChangeMode 1", "wait 1")));
    }

    [Fact]
    public void ClearSaveDeletesTheSaveAndSkipsTheGuide()
    {
        // The seeded "map2" and "guide" values show that clearSave wipes the earlier save and then
        // writes guide 10.
        using var p = new Player(clearSave: true, prefs: "{\"map2\":1,\"guide\":1}");
        string printed = p.Do("wait 1", "MainMenuUIPanel Enter");
        Assert.Equal(0, PlayerPrefs.GetInt("map2"));
        Assert.Equal(10, PlayerPrefs.GetInt("guide"));
        Assert.DoesNotContain("guider", printed);
        Assert.Contains("menu/name \"亚洲\"", printed);
    }

    [Fact]
    public void OpeningTheBookTurnsToTheMenuAndShowsTheFirstGuide()
    {
        using var p = new Player();
        string screen = Player.Screen(p.Do("wait 1", "MainMenuUIPanel Enter"));
        Assert.DoesNotContain("[cover]", screen);
        Assert.DoesNotContain("[page1]", screen);
        Assert.Contains("menu/mapTS/map [map1]", screen);
        string[] animals = Player.Sprites(screen, "mapTS/animal");
        Assert.Equal(7, animals.Distinct().Count());
        // The pattern allows 1_01 to 1_14 only, Asia's animal numbers.
        Assert.All(animals, a => Assert.Matches("^1_(0[1-9]|1[0-4])$", a));
        Assert.Contains("menu/guider1 [guider1]", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("guide"));
    }

    [Fact]
    public void EscapeAndBackspaceQuitThroughTheActivityButTheConfirmKeyDoesNot()
    {
        foreach (string key in new[] { "Escape", "Backspace" })
        {
            // Each key gets a fresh Player, disposed at the end of its loop pass, because the
            // first quit ends the scene.
            using var p = new Player();
            Assert.DoesNotContain("activity: Quit", p.Do("wait 1", "key Return"));
            Assert.False(SceneLoop.quit);
            Assert.Contains("activity: Quit", p.Do("key " + key));
            Assert.True(SceneLoop.quit);
        }
    }

    [Fact]
    public void EachSoundHasItsObjectUntilItsClipEndsAndOneMusicLoops()
    {
        using var p = new Player();
        p.Do("wait 1");
        var audio = GameObject.Find("GameManager").GetComponent<AudioManager>();
        audio.PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
        audio.PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
        // A value made by a cast, outside the named sound types; the test expects no failure from
        // it.
        audio.PlayAudio((Audio_Type_Enum)99);
        Assert.True(GameObject.Find("ui_click") != null);
        // Both back-to-back clicks play, and by 0.6 s their ui_click objects are gone because the
        // clip has ended.
        Assert.Equal(2, p.Do("wait 0.6").Split("sound: ui_click").Length - 1);
        Assert.True(GameObject.Find("ui_click") == null);
        audio.PlayBGM(Audio_Type_Enum.Audio_Type_UILogo);
        // Starting other music stops the looping ui_bgm, and the new music loops in its place.
        Assert.Contains("music stopped: ui_bgm", p.Do("wait 0.1"));
        Assert.True(AudioManager.bgm.loop);
        Assert.Equal("ui_logo", AudioManager.bgm.clip.name);
    }

    [Fact]
    public void MyToolsFormatTimesAndPickByIndex()
    {
        // 7300 s is 2 h 1 min 40 s, and only the hours are kept.
        Assert.Equal("2小时", MyTools.ParseSecondsToHH(7300));
        // 3725 s is 1 h 2 min 5 s: hours and minutes, no seconds.
        Assert.Equal("1小时2分钟", MyTools.ParseSecondsToHHMM(3725));
        Assert.Equal("59秒", MyTools.ParseSecondsToHHMM(59));
        // Under an hour the format is minutes and seconds, kept even when the seconds are 0; under
        // a minute, seconds alone.
        Assert.Equal("2分钟0秒", MyTools.ParseSecondsToHHMM(120));
        Assert.Equal("01:02:05", MyTools.ParseSecondsToHHMMSS(3725));
        // 43200 s is 12 h, padded to two digits per field.
        Assert.Equal("12:00:00", MyTools.ParseSecondsToHHMMSS(43200));
        var dic = new System.Collections.Generic.Dictionary<string, int> { { "a", 1 }, { "b", 2 } };
        Assert.Equal("b", MyTools.GetDictionaryKeyByIndex(dic, 1));
        Assert.Equal(2, MyTools.GetDictionaryValueByIndex(dic, 1));
        // An index past the end gives null for the key, and a negative one gives 0 for the value.
        Assert.Null(MyTools.GetDictionaryKeyByIndex(dic, 2));
        Assert.Equal(0, MyTools.GetDictionaryValueByIndex(dic, -1));
        var list = Enumerable.Range(0, 20).ToList();
        var shuffled = MyTools.RandomList(list);
        // The input list must stay in order, so RandomList returns a new list holding the same
        // items.
        Assert.Equal(Enumerable.Range(0, 20), list);
        Assert.Equal(list, shuffled.OrderBy(x => x));
        Assert.NotEqual(list, shuffled);
    }

    [Fact]
    public void AutoComponentsActAfterTheirDelayWhileEnabled()
    {
        using var p = new Player();
        var target = new GameObject("target");
        var host = new GameObject("host");
        host.SetActive(false);
        var hide = host.AddComponent<AutoDeactive>();
        hide.show = target;
        host.SetActive(true);
        p.Do("wait 0.5");
        // Turning the host off and on restarts AutoDeactive's delay: after 0.7 s more the target
        // is still shown, and by 1.1 s it is hidden, so the delay counts from the last enable.
        host.SetActive(false);
        host.SetActive(true);
        p.Do("wait 0.7");
        Assert.True(target.activeSelf);
        p.Do("wait 0.4");
        Assert.False(target.activeSelf);
        var show = host.AddComponent<AutoActive>();
        show.hide = target;
        p.Do("wait 1.1");
        Assert.True(target.activeSelf);
        var release = host.AddComponent<AutoRelase>();
        // autoRelase is private, so it is read by reflection: true when added, false after 2.1 s,
        // and true again once StartAutoRelease is called.
        FieldInfo flag = typeof(AutoRelase).GetField("autoRelase", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.True((bool)flag.GetValue(release));
        p.Do("wait 2.1");
        Assert.False((bool)flag.GetValue(release));
        release.StartAutoRelease();
        Assert.True((bool)flag.GetValue(release));
    }
}
