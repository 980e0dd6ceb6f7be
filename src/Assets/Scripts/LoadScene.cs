/*
 * Shows a loading screen while Level2 loads asynchronously, writing the load percent to a text
 * mesh and moving the Player object along with it each frame.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
	
	AsyncOperation async;
	int progress;
	private tk2dTextMesh LoadProgress = null;
	private GameObject Player;
	
	// Use this for initialization
	void Start () {
		// StartCoroutine runs loadScene up to its first yield right away, so async is set before
		// the first Update reads it.
		StartCoroutine(loadScene());
		LoadProgress = GameObject.Find("LoadTextMesh").GetComponent<tk2dTextMesh>();
		LoadProgress.text = "1%";
		LoadProgress.Commit();
		Player = GameObject.Find("Player");
	}
	
	void Update() {
		progress = (int)(async.progress * 100);
		LoadProgress.text = progress.ToString();
		LoadProgress.Commit();
		// Moves x from -422 at 0% to 378 at 100%. For example, 50 gives -22.
		Player.transform.position = new Vector3(-422 + progress * 8, 66, 0);
	}
	
	IEnumerator loadScene() {	
		async = Application.LoadLevelAsync("Level2");
		yield return async;
	}
}
