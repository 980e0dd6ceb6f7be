/*
 * Checks the GameStart menu: loading a level, the sound switch, the side bar and message boxes,
 * the settings, exit and ranking boxes, the scrolling background, and the title. Each test starts
 * with cleared PlayerPrefs and GameStart loaded; some first record runs through Run and reopen
 * GameStart so the menu reads saved scores and stars.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    public MenuTests()
    {
        New();
        Open("GameStart");
    }

    [Fact]
    public void GameRunLoadsLoadingThenLevel2()
    {
        Send("GameStart", "GameRun");
        Frames(1);
        Assert.Equal("Loading", Host.loadedScene);
        Frames(15);
        Assert.Equal("Level2", Host.loadedScene);
    }

    [Fact]
    public void MenuButtonsDoNothingWhileABoxIsOpen()
    {
        // Once the settings box is open, the other menu buttons do nothing: no box opens and no
        // scene loads, until Sure closes it and Exit works again.
        Send("GameStart", "SettingBtn");
        Send("GameStart", "ExitBtn");
        Send("GameStart", "RankingListBtn");
        Send("GameStart", "GameRun");
        Frames(1);
        Assert.Equal("GameStart", Host.loadedScene);
        Assert.Equal(0, At("SettingBox").y);
        Assert.Equal(-800, At("ExitBox").y);
        Assert.Equal(-800, At("RankingListBox").y);
        Send("SettingBox", "SureBtn");
        Send("GameStart", "ExitBtn");
        Assert.Equal(0, At("ExitBox").y);
    }

    [Fact]
    public void SoundSwitchesTheButtonAndTheMusic()
    {
        Send("GameStart", "Sound");
        Assert.Equal("btn_music_2", Sprite("SoundBtn"));
        Assert.False(Sound("Sound").isPlaying);
        Send("GameStart", "Sound");
        Assert.Equal("btn_music_1", Sprite("SoundBtn"));
        Assert.True(Sound("Sound").isPlaying);
    }

    [Fact]
    public void SideBarOpensAndClosingItClosesTheMessageBox()
    {
        // Closing the side bar moves it back to (-575, -178, 0) and also puts the About box away,
        // at y 450.
        Send("GameStart", "OpenBar");
        Assert.Equal(new Vector3(-75, -178, -5), At("Bar"));
        Send("GameStart", "AboutBtn");
        Send("GameStart", "CancleBtn");
        Assert.Equal(new Vector3(-575, -178, 0), At("Bar"));
        Assert.Equal(450, At("About").y);
    }

    [Fact]
    public void OneMessageBoxAtATime()
    {
        // Opening a second message box puts away the one already open.
        Send("GameStart", "AboutBtn");
        Assert.Equal(50, At("About").y);
        Send("GameStart", "HightestBtn");
        Assert.Equal(450, At("About").y);
        Assert.Equal(50, At("Hightest").y);
    }

    [Fact]
    public void HightestBoxShowsTheBestRecordedScore()
    {
        // The runs score 30 + 2 × 5 = 40 and 10 + 2 × 2 = 14, and the box shows the best, 40.
        Run(30, 5);
        Run(10, 2);
        Open("GameStart");
        Send("GameStart", "HightestBtn");
        Assert.Equal("40", Text("HightestTextMesh"));
    }

    [Fact]
    public void StarBoxShowsTheStarsOfAllRuns()
    {
        // The star box adds the stars of both runs: 5 + 2 = 7.
        Run(30, 5);
        Run(10, 2);
        Open("GameStart");
        Send("GameStart", "StarBtn");
        Assert.Equal("7", Text("StarCountTextMesh"));
        Assert.Equal(50, At("StarCount").y);
    }

    [Fact]
    public void MoreLogsGameMore()
    {
        Send("GameStart", "More");
        Assert.Contains("GameMore", Log.ToString());
    }

    [Fact]
    public void SettingsToggleMusicAndEffectsAndSureCloses()
    {
        Send("GameStart", "SettingBtn");
        Assert.Equal("box", Sprite("MusicPlayItem"));
        Send("SettingBox", "IsStopMusicBtn");
        Send("SettingBox", "IsStopEffectBtn");
        Assert.Equal("x", Sprite("MusicPlayItem"));
        Assert.Equal("x", Sprite("EffectPlayItem"));
        Assert.False(Sound("Sound").isPlaying);
        Assert.False(PlayerInfo.GetInstance().IsPlayEffect);
        Send("SettingBox", "IsStopMusicBtn");
        Assert.Equal("box", Sprite("MusicPlayItem"));
        Assert.True(Sound("Sound").isPlaying);
        Send("SettingBox", "SureBtn");
        Assert.Equal(-800, At("SettingBox").y);
        Assert.True(PlayerInfo.GetInstance().bClickFirst);
    }

    [Fact]
    public void ExitCancelClosesTheBoxAndConfirmQuits()
    {
        Send("GameStart", "ExitBtn");
        Assert.Equal(0, At("ExitBox").y);
        Send("ExitBox", "ExitCancleBtn");
        Assert.Equal(-800, At("ExitBox").y);
        Assert.False(Host.quit);
        Send("GameStart", "ExitBtn");
        Send("ExitBox", "ExitConfirmBtn");
        Assert.True(Host.quit);
    }

    [Fact]
    public void RankingShowsTheFiveBestScoresBestFirst()
    {
        // Six results go in, but the ranking shows only the five best, highest first, so 5 is left
        // out.
        foreach (int journey in new[] { 5, 60, 20, 80, 40, 10 })
        {
            PlayerInfo.GetInstance().m_Journey = journey;
            PlayerInfo.GetInstance().AddReslut();
        }
        Send("GameStart", "RankingListBtn");
        Assert.Equal(new[] { "80", "60", "40", "20", "10" }, new[] { 1, 2, 3, 4, 5 }.Select(i => Text($"Rank{i}TextMesh")));
        Send("RankingListBox", "RankingListConfirmBtn");
        Assert.Equal(-800, At("RankingListBox").y);
    }

    [Fact]
    public void BackgroundScrollsLeftAndWraps()
    {
        // BG1 is near x -101 after 60 frames; 420 frames later it has wrapped to the right, near
        // 790 to 800, and BG2 is near 0.
        Frames(60);
        Assert.InRange(At("BG1").x, -102, -100);
        Frames(420);
        Assert.InRange(At("BG1").x, 790, 800);
        Assert.InRange(At("BG2").x, -10, 0);
    }

    [Fact]
    public void TitleRisesAndTestLogsTheSavedScoreAndStars()
    {
        // A run of 25 with no stars records a score of 25, and 7 stars are added on top; after 60
        // frames the title stands at y 153 and the error log holds 25 and then 7.
        Run(25, 0);
        PlayerInfo.GetInstance().AddStarCount(7);
        Open("GameStart");
        Frames(60);
        Assert.Equal(153, At("Title").y, 2);
        Assert.Contains("25\n7\n", Log.ToString());
    }
}
