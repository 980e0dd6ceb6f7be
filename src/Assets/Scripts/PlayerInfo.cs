/*
 * Lazily created shared holder of player progress and settings. Star count, free chances and a
 * space-separated score history are stored in PlayerPrefs. On the first construction on a device
 * it seeds five free chances. A run's score is the journey as an integer plus two per star
 * collected.
 */
using UnityEngine;

public class PlayerInfo {
	
	public enum ToolType
	{
		Speed,
		JumpCount,
		Bigger,
	};
	
	private static PlayerInfo _playerinfo = null;
	
	public static PlayerInfo GetInstance()
	{
		if(_playerinfo == null)
		{
			_playerinfo = new PlayerInfo();
		}
		return _playerinfo;
	}
	
	public int m_curStarCount;
	
	public int m_nHightestScore;
	
	public int m_nStarCount;
	
	public float m_Journey;
	
	public int m_nFreeChance;
	
	public bool IsPlaySound = true;
	
	public bool IsPlayEffect = true;
	
	public string m_ScoreRecord = string.Empty;

	
	public bool bClickFirst = true;
	public bool bClickSec = true;
	public bool bClickTre = true;
	
	private PlayerInfo()
	{
		// IsFirstTime clears its flag as it checks it, so the seeding happens only once per
		// PlayerPrefs store.
		if(IsFirstTime())
		{
			PlayerPrefs.SetInt("FreeChance", 5);
		}
	}
	
	/// <summary>
	/// Returns the largest score in the history, or 0 if the history is empty. It does not read the
	/// HightestScore key.
	/// </summary>
	public int GetHightestScore()
	{
		return GetRecord(1)[0];
	}
	
	public void SetHightestScore()
	{
		PlayerPrefs.SetInt("HightestScore", m_nHightestScore);
	}
	
	
	public void SetStarCount(int StarCount)
	{
		m_nStarCount = StarCount;
		PlayerPrefs.SetInt("StarCount", m_nStarCount);
	}
	
	public int GetStartCount()
	{
		// Falls back to the current field value when the key is absent.
		m_nStarCount = PlayerPrefs.GetInt("StarCount", m_nStarCount);
		return m_nStarCount;
	}
	
	public void AddStarCount(int StarCount)
	{
		// Builds on the stored count and ignores the field's current value.
		m_nStarCount = PlayerPrefs.GetInt("StarCount", 0);
		m_nStarCount += StarCount;
		PlayerPrefs.SetInt("StarCount", m_nStarCount);
	}
	
	public int GetResult()
	{
		int Result = 0;
		
		// For example, a journey of 123.7 with 5 stars gives 133.
		Result = (int)m_Journey + m_curStarCount * 2;
		
		return Result;
	}
	
	public void AddReslut()
	{           
		AddRecord((int)m_Journey + m_curStarCount * 2);
	}
	
	private void AddRecord(int Score)
	{
		m_ScoreRecord = PlayerPrefs.GetString("Record", string.Empty);
		
		if(m_ScoreRecord == string.Empty)
		{
			m_ScoreRecord = string.Format("{0}", Score.ToString());
		}
		else 
		{
			// Appends to the history. For example, "120 95" plus 80 becomes "120 95 80".
			m_ScoreRecord = string.Format("{0} {1}", m_ScoreRecord, Score.ToString());
		}
		
		PlayerPrefs.SetString("Record", m_ScoreRecord);
	}
	
	public int[] GetRecord(int nCount)
	{
		m_ScoreRecord = PlayerPrefs.GetString("Record", m_ScoreRecord);
		if(m_ScoreRecord.Length ==0 )
		{
			int[] IntResult = new int[1];
			IntResult[0] = 0;
			return IntResult;
		}
			
		// Parses the history, sorts it ascending, then copies from the top to return the best
		// nCount scores in descending order. For example, "120 95 80" with nCount 2 gives 120,95.
		// If nCount is larger than the history, it is capped at the history size.
		string[] ScoreArr = m_ScoreRecord.Split(' ');
		
		int Size = ScoreArr.Length;
		
		int[] IntArr = new int[Size];
		for(int i = 0; i < Size; i ++)
		{
			IntArr[i] = int.Parse(ScoreArr[i]);
		}
		
		System.Array.Sort(IntArr);
		
		if(nCount > Size)
			nCount = Size;
		int[] ResultArr = new int[nCount];
		int posArr = 0;
		for(int i = Size - 1; i >= Size - nCount; i --)
		{
			ResultArr[posArr] = IntArr[i];
			posArr ++;
		}
		
		return ResultArr;
	}
	
	private bool IsFirstTime()
	{
		int num;
		
		num = PlayerPrefs.GetInt("IsFirstTime", 1);
		if(num == 1)
		{
			PlayerPrefs.SetInt("IsFirstTime", 0);
			return true;
		}
		
		return false;
		
	}
	
	public int GetFreeChance()
	{
		m_nFreeChance = PlayerPrefs.GetInt("FreeChance", 0);
		return m_nFreeChance;
	}
	
	public void SubFreeChance() 
	{
		// Writes the field minus one, so GetFreeChance must have loaded the field first.
		PlayerPrefs.SetInt("FreeChance", m_nFreeChance - 1);
	}
	
}
