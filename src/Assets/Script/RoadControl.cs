/*
 * Scrolls a map segment left at m_Speed units per second while IsRun is true, and parks it at
 * (-1000, -1000) once it passes x = -fMapLen - 400. IsEnd turns true once x reaches -fMapLen +
 * 400, and both flags clear when the segment is parked. At Start it records stars and the world
 * positions of speed-up, jump and bigger items. Every Run after the first shows those stars again
 * and creates new item prefabs at the recorded spots. OnPause and OnResume stop and restart all of
 * Update's work.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadControl : MonoBehaviour 
{
    protected Transform m_transform = null;

    public float m_Speed = 200; //移動スピード
    public int m_difficult = 10;//難易度
    /// <summary>
    /// With 2560 the thresholds are -2560 + 400 = -2160 for IsEnd and -2560 - 400 = -2960 for
    /// parking.
    /// </summary>
    private float fMapLen = 2560;
    protected List<Vector3> PosList = new List<Vector3>();

    protected List<Transform> StarList = new List<Transform>();
    protected struct ToolPos
    {
        public int Type;
        public Vector3 Pos;
    };
    protected List<ToolPos> ToolList = new List<ToolPos>();

    public bool IsEnd = false;
    public bool IsRun = false;
    /// <summary>
    /// The first Run uses the items already placed in the scene, so only later runs rebuild them.
    /// </summary>
    protected bool IsFisst = true;
    public Transform m_Star;
    public Transform m_SpeedUp;
    public Transform m_JumpCon;
    public Transform m_Bigger;
    private bool IsPause = false;
    // Use this for initialization
    void Start () 
	{
        IsPause = false;
        m_transform = transform;

        RecordPosForStar();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (IsPause == true)
        {
            return;
        }

        if (IsEnd == false)
        {
            // The IsEnd guard makes this fire once per pass rather than every frame past -2160.
            if (m_transform.position.x <= -fMapLen + 400)
            {
                Debug.Log("Next Map >>>");
                IsEnd = true;
            }
        }

        // This runs even when IsRun is false. Parking at x = -1000, which lies above -2960, keeps
        // it from firing again on the next frame.
        if (m_transform.position.x <= -fMapLen - 400)
        {
            Debug.Log("Move to position >>>");
            IsRun = false;
            IsEnd = false;
            m_transform.position = new Vector3(-1000, -1000, 0);
        }

        if (IsRun == true)
        {
            m_transform.Translate(new Vector3(-m_Speed * Time.deltaTime, 0, 0)); //ラグ対策のために、Time.deltaTimeを乗じる
        }
	}

    public void SetSpeed(float fSpeed)
    {
        m_Speed = fSpeed;
    }

    public void Run()
    {
        IsRun = true;

        if (IsFisst == true)
        {
            IsFisst = false;
        }
        else
        {
            ReBuildStar();
        }
    }

    /// <summary>
    /// Only objects exactly four levels below the segment are inspected, and tagged objects at
    /// other depths are ignored. Stars are kept as transforms for reuse, while items are stored
    /// only by kind and position.
    /// </summary>
    protected void RecordPosForStar()
    {
        foreach (Transform child1 in m_transform)
        {
            foreach (Transform child2 in child1)
            {
                foreach (Transform child3 in child2)
                {
                    foreach (Transform child4 in child3)
                    {
                        if (child4.tag.CompareTo("Star") == 0)
                        {
                            StarList.Add(child4);
                        }
                        else if (child4.tag.CompareTo("SpeedUp") == 0)
                        {
                           ToolPos tmp = new ToolPos();
                            tmp.Type = (int)PlayerInfo.ToolType.Speed;
                            tmp.Pos = child4.transform.position;
                            ToolList.Add(tmp);
                        }
                        else if (child4.tag.CompareTo("JumpCon") == 0)
                        {
                            ToolPos tmp = new ToolPos();
                            tmp.Type = (int)PlayerInfo.ToolType.JumpCount;
                            tmp.Pos = child4.transform.position;
                            ToolList.Add(tmp);
                        }
                        else if (child4.tag.CompareTo("Bigger") == 0)
                        {
                            ToolPos tmp = new ToolPos();
                            tmp.Type = (int)PlayerInfo.ToolType.Bigger;
                            tmp.Pos = child4.transform.position;
                            ToolList.Add(tmp);
                        }

                    }
                }
            }
        }
    }

    protected void ReBuildStar()
    {
        foreach (Transform star in StarList)
        {
            star.gameObject.GetComponent<star>().Show();
        }

        foreach (ToolPos tool in ToolList)
        {
            Transform tra = null;
            switch(tool.Type)
            {
                case (int)PlayerInfo.ToolType.Speed:
                    tra = Instantiate(m_SpeedUp);
                    break;
                case (int)PlayerInfo.ToolType.JumpCount:
                    tra = Instantiate(m_JumpCon);
                    break;
                case (int)PlayerInfo.ToolType.Bigger:
                    tra = Instantiate(m_Bigger);
                    break;
            }

            // The new object has no parent yet, so this sets its world position. Assigning the
            // parent afterwards keeps that world position.
            tra.localPosition = tool.Pos;
            tra.parent = m_transform;
        }
    }

    public void OnPause()
    {
        IsPause = true;
    }

    public void OnResume()
    {
        IsPause = false;
    }
}
