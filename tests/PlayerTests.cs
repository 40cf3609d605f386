/*
 * Runs the built player as a separate dotnet process, feeds it comma-separated commands on
 * standard input and splits its output into screens at blank lines. The player prints one screen
 * at start and one after each command, so screens[i] follows the i-th command. Each test gets its
 * own temporary working directory, so the saved prefs file is shared by the Play calls within one
 * test but not between tests.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

// Each test runs the player in a directory of its own, as a user does.
public class PlayerTests {
    readonly string directory = Directory.CreateTempSubdirectory().FullName;

    string[] Play(string commands, string proxy = null) {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
        { WorkingDirectory = directory, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        if (proxy != null) start.Environment["http_proxy"] = proxy;
        using var player = Process.Start(start);
        // Standard error is drained unread so that the player never stalls on a full pipe.
        player.StandardError.ReadToEndAsync();
        player.StandardInput.Write(commands.Replace(", ", "\n") + "\n");
        player.StandardInput.Close();
        return player.StandardOutput.ReadToEnd().Split("\n\n");
    }

    /// <summary>
    /// When nothing matches, the result is an empty string, which the tests read as an object that
    /// shows nothing.
    /// </summary>
    static string Line(string screen, string name) => Regex.Match(screen, "^" + name + ": (.*)$", RegexOptions.Multiline).Groups[1].Value;

    [Fact]
    public void MenuShowsTheBestScore() {
        Assert.Equal("Highscore: 0", Line(Play("")[0], "highscore"));
        // 399 ticks of 4 points: the round's last tick falls after the best score is saved.
        var screens = Play("click play, height 3.6, wait 121, click home, click play, height 2.6, wait 121, click home");
        // screens[4] and screens[8] follow each click home, and the later run in the same
        // directory reads the score back from the saved file.
        Assert.All(new[] { screens[4], screens[8], Play("")[0] }, s => Assert.Equal("Highscore: 1596", Line(s, "highscore")));
    }

    [Fact]
    public void ScoreGrowsAboveHeightTwo() {
        var screens = Play("click play, height 3.6, wait 0.3, wait 0.3, height 2, wait 3");
        // Screens 3 and 4 follow the two short waits, and screens[6] shows that height 2 itself
        // adds nothing in three seconds.
        Assert.Equal(["Score: 4", "Score: 8", "Score: 8"], new[] { 3, 4, 6 }.Select(i => Line(screens[i], "score")));
    }

    [Fact]
    public void RoundEndsAfterTwoMinutes() {
        var screens = Play("click play, height 3.6, wait 120, wait 1, click continue");
        Assert.StartsWith("01:59:", Line(screens[1], "time"));
        Assert.Equal("shown", Line(screens[3], "gameover"));
        Assert.Single(Regex.Matches(string.Join("\n", screens), "^ad$", RegexOptions.Multiline));
        // Screens 3 and 4 both show game over with the clock stopped; after continue, the clock
        // restarts, the score resets and the canvas hides.
        Assert.Equal(Line(screens[3], "time"), Line(screens[4], "time"));
        Assert.Equal(["01:59:96", "Score: 0", ""], new[] { "time", "score", "gameover" }.Select(n => Line(screens[5], n)));
    }

    [Fact]
    public void PauseStopsTheRound() {
        var screens = Play("click play, height 3.6, click pause, wait 1, click resume, wait 1");
        Assert.Equal("shown", Line(screens[3], "pausescreen"));
        // The screen right after pausing and the one a second later are identical, so nothing
        // changes while paused.
        Assert.Equal(screens[3], screens[4]);
        Assert.Equal("", Line(screens[5], "pausescreen"));
        Assert.NotEqual(Line(screens[5], "time"), Line(screens[6], "time"));
    }

    [Fact]
    public void FpsLabelShowsThirty() {
        Assert.Equal(30, double.Parse(Line(Play("click play, wait 1")[2], "gui")), 3);
    }

    [Fact]
    public void QuitEndsThePlayer() {
        Assert.EndsWith("\n\nquit\n", string.Join("\n\n", Play("click quit, click play")));
    }

    [Fact]
    public void IconOpensItsGame() {
        var screens = Play("wait 0.1, click crosspromo, click moregames, click subscribe, click like, click play");
        var game = Regex.Match(Line(screens[1], "crosspromo"), @"^image http://crosspromo\.example/icons/(game\d)\.png, button$").Groups[1].Value;
        Assert.StartsWith("open: https://store.example/" + game + "\n", screens[2]);
        Assert.StartsWith("open: https://store.example/developer\n", screens[3]);
        Assert.StartsWith("open: https://www.youtube.com/", screens[4]);
        Assert.StartsWith("open: https://www.facebook.com/", screens[5]);
        Assert.Equal(Line(screens[1], "crosspromo"), Line(screens[6], "promo"));
    }

    [Fact]
    public void IconIsRemovedWithoutTheServer() {
        // With downloads sent through this proxy expected to fail, the icon never appears in the
        // menu, shows blank in the round, and then is gone.
        var screens = Play("wait 0.1, click play, wait 9, wait 1.1", "http://127.0.0.1:9");
        Assert.DoesNotContain("crosspromo:", screens[1]);
        Assert.Equal("image blank", Line(screens[3], "promo"));
        Assert.DoesNotContain("promo:", screens[4]);
    }
}
