/*
 * Applies the saved audio toggles once the scene starts. The AudioSource on the object named Sound
 * is the background track, and the AudioSource on each of its children is set by both checks
 * below.
 */
using UnityEngine;

public class GameSound : MonoBehaviour {
	protected GameObject ObjSound;
	// Use this for initialization
	void Start () {
		ObjSound = GameObject.Find("Sound");
		// The background source is started only when sound is on. When sound is off it is muted
		// and never started.
		if(PlayerInfo.GetInstance().IsPlaySound)
		{
			GameObject backSound = GameObject.Find("Sound");
			backSound.GetComponent<AudioSource>().volume = 1f;
			backSound.GetComponent<AudioSource>().Play();
			foreach(Transform trans in backSound.transform)
			{
				trans.GetComponent<AudioSource>().volume = 1f;
			}
		}
		else
		{
			GameObject backSound = GameObject.Find("Sound");
			backSound.GetComponent<AudioSource>().volume = 0f;
			foreach(Transform trans in backSound.transform)
			{
				trans.GetComponent<AudioSource>().volume = 0f;
			}
		}
		
		// Runs after the background block, so this setting wins for the child sources. For
		// example, with sound on and effects off, the children end at volume 0.
		if(PlayerInfo.GetInstance().IsPlayEffect)
		{
			GameObject backSound = GameObject.Find("Sound");
			foreach(Transform trans in backSound.transform)
			{
				trans.GetComponent<AudioSource>().volume = 1f;
			}
		}
		else
		{
			GameObject backSound = GameObject.Find("Sound");
			foreach(Transform trans in backSound.transform)
			{
				trans.GetComponent<AudioSource>().volume = 0f;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
