/*
 * Checks the static MessageBoxPopup.ShowUp: without a close action it shows only the ok button,
 * centred at x 0, and with one it adds cancel. A second ShowUp while one is open still leaves a
 * single box. Each button runs only its own action and hides the box; a close with no close action
 * given plays no click sound.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MessageBoxTests
{
    [Fact]
    public void TheMessageBoxShowsItsButtonsRunsTheirActionsAndStaysAlone()
    {
        using var p = new Player();
        p.Do("wait 1");
        int ok = 0, closed = 0;
        // "wait 0.1" afterwards gives the popup frames to appear before the screen is read.
        MessageBoxPopup.ShowUp("内容", "标题", () => ok++);
        string screen = Player.Screen(p.Do("wait 0.1"));
        Assert.Contains("MessageBoxPopup(Clone)/title \"标题\"", screen);
        Assert.Contains("MessageBoxPopup(Clone)/content \"内容\"", screen);
        Assert.Contains("grid/ok [ok]", screen);
        Assert.DoesNotContain("[cancel]", screen);
        Assert.Equal(0f, MessageBoxPopup.instance.btn[0].localPosition.x);
        MessageBoxPopup.ShowUp("内容2", "标题2", () => ok++, () => closed++);
        screen = Player.Screen(p.Do("wait 0.1"));
        // One "/title " on screen means the second call reused or replaced the first box rather
        // than stacking another.
        Assert.Single(Regex.Matches(screen, "/title "));
        Assert.Contains("title \"标题2\"", screen);
        Assert.Contains("grid/cancel [cancel]", screen);
        string printed = p.Do("MessageBoxPopup(Clone) CloseButton");
        // Only the close action ran: (ok, closed) goes from (0, 0) to (0, 1).
        Assert.Equal((0, 1), (ok, closed));
        Assert.Contains("sound: ui_click", printed);
        Assert.DoesNotContain("MessageBoxPopup", Player.Screen(printed));
        MessageBoxPopup.ShowUp("内容", "标题", () => ok++);
        printed = p.Do("MessageBoxPopup(Clone) OkButton");
        Assert.Equal((1, 1), (ok, closed));
        Assert.DoesNotContain("MessageBoxPopup", Player.Screen(printed));
        MessageBoxPopup.ShowUp("内容", "标题", () => ok++);
        // This box was given no close action, so CloseButton hides it without any action or click
        // sound.
        printed = p.Do("MessageBoxPopup(Clone) CloseButton");
        Assert.Equal((1, 1), (ok, closed));
        Assert.DoesNotContain("ui_click", printed);
        Assert.DoesNotContain("MessageBoxPopup", Player.Screen(printed));
    }
}
