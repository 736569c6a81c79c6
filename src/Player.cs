/*
 * Runs the player character's per-frame game logic: distance and difficulty-based forward speed,
 * coin and chest pickups, heart-based health with a damage flash, and a timed CiTie effect held in
 * static fields. OnTriggerEnter dispatches on the other collider's tag, so each tag either awards
 * gold, removes hearts through LostHP, marks a turn point, or forwards an event to
 * SystemControlCmp or BeginnerIns. Coin hits arrive through the static PlayerHitCoin and
 * CoinPlayerHit pair, which Update consumes and clears. Gold picked up within 0.5 s of the
 * previous pickup is summed into one floating number. Restart depends on references cached in
 * Start, such as playerControl and pMotor, so Start must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	
	/// <summary>
	/// A zero value means unset: Start then captures the transform's spawn position and angles, and
	/// Restart teleports the player back to them.
	/// </summary>
	public Vector3 StartPosition = Vector3.zero;
	
	public Vector3 StartAngle = Vector3.zero;
		
	//玩家血量
	public const int DieHP= 99;
	/// <summary>
	/// These three are set together by a CITIE trigger, and Update counts CiTieTime down while
	/// CiTieAction is true.
	/// </summary>
	public static float CiTieTime=0;
	public static float CiTieDis=0;
	public static int CiTieMultiple=0;
	/// <summary>
	/// A static copy of the transform position, refreshed first thing in each Update.
	/// </summary>
	public static Vector3 PlayerPosition=Vector3.zero;
	/// <summary>
	/// Update reads CoinPlayerHit only while PlayerHitCoin is true, then clears the flag, so one
	/// pending coin is handled per frame.
	/// </summary>
	public static bool PlayerHitCoin=false;
	public static bool CiTieAction=false;
	public static Coin CoinPlayerHit=null;
	public delegate void delegate_FallDown();
	public event delegate_FallDown Event_FallDown;
	
	public Beginner BeginnerIns;
	public SystemControl SystemControlCmp;
	public GameObject CiTieAnim;
	public MusicManager MusicManagerIns;
	/// <summary>
	/// Starts at 1, and the pickup sound plays only while the count is odd, so it plays on the 1st,
	/// 3rd, 5th coin and so on.
	/// </summary>
	private int num_Coin=1;
	
	void Start()
	{
		MaxHP=StoreManager.GetInstance().getXueLianginfo();
		CoinCount = 0;
		pMotor = GetComponent<CharacterMotor>();
		playerControl = GetComponent<PlayerControl>();
		if(StatisticsGameObject != null)
		{
			StatisticsIns = StatisticsGameObject.GetComponent<Statistics>();	
		}
		
		// DifficultyMeters and DifficultySpeeds are indexed by the same level, so DifficultySpeeds
		// needs at least as many entries as DifficultyMeters and must not be empty.
		DifficultyMaxLevel = DifficultyMeters.Length - 1;
		TurnPosition = Vector3.zero;
		
		StartSpeed = DifficultySpeeds[0];
		StartAnimSpeed = 1.50f;
		
		// The zero vector counts as "not set in the inspector".
		if(StartPosition == Vector3.zero)
		{
			StartPosition = transform.position;
			StartAngle = transform.eulerAngles;
		}
		resetBlood();
	}
	
	/// <summary>
	/// Returns the run to its initial state: counters, difficulty level, turn flags, the CiTie
	/// flag, the transform and the hearts.
	/// </summary>
	public void Restart()
	{
		CoinCount = 0;
		DifficultyCurrentLevel = 0;
		TurnPosition = Vector3.zero;
		ClearState();
		enableDirection = false;
		createTurn = false;
		pBeginGesture = false;
		CiTieAction=false;
		transform.position = StartPosition;
		transform.eulerAngles = StartAngle;
		playerControl.Restart();
		resetBlood();
	}
	
	/// <summary>
	/// Raises the level by at most one per call, once CurrentMeter reaches the next threshold. For
	/// example, with StartSpeed 10 and a new speed of 15, the run animation speed becomes 1.5 +
	/// (15-10)/10*2 = 2.5, and it is capped at 3.0. The animation speed is only ever raised here,
	/// never lowered.
	/// </summary>
	private void CheckMaxForwardSpeed()
	{
		int meters = StatisticsIns.CurrentMeter;
		// The level check keeps the Level+1 index inside DifficultyMeters.
		if(DifficultyCurrentLevel < DifficultyMaxLevel && meters >= DifficultyMeters[DifficultyCurrentLevel+1])
		{
			DifficultyCurrentLevel += 1;
			
			pMotor.movement.maxForwardSpeed = DifficultySpeeds[DifficultyCurrentLevel];
			float runAnimSpeed = StartAnimSpeed + (pMotor.movement.maxForwardSpeed - StartSpeed)/StartSpeed * 2.0f;
			if(runAnimSpeed > 3.0f)
				runAnimSpeed = 3.0f;
			
			if(playerControl.Model.animation["run"].speed < runAnimSpeed)
				playerControl.Model.animation["run"].speed = runAnimSpeed;
		}
	}
	public MapUpdate MapManager;
	public float[] DifficultySpeeds;
	public int[] DifficultyMeters;
	public int DifficultyCurrentLevel;
	private int DifficultyMaxLevel;
	private float StartSpeed;
	private float StartAnimSpeed;
	public AimFollowPlayer AimFollowPlayerIns;
	private int MaxHP;
	public GameObject[] Numbers;
	public HeartsControl heartsControl;
	private int MaxBloodNum=2;
	public int BloodNum=2;
	public GameObject[] hearts;
	
	/// <summary>
	/// Meter tracking, gold batching, heart display and the damage flash run in every game state.
	/// The rest runs only in Normal or PrepareRun, and the difficulty check runs only in Normal.
	/// </summary>
	void Update()
	{
		PlayerPosition = transform.position;
		
		int nCurrentMetersRun = this.MapManager.GetCurrentMetersRun();
		StatisticsIns.CurrentMeter=nCurrentMetersRun;
		// Each pickup sets iseatgold and zeroes timeAfterEat. After 0.5 s with no pickup, the
		// summed goldcount is drawn once and cleared, so three 1-gold coins taken 0.2 s apart show
		// a single 3.
		timeAfterEat+=Time.deltaTime;
		if(timeAfterEat>0.5f)
		{
			iseatgold=false;
		}
		if(iseatgold==false && goldcount>0)
		{
			DrawGoldNumbers(goldcount);
			goldcount=0;
		}
		ResetHearts(BloodNum);
		// LostHP sets flashnum to 4. Each 0.3 s cycle hides every model renderer after 0.15 s,
		// shows them again at 0.3 s and decrements flashnum, so the flash lasts about 1.2 s before
		// isflash becomes true.
		if(isflash==false)
		{
			flashtime+=Time.deltaTime;
			if(flashnum>0 && flashtime>0.15f)
			{
				for(int i=0;i<model.Length;i++)
				{
					model[i].renderer.enabled=false;
				}
			}
			if(flashnum>0 && flashtime>0.3f)
			{
				for(int i=0;i<model.Length;i++)
				{
					model[i].renderer.enabled=true;
				}
				flashnum--;
				flashtime=0;
			}
			if(flashnum==0)
			{
				isflash=true;
			}
			
		}
		if(SystemControlCmp.CurrentState != GameState.Normal && SystemControlCmp.CurrentState != GameState.PrepareRun)
			return;
		if(SystemControlCmp.CurrentState == GameState.Normal)
			CheckMaxForwardSpeed();	

		if(CiTieAction)
		{
			// The effect ends once the remaining time reaches zero or below, and its attached
			// animation is hidden at the same moment.
			CiTieTime-=Time.smoothDeltaTime;
			if(CiTieTime<=0)
			{
				CiTieAction=false;
				this.CiTieAnim.SetActiveRecursively(false);
			}
		}
		
		// Leaving the height band -4 to 9.5 counts as a fall. The state check stops QuereRevive
		// from being called again while a revive or buy query is already open.
		if(transform.position.y < -4.00f || transform.position.y >9.5f)
		{
			if(SystemControlCmp.CurrentState != GameState.QueryRevive && SystemControlCmp.CurrentState != GameState.QueryBuyDrag)
			{
				MusicManagerIns.PlayFallInWater();
				SystemControlCmp.QuereRevive();
			}
		}
		
		// Each coin adds 200 score, and the same gold goes to the run count, the persistent total
		// and the pending floating-number batch.
		if(PlayerHitCoin == true) 
		{
			iseatgold=true;
			Coin coin=  CoinPlayerHit;
			goldcount+=coin.CoinCount;
			timeAfterEat = 0;
			
			CoinCount += coin.CoinCount;
			DataManager.GetInstance().AddToTatalGoldCount(coin.CoinCount);
			
			if(StatisticsGameObject != null)
			{
				StatisticsIns.CurrentGoldCount = CoinCount;
				StatisticsIns.CurrentScore+=200;
			}
			if(num_Coin%2==1)
			{
				MusicManagerIns.PlayGold();	
			}
			num_Coin++;
			
			PlayStarAnim();
			PlayerHitCoin = false;
			
		}
	}
	
	void DestroyBloodNumber()
	{
	}
	
	/// <summary>
	/// BloodNum may drop below zero, for example 2 - 99 = -97, and ResetHearts then hides every
	/// heart. At zero or below with fewer than 10 heart capacity, only DieHP losses open the revive
	/// query. So with capacity 3, a 1-point hit on the last heart shows the store prompt, while
	/// falling into water offers a revive. Surviving hits start the catcher: with 9999999 s at one
	/// heart left, otherwise with 10 s.
	/// </summary>
	void LostHP(int LostValue , string HurtType)
	{
		SystemControlCmp.DoShake(1);
		
		//减血成功，则开始闪烁
		BloodNum-=LostValue;
		ResetHearts(BloodNum);
		//减血成功，则提示
		if(BloodNum<=0)
		{
			SystemControlCmp.MapManager.BeginnerCtrl.MobileObj.SetActiveRecursively(false);
			StoreManager instance = StoreManager.GetInstance();
			int heartCapacity=instance.getXueLianginfo();
			if(heartCapacity>=10)
			{
				SystemControlCmp.QuereRevive();
			}
			else
			{
				if(LostValue == DieHP)
				{
					SystemControlCmp.QuereRevive();
				}
				else
				{
					SystemControlCmp.ShowQueryGotoStore();
				}
			}
		}
		else if(BloodNum == 1)
		{
			SystemControlCmp.ActiveCatcher(9999999f);
		}else
		{
			SystemControlCmp.ActiveCatcher(10f);
		}
		// Restarts the four-cycle flash that Update plays, then shows the lost amount above the
		// player.
		isflash=false;
		flashnum=4;
		DrawNumbers(LostValue);
	}
	/// <summary>
	/// Spawns Numbers[13] to the left and a 0.8-scaled Numbers[10] at the centre, then one object
	/// per value from GetNumbers, which is used directly as an index into Numbers. All of them are
	/// parented to the player at local height 4, so they move with it.
	/// </summary>
	void DrawNumbers(int LostValue)
	{
		List<int> valuelist=CommonFuns.GetNumbers(LostValue);
		
		GameObject obj0 = (GameObject)Instantiate(Numbers[13]);
		obj0.transform.parent = this.transform;
		obj0.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		
		Vector3 p0 = obj0.transform.localPosition;
		
		p0.x = -NumberInterval-0.2f;
		p0.y = 4f;
		p0.z = 0;
		
		
		obj0.transform.localPosition = p0;
		obj0.transform.localEulerAngles = Vector3.zero;
		
		
		GameObject obj1 = (GameObject)Instantiate(Numbers[10]);
		obj1.transform.parent = this.transform;
		obj1.transform.localScale = new Vector3(0.8f , 0.8f , 0.8f);
		
		Vector3 p1 = obj1.transform.localPosition;
		
		p1.x = 0;
		p1.y = 4f;
		p1.z = 0;
		
		
		obj1.transform.localPosition = p1;
		obj1.transform.localEulerAngles = Vector3.zero;
		
		
		// The value is looked up with the current i, and then ++i places it at x = interval*(i+1),
		// so the first digit sits one interval right of the centre.
		for(int i=0;i<valuelist.Count;)
		{
			GameObject obj = (GameObject)Instantiate(Numbers[valuelist[i]]);
			obj.transform.parent = this.transform;
			obj.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
			Vector3 p = obj.transform.localPosition;
			
			p.x = NumberInterval*(++i);
			p.y = 4f;
			p.z = 0;
			
			obj.transform.localPosition = p;
			obj.transform.localEulerAngles = Vector3.zero;
		}
	}
	bool iseatgold=false;
	float timeAfterEat=0;
	int goldcount = 0;
	
	public GameObject shuyeParticleEmitter;
	/// <summary>
	/// Uses the same layout as DrawNumbers, but with Numbers[12] as the left glyph, Numbers[11] at
	/// the centre, and a left offset of interval+0.1.
	/// </summary>
	void DrawGoldNumbers(int goldCount)
	{
		List<int> valuelist=CommonFuns.GetNumbers(goldCount);
		
		GameObject obj0 = (GameObject)Instantiate(Numbers[12]);
		obj0.transform.parent = this.transform;
		obj0.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		
		Vector3 p0 = obj0.transform.localPosition;
		
		p0.x = -NumberInterval*1.0f-0.1f;
		p0.y = 4f;
		p0.z = 0;
		
		
		obj0.transform.localPosition = p0;
		obj0.transform.localEulerAngles = Vector3.zero;
		
		
		GameObject obj1 = (GameObject)Instantiate(Numbers[11]);
		obj1.transform.parent = this.transform;
		obj1.transform.localScale = new Vector3(0.8f , 0.8f , 0.8f);
		
		Vector3 p1 = obj1.transform.localPosition;
		
		p1.x = 0;
		p1.y = 4f;
		p1.z = 0;
		
		
		obj1.transform.localPosition = p1;
		obj1.transform.localEulerAngles = Vector3.zero;
		
		
		for(int i=0;i<valuelist.Count;i++)
		{
			GameObject obj = (GameObject)Instantiate(Numbers[valuelist[i]]);
			obj.transform.parent = this.transform;
			obj.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
			Vector3 p = obj.transform.localPosition;
			
			p.x = NumberInterval*(i+1);
			p.y = 4f;
			p.z = 0;
			
			obj.transform.localPosition = p;
			obj.transform.localEulerAngles = Vector3.zero;
		}
	}
	/// <summary>
	/// Clears any pending gold batch and refills BloodNum from the store's heart capacity.
	/// </summary>
	public void resetBlood()
	{
		iseatgold=true;
		goldcount = 0;
		timeAfterEat = 0;
		MaxBloodNum = StoreManager.GetInstance().getXueLianginfo();
		BloodNum = MaxBloodNum;
		ResetHearts(BloodNum);
	}
	/// <summary>
	/// Loops over exactly 10 slots, so hearts needs at least 10 entries. A Num of zero or less
	/// hides all of them, and 10 or more shows all of them.
	/// </summary>
	void ResetHearts(int Num)
	{
		for(int i=0;i<10;i++)
		{
			if(i<Num)
			{
				hearts[i].SetActiveRecursively(true);
			}
			else
			{
				hearts[i].SetActiveRecursively(false);
			}
		}
	}
	public GameObject[] model;
	int flashnum=0;
	bool isflash=false;
	float flashtime=0;
	public float NumberWidth = 0;
	public float NumberHeight = 0;
	public float NumberInterval = 0;
	
	void OnTriggerEnter(Collider other)
	{
		// While paused or waiting on the revive query, no trigger has any effect.
		if(SystemControlCmp.CurrentState == GameState.Pause || SystemControlCmp.CurrentState == GameState.QueryRevive)
			return;
		
		string type = other.gameObject.tag;
		switch(type)
		{
			
			//通过路线
			case "SUCCESS":
			{
			}
			break;
			
			//怪兽撞人
			case "CATCHER":
			{
				SystemControlCmp.QuereRevive();
			}
			break;
			
			
			//转弯起点
			case "DIRECTION":
			{
				//更新转弯位置
				TurnPosition = other.gameObject.transform.position;
				enableDirection = true;
				createTurn = true;
			}
			break;
			
			//入海
			case "WATER":
			{
				// Unlike the other fatal tags, this one is also ignored while a buy query is open.
				// GameFailRushIntoSea receives BloodNum before LostHP subtracts from it.
				if(SystemControlCmp.CurrentState == GameState.QueryRevive || SystemControlCmp.CurrentState == GameState.QueryBuyDrag)
					return;
				
				SystemControlCmp.GameFailRushIntoSea(BloodNum);
				
				//减血 入海死亡
				LostHP(Player.DieHP , "WATER");
				
				MusicManagerIns.PlayFallInWater();
			}
			break;
			
			case "GF_SHIQIAOSLIDEROAD":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;
				
				SystemControlCmp.GameFailRushIntoSea(BloodNum);
				
				LostHP(Player.DieHP , "GF_SHIQIAOSLIDEROAD");
			}
			break;
			
			case "GF_SHIQIAODUANCEN":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;
				
				SystemControlCmp.GameFailRushIntoSea(BloodNum);
				
				LostHP(Player.DieHP , "GF_SHIQIAODUANCEN");
			}
			break;
			
			case "GF_SHIQIAOTIAO":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;
				
				LostHP(1 , "GF_SHIQIAOTIAO");
			}
			break;
			
			case "GF_SHIQIAOHUA":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;
				
				LostHP(1 , "GF_SHIQIAOHUA");
			}
			break;
			
			//踩到了木桥的板车
			case "GF_MUQIAOBANCHE":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;

				LostHP(1 , "GF_MUQIAOBANCHE");
			}
			break;
			
			//木桥的断层
			case "GF_MUQIAODUANCEN":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;
				
				SystemControlCmp.GameFailRushIntoSea(BloodNum);

				LostHP(Player.DieHP , "GF_MUQIAODUANCEN");
			}
			break;
			
			//木桥的水车
			case "GF_MUQIAOSHUICHE":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;

				LostHP(1 , "GF_MUQIAOSHUICHE");
			}
			break;
			
			//踩到石台的柱子
			case "GF_SHITAIZHUZI":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;

				LostHP(1 , "GF_SHITAIZHUZI");
			}
			break;
			
			//石台的断层
			case "GF_SHITAIDUANCEN":
			{
				if(SystemControlCmp.CurrentState == GameState.QueryRevive)
					return;
				
				SystemControlCmp.GameFailRushIntoSea(BloodNum);

				LostHP(Player.DieHP , "GF_SHITAIDUANCEN");
			}
			break;
			
			//小的转弯起点
			case "SMALLDIRECTION":
			{
				//更新转弯位置
				TurnPosition = other.gameObject.transform.position;
				enableDirection = true;
				createTurn = false;
			}
			break;
			
			//大怪兽的障碍物
			case "BARRIER":
			{
				//撞障碍物
				SystemControlCmp.QuereRevive();
			}
			break;
			case "SMALLBARRIER":
			{
					LostHP(1 , "SMALLBARRIER");
					
			}
			break;
			
			//隐藏开场
			case "HIDESTART":
			{
				SystemControlCmp.HideStartScence();
			}
			break;
			
			//宝箱
			case "BAOXIANG":
			{
				// Scores like a coin but adds 1000 points, and it also hides the chest so it
				// cannot trigger again.
				BaoXiang sb = other.gameObject.GetComponent<BaoXiang>();
				int gold = sb.GetGoldCount();
				goldcount+=gold;
				iseatgold=true;
				timeAfterEat = 0;
				
				CoinCount += gold;
				DataManager.GetInstance().AddToTatalGoldCount(gold);
				
				if(StatisticsGameObject != null)
				{
					StatisticsIns.CurrentGoldCount = CoinCount;
					StatisticsIns.CurrentScore+=1000;
				}
				//播放宝箱声音
				MusicManagerIns.PlayBaiBaoXiang();
				
				other.gameObject.SetActiveRecursively(false);
				
				
				//播放宝箱动画
				PlayGoldAnim();
			}
			break;
			
			case "CITIE":
			{
				//影响金币的吸附距离，并且，产生特效
				CiTie ct = other.gameObject.GetComponent<CiTie>();
				// The integer time from the pickup becomes the countdown in seconds that Update
				// consumes.
				int time,multiple;
				ct.GetCiTieInfo(out time,out multiple);
				CiTieAction=true;
				CiTieDis=AppConfigs.Store_CiTieValidDistance;
				CiTieTime=time;
				CiTieMultiple=multiple;
				
				other.gameObject.SetActiveRecursively(false);
				
				this.CiTieAnim.SetActiveRecursively(true);
				
				SystemControlCmp.CiTieEffectAnim.active = true;
				
				CiTieAnim cta=SystemControlCmp.CiTieEffectAnim.GetComponent<CiTieAnim>();
				cta.InitZoom();
			}
			break;
			
			case "SHIQIAOBARRIER_LEFT" : 
			case "SHIQIAOBARRIER_RIGHT":
			{
				// Cancels any automatic sideways move and recentres the player before taking one
				// heart, for the left and right tags alike.
				playerControl.AutoMoveLeft = false;
				playerControl.AutoMoveRight = false;
				playerControl.DoMoveToCenter();
				
				
				LostHP(1 , "SHIQIAOBARRIER_RIGHT");
				
			}
			break;
			
			
			case "MUQIAOBARRIER_LEFT" : 
			case "MUQIAOBARRIER_RIGHT" :
			{
			}
			break;
			
			//滚滚的瀑布
			case "SHOWFOG":
			{
				SystemControlCmp.ShowFog();

								
			}
			break;
			
			case "BEGINCALCULATE":
			{
				SystemControlCmp.StartCalculate();
				
			}
			break;
			
			//新手引导：向右转弯
			case "ShowBeginnerTurnRight":
			{
				BeginnerIns.PlayRightAnim();
				SystemControlCmp.SetBeginnerGesture(SlideDirction.Right);
			}
			break;
			
			//新手引导：向左转弯
			case "ShowBeginnerTurnLeft":
			{
				BeginnerIns.PlayLeftAnim();
				SystemControlCmp.SetBeginnerGesture(SlideDirction.Left);
			}
			break;
			
			//新手引导：向上转弯
			case "ShowBeginnerTurnUp":
			{
				BeginnerIns.PlayUpAnim();
				SystemControlCmp.SetBeginnerGesture(SlideDirction.Up);
			}
			break;
			
			//新手引导：向下转弯
			case "ShowBeginnerTurnDown":
			{
				BeginnerIns.PlayDownAnim();
				SystemControlCmp.SetBeginnerGesture(SlideDirction.Down);
			}
			break;
			
			//新手引导：摇一摇
			case "ShowBeginnerTurnGravity":
			{
				BeginnerIns.PlayMobileShake();
			}
			break;
			
			//新手引导：结束
			case "ShowBeginnerEnd":
			{
				SystemControlCmp.BeginnerEnd();
			}
			break;
		}
	}
	
	/// <summary>
	/// Leaving any beginner-gesture zone sets the state back to Normal, passing 0.0f as the second
	/// argument.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		switch(other.tag)
		{			
			//转弯起点
			case "DIRECTION":
			{
				enableDirection = false;
			}
			break;
			
			//新手引导：向右转弯
			case "ShowBeginnerTurnRight":
			{
				SystemControlCmp.SetCurrentState(GameState.Normal , 0.0f);
			}
			break;
			
			//新手引导：向左转弯
			case "ShowBeginnerTurnLeft":
			{
				SystemControlCmp.SetCurrentState(GameState.Normal , 0.0f);
			}
			break;
			
			//新手引导：向上转弯
			case "ShowBeginnerTurnUp":
			{
				SystemControlCmp.SetCurrentState(GameState.Normal , 0.0f);
			}
			break;
			
			//新手引导：向下转弯
			case "ShowBeginnerTurnDown":
			{
				SystemControlCmp.SetCurrentState(GameState.Normal , 0.0f);
			}
			break;
			
			case "MUQIAOBARRIER_LEFT" : 
			case "MUQIAOBARRIER_RIGHT":
			case "SHIQIAOBARRIER_LEFT" : 
			case "SHIQIAOBARRIER_RIGHT" :
			break;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
	}
	
	public bool IsLieDown()
	{
		PlayerControl pc = GetPlayerControl();
		string animName = pc.GetCurrentAnimName();
		
		// "tang" is the lying-down animation name, which PlayerCatcher also uses.
		if(animName == "tang") 
		{
			return true;
		}
		return false;
	}
	
	public bool IsInAir()
	{
		return (pMotor.IsGrounded() == false);
	}
	
	private PlayerControl GetPlayerControl()
	{
		if(playerControl == null)
		{
			playerControl = GetComponent<PlayerControl>();
		}
		return playerControl;
	}
	
	private GameObject GetModel()
	{
		PlayerControl pc = GetPlayerControl();
		return pc.Model;
	}
	
	/// <summary>
	/// The motor is fetched lazily, so this and SetMaxSpeed work even if they are called before
	/// Start.
	/// </summary>
	public float GetMaxSpeed()
	{
		if(pMotor == null)
		{
			pMotor = GetComponent<CharacterMotor>();
		}
		
		return pMotor.movement.maxForwardSpeed;
	}
	
	public void SetMaxSpeed(float speed)
	{
		if(pMotor == null)
		{
			pMotor = GetComponent<CharacterMotor>();
		}
		
		pMotor.movement.maxForwardSpeed = speed;
	}
	
	/// <summary>
	/// Resets the motor to a unit forward velocity, clears its hit points and moving-platform data,
	/// and turns off control with SetControllable(false). CiTieAction itself is cleared by Restart,
	/// not here.
	/// </summary>
	public void ClearState()
	{
		playerControl.Restart();
		
		pMotor.movement.velocity = Vector3.forward;
		pMotor.movement.frameVelocity = Vector3.forward;
		
		pMotor.movement.hitPoint = Vector3.zero;
		pMotor.movement.lastHitPoint = Vector3.zero;
		
		pMotor.movingPlatform.activePlatform = null;
		pMotor.movingPlatform.newPlatform = false;
		pMotor.movingPlatform.enabled = false;
		
		pMotor.inputMoveDirection = Vector3.forward;
		pMotor.grounded = false;
		pMotor.inputJump = false;

		pMotor.SetControllable(false);
		pMotor.sliding.slidingSpeed = 0;
		
		this.CiTieAnim.SetActiveRecursively(false);
	}
	
	public CharacterMotor GetCharacterMotor()
	{
		if(pMotor == null)
		{
			pMotor = GetComponent<CharacterMotor>();	
		}
		return pMotor;
	}
	
	private CharacterMotor pMotor;
	private int CoinCount = 0;
	private PlayerControl playerControl;
	
	public Vector3 TurnPosition = Vector3.zero;
	public bool enableDirection = false;
	public bool createTurn = false;
	
	public Camera MainCamera;
	public Camera ForeCamera;
	public GameObject BaoXiangGoldAnim; 
	public GameObject GoldStarAnim;
	
	public GameObject StatisticsGameObject;
	private Statistics StatisticsIns;
	
	private bool pBeginGesture = false;
	
	public void PlayGoldAnim()
	{
		//播放宝箱动画
		if(BaoXiangGoldAnim != null)
		{
			// Moves the effect to a point derived from the camera, for example camera (2,10,40)
			// gives (2,1,34). Toggling it off and on restarts it, and then its earlier position is
			// put back.
			Vector3 position = BaoXiangGoldAnim.transform.position;
			Vector3 pos =  MainCamera.transform.position;
			BaoXiangGoldAnim.transform.position = new Vector3(pos.x ,pos.y * 0.1f, pos.z * 0.85f);
			
			BaoXiangGoldAnim.SetActiveRecursively(false);
			BaoXiangGoldAnim.SetActiveRecursively(true);
			
			BaoXiangGoldAnim.transform.position = position;
		}
	}
	
	public void PlayStarAnim()
	{
		//金币吃的特效
		if(GoldStarAnim != null)
		{
			// Reinitialises the emitter, turns it to the model's local angles with 30 degrees
			// taken off the yaw, then emits.
			GoldStarAnim.particleEmitter.Reinitialize();
			Vector3 modelAngles=playerControl.Model.transform.localEulerAngles;
			GoldStarAnim.transform.eulerAngles=new Vector3(modelAngles.x,modelAngles.y-30,modelAngles.z);
			GoldStarAnim.particleEmitter.Emit();
		}
	}
	
	public void BeginnerTureDirect(SlideDirction dir)
	{
		playerControl.BeginnerTureDirect(dir);
	}
}
