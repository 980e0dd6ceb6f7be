/*
 * Checks the Loading scene's progress text and its hand-off to Level2, and the level-select
 * buttons, each starting from a fresh game made by New.
 */
using UnityEngine;
using Xunit;
using static Game;

public class LoadingTests
{
    public LoadingTests() => New();

    [Fact]
    public void LoadingShowsProgressMovesThePlayerThenLoadsLevel2()
    {
        Open("Loading");
        Frames(5);
        // After five frames the progress reads 50 and the player has moved; six frames later
        // Level2 is loaded.
        Assert.Equal("50", Text("LoadTextMesh"));
        Assert.Equal(new Vector3(-22, 66, 0), At("Player"));
        Frames(6);
        Assert.Equal("Level2", Host.loadedScene);
    }

    [Theory]
    [InlineData("Level1", "Level1")]
    [InlineData("Level2", "Level2")]
    [InlineData("GoMain", "GameStart")]
    public void LevelSelectLoadsTheChosenScene(string button, string scene)
    {
        Open("LevelSelect");
        Send("LevelSelect", button);
        Frames(1);
        Assert.Equal(scene, Host.loadedScene);
    }
}
