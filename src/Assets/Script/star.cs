/*
 * A collectible star. Touching it plays the SoundStar clip and tweens it over three seconds to
 * (-350,205,-2) while spinning, then hides its renderer. Show puts it back where Start found it.
 */
using UnityEngine;

public class star : MonoBehaviour
{
    protected Transform m_transform = null;
    private AudioSource m_getStar = null;
    private Vector3 m_StarPos = new Vector3();

    // Use this for initialization
    void Start ()
    {
        m_transform = transform;
        m_transform.position = new Vector3(m_transform.position.x, m_transform.position.y, -1);
        m_getStar = GameObject.Find("SoundStar").GetComponent<AudioSource>();
        // Saved after z is forced to -1, so Show restores that depth too.
        m_StarPos = m_transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        m_getStar.Play();
        iTween.MoveTo(gameObject, iTween.Hash("x", -350,"y", 205,"z", -2,"time", 3, "onComplete", "Delete")); 
        iTween.RotateBy(gameObject, iTween.Hash("z", 10));
   }

    public void Delete()
    {
        // Only the renderer is disabled; the object stays active.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }

    public void Show()
    {
        m_transform.localPosition = m_StarPos;
        gameObject.GetComponent<MeshRenderer>().enabled = true;
    }
}
