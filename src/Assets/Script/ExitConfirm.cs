using UnityEngine;

public class ExitConfirm : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ExitConfirmBtn()
    {
        Debug.Log("Exit Game");
        Application.Quit();
    }

    public void ExitCancleBtn()
    {
        PlayerInfo.GetInstance().bClickFirst = true;
        GameObject.Find("ExitBox").transform.position = new Vector3(0, -800, -2);
        
    }
}
