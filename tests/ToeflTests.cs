/*
 * Plays whole battles through the battle screen and checks mode locking by level, tutorial pages,
 * answering and locking questions, listening audio, scores and rewards, the time limit, boosts,
 * badges, and leaving or retrying. The helpers turn the currently shown question into clicks:
 * Battle opens a mode from the loaded game, Right and Wrong answer one question and attack, and
 * AnswerAll does so for every question. The question count is
 * ToeflManager.getInstance().NumOfQuestionIndex plus one, and expected health, coins and
 * experience are derived from it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToeflTests : Game
{
    private static IEnumerable<string> Battle(string mode = "Warm Up") => LoadGame().Concat(new[] { "click BattleButton", "click " + mode });

    //answers every question of the battle, right or wrong, attacking after each
    private IEnumerable<string> AnswerAll(bool right)
    {
        // NumOfQuestionIndex is treated as the last index, so one more gives the number of
        // questions.
        int count = ToeflManager.getInstance().NumOfQuestionIndex + 1;
        for (int i = 0; i < count; i++)
        {
            // As an iterator, this reads the question text each time the sequence advances, not
            // when AnswerAll is called. The button is found from the right answer for that text.
            string answer = RightAnswer(Shown("Question"));
            yield return "click " + (right ? ButtonFor(answer) : WrongButton(answer));
            yield return "click AttackButton";
            yield return "click NextButton";
        }
    }

    private static float Health(string bar) => GameObject.Find(bar).GetComponent<Slider>().value;

    [Fact]
    public void ModesAboveThePlayersLevelStayLockedAndTheTutorialTurnsPages()
    {
        // A new game can open only Warm Up. Next from the first tutorial page is expected to show
        // the second page image.
        Play(NewGame().Concat(new[] { "click BattleButton", "click BattleTutorialButton", "click NextTutorialButton" }));
        Assert.Equal((true, false, false, false), (Clickable("Warm Up"), Clickable("Listening"), Clickable("Structure"), Clickable("Reading")));
        Assert.Equal("2 battle tutorial", GameObject.Find("TutorialImage").GetComponent<Image>().sprite.name);

        // Previous from the first page is expected to show the third page image.
        Play(LoadGame().Concat(new[] { "click BattleButton", "click BattleTutorialButton", "click PreviousTutorialButton" }));
        Assert.Equal("3 battle tutorial", GameObject.Find("TutorialImage").GetComponent<Image>().sprite.name);

        // The level is the third field of the player data record. Level 10 unlocks Listening, 25
        // unlocks Structure, and 50 unlocks Reading.
        foreach ((int level, bool listening, bool structure, bool reading) in new[] { (10, true, false, false), (25, true, true, false), (50, true, true, true) })
        {
            Save(GlobalSettings.PLAYER_DATA, "123456789", "123456789,Budi," + level + ",0,-1");
            Play(LoadGame().Append("click BattleButton"));
            Assert.Equal((listening, structure, reading), (Clickable("Listening"), Clickable("Structure"), Clickable("Reading")));
        }
    }

    [Fact]
    public void AnswersHurtTheEnemyOrThePlayerAndLockTheQuestion()
    {
        Play(NewGame());
        // One right answer, then a wrong one on the second question, then back to the first, a
        // click on A there, and a jump through the question list to the third.
        Play(Battle().Concat(Right()).Concat(new[] { "click NextButton" }).Concat(Wrong()).Concat(new[] { "click PreviousButton", "click AButton", "click QuestionListButton", "click Button3" }));
        int count = ToeflManager.getInstance().NumOfQuestionIndex + 1;
        // Each side is expected to lose one point from a starting value of count: the enemy for
        // the right answer, the player for the wrong one.
        Assert.Equal((count - 1, count - 1), (Health("EnemyHP"), Health("PlayerHP")));
        // QuestionNumber is zero-based, so the third question reads 2.
        Assert.Equal(2, ToeflManager.getInstance().QuestionNumber);
        Assert.Equal("number", GameObject.Find("Button1").GetComponent<Image>().sprite.name);
        // Answered questions are coloured in the list: green for the right one, red for the wrong
        // one.
        Assert.Equal((0f, 1f, 0f), (GameObject.Find("Button1").GetComponent<Image>().color.r, GameObject.Find("Button1").GetComponent<Image>().color.g, GameObject.Find("Button1").GetComponent<Image>().color.b));
        Assert.Equal((1f, 0f), (GameObject.Find("Button2").GetComponent<Image>().color.r, GameObject.Find("Button2").GetComponent<Image>().color.g));
        // The third question is unanswered, so its answers stay clickable.
        Assert.True(Clickable("AButton"));

        Play(LoadGame().Concat(new[] { "click BattleButton", "click Warm Up" }).Concat(Right()).Concat(new[] { "click NextButton", "click PreviousButton" }));
        // Once the first question is answered and left, coming back to it finds the answer and
        // attack buttons locked. Clicking A anyway makes Play report that it can't be clicked.
        Assert.False(Clickable("AButton") || Clickable("AttackButton"));
        Assert.Contains("AButton can't be clicked", Play(LoadGame().Concat(new[] { "click BattleButton", "click Warm Up" }).Concat(Right()).Append("click AButton")));
    }

    private IEnumerable<string> Right()
    {
        yield return "click " + ButtonFor(RightAnswer(Shown("Question")));
        yield return "click AttackButton";
    }

    private IEnumerable<string> Wrong()
    {
        yield return "click " + WrongButton(RightAnswer(Shown("Question")));
        yield return "click AttackButton";
    }

    [Fact]
    public void AListeningQuestionPlaysItsAudioOnce()
    {
        Play(NewGame());
        Save(GlobalSettings.PLAYER_DATA, "123456789", "123456789,Budi,10,0,-1");
        // Play is clicked twice on the first question and once on the second, but only one sound
        // per question appears in the returned screen text.
        string screen = Play(Battle("Listening").Concat(new[] { "click PlayButton", "click PlayButton", "click NextButton", "click PlayButton" }));
        Assert.Equal(new[] { "sound: 1-1.wav", "sound: 1-2.wav" }, screen.Split('\n').Select(l => l.Trim()).Where(l => l.EndsWith(".wav")));
    }

    [Fact]
    public void APerfectFastBattleWinsLevelsUpAndEarnsItsBadges()
    {
        Play(NewGame());
        // A second player is created so the test can check that only the first player's records
        // change.
        Play(NewGame(nim: "111111111", name: "Fan of 123456789"));
        // Declining the submit keeps the battle going. Confirming it after one right answer ends
        // the battle as a loss worth 1 experience and 2 coins.
        Play(Battle().Concat(Right()).Concat(new[] { "click SubmitButton", "click NoButton" }));
        Assert.False(IsShown("ScorePanel"));
        Play(Battle().Concat(Right()).Concat(new[] { "click SubmitButton", "click YesSubmitButton" }));
        Assert.True(IsShown("ScorePanel") && IsShown("LoseImage"));
        Assert.Equal(new[] { "123456789", "1", "2" }, Saved(GlobalSettings.PLAYER_EXP_COIN));

        // The 60-second wait before answering becomes the battle's saved time.
        Play(Battle().Append("wait 60").Concat(AnswerAll(true)));
        int count = ToeflManager.getInstance().NumOfQuestionIndex + 1;
        // A full score pays 2 coins per question plus 50, and 1 experience per question plus 30.
        Assert.Equal(("100%", "+" + (2 * count + 50), "+" + (count + 30)), (Shown("ScoreText"), Shown("CoinText"), Shown("ExpText")));
        Assert.True(IsShown("WinImage") && !IsShown("LoseImage") && IsShown("LevelPopUp"));
        Assert.Equal("Congrats!\nYou leveled up to Lv.2", Shown("LevelUpText"));
        Assert.Equal(new[] { "123456789", "Budi", "2", "0", "-1" }, Saved(GlobalSettings.PLAYER_DATA));
        Assert.Equal(new[] { "111111111", "Fan of 123456789", "1", "0", "-1" }, Saved(GlobalSettings.PLAYER_DATA, "111111111"));
        // Experience is the earlier 1 plus count + 30, less 30 with the level-up to 2. Coins are
        // the earlier 2 plus the reward.
        Assert.Equal(new[] { "123456789", (1 + count + 30 - 30).ToString(), (2 + 2 * count + 50).ToString() }, Saved(GlobalSettings.PLAYER_EXP_COIN));
        Assert.Equal(new[] { "1", "1" }, Saved(GlobalSettings.PLAYER_BADGE).Skip(1).Take(2));
        // The progress record is the id and two numbers, then one mode-score-seconds triple per
        // battle, so the second triple starts at index 6.
        Assert.Equal(new[] { "Warm Up", "100", "60" }, Saved(GlobalSettings.PLAYER_PROGRESS).Skip(6));
    }

    [Fact]
    public void LockingEveryAnswerEndsTheBattleAndASlowLossEarnsNothing()
    {
        Play(NewGame());
        // With every answer wrong after a 700-second wait, the battle ends without a submit and
        // records 0% and 700 seconds.
        Play(Battle().Concat(new[] { "wait 700" }).Concat(AnswerAll(false)));
        Assert.True(IsShown("ScorePanel") && IsShown("LoseImage") && !IsShown("WinImage"));
        Assert.Equal(("0%", "+0", "+0"), (Shown("ScoreText"), Shown("CoinText"), Shown("ExpText")));
        Assert.Equal(new[] { "Warm Up", "0", "700" }, Saved(GlobalSettings.PLAYER_PROGRESS).Skip(3));
        Assert.DoesNotContain("1", Saved(GlobalSettings.PLAYER_BADGE).Skip(1));
    }

    [Fact]
    public void TheBattleEndsWhenTheTimeRunsOut()
    {
        Play(NewGame());
        // 901 seconds pass the limit, yet the saved time is 900. The score field is skipped by its
        // index in the check.
        Play(Battle().Concat(Right()).Append("wait 901"));
        Assert.True(IsShown("ScorePanel"));
        Assert.Equal(new[] { "Warm Up", "900" }, Saved(GlobalSettings.PLAYER_PROGRESS).Skip(3).Where((_, i) => i != 1));
    }

    [Fact]
    public void ABoostUsedBeforeTheBattleDoublesItsRewardAndIsSpent()
    {
        Play(NewGame());
        // The saved inventory holds 1 in its first field and 2 in its seventh.
        Save(GlobalSettings.PLAYER_INVENTORY, "123456789", "123456789,1,0,0,0,0,0,2,0");
        IEnumerable<string> win = new[] { "click BattleButton", "click Warm Up" }.Concat(AnswerAll(true)).Append("click ScoreBackButton");
        Play(LoadGame().Concat(new[] { "click InventoryButton", "click Item0", "click UseButton", "click OKButton", "click BackButton" }).Concat(win));
        int count = ToeflManager.getInstance().NumOfQuestionIndex + 1;
        // Coins start at 0, so the boosted win pays exactly twice the usual 2 × count + 50.
        Assert.Equal(2 * (2 * count + 50), int.Parse(Saved(GlobalSettings.PLAYER_EXP_COIN)[2]));
        // Once the boosted battle is over, the session file's first line is expected to read the
        // id followed by two zeros.
        Assert.Equal("123456789,0,0", File.ReadAllLines(Path.Combine(folder, GlobalSettings.LOGIN_SESSION))[0]);

        Play(LoadGame().Concat(win));
        // The next win, without a boost, adds one plain reward, making three times it in total.
        Assert.Equal(3 * (2 * count + 50), int.Parse(Saved(GlobalSettings.PLAYER_EXP_COIN)[2]));
    }

    [Fact]
    public void TheFifthBattleTheTenthGoodOneAndLevel25EarnTheirBadges()
    {
        Play(NewGame());
        // Nine earlier 90% Warm Up records, level 24 and 1180 experience are saved. One more full
        // win then supplies the tenth record and the level-up to 25.
        Save(GlobalSettings.PLAYER_PROGRESS, "123456789", "123456789,0,0" + string.Concat(Enumerable.Repeat(",Warm Up,90,300", 9)));
        Save(GlobalSettings.PLAYER_DATA, "123456789", "123456789,Budi,24,0,-1");
        Save(GlobalSettings.PLAYER_EXP_COIN, "123456789", "123456789,1180,0");
        Play(Battle().Concat(AnswerAll(true)));

        // The expected set flags are the first, second, sixth, ninth and tenth after the id.
        Assert.Equal("1,1,0,0,0,1,0,0,1,1,0,0", string.Join(",", Saved(GlobalSettings.PLAYER_BADGE).Skip(1)));
        Assert.Equal("Level 25", "Level " + Saved(GlobalSettings.PLAYER_DATA)[2]);
        Assert.True(IsShown("BadgePopUp"));
    }

    [Fact]
    public void RetryShowAnswersAndLeavingMidBattle()
    {
        Play(NewGame());
        // After a loss, ShowAnswers and a click on the second question return to the questions
        // with answers locked. QuestionNumber reads 1 for the second question.
        Play(Battle().Concat(AnswerAll(false)).Concat(new[] { "click ShowAnswersButton", "click Button2" }));
        Assert.False(GameObject.Find("ScorePanel") != null || Clickable("AButton"));
        Assert.Equal(1, ToeflManager.getInstance().QuestionNumber);
        Assert.Equal("Dashboard", LastScene(Play(Battle().Concat(AnswerAll(false)).Concat(new[] { "click ShowAnswersButton", "click ExitButton" }))));

        // Retry loads the battle scene again and shows the mode list.
        Assert.Equal("Toefl", LastScene(Play(Battle().Concat(AnswerAll(false)).Append("click RetryButton"))));
        Assert.True(IsShown("LevelsPanel"));

        // Three battles have ended so far, each adding one triple: 3 + 3 × 3 = 12 fields, so index
        // 12 is empty. Declining the exit, and then confirming it, both leave the count at 12.
        Play(Battle().Concat(new[] { "click ExitButton", "click NoButton" }));
        Assert.Null(Saved(GlobalSettings.PLAYER_PROGRESS).ElementAtOrDefault(12));
        Assert.Equal("Dashboard", LastScene(Play(Battle().Concat(new[] { "click ExitButton", "click YesCloseButton" }))));
        Assert.Equal(12, Saved(GlobalSettings.PLAYER_PROGRESS).Length);
    }
}
