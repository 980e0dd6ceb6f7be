/*
 * Checks the GameFail result scene and the records kept in PlayerInfo: the score is the journey
 * plus 2 for each star, and records, stars and free chances stay in PlayerPrefs when PlayerInfo is
 * reset.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ResultTests
{
    public ResultTests() => New();

    [Fact]
    public void ResultShowsScoreAndRoadLengthAndRecordsTheScore()
    {
        Run(100, 5);
        // 100 + 2 × 5 = 110; the first score is above any earlier record, so the highest-score
        // sprite shows.
        Assert.Equal("110", Text("ScoreTextMesh"));
        Assert.Equal("100", Text("RoadLen"));
        Assert.Equal("highest_score", Sprite("ResBack"));
        Assert.Equal(new[] { 110 }, PlayerInfo.GetInstance().GetRecord(5));
    }

    [Fact]
    public void HighestScoreSpriteOnlyAboveTheBestRecord()
    {
        Run(100, 0);
        // A score that only equals the best record shows the plain sprite; 101 beats 100.
        Run(100, 0);
        Assert.Equal("score", Sprite("ResBack"));
        Run(101, 0);
        Assert.Equal("highest_score", Sprite("ResBack"));
    }

    [Theory]
    [InlineData("GoGameSelect", "Loading")]
    [InlineData("MainScene", "GameStart")]
    public void GameOverButtonsLoadTheirScene(string button, string scene)
    {
        Run(10, 0);
        Send("GameFail", button);
        Frames(1);
        Assert.Equal(scene, Host.loadedScene);
    }

    [Fact]
    public void RecordsStarsAndFreeChancesSurviveARestart()
    {
        // A score of 26 (20 + 2 × 3) and 3 stars are saved, and one free chance is spent; after
        // Restart PlayerInfo reads back 26, 3 and 4.
        Run(20, 3);
        PlayerInfo.GetInstance().GetFreeChance();
        PlayerInfo.GetInstance().SubFreeChance();
        Restart();
        Assert.Equal(new[] { 26 }, PlayerInfo.GetInstance().GetRecord(5));
        Assert.Equal(3, PlayerInfo.GetInstance().GetStartCount());
        Assert.Equal(4, PlayerInfo.GetInstance().GetFreeChance());
    }

    [Fact]
    public void GetRecordGivesZeroWithoutRecordsAndAtMostTheRecordsThereAreBestFirst()
    {
        // With no records GetRecord gives a single 0; otherwise it gives at most the count asked
        // for, best first.
        Assert.Equal(new[] { 0 }, PlayerInfo.GetInstance().GetRecord(5));
        Run(30, 0);
        Run(70, 0);
        Run(50, 0);
        Assert.Equal(new[] { 70, 50, 30 }, PlayerInfo.GetInstance().GetRecord(5));
        Assert.Equal(new[] { 70, 50 }, PlayerInfo.GetInstance().GetRecord(2));
    }
}
