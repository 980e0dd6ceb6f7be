using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example does: its scenes, frames, buttons and collisions.
public static class Game
{
    public static StringWriter Log;

    // A first start: no saved data, time running, the billing side unpaid.
    public static void New()
    {
        PlayerPrefs.DeleteAll();
        Restart();
        Time.timeScale = 1;
        Host.quit = false;
        AndroidJavaObject.buyAnswer = "unpaid";
        // Log holds only this test's error output, which is where the game's log lines are
        // checked.
        Console.SetError(Log = new StringWriter());
        Scenes.Register();
    }

    // The program starts again: what PlayerInfo holds is gone, what PlayerPrefs saved stays.
    public static void Restart() => typeof(PlayerInfo).GetField("_playerinfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    /// <summary>
    /// One frame after loading lets the scene's start-up code run before the test looks at it.
    /// </summary>
    public static void Open(string scene)
    {
        Host.Load(scene);
        Host.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static void Send(string name, string message) => Find(name).SendMessage(message);
    public static void Hit(string name) => Host.Collide(Find("Player"), Find(name));
    public static string Text(string name) => Find(name).GetComponent<tk2dTextMesh>().shownText;
    public static string Sprite(string name) => Find(name).GetComponent<tk2dSprite>().spriteName;
    public static Vector3 At(string name) => Find(name).transform.position;
    public static AudioSource Sound(string name) => Find(name).GetComponent<AudioSource>();
    /// <summary>
    /// The MapControl of whichever season map MapChange currently shows.
    /// </summary>
    public static MapControl CurMap => Find("Map").GetComponent<MapChange>().CurMap.GetComponent<MapControl>();

    // A finished run of the given journey and stars, shown and recorded by the result scene.
    public static void Run(int journey, int stars)
    {
        PlayerInfo.GetInstance().m_Journey = journey;
        PlayerInfo.GetInstance().m_curStarCount = stars;
        // Opening the result scene is what records the run; setting the two fields alone records
        // nothing.
        Open("GameFail");
    }
}
