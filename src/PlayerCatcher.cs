/*
 * Drives a chasing figure behind the player. Each frame it picks lie-down, jump or run to match
 * the player's state, then moves toward a point behind the player, optionally shifted to one side.
 * Init sets the lifetime and snaps the figure into place. Update counts the lifetime down in
 * Normal state, lets the figure drift back during the last 3 s, and deactivates it when the time
 * runs out.
 */
using UnityEngine;

public class PlayerCatcher : MonoBehaviour {
	
	public const string Str_AnimName_Run = "run"; 
	public const string Str_AnimName_LieDown = "tang";
	public const string Str_AnimName_Jump = "jump";
	
	public SystemControl SystemControlIns;
	
	public PlayerLocationAlign CurrentAlign;
	
	public GameObject GO_Model;
	public GameObject GO_Player;
	private Player Cls_Player;
	private Transform Trans_Player;
	
	private float LiveTime = 0;
	
	private float Distance = 0.0f;
	public float disX = 0;
	
	void Start () {
		
		// Random speeds keep several catchers from animating in lockstep.
		GO_Model.animation[Str_AnimName_LieDown].speed = (Random.Range(0.8f , 1.3f));
		GO_Model.animation[Str_AnimName_Jump].speed = (Random.Range(0.8f , 1.3f));
		GO_Model.animation[Str_AnimName_Run].speed = (Random.Range(1.2f , 2.0f));
	}
	
	void Update () {
		//更新动画状态
		Player p = GetPlayer();
		if(p != null)
		{
			if(p.IsLieDown() == true)
			{
				GO_Model.animation.Play(Str_AnimName_LieDown);
			}
			else if(p.IsInAir() == true)
			{
				GO_Model.animation.Play(Str_AnimName_Jump);
			}
			else
			{
				GO_Model.animation.Play(Str_AnimName_Run);
			}
		}
		
		//更新位置
		if(SystemControlIns.CurrentState== GameState.QueryRevive)
		{
			Distance = 0.5f;
		}
		{
			Vector3 playerPos = GO_Player.transform.position;
			Vector3 tempPos = GetNewBackPos(playerPos , CurrentAlign);
			
			if(SystemControlIns.CurrentState == GameState.Normal)
				LiveTime -= Time.smoothDeltaTime;
			// The step is the player's maximum speed minus 3 per frame, not scaled by time, so a
			// speed of 10 moves up to 7 units each frame.
			Vector3 pos = Vector3.MoveTowards(transform.position , tempPos , p.GetMaxSpeed() - 3.0f);
			transform.position = pos;
			
			transform.localEulerAngles = GO_Player.transform.localEulerAngles;
		}
		
		// Below 3 s of life left, Distance grows by 0.5 per second. Once it expires, the catcher
		// deactivates and Distance returns to 2.5 for the next Init.
		if(LiveTime < 0.0f)
		{
			gameObject.SetActiveRecursively(false);
			Distance = 2.5f;
		}
		else if(LiveTime < 3.0f)
		{
			Distance += Time.smoothDeltaTime * 0.5f;
		}
	}
	
	public void Init(float liveTime)
	{
		LiveTime = liveTime;
		
		Vector3 playerPos = GO_Player.transform.position;
		Vector3 tempPos = GetNewBackPos(playerPos , CurrentAlign);
		
		transform.position = tempPos;
		
		transform.localEulerAngles = GO_Player.transform.localEulerAngles;
		
		Distance = 2.5f;
	}
	
	private Vector3 GetNewBackPos(Vector3 pos , PlayerLocationAlign align)
	{		
		// The back offset is Distance times disX, so 2.5 and 2 put the catcher 5 units behind. A
		// side alignment then adds 0.5 along the player's own left or right.
		pos += GO_Player.transform.TransformDirection(Vector3.back) * Distance*disX;
		
		if(align == PlayerLocationAlign.Left)
		{
			pos += GO_Player.transform.TransformDirection(Vector3.left) * 0.5f;
		}
		else if(align == PlayerLocationAlign.Right)
		{
			pos += GO_Player.transform.TransformDirection(Vector3.right) * 0.5f;
		}
		
		return pos;
	}
	
	private Player GetPlayer() {
		
		if(Cls_Player == null)
		{
			Cls_Player = GO_Player.GetComponent<Player>();
		}
		
		return Cls_Player;
	}
}
