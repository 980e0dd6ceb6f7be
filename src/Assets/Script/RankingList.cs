/*
 * Fills and closes the ranking dialog; closing also sets bClickFirst so the menu buttons work
 * again.
 */
using UnityEngine;

public class RankingList : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void RankingListConfirmBtn()
    {
        PlayerInfo.GetInstance().bClickFirst = true;
        GameObject.Find("RankingListBox").transform.position = new Vector3(0, -800, -2);
    }

    public void ShowRankingList()
    {
       int[] recordDataList = PlayerInfo.GetInstance().GetRecord(5);
       // Writes the i-th record to Rank{i+1}TextMesh, so a 5-entry array fills Rank1TextMesh
       // through Rank5TextMesh, and each of those objects must exist.
       for (int i = 0, j = recordDataList.Length; i < j; ++i)
       {
           string name = string.Format("Rank{0}TextMesh", (i + 1));
           tk2dTextMesh rankTextMesh = GameObject.Find(name).GetComponent<tk2dTextMesh>();
           rankTextMesh.text = recordDataList[i].ToString();
           rankTextMesh.Commit();
       }
    }
}
