using UnityEngine;

public class setpos : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
        Debug.Log("Position");
        iTween.MoveBy(gameObject, iTween.Hash("y", 3, "easeType", "easeInExpo", "loopType", "none"));
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
