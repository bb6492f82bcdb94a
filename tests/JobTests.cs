// One test for each job in ../shared/JOBS.md, played through the host's scenes and commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;
using static Play;

/// <summary>
/// Each test builds its own Play in a using declaration, so it is disposed when the method returns.
/// The test drives the game with Run's text commands, then checks saved preferences, scene objects
/// and the text Run returns, which includes what the stubs print.
/// </summary>
public class JobTests
{
    [Fact]
    public void HomeStart_FirstStartWritesDefaultsAdvancesThemeAndShowsHelp()
    {
        using var play = new Play();
        play.Run("wait 1");
        // One second in, the first start has written the defaults checked below, and the help
        // panel sits at y 0, on screen.
        Assert.Equal(1, Pref(GameKeys.kLevelReached));
        Assert.Equal(0, Pref(GameKeys.kPrefScore));
        Assert.True(PlayerPrefsX.GetBool(GameKeys.kPrefSoundOn));
        Assert.False(PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));
        Assert.Equal(0, GameKeys.currentThemeIndex);
        Assert.Equal("Backround0", Get<SpriteRenderer>("Background").sprite.name);
        Assert.Equal(0, At("PanelHelp").y);
        Assert.Equal(("LEVEL", "1"), (Text("Lable"), Text("Numb")));
        // Three seconds later the same Lable and Numb pair shows the saved score instead of the
        // level reached.
        play.Run("wait 3");
        Assert.Equal(("SCORE", "0"), (Text("Lable"), Text("Numb")));
    }

    [Fact]
    public void Sound_ButtonFlipsSettingAndSpriteAndSilencesTheGame()
    {
        using var play = new Play();
        play.Run("wait 0.1", "click ButtonSound");
        Assert.False(PlayerPrefsX.GetBool(GameKeys.kPrefSoundOn));
        Assert.Equal("SoundOff", Get<Image>("ButtonSound").overrideSprite.name);
        play.Game();
        // The stub AudioSource prints "Sound: " and the clip name for each PlayOneShot, so no such
        // text in a solved move's output means nothing was played.
        Assert.DoesNotContain("Sound:", play.Run(Solve()));
        // After the five-second wait for the home scene, a second click turns sound back on, so
        // the next solved move prints Success.
        play.Run("click LoadHomeScreen", "wait 5", "click ButtonSound");
        Assert.Equal("SoundOn", Get<Image>("ButtonSound").overrideSprite.name);
        play.Game();
        Assert.Contains("Sound: Success", play.Run(Solve()));
    }

    [Fact]
    public void HelpPages_SwipesAndArrowsTurnPagesAndHidingResets()
    {
        using var play = new Play();
        play.Run("wait 1", "swipe left", "wait 0.6");
        // One left swipe leaves the pages at -640, one default screen width.
        Assert.Equal((-640f, 0.25f), (At("HelpPages").x, Get<Scrollbar>("Scrollbar").value));
        play.Run("key RightArrow", "wait 0.6", "key RightArrow", "wait 0.6", "key RightArrow", "wait 0.6");
        // Three presses from -640 would reach -2560, but -1920 is expected, three widths in, so
        // the pages stop there and the scrollbar sits at its end, 1.
        Assert.Equal((-1920f, 1f), (At("HelpPages").x, Get<Scrollbar>("Scrollbar").value));
        play.Run("swipe right", "wait 0.6", "key LeftArrow", "wait 0.6");
        // A right swipe and a left arrow each go back one page, returning to -640.
        Assert.Equal((-640f, 0.25f), (At("HelpPages").x, Get<Scrollbar>("Scrollbar").value));
        play.Run("click OnScrollViewHelpHide", "wait 0.5");
        // Half a second after hiding, the page offset is still kept; by one second the panel is at
        // -1140 and the pages and scrollbar are back at 0.
        Assert.Equal(-640, At("HelpPages").x);
        play.Run("wait 0.5");
        Assert.Equal((-1140f, 0f, 0f), (At("PanelHelp").y, At("HelpPages").x, Get<Scrollbar>("Scrollbar").value));
    }

    [Fact]
    public void RemoveAds_UnpaidRecordsNothingAndPaidSavesTheFlag()
    {
        using var play = new Play();
        // With NativeBilling.paid false, the stub's Buy and Restore only print and never call
        // back, so no success alert opens and the flag stays false.
        string unpaid = play.Run("wait 0.1", "click ButtonRemoveAd", "alert Buy", "click ButtonRemoveAd", "alert Restore", "click ButtonRemoveAd", "alert Cancel");
        Assert.Contains("Alert: BUY - Do you want to disable Ads? [Buy, Restore, Cancel]", unpaid);
        Assert.DoesNotContain("Successfully", unpaid);
        Assert.False(PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));

        // Setting paid makes the stub's Buy call the purchase callback at once, which opens the
        // success alert and saves the flag.
        NativeBilling.paid = true;
        Assert.Contains("Alert: Successfully Purchased - ", play.Run("click ButtonRemoveAd", "alert Buy"));
        Assert.True(PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased));
        // OK closes the success alert before the menu is opened again; with paid still set, the
        // stub's Restore calls back for each product.
        Assert.Contains("Alert: Successfully Restored - ", play.Run("alert OK", "click ButtonRemoveAd", "alert Restore"));
    }

    [Fact]
    public void RateUsAndLeaderboard_OpenTheStoreAndShowTheBestScore()
    {
        using var play = new Play();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.puzzle", play.Run("wait 0.1", "click ButtonRateUs"));
        PlayerPrefs.SetInt(GameKeys.kPrefScore, 30);
        play.Game();
        PlayerPrefs.SetInt(GameKeys.kPrefScore, 10);
        play.Run("click LoadHomeScreen", "wait 5", "click LoadScene 1", "wait 5", "click LoadHomeScreen", "wait 5");
        // The stub leaderboard shows the largest score ever reported under an id, so best 30
        // passes once 30 was reported, although the saved score was lowered to 10 afterwards.
        Assert.Contains("Leaderboard score: best 30", play.Run("click ButtonOpenGameCenter"));
    }

    [Fact]
    public void SceneChanges_FadeInThenFadeOutAndLoadTheScene()
    {
        using var play = new Play();
        // The fade overlay starts fully opaque on the first scene.
        Assert.Equal(1, Get<Image>("Hud").color.a);
        play.Run("wait 3");
        Assert.Null(Host.Find("Hud"));
        play.Run("click ButtonLoadStatusScreen", "wait 1");
        // One second after the click the overlay is partly faded in while HomeController still
        // exists, so the new scene loads only after the fade.
        Assert.True(Get<Image>("Hud").color.a is > 0 and < 1);
        Assert.NotNull(Host.Find("HomeController"));
        play.Run("wait 2");
        Assert.NotNull(Host.Find("StatusController"));
        // Each step waits five seconds, past the fade and the load, then looks for the controller
        // of the scene reached; LoadScene 3 leads to the level list and LoadScene 1 to the game.
        foreach ((string click, string controller) in new[] { ("ButtonLoadHomeScreen", "HomeController"), ("LoadScene 3", "LController"),
            ("ButtonBack", "HomeController"), ("LoadScene 1", "GameController"), ("LoadHomeScreen", "HomeController") })
        {
            play.Run("click " + click, "wait 5");
            Assert.NotNull(Host.Find(controller));
        }
    }

    [Fact]
    public void LevelSelect_OpenLevelsPlayAndLockedOnesDoNothing()
    {
        using var play = new Play();
        // Level reached is set before the level list loads, so its buttons are built for 3.
        PlayerPrefs.SetInt(GameKeys.kLevelReached, 3);
        play.Run("wait 0.1", "click LoadScene 3", "wait 5");
        Transform open = Host.Find("Button_3").transform, locked = Host.Find("Button_4").transform;
        Assert.Equal("3", open.FindChild("Text").GetComponent<Text>().text);
        Assert.False(open.FindChild("Lock").gameObject.activeSelf);
        // A locked button hides its number and shows its lock, and with only 3 reached there is no
        // endless button.
        Assert.False(locked.FindChild("Text").gameObject.activeSelf);
        Assert.True(locked.FindChild("Lock").gameObject.activeSelf);
        Assert.Null(Host.Find("ButtonEndless"));

        // Clicking the locked Button_4 leaves the level list in place.
        play.Run("click ButtonPlayLevel Button_4", "wait 5");
        Assert.NotNull(Host.Find("LController"));
        play.Run("click ButtonPlayLevel Button_2", "wait 5");
        Assert.Equal((2, "LEVEL 2"), (Pref(GameKeys.kPrefLoadedLevel), Text("TextLevel")));

        // With 51 reached the endless button appears; endless play stores loaded level 0 while the
        // game labels it LEVEL 51.
        PlayerPrefs.SetInt(GameKeys.kLevelReached, 51);
        play.Run("click LoadHomeScreen", "wait 5", "click LoadScene 3", "wait 5");
        Assert.NotNull(Host.Find("ButtonEndless"));
        play.Run("click ButtonPlayEndLess", "wait 5");
        Assert.Equal((0, "LEVEL 51"), (Pref(GameKeys.kPrefLoadedLevel), Text("TextLevel")));
    }

    [Fact]
    public void GameBoard_FixedTableAndLateBoardsWithTargetAndTimer()
    {
        using var play = new Play();
        play.Game(1);
        // Level 1 is expected to lay out a fixed table, numbers on odd tiles and operators on even
        // ones, reading 1 - 2 + 3 + 4 - 5, with a 60-second bar.
        Assert.Equal(new[] { "1", GameKeys.kMinus, "2", GameKeys.kPlus, "3", GameKeys.kPlus, "4", GameKeys.kMinus, "5" }, Enumerable.Range(1, 9).Select(Tile));
        Assert.Equal(60, Get<Slider>("SliderTime").maxValue);
        Assert.NotNull(Solve());

        // Later boards vary, so only their shape is checked: level 80 draws five distinct numbers
        // from 1 to 14 with 120 seconds, level 81 from 5 to 30 with 126, and the operators follow
        // one of two mirrored patterns.
        foreach ((int level, int min, int max, float seconds) in new[] { (80, 1, 14, 120f), (81, 5, 30, 126f) })
        {
            play.Run("click LoadHomeScreen", "wait 5");
            play.Game(level);
            int[] numbers = new[] { 1, 3, 5, 7, 9 }.Select(n => int.Parse(Tile(n))).ToArray();
            Assert.All(numbers, n => Assert.InRange(n, min, max));
            Assert.Equal(5, numbers.Distinct().Count());
            Assert.Contains(string.Concat(new[] { 2, 4, 6, 8 }.Select(Tile)), new[] { "x÷÷x", "÷xx÷" });
            Assert.Equal(seconds, Get<Slider>("SliderTime").maxValue, 3);
            Assert.Equal("LEVEL " + level, Text("TextLevel"));
        }
    }

    [Fact]
    public void DragASum_MatchScoresCountsAddsTimeAndOtherDragsClear()
    {
        using var play = new Play();
        play.Game(3, 3);
        // Ten seconds of waiting lower the time bar first; Slider clamps at maxValue, so on a full
        // bar the added time would not show.
        play.Run("wait 10");
        string target = Text("TextResult");
        float before = Get<Slider>("SliderTime").value;
        string printed = play.Run(Solve(), "wait 0.3");
        Assert.Equal((3, "2/6", 1), (Pref(GameKeys.kPrefScore), Text("TextRemainCombi"), Pref(GameKeys.kCombinationComplete)));
        // The bar must rise about 12 seconds above its value before the drag, with a second of
        // slack either way.
        Assert.InRange(Get<Slider>("SliderTime").value, before + 11, before + 13);
        // Checked 0.3 seconds after the match, Matched is partway along its slide, between -643
        // and 0.
        Assert.True(At("Matched").x is > -643 and < 0);
        Assert.Contains("Sound: TileSelect5", printed);
        Assert.Contains("Sound: Success", printed);
        Assert.NotEqual(target, Text("TextResult"));

        // Dragging tiles 1, 2 and 3 does not score here: score and count stay as they were and the
        // sum display is cleared.
        play.Run("drag 1 2 3");
        Assert.Equal((3, "2/6", ""), (Pref(GameKeys.kPrefScore), Text("TextRemainCombi"), Text("TextSumDisplay")));
    }

    [Fact]
    public void Win_SixthCombinationCountsBonusAdvancesAndShowsAnAd()
    {
        using var play = new Play();
        play.Game(2);
        string printed = play.Win();
        Assert.Equal("6/6", Text("TextRemainCombi"));
        // The expected score, written as 5*2 + 2*6, is 22, the figure the win panel shows; winning
        // level 2 raises level reached to 3.
        Assert.Equal(5 * 2 + 2 * 6, Pref(GameKeys.kPrefScore));
        Assert.Equal("22", Text("TextScoreGW"));
        Assert.Equal(3, Pref(GameKeys.kLevelReached));
        Assert.Equal(0, At("GameWinPannel").y);
        Assert.Contains("Sound: GameWin", printed);
        Assert.Contains("Ad: full screen", printed);
    }

    [Fact]
    public void TimeOut_VideoBuysAFifthOfTheTimeAndNoEndsTheGame()
    {
        using var play = new Play();
        play.Game();
        // After the full 60 seconds the continue alert opens instead of the game ending.
        Assert.Contains("Alert: Continue! - Watch video to get more time. [Yes, No]", play.Run("wait 60"));
        Assert.Contains("Ad: rewarded video", play.Run("alert Yes"));
        // The video adds a fifth of 60, 12 seconds, checked between 11 and 12; a second later the
        // bar has gone down by one.
        Assert.InRange(Get<Slider>("SliderTime").value, 11, 12);
        play.Run("wait 1");
        Assert.InRange(Get<Slider>("SliderTime").value, 10, 11);

        // Another 12 seconds use up the extra time and bring the alert back; No then ends the game
        // with score 0.
        Assert.Contains("Alert: Continue!", play.Run("wait 12"));
        string over = play.Run("alert No", "wait 0.5");
        Assert.Equal((0f, "0"), (At("GameOverPannel").y, Text("TextScoreGO")));
        Assert.Contains("Sound: GameOver", over);
        Assert.Contains("Ad: full screen", over);
    }

    [Fact]
    public void GameButtons_PauseRestartReplayNextLevelAndHome()
    {
        using var play = new Play();
        play.Game(2, 2);
        play.Run("click ShowHidePauseMenu true", "wait 0.5");
        float paused = Get<Slider>("SliderTime").value;
        play.Run("wait 1");
        // While paused the panel sits at y 0 and the bar holds still through a second's wait.
        Assert.Equal((0f, paused), (At("PausePannel").y, Get<Slider>("SliderTime").value));
        play.Run("click ShowHidePauseMenu false", "wait 0.5");
        // Unpausing returns the panel to 1145 and the bar runs again.
        Assert.Equal(1145, At("PausePannel").y);
        Assert.True(Get<Slider>("SliderTime").value < paused);

        play.Run(Solve(), "click ButtonRestart");
        // The theme index goes up by one at each restart, replay, next level and return home in
        // this test: 1, 2, 3, then 4.
        Assert.Equal((1, "1/6", "LEVEL 2"), (GameKeys.currentThemeIndex, Text("TextRemainCombi"), Text("TextLevel")));
        play.Win();
        play.Run("click ButtonRestartAfterWin", "wait 0.3");
        Assert.Equal((2, "LEVEL 2", 1145f), (GameKeys.currentThemeIndex, Text("TextLevel"), At("GameWinPannel").y));
        play.Win();
        play.Run("click ButtonNextLevel");
        Assert.Equal((3, "LEVEL 3"), (GameKeys.currentThemeIndex, Text("TextLevel")));
        play.Run("click LoadHomeScreen", "wait 5");
        Assert.Equal(4, GameKeys.currentThemeIndex);
        Assert.NotNull(Host.Find("HomeController"));

        play.Game(4);
        play.Win();
        play.Run("click ButtonRestartAfterWin");
        // Replaying level 4 after a win keeps level 4, while level reached has moved on to 5.
        Assert.Equal(("LEVEL 4", 5), (Text("TextLevel"), Pref(GameKeys.kLevelReached)));
    }

    [Fact]
    public void Share_HandsAScreenshotAndTheLevelReached()
    {
        using var play = new Play();
        play.Game(7);
        string file = Path.Combine(Path.GetTempPath(), "share.png");
        // Deleting the file first means its presence afterwards comes from this click.
        File.Delete(file);
        Assert.Contains("Share: I have reached at level 7 ", play.Run("click ButtonShare"));
        Assert.True(File.Exists(file));
    }

    [Fact]
    public void Status_ShowsRankCombinationsLevelAndScore()
    {
        using var play = new Play();
        PlayerPrefs.SetInt(GameKeys.kLevelReached, 12);
        PlayerPrefs.SetInt(GameKeys.kCombinationComplete, 40);
        PlayerPrefs.SetInt(GameKeys.kPrefScore, 321);
        play.Run("wait 0.1", "click ButtonLoadStatusScreen", "wait 5");
        // With 12 levels reached, 40 combinations and a score of 321, the status screen is
        // expected to show rank PROFICIENT and the three saved numbers.
        Assert.Equal(new[] { "PROFICIENT", "40", "12", "321" }, new[] { "TextRank", "TextCombinations", "TextLevel", "TextScore" }.Select(Text));
    }

    [Fact]
    public void Themes_FivePresetsInTurnRestyleListenersAndOldManagerSetsItsSprites()
    {
        using var play = new Play();
        play.Game();
        // Five clicks go through themes 1, 2, 3, 4 and wrap back to 0.
        foreach (int theme in new[] { 1, 2, 3, 4, 0 })
        {
            play.Run("click ChangeCurrentTheme");
            Assert.Equal(theme, GameKeys.currentThemeIndex);
            Assert.Equal(new[] { "Odd" + theme, "Even" + theme, "Backround" + theme },
                new[] { "Tile_1", "Tile_2", "Background" }.Select(n => Get<SpriteRenderer>(n).sprite.name));
            Assert.Equal("PopupBackground" + theme, Get<Image>("PausePannel").sprite.name);
            // The slider fill's green is 0.2 per theme index: 0.8 for theme 4 and 0 for theme 0.
            Assert.Equal(0.2f * theme, Get<Image>("SliderFill").color.g, 3);
        }

        // A ThemeManagerOld given fixed sprites replaces the two tile sprites within one frame.
        ThemeManagerOld old = new GameObject("ThemeManagerOld").AddComponent<ThemeManagerOld>();
        old.spriteOdd = new[] { Host.Find("Tile_1") };
        old.spriteEven = new[] { Host.Find("Tile_2") };
        old.spriteO = new Sprite { name = "FixedOdd" };
        old.spriteE = new Sprite { name = "FixedEven" };
        play.Run("wait 0.1");
        Assert.Equal(("FixedOdd", "FixedEven"), (Get<SpriteRenderer>("Tile_1").sprite.name, Get<SpriteRenderer>("Tile_2").sprite.name));

        // A listener that starts before ThemeManager still gets the theme it copies.
        play.Run("click ChangeCurrentTheme");
        ThemeManager first = ThemeManager.instance;
        UnityEngine.Object.Destroy(first.gameObject);
        play.Run("wait 0.1");
        new GameObject("Early", typeof(SpriteRenderer), typeof(ThemeColorChanger)).GetComponent<ThemeColorChanger>().objectType = "Odd";
        ThemeManager second = new GameObject("ThemeManager").AddComponent<ThemeManager>();
        (second.tC, second.currentTheme) = (first.tC, new ThemeColors());
        play.Run("wait 0.1");
        // Odd1 is theme 1's odd sprite, the index set by the click after the loop ended on 0; the
        // ?. turns a missing sprite into a failed comparison instead of an exception.
        Assert.Equal("Odd1", Get<SpriteRenderer>("Early").sprite?.name);
    }

    [Fact]
    public void ScreenshotKey_WritesTheNextFreeFileAtTheScreensScale()
    {
        using var play = new Play();
        // A fresh temporary folder as working directory makes numbering start clean; finally
        // restores the old directory for other tests.
        string folder = Directory.CreateTempSubdirectory().FullName, working = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            play.Run("key e");
            play.Restart();
            Screen.width = 414;
            Screen.height = 736;
            play.Run("key e");
            // At the default 640 by 1136 the first file is twice the screen; after the restart at
            // 414 by 736 the next free name is screenshot2 and the image is three times the
            // screen.
            Assert.Equal((1280, 2272), Size("screenshot1.png"));
            Assert.Equal((1242, 2208), Size("screenshot2.png"));
        }
        finally
        {
            Environment.CurrentDirectory = working;
        }
    }

    static (int, int) Size(string png)
    {
        // A PNG starts with an 8-byte signature, then IHDR's 4-byte length and type, so width sits
        // at bytes 16 to 19 and height at 20 to 23, big-endian; reading the low two bytes covers
        // sides below 65536.
        byte[] b = File.ReadAllBytes(png);
        return ((b[18] << 8) | b[19], (b[22] << 8) | b[23]);
    }

    [Fact]
    public void Quit_EscapeEndsTheProgramOnEveryScreen()
    {
        using var play = new Play();
        for (int scene = 0; scene <= 3; scene++)
        {
            play.Restart();
            play.Run("wait 0.1", "click LoadScene " + scene, "wait 5");
            // Quit is false before each Escape, so each round's true comes from that press; in the
            // stub, Application.Quit is what sets Engine.quit.
            Assert.False(Engine.quit);
            play.Run("key Escape");
            Assert.True(Engine.quit);
        }
    }
}
