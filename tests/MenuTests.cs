using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuSignsInReportsAndShowsTheSavedTotals()
    {
        Engine.Reset(0);
        PlayerPrefs.SetInt("HighScore", 500); PlayerPrefs.SetInt("Xp", 1200); PlayerPrefs.SetInt("DeathCount", 3);
        PlayerPrefs.SetInt("CurrentScore", 40);
        gameMaster gm = Build.GameMaster();
        string console = Build.Console(() => Engine.Run(2));

        Assert.Contains("Signed In", console);
        Assert.Equal("Highscore: 500", gm.HScore.text);
        Assert.Equal("Overall: 1200", gm.overallScore.text);
        Assert.Equal("Deaths: 3", gm.deathsText.text);
        Assert.Equal("40", gm.currentScoreT.text);
        var scores = PlayGamesPlatform.Activate().records.scores;
        Assert.Equal(new long[] { 500, 3, 1200 }, new[] { scores["LEADERBOARD_ID_1"], scores["LEADERBOARD_ID_2"], scores["LEADERBOARD_ID_3"] });
    }
}
