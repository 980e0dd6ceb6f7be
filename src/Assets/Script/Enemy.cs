/*
 * Sets an enemy patrolling: Start picks a 40-unit ping-pong iTween move along x or y from
 * m_nActonType, then moves the object to depth z = -4.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    GameObject m_gameObject = null;
    public int m_nActonType = 0;//0:horizon, 1:vertical

	// Use this for initialization
	void Start ()
    {
        m_gameObject = gameObject;
        SetAction();
        m_gameObject.transform.position = new Vector3(m_gameObject.transform.position.x, m_gameObject.transform.position.y, -4);
	}

    void SetAction()
    {
        // Any type other than 0 or 1 starts no tween, so the enemy stays still.
        switch(m_nActonType)
        {
            case 0:
                iTween.MoveBy(gameObject, iTween.Hash("x", 40, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
                break;
            case 1:
                iTween.MoveBy(gameObject, iTween.Hash("y", 40, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
                break;
        }

    }
}
