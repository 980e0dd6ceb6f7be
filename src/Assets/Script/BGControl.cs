/*
 * Scrolls the objects named BG1 and BG2 left at m_moveSpeed units per second, and wraps each one
 * back to the right after it passes -800.
 */
using UnityEngine;

public class BGControl : MonoBehaviour 
{
    public float m_moveSpeed = 0.0f;
    GameObject BG1 = null;
    GameObject BG2 = null;
	// Use this for initialization
	void Start ()
    {
        BG1 = GameObject.Find("BG1");
        BG2 = GameObject.Find("BG2");
	}
	
	// Update is called once per frame
	void Update ()
    {
        BG2.transform.Translate(Vector3.left * m_moveSpeed * Time.deltaTime);
        BG1.transform.Translate(Vector3.left * m_moveSpeed * Time.deltaTime);

        // A jump of 1600 means an object reaching x = -803 moves to 797.
        if (BG1.transform.position.x <= -800)
        {
            BG1.transform.Translate(Vector3.right * 1600);
        }

        if (BG2.transform.position.x <= -800)
        {
            BG2.transform.Translate(Vector3.right * 1600);
        }
	}
}
