using UnityEngine;

public class test : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Debug.Log(PlayerInfo.GetInstance().GetHightestScore().ToString());
        Debug.Log(PlayerInfo.GetInstance().GetStartCount().ToString());
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
