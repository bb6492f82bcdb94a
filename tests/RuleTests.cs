// The rules the jobs rest on: drags, evaluation, level steps, ranks, the ad choice, saved progress.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test builds its own Play, which points PlayerPrefs at a fresh temporary file and captures
/// Console.Out, so no test sees another's saved progress; the assembly-wide switch that turns off
/// parallel runs keeps that redirection and the game's statics from being shared between tests.
/// </summary>
public class RuleTests
{
    // Level 1's fixed board:  1 ÷ 2 / x 3 x / 4 ÷ 5; a drag over 1 4 5 6 3 is 1 x 3 x 2 = 6.
    [Theory]
    [InlineData("drag 4 1 4 5 6 3", "1/6")]     // starting on a sign selects nothing
    [InlineData("drag 1 5 3 4 5 6 3", "2/6")]   // a diagonal step and a number after a number are passed over
    [InlineData("drag 1 4 7 4 5 6 3", "2/6")]   // stepping back un-selects the last tile
    [InlineData("drag 1 4 5 6 3 2 1", "1/6")]   // six tiles never match, even at the target's value
    public void Drag_StartsOnANumberAlternatesAlongRowsAndColumnsAndStepsBack(string drag, string combinations)
    {
        using var play = new Play();
        play.Game(1);
        // The target on show is overwritten with 6, the value of 1 x 3 x 2, so every drag in the
        // data is judged against that one number.
        Get<Text>("TextResult").text = "6";
        play.Run(drag);
        // The counter reads "1/6" until a drag is counted and "2/6" after one match.
        Assert.Equal(combinations, Text("TextRemainCombi"));
        // Whatever the drag did, Tile_1's selection marker is off afterwards, so letting go clears
        // the selection.
        Assert.False(Host.Find("Tile_1").transform.FindChild("Select").gameObject.activeSelf);
    }

    [Fact]
    public void Evaluation_LeftToRightAndTargetsOnlyFromExactDivisions()
    {
        using var play = new Play();
        play.Game(1);
        Get<Text>("TextResult").text = "12";
        // Tiles 5 2 1 4 7 on the fixed board read 3 ÷ 1 x 4, which is 12 when evaluated left to
        // right.
        play.Run("drag 5 2 1 4 7");   // 3 ÷ 1 x 4
        Assert.Equal("2/6", Text("TextRemainCombi"));

        GameController game = Get<GameController>("GameController");
        // A board in tile order 1 to 9, where kMinus stands for ÷ and kPlus for x, as in Solve;
        // the numbers passed after it are 1-based tile numbers, so 3 2 1 4 7 picks "2", ÷, "1", x,
        // "4".
        var board = new List<string> { "1", GameKeys.kMinus, "2", GameKeys.kPlus, "3", GameKeys.kPlus, "4", GameKeys.kMinus, "5" };
        MethodInfo combine = typeof(GameController).GetMethod("getCombinationFromArray", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(8, combine.Invoke(game, new object[] { board, 3, 2, 1, 4, 7 }));    // 2 ÷ 1 x 4
        Assert.Equal(0, combine.Invoke(game, new object[] { board, 1, 2, 3, 6, 9 }));    // 1 ÷ 2 is not whole
        Assert.Equal(0, combine.Invoke(game, new object[] { board, 1, 4, 7, 8, 9 }));    // 1 x 4 ÷ 5 is not whole
        MethodInfo all = typeof(GameController).GetMethod("getArrayOfThreePossibeCombinationofArray", BindingFlags.Instance | BindingFlags.NonPublic);
        // The sequence must match exactly once sorted, so every reachable whole value has to come
        // back once, with no repeats.
        Assert.Equal(new[] { 2, 6, 8, 10, 12, 15, 24, 60 }, ((List<int>)all.Invoke(game, new object[] { board })).OrderBy(v => v));
    }

    [Fact]
    public void LevelSteps_ChosenLevelLiftsTheReachedOneOnlyAtTheFrontierAndAStepBackKeepsIt()
    {
        using var play = new Play();
        play.Game();
        GameController game = Get<GameController>("GameController");
        // Each case is (reached, chosen, both after a step up, chosen after a step back): chosen 2
        // of 5 moves only the chosen level to 3, chosen 5 of 5 lifts both to 6, and chosen 0 lifts
        // the reached level to 6 while the chosen one stays 0.
        foreach ((int reached, int chosen, int upReached, int upChosen, int backChosen) in new[] { (5, 2, 5, 3, 2), (5, 5, 6, 6, 5), (5, 0, 6, 0, 5) })
        {
            PlayerPrefs.SetInt(GameKeys.kLevelReached, reached);
            PlayerPrefs.SetInt(GameKeys.kPrefLoadedLevel, chosen);
            Call(game, "IncreaseToNextLevel");
            Assert.Equal((upReached, upChosen), (Pref(GameKeys.kLevelReached), Pref(GameKeys.kPrefLoadedLevel)));
            Call(game, "DecrementToPreviousLevel");
            Assert.Equal((upReached, backChosen), (Pref(GameKeys.kLevelReached), Pref(GameKeys.kPrefLoadedLevel)));
        }
    }

    /// <summary>
    /// Invokes a private parameterless instance method by name.
    /// </summary>
    static void Call(object target, string method) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);

    // Past level 80 the board is dealt from 5..30, where many boards give fewer than six targets.
    [Fact]
    public void LateBoards_EveryGameInTurnCanBeWon()
    {
        using var play = new Play();
        play.Game(120);
        // Eight wins in a row at level 120 each have to print no exception and bring the win panel
        // to y 0 before the next level is opened.
        for (int game = 0; game < 8; game++)
        {
            Assert.DoesNotContain("Exception", play.Win());
            Assert.Equal(0, At("GameWinPannel").y);
            play.Run("click ButtonNextLevel", "wait 0.5");
        }
    }

    [Fact]
    public void RankBands_ChangeAtTheirEdgesAndStopAfterFifty()
    {
        using var play = new Play();
        play.Run("wait 0.1", "click ButtonLoadStatusScreen", "wait 5");
        // Pairs sit on each side of a band edge: 4 and 5, 44 and 45, then 50 and 51, past which
        // the rank text is empty.
        foreach ((int level, string rank) in new[] { (4, "NEWBIE"), (5, "APPRENTICE"), (44, "GENIUS"), (45, "MASTERMIND"), (50, "MASTERMIND"), (51, "") })
        {
            PlayerPrefs.SetInt(GameKeys.kLevelReached, level);
            // Going home and back reloads the status screen, so the rank is read again from the
            // level just saved.
            play.Run("click ButtonLoadHomeScreen", "wait 5", "click ButtonLoadStatusScreen", "wait 5");
            Assert.Equal(rank, Text("TextRank"));
        }
    }

    [Fact]
    public void AdChoice_VideoEveryFifthGameAndNoneOnceBought()
    {
        using var play = new Play();
        // With four games already counted, the game played next is the fifth.
        PlayerPrefs.SetInt(GameKeys.kPrefGameCount, 4);
        play.Game();
        string fifth = play.Win();
        Assert.Contains("Ad: rewarded video", fifth);
        Assert.DoesNotContain("Ad: full screen", fifth);
        PlayerPrefsX.SetBool(GameKeys.kIsRemoveAdPurchased, true);
        play.Run("click ButtonNextLevel");
        Assert.DoesNotContain("Ad:", play.Win());
    }

    [Fact]
    public void SavedProgress_KeptByLaterStartsAndResetByResetPref()
    {
        using var play = new Play();
        play.Run("wait 0.1");
        PlayerPrefs.SetInt(GameKeys.kPrefScore, 42);
        PlayerPrefs.SetInt(GameKeys.kLevelReached, 9);
        PlayerPrefsX.SetBool(GameKeys.kIsRemoveAdPurchased, true);
        // Restart clears the theme index and starts a new Host but keeps the same preferences
        // file.
        play.Restart();
        play.Run("wait 1");
        Assert.Equal((42, 9, true), (Pref(GameKeys.kPrefScore), Pref(GameKeys.kLevelReached), PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased)));
        // The help panel sits at y -1140 on a later start and at y 0 after a reset.
        Assert.Equal(-1140, At("PanelHelp").y);

        play.Restart(resetPref: true);
        play.Run("wait 1");
        Assert.Equal((0, 1, false), (Pref(GameKeys.kPrefScore), Pref(GameKeys.kLevelReached), PlayerPrefsX.GetBool(GameKeys.kIsRemoveAdPurchased)));
        Assert.Equal(0, At("PanelHelp").y);
    }
}
