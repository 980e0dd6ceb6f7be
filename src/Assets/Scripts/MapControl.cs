/*
 * Plays an endless run of road segments that are children of this object. Run gathers them once
 * into MapList, with selection weights taken from each RoadControl's m_difficult, parks them off
 * screen and starts road 0. While IsActive is set, Update swaps in a randomly chosen road whenever
 * the current one reports IsEnd. Each frame it also raises speed in short bursts and adds distance
 * to the shared PlayerInfo journey shown on the speed text.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapControl : MonoBehaviour {
	public List<GameObject> MapList = new List<GameObject>();
	
	protected List<int> MapDifficult = new List<int>();
	
	private int nTotalDifficlut = 0;
	
	public int nMapCount = 6;
	/// <summary>
	/// Cumulative selection thresholds filled by AddMap, one entry per road, with room for 100.
	/// </summary>
	private float []fProbability = new float[100];
	private int m_nCurMap = -1;
	private int m_nNextMap = -1;
	
	public RoadControl m_curRoad = null;
	public float 		m_curRoadSpeed;
	
	private double fTimeUp = 1;
	private double SpeedUpTime = 8;
	private double CurSpeedRate = 30;
	
	private GameObject m_Road = null;
	
	private System.DateTime PreTime;
	private System.DateTime CurTime;
	
	private tk2dTextMesh SpeedText = null;
	private int m_nBlockCount;
	
	public bool IsActive;
	
	/// <summary>
	/// Draws a value in [0,1] and takes the first index whose threshold covers it. It redraws while
	/// that index equals the current map, so no road repeats back to back. For example, weights
	/// 1,1,2 give thresholds 0.25,0.5,1, and a draw of 0.4 picks index 1.
	/// </summary>
	int ChooseMap()
	{
		int nCount = 0;
		int temp = 0;
		
		nCount = MapList.Count;
		do
		{
			float tmp;
			tmp = Random.value;
			for(temp = 0; temp < nCount; temp++)
				if (tmp <= fProbability[temp])
					break;
		}while(m_nCurMap == temp);
		// If the draw exceeds every threshold, the loop ends at nCount, so the last road is used.
		if(temp >= nCount)
			temp = nCount - 1 ;

		Debug.Log("the choose road is " + temp.ToString());
		return temp;
	}
	
	void RunMap()
	{
		m_curRoad.Run();
		m_curRoad.SetSpeed(m_curRoadSpeed);
		m_nBlockCount ++;
		
	}
	
	/// <summary>
	/// Expects nMapCount to equal the number of child roads, since the normalising and summing
	/// loops run over nMapCount entries.
	/// </summary>
	void AddMap()
	{
		Debug.Log("Add Map >>>>>");
		int nCount = 0;
		foreach(Transform child in this.transform)
		{
			GameObject childObj = child.gameObject;
			if(null == childObj)
				continue;
		
			MapList.Add(childObj);
			
			RoadControl tempRoad = childObj.GetComponent<RoadControl>();
			nTotalDifficlut += tempRoad.m_difficult;
			fProbability[nCount] = tempRoad.m_difficult;
			nCount ++;
		}
		
		// If every weight is zero, each road gets an equal share.
		if(nTotalDifficlut == 0)
		{
			for(int i = 0; i < nMapCount; i ++ )
			{
				fProbability[i] = 1.0f / nMapCount;
			}
		}
		else
		{
			for(int i = 0; i < nMapCount; i ++ )
			{
				fProbability[i] = fProbability[i] / nTotalDifficlut;
			}
		}
			
		// Turns shares into running totals. For example, weights 2,1,1 (total 4) become
		// 0.5,0.25,0.25 and then 0.5,0.75,1.0.
		for(int i = 1; i < nMapCount; i ++ )
		{
				fProbability[i] += fProbability[i - 1];
		}
		
		Debug.Log(MapList.Count.ToString() + " " + nTotalDifficlut.ToString());
	}
	
	void InitMap(  )
	{
		
		Debug.Log("InitMap >>>>>>>>>>>");
		m_nCurMap = 0;
		m_Road = MapList[m_nCurMap]; 
		
		m_Road.transform.position = new Vector3(-430, -240, 0);
		m_curRoad = m_Road.GetComponent<RoadControl>();
		
		m_curRoad.SetSpeed(m_curRoadSpeed);
		
		RunMap();
	}
	
	void RundNextRoad()
	{
		// Carries the finishing road's speed into the next road so the pace does not reset.
		m_curRoadSpeed = m_curRoad.m_Speed;
		
		m_nCurMap = ChooseMap();
		
		m_Road = MapList[m_nCurMap];
		// The next road enters at x 430, while the first one starts at -430.
		m_Road.transform.position = new Vector3(430, -240, 0);
		m_curRoad = m_Road.GetComponent<RoadControl>();
		
		RunMap();
		
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(IsActive)
		{
			if(m_curRoad.IsEnd)
			{
				m_curRoad.IsEnd = false;
				RundNextRoad();
			}
			RoadSpeedUp();
			UpRoad();
			
			float dify;
			// Distance grows by speed/100 per second. For example, speed 300 adds 3 per second.
			dify = m_curRoad.m_Speed / 100 * Time.deltaTime;
			PlayerInfo.GetInstance().m_Journey += dify;
			SpeedText.text = ((int)PlayerInfo.GetInstance().m_Journey).ToString();
			SpeedText.Commit();
		}
	}
	
	/// <summary>
	/// Every 6 seconds this resets CurSpeedRate to 0, which opens a speed-up burst in UpRoad.
	/// Because CurSpeedRate starts at 30, no burst happens before the first 6 seconds pass.
	/// </summary>
	void RoadSpeedUp()
	{
		CurTime = System.DateTime.Now;
		if((CurTime - PreTime).TotalSeconds > 6)
		{
			PreTime = CurTime;
			CurSpeedRate = 0;
		}
		
	}
	
	void UpRoad()
	{
		// Each burst adds 0.1 per frame for about ten frames, until the rate passes 1.
		if(CurSpeedRate > 1)
		{
			return;
		}	
		// Above 800 the speed is no longer raised.
		if(m_curRoad.m_Speed > 800)
		{
			return;
		}
		float temp = 0.1f;
		CurSpeedRate += temp;
		m_curRoad.SetSpeed(m_curRoad.m_Speed + temp);
		m_curRoadSpeed = m_curRoad.m_Speed + temp;
	}
	
	public int GetBlockCount()
	{
		return m_nBlockCount;
	}
	
	/// <summary>
	/// Must be called before Update does anything, because it sets SpeedText and m_curRoad.
	/// </summary>
	public void Run(int nSpeed)
	{
		SpeedText = GameObject.Find("SpeedMesh").GetComponent<tk2dTextMesh>();
		
		// The list is filled only on the first Run, so later runs reuse the same roads and
		// weights.
		if(MapList.Count == 0)
			AddMap();
		
		foreach(GameObject map in MapList)
		{
			map.GetComponent<RoadControl>().IsRun = false;
			map.transform.position = new Vector3(2000, -800, 0);
		}
		
		m_nBlockCount = 0;
		PreTime = System.DateTime.Now;
		m_curRoadSpeed = nSpeed;
		InitMap();
		IsActive = true;
	}
	
	public void Stop()
	{
		foreach(GameObject map in MapList)
		{
			map.GetComponent<RoadControl>().IsRun = false;
			map.GetComponent<RoadControl>().IsEnd = false;
			map.transform.position = new Vector3(-1000, -1000, 0);
		}
		
		IsActive = false;
	}
	
	public void OnPause()
	{
		foreach(GameObject map in MapList)
		{
			map.GetComponent<RoadControl>().OnPause();
		}
	}
	
	public void OnResume()
	{
		foreach(GameObject map in MapList)
		{
			map.GetComponent<RoadControl>().OnResume();
		}
	}
}
