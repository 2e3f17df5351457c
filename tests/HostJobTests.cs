// Start, deals, the HUD, pause and settings windows, Escape, the browser samples and the kept files, through the player's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using LanvaRa;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests;

/// <summary>
/// Most tests drive an in-process Session by the same text commands a player types and read its
/// screen text back. Two tests start the built host as a separate process to see whether it exits.
/// </summary>
public class HostJobTests
{
    /// <summary>
    /// The seven on/off settings. Each is on by default, since one press apiece in the persistence
    /// test leaves every one shown as [ ].
    /// </summary>
    static readonly string[] Toggles = { "UnrestrictedDeal", "UnrestrictedUndo", "AutoHints", "Sounds", "BigCards", "Highlight", "TimeMoves" };

    [Fact]
    public void StartShowsSplashThenBoardWithFullStockAndTutorial()
    {
        // Boot stops before the start finishes, so half a second of frames still shows the splash
        // and no board exists yet.
        var s = Boot();
        s.Frames(0.5f);
        Assert.Equal("SplashScreenWindow", Windows(s));
        Assert.Contains("Loading...", s.Screen());
        Assert.Null(s.Board);
        s.Settle();
        Assert.Equal("HudWindow > TutorialWindow", Windows(s));
        Assert.Matches("Score  0(.|\n)*stock: 104", s.Screen());
        // Ten empty piles joined by nine separators, while the stock still holds all 104 cards.
        Assert.Equal("|||||||||", Piles(s));
    }

    [Fact]
    public void NewDealLaysOutPilesAndRowsAndCountsGameInProgressAsLoss()
    {
        var s = Game.Playing();
        var first = Piles(s);
        // Section keeps only the pause window's lines, so the match cannot come from another
        // window.
        Assert.Contains("[NewDeal \"Random deal\"]", Section(s.Run("press Play"), "PauseWindow"));
        var screen = s.Run("press NewDeal");
        Assert.Equal("HudWindow", Windows(s));
        Assert.NotEqual(first, Piles(s));
        // Each pile shows its face-down cards as ## and then one face-up card: five hidden on
        // piles 1-4, four on piles 5-10.
        for (int i = 1; i <= 10; i++) Assert.Matches("^(## ){" + (i <= 4 ? 5 : 4) + "}[^# ]+$", Game.Pile(s, i + ""));
        Assert.Contains("rows: R1 10 R2 10 R3 10 R4 10 R5 10   stock: 0", screen);
        // Starting a new deal while one is in play records a loss, so the first Losses count on
        // the statistics screen is 1.
        Assert.Equal("1 0 0", Losses(s.Run("press Statistics")));
    }

    [Fact]
    public void RestartReplaysSameDealAndRows()
    {
        var s = Game.Playing();
        var dealt = Piles(s);
        s.Run("tap R1");
        var afterRow = Piles(s);
        // One move is made, then Restart resets the move count and lays out the first deal again
        // card for card.
        Assert.Contains("Moves  0", Run(s, "tap 4", "press Play", "press Restart"));
        Assert.Equal(dealt, Piles(s));
        // The same row comes out again, so Restart replays the rows as well as the piles.
        s.Run("tap R1");
        Assert.Equal(afterRow, Piles(s));
    }

    [Fact]
    public void HudCountsScoreMovesTimeFromFirstTouchAndBackgroundTapTogglesPanel()
    {
        var s = Game.Playing();
        // The clock waits for the first touch, so three idle seconds still show 00:00.
        Assert.Equal(0, Seconds(s.Run("wait 3")));
        Assert.Contains("Score  10\n    Time  00:00\n    Moves  1", s.Run("tap 4"));
        // Three seconds after the touch the clock shows 3 or 4, allowing for a partial second.
        Assert.InRange(Seconds(s.Run("wait 3")), 3, 4);
        // Tapping the background hides the button panel, and a press on the hidden Play button is
        // refused until a second tap shows the panel again.
        Assert.DoesNotContain("[Play]", s.Run("tap B"));
        Assert.StartsWith("press: no", s.Run("press Play"));
        Assert.Contains("[Play]", s.Run("tap B"));
    }

    [Fact]
    public void PauseAndSettingsWindowsStopTheClockUntilClosed()
    {
        var s = Game.Playing();
        s.Run("tap 4");
        foreach (var (open, close) in new[] { ("Play", "Resume"), ("Settings", "Done") })
        {
            var time = Seconds(s.Run("press " + open));
            // Five seconds with the window open leave the time unchanged.
            Assert.Equal(time, Seconds(s.Run("wait 5")));
            s.Run("press " + close);
            Assert.Equal("HudWindow", Windows(s));
            // Once the window is closed, the clock runs again.
            Assert.True(Seconds(s.Run("wait 3")) >= time + 3);
        }
    }

    [Fact]
    public void SettingsApplyAtOnceOrAtNextDealAndShowVersion()
    {
        var s = Game.Playing();
        s.Run("tap R1");
        // After a row is dealt, highlighted cards appear in brackets; turning Highlight off later
        // removes them.
        Assert.Contains("(", Piles(s));
        Assert.Contains("Version 1.0 (1)", s.Run("press Settings"));
        // The suit count waits for the next deal. The current piles stay without hearts until
        // NewDeal, after which hearts and spades both show.
        s.Run("press TwoSuits");
        Assert.DoesNotContain("♥", s.Screen());
        Assert.Contains("board (normal cards)", s.Run("press BigCards"));
        s.Run("press Highlight");
        Assert.DoesNotContain("(", Piles(s));
        // Turning TimeMoves off removes both the Time and the Moves label from the HUD section.
        Assert.DoesNotMatch("Time  |Moves  ", Section(s.Run("press TimeMoves"), "HudWindow"));
        // With Sounds off, starting a deal logs no Sound: line.
        Assert.DoesNotContain("Sound:", Run(s, "press Sounds", "press Done", "press Play", "press NewDeal"));
        Assert.Matches("♥(.|\n)*♠|♠(.|\n)*♥", Piles(s));
    }

    [Fact]
    public void SettingsAreKeptAcrossRestarts()
    {
        var folder = Game.NewFolder();
        var s = Game.Playing(folder);
        // Opens Settings, turns off each of the seven toggles and picks four suits, so every
        // stored value differs from its default.
        Run(s, Toggles.Append("FourSuits").Prepend("Settings").Select(n => "press " + n).ToArray());
        // A second start on the same folder must read the saved choices back.
        s = Game.Start(folder);
        var screen = s.Run("press Settings");
        Assert.Contains("<FourSuits", screen);
        foreach (var name in Toggles) Assert.Contains("[ ] " + name + " ", screen);
        Assert.Contains("board (normal cards)", screen);
        Assert.DoesNotContain("Time  ", Section(screen, "HudWindow"));
        Assert.DoesNotContain("Sound:", Run(s, "press Done", "press Play", "press NewDeal"));
        s.Run("tap R1");
        // The first row dealt after the restart shows four suits, and Highlight stays off, so
        // there are no brackets.
        Assert.Matches("[♦♣]", Piles(s));
        Assert.DoesNotContain("(", Piles(s));
    }

    [Fact]
    public void RuleTogglesOffStopAutoHintDealOntoEmptyPileAndUndoOfDeal()
    {
        var s = Game.Playing();
        // Turns off the deal, undo and auto-hint rules before the crafted deal is laid out.
        Run(s, "press Settings", "press UnrestrictedDeal", "press UnrestrictedUndo", "press AutoHints", "press Done");
        // Pile 5's 6♠ goes onto pile 1's 7♠, and each turned card follows, so five taps empty the
        // column.
        Game.Deal(s, new[] { "2♥ 2♥ 2♥ 2♥ 2♥ 7♠", "", "", "", "2♠ 3♠ 4♠ 5♠ 6♠" });
        Assert.DoesNotContain("hint:", s.Run("wait 16"));
        Run(s, "tap 5", "tap 5", "tap 5", "tap 5", "tap 5");
        Assert.Equal("", Game.Pile(s, "5"));
        // With the deal rule off, a row is refused while a column is empty, and R1 still holds all
        // 10 cards.
        Assert.Matches("Fill every empty column before dealing(.|\n)*R1 10", s.Run("tap R1"));
        // Undo puts the last card moved, the 2♠, back into the column.
        s.Run("press Undo");
        Assert.Equal("2♠", Game.Pile(s, "5"));
        Assert.Contains("R1 0", s.Run("tap R1"));
        // With the undo rule off, a dealt row cannot be taken back, so R1 stays at 0.
        Assert.Contains("R1 0", s.Run("press Undo"));
    }

    [Fact]
    public void SettingsLinksOpenWindowsPagesShareAndMail()
    {
        var s = Game.Playing();
        s.Run("press Settings");
        // Tutorial and Scoring each open over Settings, and Escape closes only the top one.
        foreach (var window in new[] { "Tutorial", "Scoring" })
        {
            s.Run("press " + window);
            Assert.Equal("HudWindow > SettingsWindow > " + window + "Window", Windows(s));
            s.Run("key escape");
        }
        // Each outward button writes one log line naming where it hands off.
        foreach (var (button, log) in new[] {
            ("Like", "Browser: open https://example.com/facebook"), ("Follow", "Browser: open https://example.com/twitter"),
            ("Privacy", "Browser: open https://example.com/privacy"), ("Rate", "UniRate: rate page opened"),
            ("Invite", "Share: Spider Solitaire | Play Spider Solitaire with me! Get it here: https://example.com/spidersolitaire"),
            ("Support", "OpenURL: mailto:support@example.com?subject=Spider%20Solitaire%20Support&body="),
            ("RemoveAds", "OpenURL: https://example.com/spidersolitaire-no-ads"), ("MoreGames", "OpenURL: https://example.com/games") })
            Assert.Contains(log, s.Run("press " + button));
    }

    [Fact]
    public void RemoveAdsIsHiddenForPaidProfile()
    {
        var s = Boot();
        // The plugins prefab's profile is switched to paid between Boot and Settle, before the
        // start completes.
        var plugins = Resources.Load<GameObject>("Singletons/PluginsManager").GetComponent<PluginsManager>();
        Build.Set(Build.Get<ProjectProfile>(plugins, "_profile"), "_monetization", Monetization.Paid);
        s.Settle();
        var settings = Section(Run(s, "press LetsPlay", "press Settings"), "SettingsWindow");
        Assert.Contains("[MoreGames", settings);
        Assert.DoesNotContain("RemoveAds", settings);
    }

    [Fact]
    public void EscapeClosesTopWindowThenAsksToQuitAndNoStays()
    {
        var s = Game.Playing();
        // Escape closes the top window first: the tutorial, then Settings.
        Run(s, "press Settings", "press Tutorial", "key escape");
        Assert.Equal("HudWindow > SettingsWindow", Windows(s));
        s.Run("key escape");
        Assert.Equal("HudWindow", Windows(s));
        // With only the HUD open, Escape asks to quit instead.
        var alert = Section(s.Run("key escape"), "AlertWindow");
        Assert.Contains("Do you really want to quit the game?\n  [Ok \"Yes\"]", alert);
        s.Run("press No");
        Assert.Equal("HudWindow", Windows(s));
        // After No the game still accepts moves and the clock still runs.
        Assert.Contains("Moves  1", s.Run("tap 4"));
        Assert.True(Seconds(s.Run("wait 2")) >= 2);
    }

    [Fact]
    public void YesOnQuitAlertEndsTheGame()
    {
        // The quit ends the host, so it runs as a separate process.
        var (exited, output) = RunHost("press LetsPlay\nkey escape\npress Yes\nscreen\n");
        Assert.Contains("Do you really want to quit the game?", output);
        Assert.True(exited, "the host still runs after Yes");
        // The host ends before reading the screen command, so that command is never echoed.
        Assert.DoesNotContain("> screen", output);
    }

    [Fact]
    public void QuitAlertClosedByEscapeLeavesNoQuitBehindForNextAlert()
    {
        // The second Escape closes the quit alert. The later reset alert's Ok must not quit, so
        // the host reaches the screen command.
        var (_, output) = RunHost("press LetsPlay\nkey escape\nkey escape\npress Statistics\npress Reset\npress Ok\nscreen\nquit\n");
        Assert.Contains("> screen", output);
    }

    [Fact]
    public void BrowserSamplesOpenPageClearCacheAndAnswerOnlyPing()
    {
        var s = Game.Playing();
        s.Run("press Settings");
        Assert.Contains("Browser: open http://www.google.com (title \"InAppBrowser example\"", s.Run("press OpenPage"));
        Assert.Contains("Browser: cache cleared", s.Run("press ClearCache"));
        // Only the exact message ping gets a reply; other messages, including one differing only
        // in case, log nothing.
        Assert.Contains("Ping message received!\n  Browser: run script alert('pong!')", s.Run("js ping"));
        foreach (var other in new[] { "Ping", "hello" }) Assert.DoesNotContain("=== log", s.Run("js " + other));
    }

    [Fact]
    public void FilesKeepSettingsStatisticsAchievementsForNextStartWithoutAGame()
    {
        var folder = Game.NewFolder();
        var s = Game.Playing(folder);
        // Two suits and French are chosen, then a new deal, after which the statistics and
        // achievements files exist with the others.
        Run(s, "press Settings", "press TwoSuits", "select Language 1", "press Done", "press Play", "press NewDeal");
        foreach (var file in new[] { "FirstLoad", "SuitsNumber", "Statistics.txt", "Achievements.txt" })
            Assert.True(File.Exists(Path.Combine(folder, file)), file);
        var achievements = Path.Combine(folder, "Achievements.txt");
        // Edits the saved achievement value so the next start must load it from disk.
        File.WriteAllText(achievements, File.ReadAllText(achievements).Replace("\"Beginner\": 0", "\"Beginner\": 3"));
        s = Game.Start(folder);
        // The second start skips the tutorial and shows the HUD in French straight away.
        Assert.Equal("HudWindow", Windows(s));
        Assert.Contains("[Play \"Jouer\"]", Section(s.Screen(), "HudWindow"));
        Assert.Contains("Language \"Langue\": 0 English <1 French>", s.Run("press Settings"));
        Run(s, "select Language 0", "press Done");
        // No game was restored, so the pause window offers Cancel but no Resume or Restart.
        var pause = Section(s.Run("press Deck"), "PauseWindow");
        Assert.Contains("[Cancel]", pause);
        Assert.DoesNotMatch("Resume|Restart", pause);
        // A new deal with no game in play adds no loss; the count is still the 1 from the first
        // run.
        Assert.Equal("1 0 0", Losses(Run(s, "press NewDeal", "press Statistics")));
        // The edited value survives, so the file was loaded rather than rewritten from zero.
        Assert.Contains("\"Beginner\": 3", File.ReadAllText(achievements));
    }

    /// <summary>
    /// Resets the engine, gives it a fresh data folder, loads the first scene and returns a Session
    /// without running frames, so a test can inspect or change things before the start completes.
    /// </summary>
    static Session Boot()
    {
        Engine.Reset();
        Application.persistentDataPath = Game.NewFolder();
        Scenes.Register();
        SceneManager.LoadScene(0);
        return new Session();
    }

    // The built host as its own process, fed the input (stdin kept open) and given a minute to end.
    static (bool, string) RunHost(string input)
    {
        // Walks up from the test binaries until it finds the folder holding host/Host.csproj.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "host/Host.csproj"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        // Runs the built host DLL with a fresh data folder passed by --data.
        var info = new ProcessStartInfo("dotnet", new[] { Path.Combine(root, "host/bin/Debug/net10.0/Host.dll"), "--data", Game.NewFolder() }) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var host = Process.Start(info);
        // Reading output starts before input is written, so the host cannot block on a full output
        // pipe.
        var output = host.StandardOutput.ReadToEndAsync();
        host.StandardInput.Write(input);
        host.StandardInput.Flush();
        // Standard input is never closed, so the host ends only when a command makes it quit.
        // After 60 seconds it is killed and reported as not exited.
        bool exited = host.WaitForExit(60000);
        if (!exited) host.Kill();
        return (exited, output.Result);
    }

    static string Run(Session s, params string[] commands)
    {
        // Returns the screen after the last command, or null when no command is given.
        string screen = null;
        foreach (var command in commands) screen = s.Run(command);
        return screen;
    }

    /// <summary>
    /// Open windows from bottom to top joined by " &gt; ", such as HudWindow &gt; SettingsWindow.
    /// </summary>
    static string Windows(Session s) => string.Join(" > ", s.OpenWindows.Select(w => w.name));
    /// <summary>
    /// All ten piles joined by "|", so ten empty piles give nine bars.
    /// </summary>
    static string Piles(Session s) => string.Join("|", Enumerable.Range(1, 10).Select(i => Game.Pile(s, i.ToString())));
    static int Seconds(string screen)
    {
        // Reads mm:ss from the first Time label, so 01:05 gives 65; int.Parse throws when the
        // screen has no Time.
        var m = Regex.Match(screen, @"Time  (\d\d):(\d\d)");
        return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
    }

    /// <summary>
    /// Every Losses count on the screen, in order, separated by spaces.
    /// </summary>
    static string Losses(string screen) => string.Join(" ", Regex.Matches(screen, @"Losses  (\d+)").Select(m => m.Groups[1].Value));

    // One window's part of the screen.
    internal static string Section(string screen, string window)
    {
        // Captures the lines after "--- window" up to the next line starting with --- or ===, or
        // up to the end; a window that is absent gives an empty string.
        var m = Regex.Match(screen, "^--- " + window + "\n(.*?)(?=^---|^===|\\z)", RegexOptions.Multiline | RegexOptions.Singleline);
        return m.Groups[1].Value;
    }
}
