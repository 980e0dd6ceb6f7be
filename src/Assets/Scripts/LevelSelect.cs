using UnityEngine;

public class LevelSelect : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Level1()
	{
		Application.LoadLevel("Level1");
		
	}
	
	void Level2()
	{
		
		Application.LoadLevel("Level2");
	}
	
	void Level3()
	{
	}
	
	void GoMain()
	{
		Application.LoadLevel("GameStart");
	}
}
