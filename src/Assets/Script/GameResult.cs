/*
 * On scene start, shows the finished run's score and journey length, and switches the backdrop to
 * the highest_score sprite when the score beats the first stored record. It then passes the result
 * and the collected stars to PlayerInfo.
 */
using UnityEngine;

public class GameResult : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        int[] Record = PlayerInfo.GetInstance().GetRecord(2);
        int nCurScore = PlayerInfo.GetInstance().GetResult();
        // This comparison runs before AddReslut is called below.
        if (nCurScore > Record[0])
        {
            GameObject.Find("ResBack").GetComponent<tk2dSprite>().SetSprite("highest_score");
        }

        tk2dTextMesh scoreText = GameObject.Find("ScoreTextMesh").GetComponent<tk2dTextMesh>();
        scoreText.text = nCurScore.ToString();
        scoreText.Commit();

        tk2dTextMesh lenText = GameObject.Find("RoadLen").GetComponent<tk2dTextMesh>();
        lenText.text = ((int)PlayerInfo.GetInstance().m_Journey).ToString();
        lenText.Commit();

        PlayerInfo.GetInstance().AddReslut();
        PlayerInfo.GetInstance().AddStarCount(PlayerInfo.GetInstance().m_curStarCount);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
