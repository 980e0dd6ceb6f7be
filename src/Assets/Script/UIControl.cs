/*
 * Drives the in-game menus: pause and resume, restart and main-menu confirmation boxes, a revive
 * offer with an 8-second countdown, and an Android purchase for reviving. Dialogs are shown and
 * hidden by moving named scene objects on or off screen. Pausing sets Time.timeScale to 0, pauses
 * the Sound source and deactivates the current map's MapControl, and RunGameAgain reverses these
 * steps. PlayerInfo.bClickFirst works as a shared lock. Restart and GotoMainpage clear it when
 * they open their box, and each box's confirm or cancel handler sets it again. While it is clear,
 * those openers and RunGameAgain ignore input.
 */
using UnityEngine;

public class UIControl : MonoBehaviour
{
    public bool IsAliveTimeDown = false;
    tk2dTextMesh AliveTimeDownText = null;
    /// <summary>
    /// Seconds left to decide on a revive; starts at 8.
    /// </summary>
    float AliveChooseTime = 8.0f;
    internal string buymsg= "";

	// Use this for initialization
	void Start ()
    {
        AliveTimeDownText = GameObject.Find("AliveTimeDown").GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        AliveTimeDown();
	}

    void GamePause()
    {
        Debug.Log("Pause Game");
        // A second pause request while already paused does nothing.
        if (Time.timeScale != 0)
        {
            GameObject.Find("PauseBack").transform.position = new Vector3(0, 0, -2);

            Time.timeScale = 0;
            GameObject.Find("Sound").GetComponent<AudioSource>().Pause();
            GameObject map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
            map.GetComponent<MapControl>().IsActive = false;
        }
    }

    void RunGameAgain()
    {
        // Ignored while a confirmation box holds the lock.
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }

        Debug.Log("run Game");
        GameObject.Find("PauseBack").transform.position = new Vector3(0, 800, -2);
        Time.timeScale = 1;
        if (PlayerInfo.GetInstance().IsPlaySound)
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
        GameObject map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
        map.GetComponent<MapControl>().IsActive = true;
    }

    void Restart()
    {
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }
        PlayerInfo.GetInstance().bClickFirst = false;
        GameObject.Find("Restart").transform.position = new Vector3(0, 0, -4);
    }

    void GotoMainpage()
    {
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }
        PlayerInfo.GetInstance().bClickFirst = false;
        GameObject.Find("GoToMainPage").transform.position = new Vector3(0, 0, -4);
    }

    void buy()
    {
        // Calls a Java method named buy on the current Android activity, passing this GameObject's
        // name first and then the three strings.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("buy",
            gameObject.name,
                      "YOUR_APP_ID",
                      "YOUR_APP_KEY",
                      "YOUR_PAY_CODE");
    }

    /// <summary>
    /// Only the exact string "success" revives the player. Any other message, including one that
    /// differs only in case, ends the run in GameFail. Time.timeScale is reset first because it
    /// carries over into the loaded scene.
    /// </summary>
    void getAndroidMsg(string msg)
    { 
        buymsg = msg;
        if (buymsg.Equals("success"))
        {
            Time.timeScale = 1;
            if (PlayerInfo.GetInstance().IsPlaySound)
                GameObject.Find("Sound").GetComponent<AudioSource>().Play();
            GameObject.Find("Player").transform.position = new Vector3(-290, 174, -1);
            GameObject.Find("LoseMenu").transform.position = new Vector3(0, -500, 0);
            GameObject.Find("Player").GetComponent<Player>().IsALiveTime = true;
            GameObject map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
            map.GetComponent<MapControl>().IsActive = true;
            GameObject.Find("Map").GetComponent<MapChange>().OnResume();
            GameObject.Find("Player").GetComponent<Player>().OnResume();
            GameObject.Find("LoseMenu").GetComponent<UIControl>().StopAliveTimeDown();
        }
        else
        {
            Debug.Log("fdfdsfdf");
            Time.timeScale = 1;
            Application.LoadLevel("GameFail");
        }
    }
    void ALiveBtn()
    {
        Debug.Log("ALiveBtn");
        // Free chances are used before any purchase. With none left, the revive goes through buy
        // and depends on getAndroidMsg receiving "success".
        if (PlayerInfo.GetInstance().GetFreeChance() > 0)
        {
            PlayerInfo.GetInstance().SubFreeChance();
            Time.timeScale = 1;
            if (PlayerInfo.GetInstance().IsPlaySound)
                GameObject.Find("Sound").GetComponent<AudioSource>().Play();
            GameObject.Find("Player").transform.position = new Vector3(-290, 174, -1);
            GameObject.Find("LoseMenu").transform.position = new Vector3(0, -500, 0);
            GameObject.Find("Player").GetComponent<Player>().IsALiveTime = true;
            GameObject map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
            map.GetComponent<MapControl>().IsActive = true;
            GameObject.Find("Map").GetComponent<MapChange>().OnResume();
            GameObject.Find("Player").GetComponent<Player>().OnResume();
            GameObject.Find("LoseMenu").GetComponent<UIControl>().StopAliveTimeDown();
        }
        else
        {
            buy();
        }
    }

    void SkipBtn()
    {
        Debug.Log("Skip the Game");
        Time.timeScale = 1;
        Application.LoadLevel("GameFail");
    }

    void AliveTimeDown()
    {
        if (IsAliveTimeDown == false)
        {
            return;
        }

        // Time.deltaTime is scaled, so the count moves only while Time.timeScale is non-zero. For
        // example, 8.0 minus 0.5 gives 7.5, which shows as "7". Truncation toward zero shows "0"
        // through the final second until the value drops to 0 or below.
        AliveChooseTime -= Time.deltaTime;
        AliveTimeDownText.text = ((int)AliveChooseTime).ToString();
        AliveTimeDownText.Commit();

        if (AliveChooseTime <= 0)
        {
            IsAliveTimeDown = false;
            // Resetting here lets a later countdown start fresh even without StartAliveTimeDown.
            AliveChooseTime = 8.0f;
            SkipBtn();
        }
    }

    public void StartAliveTimeDown()
    {
        IsAliveTimeDown = true;
        AliveChooseTime = 8.0f;
    }

    public void StopAliveTimeDown()
    {
        IsAliveTimeDown = false;
    }
    
    public void RestartBoxBtn()
    {
        PlayerInfo.GetInstance().bClickFirst = true;
        Time.timeScale = 1;
        // The lock and the time scale are restored first because both outlast the scene load.
        Application.LoadLevel("Level2");
    }

    public void CancleRestartBox()
    {
        PlayerInfo.GetInstance().bClickFirst = true;
        GameObject.Find("Restart").transform.position = new Vector3(0, -800, -2);
        RunGameAgain();
    }

    public void GoMainPage()
    {
        PlayerInfo.GetInstance().bClickFirst = true;
        Time.timeScale = 1;
        Application.LoadLevel("GameStart");
    }

    public void CloseGoToMainPage()
    {
        PlayerInfo.GetInstance().bClickFirst = true;
        GameObject.Find("GoToMainPage").transform.position = new Vector3(0, -800, -2);
        RunGameAgain();
    }
}
