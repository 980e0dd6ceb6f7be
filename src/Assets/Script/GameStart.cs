/*
 * Drives the title menu's buttons. PlayerInfo.bClickFirst works as a shared lock: SettingBtn,
 * ExitBtn and RankingListBtn clear it and slide their dialog to (0,0,-2), and each dialog's close
 * button sets it again. So no second dialog opens, and GameRun ignores clicks while one is up.
 * Message panels are parked at y 450, and one at a time is brought to y 50.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStart : MonoBehaviour 
{
    tk2dSprite SoundSprite = null;
    /// <summary>
    /// Filled in Start; ShowMessageBox and CancleBtn move only these three panels.
    /// </summary>
    List<GameObject> MessageList = new List<GameObject>();

    // Use this for initialization 
    void Start()
    {
        SoundSprite = GameObject.Find("SoundBtn").GetComponent<tk2dSprite>();
        MessageList.Add(GameObject.Find("About"));
        MessageList.Add(GameObject.Find("Hightest"));
        MessageList.Add(GameObject.Find("StarCount"));
    }

    // Update is called once per frame
    void Update()
    {
    }

    void GameRun()
    {
        // A dialog is open, so loading the Loading scene is refused.
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }

        Debug.Log("GameStart");
        Application.LoadLevel("Loading");
    }

    void Sound()
    {
        Debug.Log("GameSound");
        // Flips IsPlaySound and keeps the button sprite and the Sound object's AudioSource in
        // step; btn_music_2 marks off and btn_music_1 marks on.
        if (PlayerInfo.GetInstance().IsPlaySound == true)
        {
            PlayerInfo.GetInstance().IsPlaySound = false;
            SoundSprite.SetSprite("btn_music_2");
            GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
        }
        else
        {
            PlayerInfo.GetInstance().IsPlaySound = true;
            SoundSprite.SetSprite("btn_music_1");
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
        }
    }
    
    void More()
    {
        Debug.Log("GameMore");
    }

    void CancleBtn()
    {
        // Slides Bar back left and OpenBar back right, reversing OpenBar(), and hides every
        // message panel.
        GameObject.Find("Bar").transform.position = new Vector3(-575, -178, 0);
        GameObject.Find("OpenBar").transform.position = new Vector3(-374,-191, -6);

        foreach(GameObject go in MessageList)
        {
            go.transform.position = new Vector3(18, 450, -3);
        }
    }

    void AboutBtn()
    {
        Debug.Log("About Message");
        ShowMessageBox("About");
    }

    void HightestBtn()
    {
        Debug.Log("Highest Score");
        tk2dTextMesh hightTextMesh = GameObject.Find("HightestTextMesh").GetComponent<tk2dTextMesh>();
        // The text is refreshed before the panel shows, and Commit applies the new string to the
        // mesh.
        hightTextMesh.text = PlayerInfo.GetInstance().GetHightestScore().ToString();
        hightTextMesh.Commit();

        ShowMessageBox("Hightest");
    }

    void StarBtn()
    {
        Debug.Log("StarCount");
        tk2dTextMesh starCountTextMesh = GameObject.Find("StarCountTextMesh").GetComponent<tk2dTextMesh>();
        starCountTextMesh.text = PlayerInfo.GetInstance().GetStartCount().ToString();
        starCountTextMesh.Commit();

        ShowMessageBox("StarCount");
    }

    void RecordBtn()
    {
    }

    void ShowMessageBox(string str)
    {
        // Hides all panels first so only the one named str stays visible; str must name an
        // existing object, or Find returns null.
        foreach (GameObject go in MessageList)
        {
            go.transform.position = new Vector3(18, 450, -3);
        }

        GameObject.Find(str).transform.position = new Vector3(18, 50, -3);
    }

    void OpenBar()
    {
        Debug.Log("open bar");

        // Bar slides 500 units right and OpenBar 100 units left from their CancleBtn positions.
        GameObject.Find("Bar").transform.position = new Vector3(-75, -178, -5);
        GameObject.Find("OpenBar").transform.position = new Vector3(-474, -191, 0);
    }

    public void SettingBtn()
    {
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }
        // Cleared so GameRun and the other dialog buttons stay blocked until Setting.SureBtn sets
        // it again.
        PlayerInfo.GetInstance().bClickFirst = false;
        GameObject.Find("SettingBox").transform.position = new Vector3(0, 0, -2);
    }

    public void ExitBtn()
    {
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }
        PlayerInfo.GetInstance().bClickFirst = false;
        GameObject.Find("ExitBox").transform.position = new Vector3(0, 0, -2);
    }

    public void RankingListBtn()
    {
        if (PlayerInfo.GetInstance().bClickFirst == false)
        {
            return;
        }
        PlayerInfo.GetInstance().bClickFirst = false;
        GameObject.Find("RankingListBox").transform.position = new Vector3(0, 0, -2);
        GameObject.Find("RankingListBox").GetComponent<RankingList>().ShowRankingList();
    }
}
