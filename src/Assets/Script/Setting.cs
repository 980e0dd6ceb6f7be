/*
 * Backs the settings dialog. Start makes the music and effect check sprites and the Sound
 * AudioSource match PlayerInfo's flags. Each toggle button flips one flag and updates its sprite,
 * with box for on and x for off.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // The sound state lives in PlayerInfo, so music is started or stopped here to match the
        // stored flag.
        if (PlayerInfo.GetInstance().IsPlaySound == true)
        {
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
            GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
        }
        else
        {
            GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
            GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
        }

        // Only the sprite is set; no audio source is tied to effects here.
        if (PlayerInfo.GetInstance().IsPlayEffect == true)
        {
            GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
        }
        else
        {
            GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void IsStopMusicBtn()
    {
        Debug.Log("Sound");
        // The same flip as GameStart.Sound, shown with box and x sprites instead.
        if (PlayerInfo.GetInstance().IsPlaySound == true)
        {
            GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
            GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
            PlayerInfo.GetInstance().IsPlaySound = false;
        }
        else
        {
            GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
            PlayerInfo.GetInstance().IsPlaySound = true;
        }
    }

    public void IsStopEffectBtn()
    {
        Debug.Log("Effect");
        if (PlayerInfo.GetInstance().IsPlayEffect == true)
        {
            GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
            PlayerInfo.GetInstance().IsPlayEffect = false;
        }
        else
        {
            GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
            PlayerInfo.GetInstance().IsPlayEffect = true;
        }
    }

    public void SureBtn()
    {
        // Re-enables the menu buttons that SettingBtn locked, then parks the dialog at y -800.
        PlayerInfo.GetInstance().bClickFirst = true;
        GameObject.Find("SettingBox").transform.position = new Vector3(0,-800,-2);
    }
}
