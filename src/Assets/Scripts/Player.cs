/*
 * Drives the runner character: touch or W jumps, and tagged collisions collect stars, start timed
 * power-ups or end the run. Per-frame helpers count those power-ups down, update animation and
 * shadow, and detect falling off the left edge. While IsPause is set, Update skips all of this.
 * Losing stores the star count in PlayerInfo, shows the lose menu, deactivates the current map and
 * pauses both the player and MapChange.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	//Define status of player
	protected Transform m_transform;
	/// <summary>
	/// Goes from TouchGround to JumpOnce on the first jump and to InSky on the second. Only a
	/// collision or the JumpCon power-up sets it back, so at most two jumps happen before landing.
	/// </summary>
	private enum JumpStatus
	{
		TouchGround,
		JumpOnce,
		InSky,
	};
	
	/// <summary>
	/// Cooldown that counts down each frame; after a jump it is set to m_jumpTime, so holding the
	/// key cannot fire both jumps in consecutive frames.
	/// </summary>
	private float m_culJumTime;
	public float m_jumpTime = 0.3f;
	private JumpStatus PlayerJumpStatus;
	private bool bTouchGround = true;
	
	public int m_lifeTime;
	public int m_starCount;
	public float m_speed;
	
	private tk2dTextMesh m_starMesh;
	private tk2dTextMesh m_lifeMesh;
	private tk2dTextMesh m_speedMesh;
	
	//****************Player Mode*******************
	private tk2dSpriteAnimator m_playerAnima = null;
	private enum PlayerStatus
	{
		Stand,
		Run,
		Jump,
	};
	
	private PlayerStatus m_playerStatus = PlayerStatus.Stand; 
	
	//*************Speed up ************
	private bool IsSpeedUp;
	
	private float fPreSpeed;
	/// <summary>
	/// Power-up and respawn durations in seconds, each reset to its start value when it runs out.
	/// </summary>
	private float m_speedUpTime = 8;
	
	//***********Joump consecutive ***********
	private bool IsJumpCon;
	
	private float m_jumpConTime = 8;

	private AudioSource m_audioJump;
	
	private RoadControl road;
	
	private bool IsBigger;
	
	private float m_bigger = 8;
	
	private bool IsDetectDown;
	
	private float fPreY;
	
	private float fNowY;
	
	private float ALiveTime = 6;
	
	public bool IsALiveTime;
	// Use this for initialization
	void Start () {
		m_culJumTime = 0;
		m_transform = transform;
		
		m_playerAnima = GetComponent<tk2dSpriteAnimator>();
		m_playerStatus = PlayerStatus.Stand;
		m_playerAnima.Play("Stand");
		
		m_audioJump = GameObject.Find("SoundJump").GetComponent<AudioSource>();
		
			m_starMesh = GameObject.Find("StarMesh").GetComponent<tk2dTextMesh>();
		
		PlayerInfo.GetInstance().m_Journey = 0;
		
		IsPause = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsPause)
			return;
		PlayerControl();
		SpeedUp();
		JumpCon();
		Bigger();
		DetectDown();
		ShowShadow();
		ALiveTiemDown();
		IsPlayerOutScreen();
	}
	
	protected void PlayerControl()
	{
		m_culJumTime -= Time.deltaTime;
		if(m_culJumTime <= 0 && PlayerJumpStatus != JumpStatus.InSky)
		{
			if(Input.touchCount > 0 || Input.GetKey(KeyCode.W))
			{
				Vector3 ForceVec = new Vector3();
				if(PlayerJumpStatus == JumpStatus.TouchGround)
				{
					Rigidbody playerRig = GetComponent<Rigidbody>();
					// The first jump sets vertical velocity to 800 and the air jump to 700,
					// keeping horizontal and depth velocity.
					playerRig.velocity = new Vector3(playerRig.velocity.x, 800, playerRig.velocity.z);
					PlayerJumpStatus = JumpStatus.JumpOnce;
					
					ForceVec = m_transform.position;
					float tempHigh = GetComponent<BoxCollider>().size.y;
					// Half the collider height puts the smoke at the player's feet.
					ForceVec.y -= tempHigh / 2;
					GameObject effectObj = GameObject.Find("PlayerEffect");
					effectObj.transform.position = ForceVec;
					effectObj.GetComponent<tk2dSpriteAnimator>().Play("Smoke");
				}
				else if(PlayerJumpStatus == JumpStatus.JumpOnce)
				{
					Rigidbody playerRig = GetComponent<Rigidbody>();
					playerRig.velocity = new Vector3(playerRig.velocity.x, 700, playerRig.velocity.z);
					PlayerJumpStatus = JumpStatus.InSky;
				}
				
				bTouchGround = false;
				m_culJumTime = m_jumpTime;
				m_playerAnima.Play("Jump");
				m_playerStatus = PlayerStatus.Jump;
				m_audioJump.Play();
				
				// Lets DetectDown switch to the falling animation once height starts to drop.
				IsDetectDown = true;
				fNowY = ForceVec.y;
				fPreY = ForceVec.y;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag.CompareTo("Star") == 0)
		{
			m_starCount ++;
			m_starMesh.text = m_starCount.ToString();
			m_starMesh.Commit();
			
			// Stars return early so they are not treated as a landing.
			return;
		}
		
		if(collision.collider.tag.CompareTo("SpeedUp") == 0)
		{
			Debug.Log("加速");
			RoadControl curMap = GameObject.Find("Map").GetComponent<MapChange>().CurMap.GetComponent<MapControl>().m_curRoad;
			// The pre-boost speed is saved only on the first pickup, so a second pickup during a
			// boost does not store 800 as the normal speed.
			if(!IsSpeedUp)
			{
				fPreSpeed = curMap.m_Speed;
			}
			IsSpeedUp = true;
			Destroy(collision.gameObject);
		}
		
		if(collision.collider.tag.CompareTo("JumpCon") == 0)
		{
			Debug.Log("JumpCon");
			IsJumpCon = true;
			Destroy(collision.gameObject);
		}
		
		if(collision.collider.tag.CompareTo("Bigger") == 0)
		{
			Debug.Log("Player is Bigger");
			IsBigger = true;
			Destroy(collision.gameObject);
			
			iTween.ScaleTo(gameObject, new Vector3(1.4f, 1.4f,1), 2);
		}
		// A hit while enlarged only shrinks the player. During the respawn window it sends the
		// player back to the start point. Otherwise the run is lost.
		if(collision.collider.tag.CompareTo("Enemy") == 0)
		{
			if(IsBigger)
			{
				iTween.ScaleTo(gameObject, new Vector3(1, 1, 0), 2);
				IsBigger = false;
				m_bigger = 8;
				return;
			}	
			if(IsALiveTime)
			{
				PlayerALive();
				return ;
			}
			
			PlayerInfo.GetInstance().m_curStarCount = m_starCount;
			
			ALiveBox();
		}
		if(collision.collider.tag.CompareTo("BottomBoard") == 0)
		{
			if(IsALiveTime)
			{
				PlayerALive();
				return ;
			}
			
			PlayerInfo.GetInstance().m_curStarCount = m_starCount;
			ALiveBox();
			return ;
		}
		// Any collision that reaches here, including the power-up pickups above, counts as landing
		// and resets the jump state.
		if(m_playerStatus != PlayerStatus.Run)
		{
			Debug.Log("RunGame");
			PlayerJumpStatus = JumpStatus.TouchGround;
			bTouchGround = true;
			m_playerAnima.Play("Run");
			m_playerStatus = PlayerStatus.Run;
		}
	}
	//加速
	void SpeedUp()
	{
		if(!IsSpeedUp)
			return ;
		  
		// Every frame of the boost forces 800 onto each running road; after 8 seconds the saved
		// speed is put back on the roads running at that moment.
		System.Collections.Generic.List<GameObject> MapList = GameObject.Find("Map").GetComponent<MapChange>().CurMap.GetComponent<MapControl>().MapList;
		 
		
		foreach(GameObject map in MapList)
		{
			if(!map.GetComponent<RoadControl>().IsRun)
				continue;
			
			map.GetComponent<RoadControl>().SetSpeed(800);
		}
		 
		m_speedUpTime -= Time.deltaTime;
		if(m_speedUpTime <= 0)
		{
			IsSpeedUp = false;
			m_speedUpTime = 8;
			
			foreach(GameObject map in MapList)
			{
				if(!map.GetComponent<RoadControl>().IsRun)
				continue;
				map.GetComponent<RoadControl>().SetSpeed(fPreSpeed);
			}
			
		}
	}
	
	//连续跳跃
	void JumpCon()
	{
		if(!IsJumpCon)
			return ;
		
		// Forcing JumpOnce every frame keeps the InSky check from ever blocking, so each press
		// gives another air jump for 8 seconds.
		bTouchGround = true;
		PlayerJumpStatus = JumpStatus.JumpOnce;
		
		m_jumpConTime -= Time.deltaTime;
		if(m_jumpConTime <= 0)
		{
			m_jumpConTime = 8;
			IsJumpCon = false;
		}
	}
	
	void Bigger()
	{
		if(!IsBigger)
		{
			return ;
		}
		m_bigger -= Time.deltaTime;
		
		if(m_bigger <= 0)
		{
			
			iTween.ScaleTo(gameObject, new Vector3(1, 1,0), 2);
			IsBigger = false;
			m_bigger = 8;
			
		}
	}
	
	void DetectDown()
	{
		if(!IsDetectDown)
		{
			return ;
		}
		
		fNowY = m_transform.position.y;
		// Compares against last frame's height; the first drop switches to JumpDown and turns
		// detection off until the next jump.
		if(fNowY < fPreY)
		{
			m_playerAnima.Play("JumpDown");
			m_playerStatus = PlayerStatus.Jump;
			IsDetectDown = false;
		}
		
		fPreY = fNowY;
	}
	
	void ShowShadow()
	{
		if(m_playerStatus == PlayerStatus.Run)
		{
			Vector3 ForceVec = new Vector3();
			ForceVec = m_transform.position;
			float tempHigh = GetComponent<BoxCollider>().size.y;
			ForceVec.y -= tempHigh / 2;
			if(IsBigger)
			{
				// BoxCollider.size is in local space and does not grow with the scale-up, so the
				// shadow is lowered by hand while enlarged.
				ForceVec.y -= 30;
			}
			
			GameObject shadowObj = GameObject.Find("PlayerShadow");
			shadowObj.transform.position = ForceVec;
			
			
			
			return;
		}
		
		// Parks the shadow far below the view whenever the player is not running.
		GameObject.Find("PlayerShadow").transform.position = new Vector3(0, -800, -1);
	}
	
	private bool IsPause;	
	
	/// <summary>
	/// Shows the lose menu with the star count, stops the music and deactivates the current map.
	/// Then it starts the menu's countdown and pauses both the player and the maps.
	/// </summary>
	public void ALiveBox()
	{
		Debug.Log("Alive box");
		
		tk2dTextMesh StarTextMesh = GameObject.Find("LoseStarCountTextMesh").GetComponent<tk2dTextMesh>(); 
		StarTextMesh.text = m_starCount.ToString();
		StarTextMesh.Commit();
		
		GameObject.Find("LoseMenu").transform.position = new Vector3(0, 0, -4);
		GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
		
		
		
		GameObject failmap = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
		failmap.GetComponent<MapControl>().IsActive = false;
		
		GameObject.Find("LoseMenu").GetComponent<UIControl>().StartAliveTimeDown();
		
		OnPause();
		
		GameObject.Find("Map").GetComponent<MapChange>().OnPause();
	}
	
	protected void ALiveTiemDown()
	{
		if(!IsALiveTime)
			return ;
		
		ALiveTime -= Time.deltaTime;
		
		// When the respawn window ends, the renderer is switched back on.
		if(ALiveTime <= 0)
		{
			IsALiveTime = false;
			ALiveTime = 6;
			MeshRenderer player = GameObject.Find("Player").GetComponent<MeshRenderer>();
			player.enabled = true;
		}
	}
	
	protected void PlayerALive()
	{
		GameObject.Find("Player").transform.position = new Vector3(-290, 174, -1);
	}
	
	protected void IsPlayerOutScreen()
	{
		// Past x = -500 the player has been pushed off the left edge. ALiveBox pauses Update, so
		// this fires once.
		if(m_transform.position.x < -500)
		{
			PlayerInfo.GetInstance().m_curStarCount = m_starCount;
			ALiveBox();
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
