/*
 * Drives the progress screen through scripted clicks and checks what it shows from the saved badge
 * and progress records: the achievement count and bar, the high score, the badge list with its
 * detail view, and the per-game statistics. Every test starts from the badge record the
 * constructor saves. Some tests overwrite the progress record before loading the game again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : Game
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts a new game and saves the same
    /// badge record: the id, then twelve flags of which the first, seventh and tenth are set.
    /// </summary>
    public ProgressTests()
    {
        Play(NewGame());
        Save(GlobalSettings.PLAYER_BADGE, "123456789", "123456789,1,0,0,0,0,0,1,0,0,1,0,0");
    }

    /// <summary>
    /// Earned badges are expected to have a red channel of 1 and unearned ones 0, so only the red
    /// channel of the Image colour is compared.
    /// </summary>
    private static Color Colour(string name) => GameObject.Find(name).GetComponent<Image>().color;

    [Fact]
    public void ProgressShowsTheAchievementsAndTheHighScore()
    {
        Save(GlobalSettings.PLAYER_PROGRESS, "123456789", "123456789,0,0,Warm Up,80,300,Listening,60,500");
        Play(LoadGame().Concat(new[] { "click ProgressButton" }));
        // Three set flags out of twelve give 3/12 and 25%. The high score is the larger of the two
        // saved scores, 80 against 60.
        Assert.Equal(("25%", "3/12", "80"), (Shown("AchievementPercent"), Shown("AchievementProgress"), Shown("HighScoreText")));
        Assert.Equal((3f, 12f), (GameObject.Find("AchievementBar").GetComponent<Slider>().value, GameObject.Find("AchievementBar").GetComponent<Slider>().maxValue));
        Assert.False(IsShown("AchievementPanel") || IsShown("StatisticsPanel") || IsShown("BadgeDetails") || IsShown("CloseButton"));
    }

    [Fact]
    public void TheAchievementListBrightensEarnedBadgesAndShowsDetails()
    {
        Play(LoadGame().Concat(new[] { "click ProgressButton", "click AchievementsButton", "click Achievement6" }));
        Assert.Equal(new[] { "Speedster", "Perfectionist" }, new[] { "BadgeName0", "BadgeName1" }.Select(Shown));
        // The set badge fields are the first, seventh and tenth after the id, so the zero-based
        // markers 0, 6 and 9 are the ones shown.
        Assert.Equal(new[] { 0, 6, 9 }, Enumerable.Range(0, 12).Where(i => IsShown("Obtained" + i)));
        Assert.Equal((1f, 0f), (Colour("BadgeImage6").r, Colour("BadgeImage7").r));
        Assert.Equal(("Quiz Master", "Answer 10 pop quizzes right", "Quiz Master badge", 1f), (Shown("BadgeTitle"), Shown("DetailsText"), GameObject.Find("DetailImage").GetComponent<Image>().sprite.name, Colour("DetailImage").r));

        Play(LoadGame().Concat(new[] { "click ProgressButton", "click AchievementsButton", "click Achievement6", "click Achievement7" }));
        Assert.Equal(("Shopaholic", 0f), (Shown("BadgeTitle"), Colour("DetailImage").r));
        Play(LoadGame().Concat(new[] { "click ProgressButton", "click AchievementsButton", "click Achievement7", "click DetailsCloseButton", "click CloseButton" }));
        Assert.False(IsShown("BadgeDetails") || IsShown("AchievementPanel"));
        Assert.Equal("Dashboard", LastScene(Play(LoadGame().Concat(new[] { "click ProgressButton", "click BackButton" }))));
    }

    [Fact]
    public void StatisticsSumUpTheGamesPlayed()
    {
        Play(LoadGame().Concat(new[] { "click ProgressButton", "click StatisticsButton" }));
        // With no progress record saved, the history is empty and every figure falls to 0% or
        // 00:00.
        Assert.Equal(("", "0%\n0%\n\n00:00\n00:00\n\n0%\n00:00"), (Shown("AllDataText"), Shown("StatisticsText")));

        Save(GlobalSettings.PLAYER_PROGRESS, "123456789", "123456789,0,0,Warm Up,80,300,Listening,60,500");
        Play(LoadGame().Concat(new[] { "click ProgressButton", "click StatisticsButton" }));
        string line = "\n-------------------------------------------------\n";
        Assert.Equal("Mode: Warm Up\nScore: 80%\nTime: 05:00" + line + "Mode: Listening\nScore: 60%\nTime: 08:20" + line, Shown("AllDataText"));
        // Each record is mode, score, seconds, so 300 s reads 05:00 and 500 s reads 08:20. The
        // last two lines are the means: (80+60)/2 = 70% and (300+500)/2 = 400 s = 06:40.
        Assert.Equal("80%\n60%\n\n05:00\n08:20\n\n70%\n06:40", Shown("StatisticsText"));
    }
}
