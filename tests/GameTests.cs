/*
 * xUnit tests that play the game through Host the way the console would, then check UIManager
 * fields and the captured console output. Round supplies a fresh output writer and helpers to
 * start a round, play one out, run to game over and work out the shown answer. JobTests check each
 * command's visible effect, and RuleTests check question, scoring, timer and button-delay rules
 * directly. Static state survives between tests, so each test resets what it depends on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the start's scenes and runs frames and presses through the start's own commands.
public abstract class Round
{
    protected readonly StringWriter output = new StringWriter();

    protected Round()
    {
        // xUnit builds a new instance for each test, so every test starts with an empty writer and
        // sees only its own output.
        Console.SetOut(output);
        // Quit sets this static flag, and without this reset it would carry over from an earlier
        // test.
        Application.HasQuit = false;
    }

    /// <summary>
    /// Looked up on each use, because a restart loads a new scene with a new UIManager.
    /// </summary>
    protected static UIManager UI => GameObject.Find("UIManager").GetComponent<UIManager>();

    // Loads the game scene and waits out the start countdown.
    protected static UIManager Play()
    {
        Host.Load(1);
        // 6.1 seconds is 183 frames; the countdown test shows the round has not begun at 5.9
        // seconds but has begun by 6.1.
        Host.Run("wait 6.1");
        return UI;
    }

    // From a fresh game scene: the countdown, the whole timer and the game-over delay.
    protected static void PlayOut()
    {
        Host.Load(1);
        Host.Run("wait 14");
    }

    // Runs frames until the time runs out and the game-over panel shows.
    protected static void RunUntilGameOver(UIManager ui)
    {
        while (!ui.MathOver.activeInHierarchy)
        {
            Engine.Frame(Host.Step);
        }
    }

    // The answer to the question on screen.
    protected static int Shown(UIManager ui)
    {
        int first = int.Parse(ui.NumberShower[0].text), second = int.Parse(ui.NumberShower[1].text);
        // Division shows as " /" with a leading space, and it uses integer division, which the
        // rule test requires to come out exact.
        return ui.Operator.text switch
        {
            "+" => first + second,
            "-" => first - second,
            "X" => first * second,
            " /" => first / second,
            _ => throw new InvalidOperationException(ui.Operator.text),
        };
    }
}

public class JobTests : Round
{
    [Fact]
    public void IntroLoadsTheGameWhenItsCountdownEnds()
    {
        Host.Load(0);
        // TimeToGame is 3: after 87 frames the intro is still loaded, and after 93 the game is.
        Host.Run("wait 2.9");
        Assert.Equal(0, SceneManager.ActiveScene);
        Host.Run("wait 0.2");
        Assert.Equal(1, SceneManager.ActiveScene);
    }

    [Fact]
    public void RoundStartsAfterCountingFiveDownToZero()
    {
        Host.Load(1);
        Host.Run("wait 0.1");
        var ui = UI;
        Assert.Equal("Game Starts in 5 SEC", ui.StartDisplay.text);
        Assert.False(ui.DisplayContents[0].activeInHierarchy);
        Host.Run("wait 5.8");
        Assert.Equal("Game Starts in 0 SEC", ui.StartDisplay.text);
        Assert.False(ui.IsBegin);
        Host.Run("wait 0.2");
        Assert.True(ui.IsBegin);
        Assert.False(ui.StartDisplayObject.activeInHierarchy);
        Assert.All(ui.DisplayContents, content => Assert.True(content.activeInHierarchy));
    }

    [Fact]
    public void FirstQuestionAddsOrSubtractsOneDigitNumbers()
    {
        Host.Load(1);
        Host.Run("wait 0.1");
        var ui = UI;
        var seen = new HashSet<string>();
        // The increment draws a new question only after a pass, so the first pass checks the
        // question made when the round was set up.
        for (int i = 0; i < 200; i++, ui.MM.OneTimeRandomGeneration())
        {
            seen.Add(ui.Operator.text);
            Assert.InRange(int.Parse(ui.NumberShower[0].text), 1, 9);
            Assert.InRange(int.Parse(ui.NumberShower[1].text), 1, 9);
            Assert.Equal("=", ui.EqualSymbol.text);
            // Subtraction keeps the first number larger, so answers run from 1 (2 - 1) to 18 (9 +
            // 9).
            Assert.InRange(Shown(ui), 1, 18);
            Assert.Equal(Shown(ui).ToString(), ui.AnswerString);
            Assert.Equal("", ui.UserInputAnswer);
        }
        // Ordinal order puts + before -; across 200 draws both must appear and no other operator.
        Assert.Equal(new[] { "+", "-" }, seen.Order(StringComparer.Ordinal));
    }

    [Fact]
    public void RightAnswerScoresAndAddsTimeWrongOneFlashesAndTakesTime()
    {
        var ui = Play();
        Host.Run("wait 2");
        float before = ui.CalculateTime;
        Host.Run(ui.AnswerString);
        Assert.Equal("1", ui.ScoreDisplay.text);
        // The lower bound leaves room for the time that counts down during the frames Press runs
        // after each digit and Up.
        Assert.InRange(ui.CalculateTime - before, 1.5f, 2f);

        before = ui.CalculateTime;
        // Adds one to the answer's first digit, wrapping 9 to 0, so the typed digit never matches
        // it: answer 7 gives 8, answer 19 gives 2.
        Host.Run(((ui.AnswerString[0] - '0' + 1) % 10).ToString());
        Assert.Contains("(the phone vibrates)", output.ToString());
        Assert.Equal(Color.red, ui.Field.color);
        Assert.InRange(before - ui.CalculateTime, 2f, 2.5f);
        Assert.Equal("1", ui.ScoreDisplay.text);
        Host.Run("wait 0.3");
        Assert.Equal(ui.DefaultFiedColor, ui.Field.color);
    }

    [Fact]
    public void ReleaseBuildsTheNextQuestionAndRanking()
    {
        var ui = Play();
        Host.Run(ui.AnswerString);
        // With a score of 1, the ranking is Poor, the lowest band in RuleTests.
        Assert.Equal("Poor", ui.Ranking.text);
        Assert.Equal(Shown(ui).ToString(), ui.AnswerString);
        Assert.Equal("", ui.UserInputAnswer);
        Assert.Equal("", ui.AnswerShower.text);
    }

    [Fact]
    public void GameOverShowsTheFinalScoreAndArmsTheButtonsHalfASecondLater()
    {
        var ui = Play();
        Host.Run("wait 2");
        Assert.InRange(ui.CalculateTime, 6.8f, 7f);
        Assert.Equal(ui.CalculateTime, ui.TimerBar.value);
        Host.Run(ui.AnswerString);
        RunUntilGameOver(ui);
        Assert.Equal(0, ui.TimerBar.value);
        Assert.InRange(ui.GameTime, 5f, 6f);
        // For example, a GameTime of 5.4 makes the expected text 152.
        Assert.Equal((147 + (int)ui.GameTime).ToString(), ui.ScoreT.text);
        Assert.False(ui.isActivateGOFunctions);
        Host.Run("wait 0.5");
        Assert.True(ui.isActivateGOFunctions);
    }

    [Fact]
    public void RestartStartsANewRoundWithTheInterstitialOnTheSecond()
    {
        // The turn is static and other tests move it, so it is reset first.
        GoogleAdManager.InterstitialAdTurn = 0;
        PlayOut();
        var first = UI;
        Host.Run("restart");
        // Restart replaced the scene, so UI finds a different UIManager.
        Assert.NotSame(first, UI);
        Assert.DoesNotContain("Interstitial ad", output.ToString());
        Host.Run("wait 14");
        Host.Run("restart");
        Assert.Contains("Interstitial ad interstitial-unit", output.ToString());
    }

    [Fact]
    public void QuitEndsTheGameAfterGameOver()
    {
        PlayOut();
        Host.Run("quit");
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void AdsStartWithTheAppIdAndTheBannerComesAgainEveryThirtySeconds()
    {
        Host.Load(1);
        // 897 frames still show only the first banner; the next 0.2 seconds bring the total to 903
        // frames, past 30 seconds.
        Host.Run("wait 29.9");
        Assert.Contains("Mobile Ads initialised for app-id", output.ToString());
        int Lines(string start) => output.ToString().Split('\n').Count(line => line.StartsWith(start));
        Assert.Equal(1, Lines("Banner ad banner-unit at the Bottom"));
        // Loading this scene removed the banner of any scene an earlier test left.
        int removed = Lines("Banner ad banner-unit removed");
        Host.Run("wait 0.2");
        Assert.Equal(2, Lines("Banner ad banner-unit at the Bottom"));
        Assert.Equal(removed + 1, Lines("Banner ad banner-unit removed"));
        Host.Load(1);
        // Loading the scene again calls OnDestroy on the old scene's scripts, which removes the
        // current banner.
        Assert.Equal(removed + 2, Lines("Banner ad banner-unit removed"));
    }

    [Fact]
    public void LeaderboardShowsTheReportedFinalScore()
    {
        var ui = Play();
        Host.Run(ui.AnswerString);
        Host.Run(ui.AnswerString);
        // Eight seconds are enough to reach game over, after which the leaderboard is expected to
        // list the final score.
        Host.Run("wait 8");
        Host.Run("leaderboard");
        Assert.Contains($"Leaderboard: LEADERBOARD_ID_PLACEHOLDER {ui.ScoreT.text}", output.ToString());
    }

    [Fact]
    public void ShareOpensTheSheetWithTheFinalScore()
    {
        var ui = Play();
        Host.Run(ui.AnswerString);
        Host.Run("wait 8");
        Host.Run("share");
        Assert.Contains($"Share sheet: Challenging you to beat my High Score {ui.ScoreT.text} in Mathematics.", output.ToString());
        Assert.Contains("link: https://", output.ToString());
    }
}

public class RuleTests : Round
{
    [Fact]
    public void QuestionsFollowTheScoreBands()
    {
        Host.Load(1);
        Host.Run("wait 0.1");
        var ui = UI;
        // Each row gives a score, the allowed ranges of both numbers, the operators that must all
        // appear, and the ranking text. For example, score 12 allows a first number from 5 to 24
        // and a second from 2 to 9, only the operators +, - and /, and the ranking Poor.
        var bands = new (int score, int low, int high, int secondLow, int secondHigh, string operators, string ranking)[]
        {
            (6, 1, 9, 1, 9, "+-", "Poor"), (7, 1, 9, 1, 9, "+-X", "Poor"), (11, 1, 9, 1, 9, "+-X", "Poor"),
            (12, 5, 24, 2, 9, "+-/", "Poor"), (14, 5, 24, 2, 9, "+-/", "Poor"), (15, 5, 24, 2, 9, "+-/", "Good"),
            (17, 5, 24, 2, 9, "+-/", "Good"), (18, 5, 34, 5, 34, "+-/X", "Good"), (22, 5, 34, 5, 34, "+-/X", "Good"),
            (23, 5, 49, 5, 49, "+-/X", "Good"), (24, 5, 49, 5, 49, "+-/X", "Good"),
            (25, 5, 49, 5, 49, "+-/X", "Very Good"), (34, 5, 49, 5, 49, "+-/X", "Very Good"),
            (35, 5, 49, 5, 49, "+-/X", "Excellent"), (44, 5, 49, 5, 49, "+-/X", "Excellent"),
            (45, 5, 49, 5, 49, "+-/X", "Legend"),
        };
        foreach (var band in bands)
        {
            var seen = new HashSet<char>();
            for (int i = 0; i < 1000; i++)
            {
                // RGF is called directly with the band's score and no frames, and it writes the
                // question into the shown labels.
                ui.RG.RGF(band.score, ui.NumberShower);
                int first = int.Parse(ui.NumberShower[0].text), second = int.Parse(ui.NumberShower[1].text);
                // Trimmed because division shows with a leading space.
                char shown = ui.Operator.text.Trim()[0];
                seen.Add(shown);
                Assert.InRange(first, band.low, band.high);
                Assert.InRange(second, band.secondLow, band.secondHigh);
                Assert.Equal(Shown(ui), ui.Answer);
                Assert.True(shown != '-' || first > second);
                Assert.True(shown != '/' || (first > second && first % second == 0));
                Assert.True(shown != 'X' || first * second < 100);
                Assert.Equal(band.ranking, ui.Ranking.text);
            }
            // Over 1000 draws, every listed operator must appear and no other.
            Assert.Equal(band.operators.OrderBy(c => c), seen.OrderBy(c => c));
        }
    }

    [Fact]
    public void TwoDigitAnswersAreJudgedOnBothDigitsAndOnlyRightOnesCountPlayTime()
    {
        var ui = Play();
        foreach (var (typed, right) in new[] { ("42", true), ("43", false), ("42", true), ("5", false) })
        {
            int score = ui.Score;
            // Each case starts from answer 42, empty input and 5 seconds on the timer, so only the
            // typed digits decide the result.
            ui.AnswerString = "42";
            ui.UserInputAnswer = "";
            ui.CalculateTime = 5;
            foreach (char digit in typed)
            {
                // Number is called directly, with no Up press and no frames between digits.
                ui.Number(digit - '0');
            }
            Assert.Equal(right ? score + 1 : score, ui.Score);
            // A right answer adds 2 seconds and a wrong one takes 2 away, so 5 becomes 7 or 3; a
            // single 5 against 42 is already judged wrong.
            Assert.Equal(right ? 7 : 3, ui.CalculateTime);
            Assert.Equal(!right, ui.IsWrong);
            float played = ui.GameTime;
            Host.Run("wait 0.5");
            Assert.Equal(right, ui.GameTime > played);
        }
    }

    [Fact]
    public void TimerNeverRisesAboveItsStartAndButtonsWaitForTheDelay()
    {
        var ui = Play();
        Host.Run(ui.AnswerString);
        // A right answer given at once leaves the timer at most 10, where it started, instead of
        // raising it by 2.
        Assert.InRange(ui.CalculateTime, 9.5f, 10f);
        RunUntilGameOver(ui);
        // Restart and quit come right after game over, before the half-second delay ends, so
        // neither takes effect.
        Host.Run("restart");
        Host.Run("quit");
        Assert.Same(ui, UI);
        Assert.False(Application.HasQuit);
    }

    [Fact]
    public void InterstitialTurnWrapsAfterThree()
    {
        GoogleAdManager.InterstitialAdTurn = 3;
        PlayOut();
        Host.Run("restart");
        Assert.Equal(0, GoogleAdManager.InterstitialAdTurn);
        Assert.DoesNotContain("Interstitial ad", output.ToString());
    }
}
