/*
 * Plays scene Level2 through the Game helpers and checks the running level: block scrolling and
 * speed, season changes, jumping, stars and power-ups, enemies, the revive box with its free and
 * paid chances, pause, and the confirm boxes. xUnit builds a new instance for each test, so the
 * constructor's New and Open give every test cleared PlayerPrefs, a reset PlayerInfo, an unpaid
 * billing answer and a freshly loaded level. Tests read state through scene object names, and a
 * few set private fields by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    public LevelTests()
    {
        New();
        Open("Level2");
    }

    static Rigidbody Body => Find("Player").GetComponent<Rigidbody>();
    static string Clip(string name) => Find(name).GetComponent<tk2dSpriteAnimator>().clipName;
    /// <summary>
    /// Searches the whole Host.objects list, as the example program does when GameObject.Find gives
    /// nothing; First throws if no object has the name.
    /// </summary>
    static GameObject Named(string name) => Host.objects.First(o => o.name == name);

    /// <summary>
    /// Steps frames until the condition holds, at most 20000 of them, then asserts it, so a
    /// condition that never comes true fails the test instead of looping for ever.
    /// </summary>
    static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 20000 && !done(); i++)
            Host.Frame();
        Assert.True(done());
    }

    [Fact]
    public void MenuSoundChoicesSetTheLevelVolumes()
    {
        Open("GameStart");
        // Turning the music off on the start menu must carry into Level2: the music source stays
        // silent at volume 0 while the jump effect keeps volume 1.
        Send("GameStart", "Sound");
        Open("Level2");
        Assert.False(Sound("Sound").isPlaying);
        Assert.Equal(0, Sound("Sound").volume);
        Assert.Equal(1, Sound("SoundJump").volume);
        // Neither resuming from pause nor a revive may start music that the menu switched off.
        Send("LoseMenu", "GamePause");
        Send("LoseMenu", "RunGameAgain");
        Assert.False(Sound("Sound").isPlaying);
        Hit("Enemy");
        Send("LoseMenu", "ALiveBtn");
        Assert.False(Sound("Sound").isPlaying);
        // No free chances and a paid billing answer send this revive down the paid path; the 361
        // frames first outlast the 360-frame protection left by the previous revive.
        PlayerPrefs.SetInt("FreeChance", 0);
        AndroidJavaObject.buyAnswer = "success";
        Frames(361);
        Hit("Enemy");
        Send("LoseMenu", "ALiveBtn");
        Assert.False(Sound("Sound").isPlaying);
        // Music back on and effects off give the reverse: music plays at volume 1 and the star
        // effect drops to volume 0.
        Open("GameStart");
        Send("GameStart", "Sound");
        Send("GameStart", "SettingBtn");
        Send("SettingBox", "IsStopEffectBtn");
        Open("Level2");
        Assert.True(Sound("Sound").isPlaying);
        Assert.Equal(1, Sound("Sound").volume);
        Assert.Equal(0, Sound("SoundStar").volume);
    }

    [Fact]
    public void BlocksScrollLeftAndTheJourneyShows()
    {
        float x = At("Road1").x;
        Frames(60);
        // The test expects 60 frames to move Road1 450 to the left and the journey display to read
        // 4.
        Assert.Equal(x - 450, At("Road1").x, 1);
        Assert.Equal("4", Text("SpeedMesh"));
    }

    [Fact]
    public void SpeedCreepsUpEverySixSecondsToEightHundred()
    {
        MapControl map = CurMap;
        // PreTime is private; setting it 7 seconds back makes the six-second interval already due
        // on the next frames, so the speed goes from 450 to about 451.
        FieldInfo clock = typeof(MapControl).GetField("PreTime", BindingFlags.NonPublic | BindingFlags.Instance);
        clock.SetValue(map, DateTime.Now.AddSeconds(-7));
        Frames(20);
        Assert.InRange(map.m_curRoad.m_Speed, 450.9f, 451.2f);
        // A speed already past 800 must be left as it is when the interval comes round again.
        map.m_curRoad.SetSpeed(800.5f);
        clock.SetValue(map, DateTime.Now.AddSeconds(-7));
        Frames(20);
        Assert.Equal(800.5f, map.m_curRoad.m_Speed);
    }

    [Fact]
    public void NextBlockIsNeverTheCurrentOneAndAnEndedBlockIsPutAway()
    {
        MapControl map = CurMap;
        GameObject spring = map.gameObject;
        // Runs while the level is still on the map it started with; count is the number of blocks
        // expected so far, and each pass waits for one more block or for the map to go inactive.
        for (int count = 1; spring == Find("Map").GetComponent<MapChange>().CurMap; count++)
        {
            RoadControl before = map.m_curRoad;
            FramesUntil(() => map.GetBlockCount() > count || !map.IsActive);
            if (!map.IsActive)
                break;
            // A new block is never the one just run and starts at x 400 to 430, while the old
            // block keeps running until it ends and is parked at (-1000, -1000, 0).
            Assert.NotSame(before, map.m_curRoad);
            Assert.InRange(map.m_curRoad.transform.position.x, 400, 430);
            Assert.True(before.IsRun);
            FramesUntil(() => !before.IsRun);
            Assert.Equal(new Vector3(-1000, -1000, 0), before.transform.position);
        }
    }

    [Fact]
    public void SeasonsFollowInTurnWithShakeAndFrontSweep()
    {
        MapChange change = Find("Map").GetComponent<MapChange>();
        foreach (string season in new[] { "Winter", "DryLand", "Spring" })
        {
            GameObject current = change.CurMap;
            int blocks = 0;
            // Waits until the current map has run at least one block and MapChange has switched to
            // another; blocks keeps the last count read, which must lie between 5 and 14.
            FramesUntil(() => (blocks = current.GetComponent<MapControl>().GetBlockCount()) > 0 && change.CurMap != current);
            Assert.InRange(blocks, 5, 14);
            Assert.Same(Named("Map" + season), change.CurMap);
            Assert.True(Named(season + "Plane").activeInHierarchy);
            // Exactly one of the three season planes is active at a time.
            Assert.Equal(1, new[] { "SpringPlane", "WinterPlane", "DryLandPlane" }.Count(name => Named(name).activeInHierarchy));
            Frames(30);
            // Thirty frames into a change the Front sweep is on screen and the camera is shaken
            // off (0, 0, -10); 120 frames later it is back.
            Assert.InRange(At("Front").x, -1040, 500);
            Assert.NotEqual(new Vector3(0, 0, -10), At("tk2dCamera"));
            Frames(120);
            Assert.Equal(new Vector3(0, 0, -10), At("tk2dCamera"));
        }
    }

    [Fact]
    public void JumpDoubleJumpFallAndLand()
    {
        Host.Hold(KeyCode.W);
        Frames(1);
        // A held W on the ground gives an upward velocity of 800, the Jump clip, the Smoke effect
        // at (-290, 134, -1) and the jump sound.
        Assert.Equal(800, Body.velocity.y);
        Assert.Equal("Jump", Clip("Player"));
        Assert.Equal("Smoke", Clip("PlayerEffect"));
        Assert.Equal(new Vector3(-290, 134, -1), At("PlayerEffect"));
        Assert.True(Sound("SoundJump").isPlaying);
        Frames(20);
        // A touch in the air is the double jump at 700; with the body stopped, a third press gives
        // nothing.
        Host.Touch();
        Frames(1);
        Assert.Equal(700, Body.velocity.y);
        Body.velocity = new Vector3();
        Frames(20);
        Host.Hold(KeyCode.W);
        Frames(1);
        Assert.Equal(0, Body.velocity.y);
        // With the player set at y 150, the next frame plays JumpDown; touching Ground brings back
        // Run and puts the shadow at (-290, 110, -1).
        Find("Player").transform.position = new Vector3(-290, 150, -1);
        Frames(1);
        Assert.Equal("JumpDown", Clip("Player"));
        Hit("Ground");
        Frames(1);
        Assert.Equal("Run", Clip("Player"));
        Assert.Equal(new Vector3(-290, 110, -1), At("PlayerShadow"));
    }

    [Fact]
    public void StarCountsUpFliesOffAndHides()
    {
        // The star is found first, and 181 frames after the hit its renderer is off.
        GameObject star = Find("Star");
        Hit("Star");
        Assert.Equal("1", Text("StarMesh"));
        Assert.True(Sound("SoundStar").isPlaying);
        Frames(181);
        Assert.False(star.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void BlockRunningAgainShowsItsStarsAndRemakesItsPowerUps()
    {
        GameObject star = Find("Star");
        Vector3 place = star.transform.localPosition;
        Hit("Star");
        Hit("SpeedUp");
        RoadControl road = CurMap.m_curRoad;
        // Waits for the block to stop running and then to run again: its star must be shown at its
        // old local position, and exactly one SpeedUp child must be remade.
        FramesUntil(() => !road.IsRun);
        FramesUntil(() => road.IsRun);
        Assert.True(star.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(place, star.transform.localPosition);
        Assert.Single(road.transform.Cast<Transform>(), item => item.tag == "SpeedUp");
    }

    [Fact]
    public void SpeedUpRunsTheRoadAt800ForEightSeconds()
    {
        float speed = CurMap.m_curRoad.m_Speed;
        Hit("SpeedUp");
        Frames(1);
        // SpeedUp forces 800, and after 480 frames the earlier speed comes back.
        Assert.Equal(800, CurMap.m_curRoad.m_Speed);
        Frames(480);
        Assert.Equal(speed, CurMap.m_curRoad.m_Speed);
    }

    [Fact]
    public void JumpConGivesFreeDoubleJumpsForEightSeconds()
    {
        Hit("JumpCon");
        Frames(1);
        // While JumpCon lasts, each press from rest after 20 frames gives 700, three times
        // running.
        for (int i = 0; i < 3; i++)
        {
            Body.velocity = new Vector3();
            Frames(20);
            Host.Hold(KeyCode.W);
            Frames(1);
            Assert.Equal(700, Body.velocity.y);
        }
        // Once JumpCon is over, a press followed 21 frames later by a second press with the body
        // stopped leaves the vertical velocity at 0.
        Frames(480);
        Host.Hold(KeyCode.W);
        Frames(21);
        Body.velocity = new Vector3();
        Host.Hold(KeyCode.W);
        Frames(1);
        Assert.Equal(0, Body.velocity.y);
    }

    [Fact]
    public void BiggerLastsEightSeconds()
    {
        Hit("Bigger");
        Frames(120);
        // Bigger scales the player to 1.4 within 120 frames and back to 1 after 480 more, and only
        // after that does an enemy open the lose menu at y 0.
        Assert.Equal(1.4f, Find("Player").transform.localScale.x, 2);
        Frames(480);
        Assert.Equal(1, Find("Player").transform.localScale.x, 2);
        Hit("Enemy");
        Assert.Equal(0, At("LoseMenu").y);
    }

    [Fact]
    public void BiggerAbsorbsOneEnemyHit()
    {
        Hit("Bigger");
        // Bigger takes the first enemy hit and the lose menu stays at y -500; the second hit opens
        // it.
        Hit("Enemy");
        Assert.Equal(-500, At("LoseMenu").y);
        Hit("Enemy");
        Assert.Equal(0, At("LoseMenu").y);
    }

    [Fact]
    public void EnemiesPatrolBackAndForth()
    {
        // The first two Enemy-tagged objects patrol on different axes: after 70 frames one is 35
        // to 40 along x and the other 35 to 40 along y, and 60 frames later the first is back
        // within 5 of where it started.
        GameObject[] enemies = Host.objects.Where(o => o.tag == "Enemy").Take(2).ToArray();
        Vector3 across = enemies[0].transform.localPosition, upward = enemies[1].transform.localPosition;
        Frames(70);
        Assert.InRange(enemies[0].transform.localPosition.x - across.x, 35, 40);
        Assert.InRange(enemies[1].transform.localPosition.y - upward.y, 35, 40);
        Frames(60);
        Assert.InRange(enemies[0].transform.localPosition.x - across.x, 0, 5);
    }

    [Theory]
    [InlineData("Enemy")]
    [InlineData("BottomBoard")]
    public void EnemyOrBottomBoardOpensTheReviveBox(string name)
    {
        // A star taken first makes the box show 1; the box stands at (0, 0, -4), the music stops,
        // the road stands still, and 60 frames later the countdown reads 6.
        Hit("Star");
        Hit(name);
        Assert.Equal(new Vector3(0, 0, -4), At("LoseMenu"));
        Assert.Equal("1", Text("LoseStarCountTextMesh"));
        Assert.False(Sound("Sound").isPlaying);
        float x = At("Road1").x;
        Frames(60);
        Assert.Equal("6", Text("AliveTimeDown"));
        Assert.Equal(x, At("Road1").x);
    }

    [Fact]
    public void LeavingTheScreenOpensTheReviveBox()
    {
        Hit("Star");
        // At x -501 the player is off the left edge; after Skip the result score of 2 fits a
        // journey of 0 plus 2 for the one star, the same rule that gives 110 for 100 and 5 stars.
        Find("Player").transform.position = new Vector3(-501, 174, -1);
        Frames(1);
        Assert.Equal(new Vector3(0, 0, -4), At("LoseMenu"));
        Send("LoseMenu", "SkipBtn");
        Frames(1);
        Assert.Equal("2", Text("ScoreTextMesh"));
    }

    [Fact]
    public void ReviveBringsThePlayerBackProtectedForSixSeconds()
    {
        Hit("Enemy");
        Send("LoseMenu", "ALiveBtn");
        // New cleared PlayerPrefs, leaving five free chances, so one free revive leaves 4.
        Assert.Equal(4, PlayerInfo.GetInstance().GetFreeChance());
        Assert.Equal(new Vector3(-290, 174, -1), At("Player"));
        Assert.Equal(-500, At("LoseMenu").y);
        Assert.True(Sound("Sound").isPlaying);
        float x = CurMap.m_curRoad.transform.position.x;
        Frames(1);
        Assert.True(CurMap.m_curRoad.transform.position.x < x);
        // An enemy hit during the protection is ignored, and one after 360 frames opens the box
        // again.
        Hit("Enemy");
        Assert.Equal(-500, At("LoseMenu").y);
        Frames(360);
        Hit("Enemy");
        Assert.Equal(0, At("LoseMenu").y);
    }

    [Fact]
    public void AfterFiveFreeRevivesTheUnpaidBillingAnswerEndsTheRun()
    {
        // Each revive is followed by 361 frames so that the next hit falls outside the protection;
        // five revives use every free chance, and the sixth asks billing, which New set to
        // "unpaid", so GameFail loads.
        for (int chances = 5; chances > 0; chances--)
        {
            Hit("Enemy");
            Send("LoseMenu", "ALiveBtn");
            Frames(361);
        }
        Assert.Equal(0, PlayerInfo.GetInstance().GetFreeChance());
        Hit("Enemy");
        Send("LoseMenu", "ALiveBtn");
        Frames(1);
        Assert.Equal("GameFail", Host.loadedScene);
    }

    [Fact]
    public void APaidBillingAnswerRevives()
    {
        // Zero free chances in PlayerPrefs force billing, and "success" revives: the scene stays,
        // the box hides and the player is marked as in the revive time.
        PlayerPrefs.SetInt("FreeChance", 0);
        AndroidJavaObject.buyAnswer = "success";
        Hit("Enemy");
        Send("LoseMenu", "ALiveBtn");
        Frames(1);
        Assert.Equal("Level2", Host.loadedScene);
        Assert.Equal(-500, At("LoseMenu").y);
        Assert.True(Find("Player").GetComponent<Player>().IsALiveTime);
    }

    [Fact]
    public void SkipEndsTheRun()
    {
        Hit("Enemy");
        Send("LoseMenu", "SkipBtn");
        Frames(1);
        Assert.Equal("GameFail", Host.loadedScene);
    }

    [Fact]
    public void TheReviveCountdownEndsTheRunAfterEightSeconds()
    {
        Hit("Enemy");
        // The countdown ends the run after 470 frames and no later than 483.
        Frames(470);
        Assert.Equal("Level2", Host.loadedScene);
        Frames(13);
        Assert.Equal("GameFail", Host.loadedScene);
    }

    [Fact]
    public void PauseStopsTheGameAndRunGameAgainResumes()
    {
        // Pause shows PauseBack at (0, 0, -2), stops the music and holds the road still;
        // RunGameAgain moves PauseBack to y 800 and the road moves on.
        Send("LoseMenu", "GamePause");
        Assert.Equal(new Vector3(0, 0, -2), At("PauseBack"));
        Assert.False(Sound("Sound").isPlaying);
        float x = At("Road1").x;
        Frames(30);
        Assert.Equal(x, At("Road1").x);
        Send("LoseMenu", "RunGameAgain");
        Assert.Equal(800, At("PauseBack").y);
        Frames(30);
        Assert.True(At("Road1").x < x);
    }

    [Theory]
    [InlineData("Restart", "Restart", "CancleRestartBox", "RestartBoxBtn", "Level2")]
    [InlineData("GotoMainpage", "GoToMainPage", "CloseGoToMainPage", "GoMainPage", "GameStart")]
    public void ConfirmBoxClosesOrLoadsItsScene(string button, string box, string cancel, string confirm, string scene)
    {
        GameObject player = Find("Player");
        Send("LoseMenu", button);
        // Cancel moves the box to y -800 and sets bClickFirst; confirm loads the scene anew, so
        // Player is a new object, not the one found at the start.
        Assert.Equal(new Vector3(0, 0, -4), At(box));
        Send("LoseMenu", cancel);
        Assert.Equal(-800, At(box).y);
        Assert.True(PlayerInfo.GetInstance().bClickFirst);
        Send("LoseMenu", button);
        Send("LoseMenu", confirm);
        Frames(1);
        Assert.Equal(scene, Host.loadedScene);
        Assert.NotSame(player, Find("Player"));
    }
}
