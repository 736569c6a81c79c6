/*
 * Drives the game's top-level flow as a state machine held in CurrentState, with UI panels, the
 * player, the catchers, music and saved data all switched around it. SetCurrentState is the single
 * entry for state changes: a positive waiting time routes through the Waiting state, whose
 * countdown in Update then hands over to NextState. Update advances timed sub-steps through
 * CurrentTaskIndex and RemainTime, which the Waiting and the revive, buy and store query states
 * all share, so a state change must reset them. Public methods are button and plugin callbacks
 * that chain into this machine: a failed run goes through QuereRevive into the query states, then
 * either ReviveSuccess or GameFail. Persistent counts and records go through DataManager, and
 * analytics and payment calls go through AndroidPlugin.
 */
using UnityEngine;
using System.Xml.Serialization;


public class SystemControl : MonoBehaviour 
{
	
    /// <summary>
    /// Set in Start to the last SystemControl that started; other scripts reach the controller
    /// through it.
    /// </summary>
    public static SystemControl Instance;
	public FogMesh[] Fogs ;   //Fog
	/// <summary>
	/// Countdown digit objects, indexed by digit minus one, so element 0 shows 1 and element 2
	/// shows 3; SetCurrentDaoShu needs at least three entries.
	/// </summary>
	public GameObject[] DaoShu;
	public WaterManager WaterMgrIns;
    /// <summary>
    /// Time left in the current one-second step of a countdown; the revive and buy dialogs also use
    /// it as their ten-second timer.
    /// </summary>
    private float CurrentRemainTime;
	public GameState CurrentState;  //游戏状态切换
	/// <summary>
	/// Target state that the Waiting countdown switches to when it reaches zero.
	/// </summary>
	private GameState NextState;
	/// <summary>
	/// State saved by PauseGame so that ReturnGame can resume it.
	/// </summary>
	private GameState PreState;
	public SmartCamera NormalCamera;
	public Camera SeeSucessAnimCamera;//成功动画摄像机
	public GameObject GameObjectGoldAnim;  //金币动画相关
	public Statistics3d Statics3dIns;
	public Transform Trans_Player;   //玩家相关
	/// <summary>
	/// Lazily filled cache of the player's Player component; read through GetClsPlayer.
	/// </summary>
	private Player Cls_Player;
	public GameObject GO_AimFollowPlayer;
	private AimFollowPlayer Cls_AimFollowPlayer;
	public MusicManager MusicManagerIns;
	public Menu Menu;  //菜单
	public GameObject ActiveGameForm;
	public GameObject GameUI;
	public GameObject HelpUI;
	public GameObject GamePauseUI;
    public GameObject GameFailUI;    //游戏失败gameobject
    public GameObject GameLevelUI;
	public GameObject GiftUI;
    public GameObject StoreUI;    //商店相关
	public GameObject QueryRevive;
	public GameObject CiTieEffectAnim;
	public MapUpdate MapManager;
    public bool BeginCalculateMeter = false;
	public AndroidPlugins AndroidPlugin;
    /// <summary>
    /// Sub-step inside multi-frame states; every SetCurrentState call resets it to 0 so the new
    /// state starts at its first step.
    /// </summary>
    private int CurrentTaskIndex = 0;

	/// <summary>
	/// Seconds left in the Waiting countdown, or the delay before a query dialog appears; the 3
	/// makes the first countdown-light fade-in branch match.
	/// </summary>
	private float RemainTime = 3;
	public float TimeScale = 1;
	private float ShakeTime = 0;

	
	private PlayerControl pc;
	private CharacterController cc;
	public GameObject BaoXiang;
	public GameObject CiTie;
	public Material CoinMaterial_Yellow;
	public Material CoinMaterial_Blue;
	public Material CoinMaterial_Red;
	public GameObject CatcherLeft;   //捕手
	public GameObject CatcherRight;
    public GameObject StartScence;    //游戏开始场景
	public GameObject QueryBuyDragUI;   //查询购买道具界面
	public GameObject MoneyTipForm;   //购买货币要付钱的界面
	public GameObject MoneyTipForm_DirectBuy;    //购买金币
	public GameObject GameTip_NewGamerEnd;   //玩家新手提示等等
	public GameObject GameTip_NewRecord;
	public GameObject GameTip_DoGood;
	public ParticleSystem GameTipAnim;
	/// <summary>
	/// Static, so it keeps its value across scene reloads in the same process; Start reads it to
	/// choose between opening the menu and starting a run at once.
	/// </summary>
	static GameState InitState = GameState.Menu;
	private GameFailType FailType;
	private int DragCount = 0;
	private SlideDirction beginnerSlideDir;
	/// <summary>
	/// Minimum gap in seconds after a beginner turn before SetBeginnerGesture may enter the
	/// Beginner state again.
	/// </summary>
	private float beginnerGestureTimeGapConst = 0.5f;  //防止手势滑动过快
	private float beginnerGestureTimeGap = 0;

    /// <summary>
    /// Once true, CheckMaxRecord stops checking, so the new-record tip shows at most once per run.
    /// </summary>
    private bool isNewRecord = false;
    /// <summary>
    /// Countdown digit currently shown on a query dialog; each tick destroys it and makes a new
    /// one.
    /// </summary>
    private GameObject timeNumber = null;
    public GameObject[] PauseNumbers;
    /// <summary>
    /// Whole seconds left on the query dialog countdown; it also indexes PauseNumbers.
    /// </summary>
    private int timecount = 0;
    public GameObject GameObjectQueryGotoStore;

    public GameObject waitingLight;
	/// <summary>
	/// Light colour, player position and landing height kept between frames while the player drops
	/// in during the Waiting countdown.
	/// </summary>
	Color color;
	Vector3 position;
	float y;

    /// <summary>
    /// Number of revives used in this run; it is reported with the failure distance.
    /// </summary>
    private int eatDrugCount;
    public GameObject levelsBtn;
    public GameObject[] btns;
    public GameObject item;

	/// <summary>
	/// Wires the controller up once: hides every popup, moves the main panels to x = 0, then shows
	/// either the menu or the game UI according to InitState.
	/// </summary>
	void Start () 
	{
		Instance = this;
		BeginCalculateMeter = false;


		// Does nothing at present; the body of PreLoadGameObjects is empty.
		PreLoadGameObjects();

		WaterMgrIns.DisableUV();

		pc = Trans_Player.GetComponent<PlayerControl>();
        cc = Trans_Player.GetComponent<CharacterController>();
		
		HideUIGo(QueryBuyDragUI);
		HideUIGo(GameFailUI);
		HideUIGo(QueryRevive);
		HideUIGo(MoneyTipForm_DirectBuy);
		HideUIGo(ActiveGameForm);
		HideUIGo(MoneyTipForm);
		HideUIGo(GameTip_NewRecord);
		HideUIGo(GameTip_NewGamerEnd);
		HideUIGo(GameTip_DoGood);
		HideUIGo(GameLevelUI);
		HideUIGo(GiftUI);
        
        Vector3 pos = Menu.gameObject.transform.position;
        pos.x = 0;
        Menu.gameObject.transform.position = pos;
        
        pos = GamePauseUI.transform.position;
        pos.x = 0;
        GamePauseUI.transform.position = pos; 
        
        pos = GameFailUI.transform.position;
        pos.x = 0;
        GameFailUI.transform.position = pos; 
        
        pos = StoreUI.transform.position;
        pos.x = 0;
        StoreUI.transform.position = pos; 
        
        CurrentState = InitState;
        if (CurrentState == GameState.Menu)
        {
            ShowUIGo(Menu.gameObject);
            HideUIGo(GameUI);
            HideUIGo(GamePauseUI);
            HideUIGo(GameFailUI);
            HideUIGo(StoreUI);
            HideUIGo(HelpUI);
            HideUIGo(GameObjectQueryGotoStore);

            
        }
        else if (CurrentState == GameState.PrepareRun)
        {
            ShowUIGo(GameUI);
            HideUIGo(Menu.gameObject);
            HideUIGo(GamePauseUI);
            HideUIGo(GameFailUI);
            HideUIGo(StoreUI);
            HideUIGo(HelpUI);
            HideUIGo(GameObjectQueryGotoStore);
            BeginRun();
        }

		Player clsPlayer = GetClsPlayer();
        // Removing the handler before adding it keeps a single subscription even if Start runs
        // again on the same Player.
        clsPlayer.Event_FallDown -= new Player.delegate_FallDown(EventPlayerFallDown);
        clsPlayer.Event_FallDown += new Player.delegate_FallDown(EventPlayerFallDown);
		// The player stays inactive until ActivePlayer switches it on when a run begins.
		clsPlayer.gameObject.SetActiveRecursively(false);


        InActiveDaoShu();

        CatcherLeft.SetActiveRecursively(false);
        CatcherRight.SetActiveRecursively(false);
	}

	/// <summary>
	/// Hides every countdown digit and brings it back to x = 0, so only the digit chosen next is
	/// visible.
	/// </summary>
	private void InActiveDaoShu()
	{
		for (int i = 0; i < DaoShu.Length; i++)
		{
			DaoShu[i].active = false;
			Vector3 pos = DaoShu[i].transform.position;
			pos.x = 0;
			DaoShu[i].transform.position = pos;
		}
	}
	/// <summary>
	/// Shows digit 1, 2 or 3 at zero scale so that it can grow in; any other value, such as 0 at
	/// the end of the countdown, leaves them all hidden.
	/// </summary>
	private void SetCurrentDaoShu(int daoshu)
	{
		InActiveDaoShu();
		if (daoshu == 1)
		{
			DaoShu[0].active = true;
			DaoShu[0].gameObject.transform.localScale = new Vector3(0, 0, 0);
		}
		else if (daoshu == 2)
		{
			DaoShu[1].active = true;
			DaoShu[1].gameObject.transform.localScale = new Vector3(0, 0, 0);
		}
		else if (daoshu == 3)
		{
			DaoShu[2].active = true;
			DaoShu[2].gameObject.transform.localScale = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Sets the digit's scale from the time left in its second. From 1 s down to 0.7 s it grows
	/// along 1 - (t - 0.75) * 4, for example 0 at t = 1, 1 at 0.75 and 1.2 at 0.7; from 0.7 to 0.4
	/// it stays at 1, and below 0.4 it is hidden at 0.
	/// </summary>
	private void SetCurrentDaoShu(int daoshu, float CurrentRemainTime)
	{
		InActiveDaoShu();
		float scale = 0;
		if (CurrentRemainTime >= 0.7f)
		{
			scale = 1 - (CurrentRemainTime - 0.75f) * 4;
		}
		else if(CurrentRemainTime >= 0.4f)
		{
			scale = 1;
		}
		else
		{
			scale = 0;
		}
		
		// Indexes digit minus one, so daoshu must lie between 1 and the length of DaoShu.
		DaoShu[daoshu - 1].active = true;
		DaoShu[daoshu - 1].gameObject.transform.localScale = new Vector3(scale, scale, scale);
		
	}
	public delegate void delegate_GameActived(bool isActived);
	public event delegate_GameActived event_GameActived;
	
	/// <summary>
	/// Raised by Player when it falls. The first fall sends the catchers after the player. A fall
	/// while they are already active ends the run through the revive query, unless the player is a
	/// beginner, in which case nothing happens.
	/// </summary>
	void EventPlayerFallDown()
    {
    	if(CatcherLeft.active)
    	{
    		if(DataManager.GetInstance().IsBeginner())
    		{
    		}
    		else
    		{
    			SetGameFailType(GameFailType.CatchByCatcher);
				QuereRevive();
    		}
    	}
    	else
    	{
        	ActiveCatcher(AppConfigs.CatcherNormalTime);
    	}
    }

    /// <summary>
    /// On Android, a focus change during normal play pauses the game; other states are left alone.
    /// </summary>
    void OnApplicationFocus()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (CurrentState == GameState.Normal)
            {
                PauseGame();
            }
        }
    }

    void OnApplicationPause()
    {
        PauseGame();
    }

    /// <summary>
    /// Runs the per-frame work for CurrentState, and also handles the back and menu keys: they
    /// pause during normal play and quit the application in any other state.
    /// </summary>
    void Update()
    {        
        if ( Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
        {
            if (CurrentState == GameState.Normal)
            {
                PauseGame();
            }
            else
            {
                Application.Quit();
            }
        }

        switch (CurrentState)
        {
            case GameState.Pause:
                break;
            case GameState.Waiting:

                // First frame of the countdown: start a one-second step, show the first digit,
                // make the light transparent, and lift the player 5 units so that it can drop back
                // into place.
                if (CurrentTaskIndex == 0)
                {
                    CurrentRemainTime = 1;
                    SetCurrentDaoShu((int)RemainTime);
                    MusicManagerIns.PlayDaoShu();
                    CurrentTaskIndex = 1;
                    waitingLight.SetActiveRecursively(true);
                    color = waitingLight.renderer.material.GetColor("_TintColor");
					color.a = 0;
					waitingLight.renderer.material.SetColor("_TintColor", color);
					
					position = Cls_Player.transform.position;
					y = position.y;
					position.y += 5;
					Cls_Player.transform.position = position;

                }
                else if (CurrentTaskIndex == 1)
                {
                	// Lowers the player 5 units per second until it is back at the saved height y,
                	// where it is clamped.
                	if(position.y > y)
                	{
                		position.y -= Time.smoothDeltaTime * 5;
                	}
                	else
                	{
                		position.y = y;
                	}
					Cls_Player.transform.position = position;
					// The light fades in during the first second of a three-second countdown, then
					// fades out at half that rate in the remaining seconds.
					if(RemainTime == 3)
					{
						color.a += Time.smoothDeltaTime;
						waitingLight.renderer.material.SetColor("_TintColor", color);
					}
					else
					{
						color.a -= Time.smoothDeltaTime / 2;
						waitingLight.renderer.material.SetColor("_TintColor", color);
					}
					
                    CurrentRemainTime -= Time.smoothDeltaTime;
                    // When a second runs out, the count drops by one. At zero the normal time
                    // scale comes back and the game switches to NextState. Otherwise the next
                    // digit starts with a fresh one-second step.
                    if (CurrentRemainTime <= 0)
                    {
                        RemainTime -= 1;
                        SetCurrentDaoShu((int)RemainTime);
                        if (RemainTime <= 0)
                        {
                            Time.timeScale = 1;
                            InActiveDaoShu();
                            CurrentState = NextState;
                            CurrentTaskIndex = 0;
                            MusicManagerIns.PlayDaoShuLast();
                            waitingLight.SetActiveRecursively(false);
                        }
                        else
                        {
                            MusicManagerIns.PlayDaoShu();
                            CurrentRemainTime = 1; 
                        }
                    }
                    else
                    {
                        SetCurrentDaoShu((int)RemainTime, CurrentRemainTime);
                    }
                }


                break;
            case GameState.Menu:
                if (GameUI.active)
                {
                    HideUIGo(GameUI);
                }
                break;
            case GameState.MenuEndShowLight:

                // Waits for the menu's back-light animation to finish before the run starts.
                if (Menu.JuanZhuBackLight.animation.isPlaying == false)
                {
                    BeginRun();
                }

                break;
            case GameState.PrepareRun:
                // Shows the player if it is hidden; the run animation then plays faster on the
                // ground (2.0) than in the air (1.7).
                if (!Trans_Player.gameObject.active)
                {
                    ActivePlayer();
                }

                if (cc.isGrounded)
                {
                    pc.Model.animation["run"].speed = 2.0f;
                    pc.Model.animation.Play("run");
                    MusicManagerIns.PlayRun();
                }
                else
                {
                    pc.Model.animation["run"].speed = 1.7f;
                    pc.Model.animation.Play("run");
                }

                // Eases the time scale back up from the slow start that ActivePlayer set.
                RestoreTimeScale(0.1f);
                break;
            case GameState.Normal:
                RestoreTimeScale(0.3f);

                // While fog is enabled, its density rises by smoothDeltaTime / 10 per frame up to
                // 0.05. From the menu's 0.02 that takes about 0.3 s of summed frame time.
                if (RenderSettings.fog == true)
                {
                    if (RenderSettings.fogDensity < 0.05f)
                    {
                        RenderSettings.fogDensity += Time.smoothDeltaTime / 10;
                        if (RenderSettings.fogDensity > 0.05f)
                        {
                            RenderSettings.fogDensity = 0.05f;
                        }
                    }
                }

                
                break;
            case GameState.ShowSucessAnim:


                // On entering this state it freezes time and switches to the success-animation
                // camera; nothing else runs in later frames.
                if (CurrentTaskIndex == 0)
                {
                    Time.timeScale = 0;
                    NormalCamera.gameObject.active = false;
                    SeeSucessAnimCamera.gameObject.active = true;
                    CurrentTaskIndex = 1;
                }

                break;
            case GameState.GameFail:

                break;
            case GameState.QueryRevive:
            case GameState.QueryBuyDrag:
            case GameState.QueryGotoStore:

                // Query states go through steps. Step 0 waits out RemainTime, which QuereRevive
                // sets to 1 s. Step 1 hides the player and the catchers for 0.5 s. Step 2 opens
                // the dialog. Step 3 runs its countdown.
                if (CurrentTaskIndex == 0)
                {
                    RemainTime -= Time.smoothDeltaTime;

                    if (RemainTime <= 0)
                    {
                        CurrentTaskIndex = 1;
                        RemainTime = 0.5f;
                    }
                }
                else if (CurrentTaskIndex == 1)
                {
                    Player p = GetClsPlayer();

                    if (p.gameObject.active)
                    {
                        p.gameObject.SetActiveRecursively(false);
                    }

                    CatcherLeft.SetActiveRecursively(false);
                    CatcherRight.SetActiveRecursively(false);
                    RemainTime -= Time.smoothDeltaTime;
                    if (RemainTime <= 0)
                    {
                        CurrentTaskIndex = 2;
                    }
                }
                else if (CurrentTaskIndex == 2)
                {
						GameObject go = null;
						if (CurrentState == GameState.QueryRevive)
						{
							go = QueryRevive;
						}
						else if (CurrentState == GameState.QueryBuyDrag)
						{
							go = QueryBuyDragUI;
						}
                        else if (CurrentState == GameState.QueryGotoStore)
                        {
                            go = GameObjectQueryGotoStore;
                        }

						// Assumes the state is one of the three query states; go stays null for
						// any other.
						Vector3 pos = go.transform.position;
						pos.x = 0; // 将窗口移到面前
						go.transform.position = pos;
						ShowUIGo(go);
						// The revive and buy dialogs start a ten-second countdown at step 3. The
						// store dialog sets step 999, which no branch handles, so it waits for a
						// button.
						if(go == QueryBuyDragUI)
						{
							string op = GetOperators();
							OperatorsChoose c = QueryBuyDragUI.GetComponent<OperatorsChoose>();
							c.SetOP(op);
							CurrentRemainTime = 10;
							CurrentTaskIndex = 3;
							timecount = 10;
						}
                        else if (go == QueryRevive)
                        {
                            CurrentRemainTime = 10;
                            CurrentTaskIndex = 3;
                            timecount = 10;
                        }
                        else if (go == GameObjectQueryGotoStore)
                        {
                            CurrentRemainTime = 0;
                            CurrentTaskIndex = 999;
                            timecount = 0;
                        }
				}
                else if (CurrentTaskIndex == 3)  //countdown
                {
                    CurrentRemainTime -= Time.smoothDeltaTime;
                    // A new digit appears each time the floor of the timer drops below timecount.
                    // For example, at 9.98 s the floor is 9, which is not 10, so timecount becomes
                    // 9 and PauseNumbers[9] is shown; PauseNumbers needs at least ten entries.
                    if (timecount != Mathf.Floor(CurrentRemainTime))
                    {
                        timecount--;
                        if (timeNumber == null)
                        {
                            timeNumber = (GameObject)Object.Instantiate(PauseNumbers[timecount]);
                        }
                        else 
                        {
                            Object.Destroy(timeNumber);
                            timeNumber = (GameObject)Object.Instantiate(PauseNumbers[timecount]);
                        }

                        GameObject parent = null; 
                        // The buy dialog and the store dialog fall into the else branch; both
                        // place the digit on QueryBuyDragUI.
                        if (CurrentState == GameState.QueryRevive)
                        {
                            parent = QueryRevive;
                            timeNumber.transform.parent = parent.transform;
                            timeNumber.transform.localPosition = new Vector3(-1.8f, -1.6f, -0.7f);
                            timeNumber.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                            MusicManagerIns.PlayDaoShu();

                        }
                        else 
                        {
                            parent = QueryBuyDragUI;
                            timeNumber.transform.parent = parent.transform;
                            timeNumber.transform.localPosition = new Vector3(-1.8f, -0.85f, -0.7f);
                            timeNumber.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                            MusicManagerIns.PlayDaoShu();
                        }
                    }

                    // The run ends once the countdown reaches zero; GameFail moves the state to
                    // GameFail, so this branch stops running.
                    if (timecount <= 0)
                    {
						MusicManagerIns.PlayDaoShuLast();
                        Object.Destroy(timeNumber);
                        this.GameFail();
                    }

                }
                break;
        }

        // Counts down the delay that SetPlayerDir starts, which blocks further beginner gestures.
        if (beginnerGestureTimeGap > 0)
        {
            beginnerGestureTimeGap -= Time.smoothDeltaTime;
        }
    }

    /// <summary>
    /// Fetches the Player component once and caches it; Update's Waiting step and ActivePlayer read
    /// Cls_Player directly, so they rely on this cache already being filled.
    /// </summary>
    private Player GetClsPlayer()
    {
        if (Cls_Player == null)
        {
            Cls_Player = Trans_Player.GetComponent<Player>();  //玩家移动，状态
        }
        return Cls_Player;
    }

    private AimFollowPlayer GetClsAimFollowPlayer()
    {
        if (Cls_AimFollowPlayer == null)
        {
            Cls_AimFollowPlayer = GO_AimFollowPlayer.GetComponent<AimFollowPlayer>();
        }
        return Cls_AimFollowPlayer;
    }


    /// <summary>
    /// Does nothing if the state is already current. A positive waitingTime enters Waiting with
    /// state as NextState, so the change happens after the countdown. The UI changes below follow
    /// the requested state, not the Waiting state, so the fail or pause panels appear at once.
    /// </summary>
    public void SetCurrentState(GameState state, float waitingTime)
    {
        if (CurrentState != state)
        {
            if (waitingTime > 0)
            {
                RemainTime = waitingTime;
                CurrentState = GameState.Waiting;
                NextState = state;
            }
            else
            {
                CurrentState = state;
                if (CurrentState == GameState.Normal)
                {
                    // Water UV scrolling is turned off in normal play and turned back on when the
                    // run fails.
                    WaterMgrIns.DisableUV();
                }
            }
            CurrentTaskIndex = 0;

            if (state == GameState.GameFail)
            {
               	Debug.Log("state == GameState.GameFail");
				ShowUIGo(GameFailUI);
                HideUIGo(GamePauseUI);
                
                
				// Maps the distance to a level from 1 to 5. For example, 1200 m falls in the 1500
				// bucket, so levelIndex is 1 and level 2 is saved.
				int levelIndex = 0;
                int m = Statics3dIns.CurrentMeter;
                if(m <= 500)
                {
                	levelIndex = 0;
                }
                else if(m <= 1500)
                {
                	levelIndex = 1;
                }
                else if(m <= 3000)
                {
                	levelIndex = 2;
                }
                else if(m <= 6000)
                {
                	levelIndex = 3;
                }
                else
                {
                	levelIndex = 4;
                }
                // Saves a level from 1 to 5 for the distance reached in this run.
                DataManager.GetInstance().SaveGameLevel(levelIndex + 1);
               
                GameFail g = GameFailUI.GetComponent<GameFail>();
                g.Reset();
                WaterMgrIns.EnableUV();

            }
            else if (state == GameState.Pause)
            {
                ShowUIGo(GamePauseUI);
                HideUIGo(GameFailUI);
            }
            else if (state == GameState.Normal || state == GameState.PrepareRun)
            {
                HideUIGo(GamePauseUI);
                HideUIGo(GameFailUI);

                HideUIGo(QueryRevive);
                HideUIGo(QueryBuyDragUI);
            }
        }
    }

	//运行逻辑相关
	//激活 ，重新激活玩家
    private void ActivePlayer()
    {
        // Reads Cls_Player directly; GetClsPlayer must already have filled it.
        Cls_Player.resetBlood();
        Trans_Player.gameObject.SetActiveRecursively(true);

        PlayerControl p = Trans_Player.GetComponent<PlayerControl>();
        p.Model.animation.Play("jump");

        MusicManagerIns.PlayJump();

        // The run starts in slow motion at 0.56, and RestoreTimeScale raises it back to 1.
        Time.timeScale = 0.56f;
    }
	
	//激活捕手
    public void ActiveCatcher(float livetime)
    {
		CatcherLeft.SetActiveRecursively(true);
        CatcherRight.SetActiveRecursively(true);
        PlayerCatcher leftPC = CatcherLeft.GetComponent<PlayerCatcher>();
        leftPC.Init(livetime);

        PlayerCatcher rightPC = CatcherRight.GetComponent<PlayerCatcher>();
        rightPC.Init(livetime);

    }
    /// <summary>
    /// Adds smoothDeltaTime * speed to the time scale each frame, clamped at 1. From 0.56 at speed
    /// 0.1, the remaining 0.44 needs 4.4 s of summed frame time.
    /// </summary>
    private void RestoreTimeScale(float speed)
    {
        if (Time.timeScale < 1)
        {
            Time.timeScale += Time.smoothDeltaTime * speed;
            if (Time.timeScale > 1)
            {
                Time.timeScale = 1;
            }
        }
    }
	//ui相关
    private void HideUIGo(GameObject go)
    {
		// Hiding a panel works by deactivation; every call also deactivates waitingLight, so
		// hiding any UI hides the countdown light too.
		Vector3 position = go.transform.position;
		position.x = -200;
        go.SetActiveRecursively(false);
		waitingLight.SetActiveRecursively(false);
    }

    /// <summary>
    /// Brings a panel to x = 0, then activates it and all its children.
    /// </summary>
    private void ShowUIGo(GameObject go)
    {
        Vector3 pos = go.transform.position;
        pos.x = 0;
        go.transform.position = pos;
        go.SetActiveRecursively(true);
    }

	//预加载game  object
    public void PreLoadGameObjects()
    {
    }

    public void DoShake(float shakeTime)
    {
        NormalCamera.Shake(shakeTime);
    }



    /// <summary>
    /// Sets isNewRecord from IsBeginner, so for a beginner CheckMaxRecord never shows the
    /// new-record tip.
    /// </summary>
    public void DoStartGame()
    {
    	DataManager.GetInstance().SetBeginner(1);

		isNewRecord = DataManager.GetInstance().IsBeginner();
    	
        BeginRun();

		AndroidPlugin.logEventData(LogEvent.StartGame, "StartGameFormMainMenu");
    }


    /// <summary>
    /// Sets PrepareRun directly rather than through SetCurrentState, so CurrentTaskIndex and the
    /// panel changes done there are skipped. It shows the player, starts the catchers with their
    /// start lifetime and sets the first difficulty speed.
    /// </summary>
    private void BeginRun()
    {
        CurrentState = GameState.PrepareRun;
        ActivePlayer();
        ActiveCatcher(AppConfigs.CatcherStartTime);
        if (this.Menu != null)
        {
            HideUIGo(Menu.gameObject);
        }
        Player p = GetClsPlayer();
        p.SetMaxSpeed(p.DifficultySpeeds[0]);
       
        DoShake(0);
        ShowUIGo(GameUI);
        
	    MusicManagerIns.PlayGameBackground();
        eatDrugCount = 0;
    }

    /// <summary>
    /// Resumes the state saved by PauseGame after a three-second Waiting countdown.
    /// </summary>
    public void ReturnGame()
    {
        SetCurrentState(PreState, 3);
        PauseMenu menu = GamePauseUI.GetComponent<PauseMenu>();
        menu.ClearState();
    }


    /// <summary>
    /// Pauses only during normal play or PrepareRun. It saves the gold, clears the player's state
    /// and stops moving-platform motion, which ReviveSuccess turns back on.
    /// </summary>
    public void PauseGame()
    {
        if (CurrentState == GameState.Normal || CurrentState == GameState.PrepareRun)
        {
            PreState = CurrentState;
            SetCurrentState(GameState.Pause, 0);
            DataManager.GetInstance().SaveTotalGoldCount();
            Player p = GetClsPlayer();
            p.ClearState();
            CharacterMotor m = p.GetCharacterMotor();
            m.movingPlatform.enabled = false;

            MusicManagerIns.PauseBackgroudMusic();
        }
    }

    /// <summary>
    /// Ends the current run and returns to the menu. The distance is saved as a record before the
    /// counters are zeroed, then the pool, player, camera target, map and camera are reset and fog
    /// density goes back to 0.02.
    /// </summary>
    public void LoadMainMenu()
    {
		activeFormShowed = false;
		
        SetMaxRecord(Statics3dIns.CurrentMeter);
        Statics3dIns.CurrentMeter = 0;
        Statics3dIns.CurrentGoldCount = 0;
        Statics3dIns.CurrentScore = 0;
        InitState = GameState.Menu;
        SetCurrentState(GameState.Menu, 0);
        Pool.GetInstance().Clean();
        DataManager.GetInstance().SaveTotalGoldCount();
        GetClsPlayer().Restart();
        GetClsAimFollowPlayer().Restart();
        ShowStartScence();
        this.MapManager.Restart();
        GameFailUI.SetActiveRecursively(false);
        GameUI.SetActiveRecursively(true);
        CatcherLeft.SetActiveRecursively(false);
        CatcherRight.SetActiveRecursively(false);
        NormalCamera.Restart();
        GetClsPlayer().gameObject.SetActiveRecursively(false);

        

        HideUIGo(GameUI);
        HideUIGo(GamePauseUI);
        HideUIGo(GiftUI);
        ShowUIGo(Menu.gameObject);
        System.GC.Collect();

        RenderSettings.fogDensity = 0.02f;
        MusicManagerIns.PlayUIBackground();
	}

    /// <summary>
    /// Restarts a run without passing through the menu. The record is saved and the counters reset
    /// in the same way as LoadMainMenu, then BeginRun and SetCurrentState move the game into
    /// PrepareRun.
    /// </summary>
    public void LoadNewGame()
    {
		activeFormShowed = false;
		
		isNewRecord = DataManager.GetInstance().IsBeginner();
    	
        SetMaxRecord(Statics3dIns.CurrentMeter);
        Statics3dIns.CurrentMeter = 0;
        Statics3dIns.CurrentGoldCount = 0;
        Statics3dIns.CurrentScore = 0;
        // Stored in the static InitState, so a scene reload also starts straight in a run.
        InitState = GameState.PrepareRun;
        Pool.GetInstance().Clean();
        DataManager.GetInstance().SaveTotalGoldCount();
        GetClsPlayer().Restart();
        ActivePlayer();
        BeginRun();  // 开始跑
        GetClsAimFollowPlayer().Restart();
        ShowStartScence();
        this.MapManager.Restart();
        SetCurrentState(GameState.PrepareRun, 0);
        GameFailUI.SetActiveRecursively(false);
        GameUI.SetActiveRecursively(true);
        NormalCamera.Restart();
        HideUIGo(GamePauseUI);

        AndroidPlugin.logEventData(LogEvent.ReStartGame, "RestartGame");
    }

    /// <summary>
    /// Guarded by the current state, so reaching it a second time after the run has already failed
    /// does nothing.
    /// </summary>
    public void GameFail()
    {
        if (CurrentState != GameState.GameFail)
        {
        	Player p = GetClsPlayer();
        	// Only an instant-death hazard (Player.DieHP) leaves the blood value below zero. That is
        	// read as falling into the sea, and the heart count saved by GameFailRushIntoSea is
        	// reported with it.
        	if(p.BloodNum < 0)
        	{
				AndroidPlugin.logEventData(LogEvent.DieDistanceReason, "Sea_" + remainHeart.ToString());
        	}
        	else
        	{
				AndroidPlugin.logEventData(LogEvent.DieDistanceReason, "NoHeart");
        	}
        	
            GameFailDetail();
        }
    }

	/// <summary>
	/// Heart count at the moment the player hit the sea, kept by GameFailRushIntoSea for the
	/// failure report.
	/// </summary>
	private int remainHeart;
    public void GameFailRushIntoSea(int remainheart)
    {
    	remainHeart = remainheart;
    }
    
    /// <summary>
    /// Saves the record and the gold, moves to the GameFail state, and counts consecutive runs that
    /// end at or under 500 m. It then reports the bracket the distance fell in.
    /// </summary>
    private void GameFailDetail()
    {
        if (CurrentState != GameState.GameFail)
        {
			SetMaxRecord(Statics3dIns.CurrentMeter);
            SetCurrentState(GameState.GameFail, 0);
            HideUIGo(QueryRevive);
            HideUIGo(QueryBuyDragUI);
            
            DataManager.GetInstance().SaveTotalGoldCount();
            
            if (Statics3dIns.CurrentMeter <= 500)
            {
            	DataManager.GetInstance().SetFail800MeterAdd();                
            }
            else
            {
                DataManager.GetInstance().ClearFail800Meter();
            }
                       
			int bracketEnd = GetCurrentMeterDistanceForStatics();

			// For 1201 m and two revives the report is "1000_1500_2"; a run of 0 m gives
			// "-500_0_0".
			int bracketStart= ( bracketEnd- bracketSize);

			string distance = bracketStart+"_"+bracketEnd +"_"+eatDrugCount.ToString();

			AndroidPlugin.logEventData(LogEvent.DieDistance, distance );
			AndroidPlugin.logEventData(LogEvent.DieDistance2, bracketEnd.ToString() );
        }
    }

    /// <summary>
    /// Width in metres of the distance brackets used in failure and revive reports.
    /// </summary>
    private int bracketSize = 500;
    /// <summary>
    /// Rounds the distance up to a multiple of bracketSize. For example, 1201 gives 1500, 1000 stays
    /// 1000, and 0 gives 0.
    /// </summary>
    public int GetCurrentMeterDistanceForStatics()
    {
		int brackets =  Statics3dIns.CurrentMeter / bracketSize ;
		if(Statics3dIns.CurrentMeter % bracketSize > 0 )
		{
			brackets ++;
		}
		
		return brackets * bracketSize;
    }


    //----------------------------UI----------------------------

    public void ShowShop()
    {
        // Opening the shop also closes the store prompt and resets the shop's contents.
        ShowUIGo(StoreUI);
        HideQueryGotoStore();

		AndroidPlugin.logEventData(LogEvent.UserAction_ClickShop, "ShowShopForm");

        StoreControl shop = StoreUI.GetComponent<StoreControl>();
        shop.reset();

    }

    public void CloseShop()
    {
        HideUIGo(MoneyTipForm);
        HideUIGo(MoneyTipForm_DirectBuy);
        HideUIGo(StoreUI);

        // Closing the shop after the store prompt goes back to the revive query; otherwise it
        // returns to the menu.
        if (CurrentState == GameState.QueryGotoStore)
        {
            QuereRevive();
        }
        else
        {
            SetCurrentState(GameState.Menu, 0);
        }
    }

	/// <summary>
	/// Enters the Gift state and hides the menu buttons. Each time it opens, it adds a fixed gold
	/// amount and sets the drug count to 5, saving both.
	/// </summary>
	public void ShowGiftUI()
	{
		SetCurrentState(GameState.Gift, 0);
		ShowUIGo(GiftUI);
		
		for(int i = 0; i < btns.Length; i++)
		{
			btns[i].SetActiveRecursively(false);
		}
		DataManager.GetInstance().AddToTatalGoldCount(8888);
		DataManager.GetInstance().SaveTotalGoldCount();
		
		DataManager.GetInstance().SaveCurrentDragCount(5);
	}
	/// <summary>
	/// Returns to the menu state and shows the menu buttons again.
	/// </summary>
	public void CloseGiftUI()
	{
		 SetCurrentState(GameState.Menu, 0);
		 HideUIGo(GiftUI);
		 for (int i = 0; i < btns.Length; i++)
		 {
			 btns[i].SetActiveRecursively(true);
		 }
	}

    /// <summary>
    /// Enters the GameLevel state, hides the menu buttons and shows the item object.
    /// </summary>
    public void ShowLevelUI()
    {
        SetCurrentState(GameState.GameLevel, 0);
        ShowUIGo(GameLevelUI);

        for(int i = 0; i < btns.Length; i++)
		{
			btns[i].SetActiveRecursively(false);
		}
		
        item.SetActiveRecursively(true);
    }

    public void CloseLevelUI()
    {
    	SetCurrentState(GameState.Menu, 0);
        HideUIGo(GameLevelUI);
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].SetActiveRecursively(true);
        }
        item.SetActiveRecursively(false);
    }



    public void Revive()
    {
        ReviveSuccess();
    }

 
    /// <summary>
    /// Spends one drug, then puts the player at the map's revive point, with the player's transform
    /// parented to it at zero offset. Play resumes after a three-second countdown. The catchers are
    /// moved far off and deactivated, and moving-platform motion and blood are restored.
    /// </summary>
    public void ReviveSuccess()
    {
        int count = GetCurrentDrugCount();
        count--;
        DataManager.GetInstance().SaveCurrentDragCount(count);
        GameObject respos = MapManager.GetRevivePosition();

        Player p = GetClsPlayer();
        p.ClearState();
		
		eatDrugCount ++;

        //结束后重新设定玩家
        Trans_Player.parent = respos.transform;
        Trans_Player.localPosition = Vector3.zero;
        Trans_Player.localEulerAngles = Vector3.zero;

        Trans_Player.gameObject.SetActiveRecursively(true);

        SetCurrentState(GameState.Normal, 3);

        Player.CiTieAction = false;

        CatcherLeft.transform.position = new Vector3(-1000, -1000, -1000);
        CatcherLeft.SetActiveRecursively(false);

        CatcherRight.transform.position = new Vector3(-1000, -1000, -1000);
        CatcherRight.SetActiveRecursively(false);

        NormalCamera.Shake(0);
        CharacterMotor m = p.GetCharacterMotor();
        m.movingPlatform.enabled = true;
        p.resetBlood();

		AndroidPlugin.logEventData(LogEvent.ReviveDistance, GetCurrentMeterDistanceForStatics().ToString()  );
    }

    public void BuyDrag()
    {
        MoneyPay(2, "BuyDrag", "3");
    }

    /// <summary>
    /// Stores the purchased drug count, then returns to the revive query with the revive dialog
    /// shown in place of the buy dialog.
    /// </summary>
    public void BuyDragSucess()
    {
        DataManager dm = DataManager.GetInstance();
        dm.SaveCurrentDragCount( AppConfigs.Money_2BuyDragCount);
        
        SetCurrentState(GameState.QueryRevive, 0);
        HideUIGo(QueryBuyDragUI);
        ShowUIGo(QueryRevive);

		AndroidPlugin.logEventData("BuyDrag", FailType.ToString() );
    }


    /// <summary>
    /// Does nothing while the activation form is open. With drugs left it asks to revive, otherwise
    /// it offers to buy; the reset step and the 1 s delay make Update hide the player before the
    /// dialog opens.
    /// </summary>
    public void QuereRevive()
    {
        if (CurrentState != GameState.ActivateGame)
        {

            int count = GetCurrentDrugCount();
            if (count > 0)
            {
                if (CurrentState != GameState.QueryRevive)
                {
                    SetCurrentState(GameState.QueryRevive, 0);
                }
            }
            else
            {
                
                    if (CurrentState != GameState.QueryBuyDrag)
                    {
                        SetCurrentState(GameState.QueryBuyDrag, 0);
                    }
                
            }

            CurrentTaskIndex = 0;
            RemainTime = 1;

            Player p = GetClsPlayer();
            p.ClearState();
            CharacterMotor m = p.GetCharacterMotor();
            m.movingPlatform.enabled = false;

            InActiveDaoShu();
        }
    }

    public void Recatcher()
    {
        ActiveCatcher(AppConfigs.CatcherNormalTime);
    }

	
    public void ShowFog()
    {
    }

    public void HideFog()
    {
    }

    /// <summary>
    /// Called when the run proper begins: the camera starts following and normal play starts with
    /// distance counting on.
    /// </summary>
    public void StartCalculate()
    {
        NormalCamera.ChangeState(CameraState.Follow);
        SetCurrentState(GameState.Normal, 0);
        BeginCalculateMeter = true;
    }

    public void HideStartScence()
    {
        StartScence.SetActiveRecursively(false);
    }

    public void ShowStartScence()
    {
        StartScence.SetActiveRecursively(true);
    }

    //Coin
    public void CloseMoneyTipForm()
    {
        HideUIGo(MoneyTipForm);
    }

    /// <summary>
    /// The operator string is passed to the form, which uses it to choose what to show.
    /// </summary>
    public void ShowMoneyTipForm()
    {
        Vector3 pos = MoneyTipForm.transform.position;
        pos.x = 0;
        MoneyTipForm.transform.position = pos;
        ShowUIGo(MoneyTipForm);

        string op = GetOperators();
        OperatorsChoose c = MoneyTipForm.GetComponent<OperatorsChoose>();
        c.SetOP(op);
    }

	/// <summary>
	/// Plays the failed-purchase sound, since this form opens when gold runs short.
	/// </summary>
	public void ShowBuyGoldDirectForm()
	{
		MusicManagerIns.PlayBuyItemFalse();
		
		Vector3 pos = MoneyTipForm_DirectBuy.transform.position;
        pos.x = 0;
        MoneyTipForm_DirectBuy.transform.position = pos;
        ShowUIGo(MoneyTipForm_DirectBuy);
        string op = GetOperators();
        OperatorsChoose c = MoneyTipForm_DirectBuy.GetComponent<OperatorsChoose>();
        c.SetOP(op);

        AndroidPlugin.logEventData("JiFei_ShowBuyGold", "ShowBuyGoldForm" );
	}
	
	public void CloseBuyGoldDirectForm()
	{
		HideUIGo(MoneyTipForm_DirectBuy);
	}
	
	public void ShowHelp()
	{
		Vector3 pos = HelpUI.transform.position;
        pos.x = 0;
        HelpUI.transform.position = pos;
		HelpUI.SetActiveRecursively(true);
	}
	public void CloseHelp()
	{
		HelpUI.SetActiveRecursively(false);
	}

    public void BuyGold()
    {
        MoneyPay(4, "BuyGold", "2");
    }

    public void BuyGoldSuccess()
    {
        MusicManagerIns.PlayBuyItemSuccess();
        DataManager.GetInstance().AddToTatalGoldCount(AppConfigs.Money2_Gold);
        DataManager.GetInstance().SaveTotalGoldCount();

        CloseMoneyTipForm();
		
		CloseBuyGoldDirectForm();
    }

    /// <summary>
    /// Hands the amount, title and id straight to the platform plugin; the matching success method
    /// is called once the purchase completes.
    /// </summary>
    public void MoneyPay(int money, string title, string id)
    {
    	AndroidPlugin.MoneyPay(money, title, id);
    }
	
	

    public bool IsGameActived()
    {
        return DataManager.GetInstance().IsActived();
    }
	
	private bool activeFormShowed = false;
    /// <summary>
    /// Opens the activation form at most once per run; LoadMainMenu and LoadNewGame clear the flag.
    /// </summary>
    public void ShowGameActivedForm()
    {
		if(activeFormShowed == false)
		{
			activeFormShowed = true;
			HideUIGo(QueryRevive);
			
			

        Vector3 pos = ActiveGameForm.transform.position;
        pos.x = 0;
        ActiveGameForm.transform.position = pos;
        ShowUIGo(ActiveGameForm);
        SetCurrentState(GameState.ActivateGame, 0);

		
		AndroidPlugin.logEventData("JiFei_ShowActiveGame", AppConfigs.ActivateGameDistance+"" );
		string op = GetOperators();
        OperatorsChoose c = ActiveGameForm.GetComponent<OperatorsChoose>();
        c.SetOP(op);
		}
    }

    /// <summary>
    /// Declining activation ends the run and goes back to the menu.
    /// </summary>
    public void CancelGameActiveForm()
    {
        HideUIGo(ActiveGameForm);
		
		LoadMainMenu();
    }

    public void DoActiveGame()
    {
        MoneyPay(6, "ActiveGame", "1");
    }

    /// <summary>
    /// Records activation and sets the drug count to 3, then resumes normal play. Subscribers of
    /// event_GameActived are told, and the bonus gold is added and saved.
    /// </summary>
    public void ActiveGameSucess()
    {
        DataManager.GetInstance().ActivateGame();
        HideUIGo(ActiveGameForm);

		DataManager.GetInstance().SaveCurrentDragCount(3);

        SetCurrentState(GameState.Normal, 0);
        if(event_GameActived != null)
        {
        	event_GameActived(true);
        }
		AndroidPlugin.logEventData("JiFei_ActiveGameSucess", AppConfigs.ActivateGameDistance +"" ); 
//Money Gold Bonus
		DataManager.GetInstance().AddToTatalGoldCount( AppConfigs.Money_ActiveGameBonus );
		DataManager.GetInstance().SaveTotalGoldCount();
    }


    public void SetGameFailType(GameFailType failtype)
    {
        FailType = failtype;
    }

    public int GetCurrentDrugCount()
    {
        return DataManager.GetInstance().GetCurrentDragCount();
    }

    /// <summary>
    /// Enters the Beginner state only after the gap since the last turn has run out, which keeps
    /// one swipe from registering twice.
    /// </summary>
    public void SetBeginnerGesture(SlideDirction dir)
    {

        if (beginnerGestureTimeGap <= 0)
        {
            SetCurrentState(GameState.Beginner, 0);
            beginnerSlideDir = dir;
        }
    }

    public SlideDirction GetBeginnerSlide()
    {
        return beginnerSlideDir;
    }


    /// <summary>
    /// Applies the beginner's turn, resumes play and starts the 0.5 s gap.
    /// </summary>
    public void SetPlayerDir(SlideDirction dir)
    {
        Player p = GetClsPlayer();
        p.BeginnerTureDirect(dir);
        SetCurrentState(GameState.Normal, 0);
        beginnerGestureTimeGap = beginnerGestureTimeGapConst;
    }

    public void BeginnerEnd()
    {
        MusicManagerIns.PlayBeginnerComplete();
        DataManager.GetInstance().BeginnerEnd();
        GameTip_NewGamerEnd.SetActiveRecursively(true);
        GameTip tip = GameTip_NewGamerEnd.GetComponent<GameTip>();
        tip.Reset();
    }



    public void TodoGood()
    {
    }

    public int GetMaxRecord()
    {
        return DataManager.GetInstance().GetMaxRecord();
    }

    /// <summary>
    /// Shows the new-record tip and plays the fanfare the first time the distance passes the saved
    /// maximum in a run.
    /// </summary>
    public void CheckMaxRecord(int record)
    {
        if (isNewRecord == false)
        {
            int max = DataManager.GetInstance().GetMaxRecord();
            if (record > max)
            {
                isNewRecord = true;
                GameTip_NewRecord.SetActiveRecursively(true);
                GameTip tip = GameTip_NewRecord.GetComponent<GameTip>();
                tip.Reset();
                MusicManagerIns.PlayCongratulation();
            }
        }
    }

    /// <summary>
    /// A distance of 0 or less is neither saved nor sent, so an empty run leaves the record as it
    /// was.
    /// </summary>
    public void SetMaxRecord(int newRecord)
    {
        if(newRecord > 0)
        {
        	DataManager.GetInstance().SetMaxRecord(newRecord);
        	
	        AndroidPlugin.SendHighMeter(newRecord);
	        AndroidPlugin.SendHighScore(Statics3dIns.CalculateScore());
        }
        
    }

// QQ Center
    public void QQCenter()
    {
    	AndroidPlugin.QQCenter();
    }

    //QQ High Score Rank
    public void QQHighScore()
    {
    	AndroidPlugin.QQHighScore();
    }
    
    private string chinaoperator = null;
    /// <summary>
    /// Asks the plugin once and caches the string; later calls return the cached value.
    /// </summary>
    public string GetOperators()
    {
        if(chinaoperator == null)
        {
		   chinaoperator  = AndroidPlugin.GetOperators();
		}
	    return chinaoperator;
    }

    public void QueryExitGame()
    {
    	AndroidPlugin.QueryExit();
    }

    public void ShowQueryGotoStore()
    {
        SetCurrentState(GameState.QueryGotoStore, 0);
    }

    public void HideQueryGotoStore()
    {
        HideUIGo(GameObjectQueryGotoStore);
    }

	public void SendWeibo()
	{
        // Writes a screenshot file named ScreenShotcut.png.
        Application.CaptureScreenshot("ScreenShotcut.png");
		Debug.Log("take a ScreenShot");
	}

}

/// <summary>
/// Values start at 1 and go up by one, so FallSea is 4.
/// </summary>
public enum GameFailType
{ 
    HitObstacle = 1,
    CatchByCatcher,
    InterruptByController,
    FallSea,
}
