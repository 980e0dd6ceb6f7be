/*
 * Cycles the level through three map and background pairs in the order Spring, Winter, DryLand,
 * then back to Spring. Start finds the six scene objects by name and starts Spring. Each Update
 * compares the current map's block count with a randomly drawn target; once the count passes it,
 * the camera shakes, the "Front" object sweeps across, the road speed is carried over and the next
 * map takes over. Each UseMap method draws a new target, runs its MapControl, stops the other two
 * and shows only its own background. Pause and resume go to whichever map is current.
 */
using UnityEngine;

public class MapChange : MonoBehaviour {
	private enum MapStatus
	{
		Spring,
		Winter,
		DryLand,
	};
	/// <summary>
	/// Minimum block target; GetMapBlockCount adds a random 0 to 10 on top of it.
	/// </summary>
	private int m_BaseBlock = 4;
	private int m_nMapBlockCount;
	
	private GameObject MapSpring = null;
	private GameObject MapWinter = null;
	private GameObject MapDryLand = null;
	
	private GameObject BGSpring = null;
	private GameObject BGWinter = null;
	private GameObject BGDryLand = null;
	
	public  GameObject CurMap = null; 
	
	private MapStatus m_MapStatus;
	
	/// <summary>
	/// Speed handed to the first map; later maps get the speed read from the outgoing map.
	/// </summary>
	private int m_RoadSpeed = 450;
	
	// Use this for initialization
	void Start () {
		
		MapSpring = GameObject.Find("MapSpring");
		MapWinter = GameObject.Find("MapWinter");
		MapDryLand = GameObject.Find("MapDryLand");
		
		BGSpring = GameObject.Find("SpringPlane");
		BGWinter = GameObject.Find("WinterPlane");
		BGDryLand = GameObject.Find("DryLandPlane");
		
		UseMapSpring();
		
	}
	
	// Update is called once per frame
	void Update () {
		int curCount = CurMap.GetComponent<MapControl>().GetBlockCount();
		Debug.Log(string.Format("block >>>> {0} {1}", m_nMapBlockCount, curCount));
		// Strictly greater, so the switch happens only after the count has passed the target.
		if(curCount > m_nMapBlockCount)
		{
				
			Debug.Log("ChangeMap >>>>>>>>>>>>>");
			GameObject cameraObj = GameObject.Find("tk2dCamera");
		        iTween.ShakePosition(cameraObj, iTween.Hash("x", 4, "y", 4, "z", 0, "time", 2));
			
			
			GameObject frontObj = GameObject.Find("Front");
			frontObj.transform.position = new Vector3(540, 0, -20);
			iTween.MoveTo(frontObj, new Vector3(-1040, 0, -20), 2.0f);
			
			// Read before switching so the next map starts at the speed the current road had
			// reached, not back at 450.
			m_RoadSpeed = (int)CurMap.GetComponent<MapControl>().m_curRoadSpeed;
			if(m_MapStatus == MapStatus.Spring)
			{
				UseMapWinter();
			}
			else if(m_MapStatus == MapStatus.Winter)
			{
				UseMapDryLand();
			}
			else
			{
				UseMapSpring();
			}
		}
	}
	
	int GetMapBlockCount()
	{
		
		    	// Random.value lies between 0 and 1 inclusive, so extBlock is 0 to 10 and the
		    	// target 4 to 14; a value of 0.37 gives 3 and a target of 7.
		    	int extBlock = (int)(Random.value * 10); 
		    	m_nMapBlockCount = m_BaseBlock + extBlock;
			
		return m_nMapBlockCount; 
		
	}
	
	void UseMapSpring()
	{
		GetMapBlockCount();
		CurMap = MapSpring;
		
		m_MapStatus = MapStatus.Spring;
		MapSpring.GetComponent<MapControl>().Run(m_RoadSpeed);
		
		BGSpring.SetActive(true);
		BGWinter.SetActive(false);
		BGDryLand.SetActive(false);
		
		MapWinter.GetComponent<MapControl>().Stop();
		MapDryLand.GetComponent<MapControl>().Stop();
	}	
	
	void UseMapWinter()
	{
		GetMapBlockCount();
		CurMap = MapWinter;
		
		m_MapStatus = MapStatus.Winter;
		BGSpring.SetActive(false);
		BGWinter.SetActive(true);
		BGDryLand.SetActive(false);
		MapWinter.GetComponent<MapControl>().Run(m_RoadSpeed);
		
		MapSpring.GetComponent<MapControl>().Stop();
		MapDryLand.GetComponent<MapControl>().Stop();
	}	
	
	void UseMapDryLand()
	{
		GetMapBlockCount();
		CurMap = MapDryLand;
		
		m_MapStatus = MapStatus.DryLand;
		BGSpring.SetActive(false);
		BGWinter.SetActive(false);
		BGDryLand.SetActive(true);
		MapDryLand.GetComponent<MapControl>().Run(m_RoadSpeed);
		
		MapWinter.GetComponent<MapControl>().Stop();
		MapSpring.GetComponent<MapControl>().Stop();
	}	
	
	public void OnPause()
	{
		CurMap.GetComponent<MapControl>().OnPause();
	}
	
	public void OnResume()
	{
		CurMap.GetComponent<MapControl>().OnResume();
	}
}
