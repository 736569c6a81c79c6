// The two Unity scenes the scripts expect, built in code with blank placeholders for the art: each
// placeholder is a GameObject with a name, a tag, and a collider where the code needs one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the Loading and RandomMap scenes out of placeholder objects and wires every script field
/// by hand, so the scripts find the objects, tags and colliders they read.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before any scene is loaded by name, which is why Program calls it before loading
	/// "Loading".
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("RandomMap", RandomMap);
	}

	// ---- placeholders ----

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		// Every placeholder carries a MeshRenderer, including those that are also given colliders
		// or cameras.
		var go = new GameObject(name, typeof(MeshRenderer));
		if (parent != null) go.transform.parent = parent.transform;
		// The position is set after parenting, so x, y and z are relative to the parent, or in
		// world space when there is no parent.
		go.transform.localPosition = new Vector3(x, y, z);
		// A null tag leaves the default Untagged tag, and Host.Ahead ignores untagged triggers
		// such as LoadingTrigger.
		if (tag != null) go.tag = tag;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// Boxes are triggers unless false is passed, which the solid floors do.
	/// </summary>
	static GameObject Box(string name, GameObject parent, Vector3 pos, Vector3 size, string tag = null, bool trigger = true)
	{
		GameObject go = Obj(name, parent, pos.x, pos.y, pos.z, tag);
		BoxCollider c = Add<BoxCollider>(go);
		c.size = size;
		c.isTrigger = trigger;
		return go;
	}

	static GameObject[] Many(string name, int count, GameObject parent)
	{
		// The index is added to the name, so Many("Heart", 10, …) makes Heart0 through Heart9.
		return Enumerable.Range(0, count).Select(i => Obj(name + i, parent)).ToArray();
	}

	static UIStateToggleBtn[] Toggles(string name, int count, GameObject parent, int states = 2)
	{
		// StateCount defaults to 2. The store tips are built with 6 states.
		return Many(name, count, parent).Select(g => { var t = Add<UIStateToggleBtn>(g); t.StateCount = states; return t; }).ToArray();
	}

	/// <summary>Digit prefabs 0-9 (and more, for the scripts that keep icons after the digits), kept inactive.</summary>
	static GameObject[] Digits(string name, int count)
	{
		GameObject root = Obj(name);
		GameObject[] d = Many(name + "_", count, root);
		// Only the root is switched off; the digits stay as its children.
		root.active = false;
		return d;
	}

	static GameObject Camera(string name, float x, float y, float z, float yaw = 0, float pitch = 0)
	{
		GameObject go = Obj(name, null, x, y, z);
		Add<Camera>(go);
		// The angles are pitch then yaw. For example, LoadingCamera1 at yaw -90 faces along
		// negative x.
		go.transform.eulerAngles = new Vector3(pitch, yaw, 0);
		return go;
	}

	static NumberShow Numbers(GameObject go, GameObject[] digits)
	{
		NumberShow n = Add<NumberShow>(go);
		n.Numbers = digits;
		return n;
	}

	static Animation Animated(GameObject go) { return Add<Animation>(go); }

	static Texture2D[] Textures(int count)
	{
		// Each 1×1 texture is named Frame0, Frame1 and so on, so the animation frames can be told
		// apart.
		return Enumerable.Range(0, count).Select(i => new Texture2D(1, 1) { name = "Frame" + i }).ToArray();
	}

	// ---- Loading ----

	static void Loading()
	{
		GameObject ui = Obj("LoadingUI");
		LoadingCtrl ctrl = Add<LoadingCtrl>(ui);
		// The start and end markers are placed 5 m either side of the loading UI, along x.
		ctrl.GO_StartPos = Obj("StartPos", ui, -5);
		ctrl.GO_EndPos = Obj("EndPos", ui, 5);
		ctrl.GO_PlayerModel = Obj("LoadingModel", ui);
		Animated(ctrl.GO_PlayerModel);
		ctrl.ProgressBar = Add<UIProgressBar>(Obj("ProgressBar", ui));
		Add<LoadingAnim>(Obj("LoadingSpinner", ui));
		GameObject tips = Obj("LoadingTips", ui);
		Add<TipManager>(tips).Tips = Many("LoadingTip", 3, tips);

		GameObject stage = Obj("LoadingStage");
		NewLoadingCtrl show = Add<NewLoadingCtrl>(stage);
		show.Cameras = new[] { Camera("LoadingCamera0", 0, 3, -6).GetComponent<Camera>(), Camera("LoadingCamera1", 4, 3, 10, -90).GetComponent<Camera>() };
		show.Go_Player = Obj("LoadingRunner", null, 0, 1, 0);
		Add<CharacterController>(show.Go_Player);
		Add<CharacterMotor>(show.Go_Player);
		show.Go_PlayerModel = Obj("LoadingRunnerModel", show.Go_Player);
		Animated(show.Go_PlayerModel);
		Add<Rigidbody>(show.Go_Player);
		// The solid floor is centred at z 15 and is 40 long, so it covers z -5 to 35 with its top
		// at y 0. The untagged trigger crosses it at z 14.
		Box("LoadingFloor", null, new Vector3(0, -0.5f, 15), new Vector3(4, 1, 40), null, false);
		Box("LoadingTrigger", null, new Vector3(0, 1, 14), new Vector3(4, 2, 1));
		Add<LoadingGameScence>(Obj("LoadingGameScence"));
	}

	// ---- RandomMap ----

	public static void RandomMap()
	{
		GameObject sysGo = Obj("SystemControl");
		SystemControl sys = Add<SystemControl>(sysGo);
		MusicManager music = Add<MusicManager>(Obj("MusicManager"));
		// Every public field of MusicManager with type AudioClip gets its own clip, named after
		// the field.
		foreach (var f in typeof(MusicManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(music, new AudioClip { name = f.Name });
		AndroidPlugins android = Add<AndroidPlugins>(Obj("AndroidPlugins"));
		sys.MusicManagerIns = music;
		sys.AndroidPlugin = android;

		// Cameras: the main camera follows the run; the fore camera looks at the 3D menu, below the
		// world at the height the tips and the help expect (y -1000).
		GameObject mainCam = Camera("MainCamera", 0, 6.87f, 17.6f, 180, 8.3f);
		GameObject foreCam = Camera("ForeCamera", 0, -1000, -10);
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.02f;
		SmartCamera smart = Add<SmartCamera>(mainCam);
		sys.NormalCamera = smart;
		sys.SeeSucessAnimCamera = Camera("SucessCamera", 0, 10, -10).GetComponent<Camera>();
		// The success camera starts switched off.
		sys.SeeSucessAnimCamera.gameObject.active = false;

		// The runner.
		GameObject player = Obj("Player", null, 0, 0.01f, 0, "PLAYER");
		CharacterController cc = Add<CharacterController>(player);
		cc.height = 2; cc.center = new Vector3(0, 1, 0); cc.radius = 0.4f;
		CharacterMotor motor = Add<CharacterMotor>(player);
		Player p = Add<Player>(player);
		PlayerControl control = Add<PlayerControl>(player);
		control.Model = Obj("PlayerModel", player);
		Animated(control.Model);
		sys.Trans_Player = player.transform;
		p.SystemControlCmp = sys;
		p.MusicManagerIns = music;
		// Five speeds and five metre marks; the two arrays have the same length.
		p.DifficultySpeeds = new[] { 10f, 11f, 12f, 13f, 14f };
		p.DifficultyMeters = new[] { 0, 500, 1000, 2000, 4000 };
		p.model = new[] { control.Model };
		p.Numbers = Digits("HitNumbers", 14);
		p.MainCamera = mainCam.GetComponent<Camera>();
		p.ForeCamera = foreCam.GetComponent<Camera>();
		p.CiTieAnim = Obj("PlayerCiTieAnim", player);
		p.BaoXiangGoldAnim = Obj("BaoXiangGoldAnim", player);
		p.GoldStarAnim = Obj("GoldStarAnim", player);
		Add<ParticleEmitter>(p.GoldStarAnim);
		p.shuyeParticleEmitter = Obj("ShuYe", player);
		// The HUD hangs 10 m in front of the fore camera, the same distance as every form and the
		// menu.
		GameObject hud = Obj("GameUI", foreCam, 0, 0, 10);
		HeartsControl hearts = Add<HeartsControl>(Obj("Hearts", hud));
		Anchor anchor = Add<Anchor>(hearts.gameObject);
		anchor.MainCamera = foreCam.GetComponent<Camera>();
		anchor.CurrentAnchor = AnchorState.LeftTop;
		Add<CatcherWarning>(Obj("CatcherWarning", hud));
		// The same array is shared by the hearts control and the player.
		hearts.hearts = p.hearts = Many("Heart", 10, hearts.gameObject);
		p.heartsControl = hearts;
		Add<PlayerShadow>(Obj("PlayerShadow", player));
		// The far and fore layers and the speed lines, seen through the main camera.
		FarScence far = Add<FarScence>(Obj("FarScence", mainCam));
		far.PlayerControlIns = control;
		far.transfarscence = Obj("FarPlane", far.gameObject, 0, 0, 60).transform;
		Fore fore = Add<Fore>(Obj("Fore", mainCam, 0, 0, 2));
		fore.MainCamera = mainCam.GetComponent<Camera>();
		fore.PlayerControlIns = control;
		fore.SystemControlIns = sys;
		// Fore moves its own transform, not a separate plane.
		fore.transfarscence = fore.transform;
		RunLine lines = Add<RunLine>(Obj("RunLine", mainCam, 0, 0, 3));
		lines.SystemControlCmp = sys;
		lines.mainCamera = mainCam.GetComponent<Camera>();
		lines.Line1 = Obj("Line1", lines.gameObject);
		lines.Line2 = Obj("Line2", lines.gameObject);
		lines.Line3 = Obj("Line3", lines.gameObject);
		GameObject fire = Obj("Fire", null, 3, 0, 40);
		Add<ParticleEmitter>(fire);
		Add<Fire>(fire).Player = p;

		// This aim point, 2.5 m up, follows the player's position and rotation, and the main
		// camera targets it instead of the player.
		GameObject aim = Obj("AimFollowPlayer", null, 0, 2.5f, 0);
		AimFollowPlayer follow = Add<AimFollowPlayer>(aim);
		follow.Player = player.transform;
		follow.PositionFollow = follow.RotationFollow = follow.Smooth = true;
		p.AimFollowPlayerIns = follow;
		sys.GO_AimFollowPlayer = aim;
		smart.Target = aim.transform;
		smart.Player = player.transform;
		smart.SystemControlIns = sys;
		smart.MusicManagerIns = music;

		// Statistics and the HUD digits.
		GameObject stats = Obj("Statistics");
		Statistics3d st = Add<Statistics3d>(stats);
		sys.Statics3dIns = st;
		// Must be set before PauseMenu is called further down, because PauseMenu reads the
		// Statistics3d back through this object.
		p.StatisticsGameObject = stats;
		Distance distance = Add<Distance>(Obj("Distance", hud));
		distance.Statistics = st;
		// These two are found by their tags, RUNNUMBERS and COINNUMBERS, not through fields.
		Add<MeshFilter>(Obj("RunNumbers", hud, 0, 0, 0, "RUNNUMBERS"));
		Add<MeshFilter>(Obj("CoinNumbers", hud, 0, 0, 0, "COINNUMBERS"));
		Add<GestureTriger>(Obj("GestureTriger"));
		GameObject fps = Obj("FPS", hud);
		Add<FPS>(fps).GuiText = Add<GUIText>(fps);
		GameObject count = Obj("ObjectsCount", hud);
		Add<GUIText>(count);
		Add<GameObjectsCount>(count);

		// Catchers.
		sys.CatcherLeft = Catcher("CatcherLeft", sys, player, PlayerLocationAlign.Left);
		sys.CatcherRight = Catcher("CatcherRight", sys, player, PlayerLocationAlign.Right);

		// The 3D menu, its buttons and the pointer trigger.
		GameObject menuGo = Obj("Menu", foreCam, 0, 0, 10);
		Menu menu = Add<Menu>(menuGo);
		menu.JuanZhuBackLight = Obj("JuanZhuBackLight", menuGo);
		Animated(menu.JuanZhuBackLight);
		menu.StoreIcon = Obj("StoreIcon", menuGo);
		menu.StoreIconNumber = Many("StoreIconNumber", 4, menu.StoreIcon);
		JuanZhu scroll = Add<JuanZhu>(Obj("JuanZhu", menuGo));
		scroll.JuanZhus = Textures(4);
		scroll.JuanZhuInterval = 0.1f;
		ImageAnim hint = Add<ImageAnim>(Obj("MenuHint", menuGo));
		hint.Images = Textures(3);
		hint.FrameInterval = 0.1f;
		hint.AnimInterval = 2;
		LightEffect pulse = Add<LightEffect>(Obj("MenuLight", menuGo));
		pulse.light = Add<Light>(pulse.gameObject);
		pulse.interval = 3;
		pulse.maxIntensity = 2;
		sys.Menu = menu;
		// Each button's name and tag are the same, so "tap BTNSTART" finds it with
		// FindGameObjectWithTag and projects it through the fore camera.
		Button3D("BTNSTART", menuGo, 0, -1, menu, sys);
		Button3D("BTNPAUSE", hud, 3.5f, 2, menu, sys);
		// The pointer trigger has a Rigidbody because Unity only sends trigger messages when at
		// least one of the two colliders has a Rigidbody.
		GameObject click = Box("ClickTrigger", null, new Vector3(-100, 100, 0), new Vector3(0.3f, 0.3f, 0.3f), "CLICK");
		Add<Rigidbody>(click);
		MenuEvent menuEvent = Add<MenuEvent>(click);
		menuEvent.ForeCamera = foreCam.GetComponent<Camera>();
		menuEvent.SystemControlIns = sys;
		// This world position replaces the local one Box set, putting the trigger 100 m to the
		// side of the fore camera's view: at (-100, -1000, 0).
		click.transform.position = foreCam.transform.position + new Vector3(-100, 0, 10);

		// Its public declared methods are the only ones Host.Press will send to BtnEvents.
		ez_btnEvents events = Add<ez_btnEvents>(Obj("BtnEvents"));
		events.SystemControlIns = sys;
		events.AndroidPlugin = android;
		events.music = music;
		events.JuanZhuBackLight = menu.JuanZhuBackLight;
		// Having a UIButton lets "press EzBtnStart Press" pass Host.Press's check.
		events.btnStart = Add<UIButton>(Obj("EzBtnStart", menuGo));
		GameObject juanZhuFore = Obj("JuanZhuFore", events.btnStart.gameObject);
		Add<PackedSprite>(juanZhuFore);
		Add<ez_btnJuanZhuForeAnimCtrl>(juanZhuFore).AnimInterval = 3;
		sys.levelsBtn = Obj("LevelsBtn", menuGo);
		LevelsBtnControl levelsBtn = Add<LevelsBtnControl>(sys.levelsBtn);
		levelsBtn.Stars = Toggles("LevelStar", 5, sys.levelsBtn);
		levelsBtn.levels = Toggles("LevelBadge", 5, sys.levelsBtn);
		sys.btns = Many("MenuBtn", 3, menuGo);
		sys.item = Obj("LevelsItem", foreCam);
		// The levels item starts hidden.
		sys.item.active = false;

		// Forms.
		sys.GameUI = hud;
		sys.HelpUI = Form("HelpUI", foreCam);
		ez_Help help = Add<ez_Help>(sys.HelpUI);
		help.Version = Add<TextMesh>(Obj("Version", sys.HelpUI));
		help.Version.font = new Font();
		Add<MeshRenderer>(help.Version.gameObject);
		Add<Color_3DText>(help.Version.gameObject).FontColor = Color.yellow;
		Add<HelpVersion>(sys.HelpUI);
		help.HD3D = Add<TextMesh>(Obj("HD3D", sys.HelpUI));
		sys.GamePauseUI = Form("GamePauseUI", foreCam);
		// The pause and fail forms each get their own PauseMenu, with digits named after the form.
		PauseMenu(sys.GamePauseUI, p);
		Button3D("BTNRETURNGAME", sys.GamePauseUI, -1, 0, menu, sys);
		Button3D("BTNMAINMENU", sys.GamePauseUI, 0, -1, menu, sys);
		Button3D("BTNNEWGAME", sys.GamePauseUI, 1, 0, menu, sys);
		sys.GameFailUI = Form("GameFailUI", foreCam);
		PauseMenu(sys.GameFailUI, p);
		GameFail fail = Add<GameFail>(sys.GameFailUI);
		// The fail form also shows a number, using its own set of ten digits.
		Numbers(sys.GameFailUI, Digits("FailDigits", 10));
		fail.Stars = Toggles("FailStar", 5, sys.GameFailUI);
		fail.JiBais = Many("JiBai", 5, sys.GameFailUI);
		fail.ChengHaos = Many("ChengHao", 5, sys.GameFailUI);
		fail.ChengHaoAnimPrefab = Obj("ChengHaoAnim", sys.GameFailUI);
		sys.GameLevelUI = Form("GameLevelUI", foreCam);
		LevelsUIControl levels = Add<LevelsUIControl>(sys.GameLevelUI);
		levels.Stars = Toggles("LevelsStar", 5, sys.GameLevelUI);
		levels.levels = Toggles("LevelsLevel", 5, sys.GameLevelUI);
		levels.Tips = Toggles("LevelsTip", 6, sys.GameLevelUI);
		// A bare form. Host.Press allows ShowGiftUI and CloseGiftUI only on the SystemControl
		// object.
		sys.GiftUI = Form("GiftUI", foreCam);
		sys.StoreUI = Store(foreCam, music, android);
		sys.QueryRevive = Form("QueryRevive", foreCam);
		Add<ReviveForm>(sys.QueryRevive).FreeDragTip = Obj("FreeDragTip", sys.QueryRevive);
		sys.QueryBuyDragUI = PayForm("QueryBuyDragUI", foreCam);
		sys.MoneyTipForm = PayForm("MoneyTipForm", foreCam);
		sys.MoneyTipForm_DirectBuy = PayForm("MoneyTipForm_DirectBuy", foreCam);
		sys.ActiveGameForm = PayForm("ActiveGameForm", foreCam);
		// The object is named QueryGotoStore, which is the name Host.State looks up, even though
		// the field is GameObjectQueryGotoStore.
		sys.GameObjectQueryGotoStore = Form("QueryGotoStore", foreCam);
		sys.GameTip_NewGamerEnd = Tip("GameTip_NewGamerEnd", foreCam);
		sys.GameTip_NewRecord = Tip("GameTip_NewRecord", foreCam);
		// GameTip_DoGood is not in Host.State's list of forms, so it is never reported as shown.
		sys.GameTip_DoGood = Form("GameTip_DoGood", foreCam);
		GoodTip good = Add<GoodTip>(sys.GameTip_DoGood);
		good.LookAtCamera = foreCam.GetComponent<Camera>();
		good.goodTip = Obj("GoodTipImage", sys.GameTip_DoGood);
		sys.GameTipAnim = Add<ParticleSystem>(Obj("GameTipAnim", foreCam));
		Add<GameTipAnim>(sys.GameTipAnim.gameObject).PS = sys.GameTipAnim;
		sys.PauseNumbers = Digits("CountdownDigits", 10);
		// The three countdown pieces share one root, 8 m in front of the fore camera.
		sys.DaoShu = Many("DaoShu", 3, Obj("DaoShuRoot", foreCam, 0, 0, 8));
		sys.waitingLight = Obj("WaitingLight", foreCam);
		sys.GameObjectGoldAnim = Obj("GoldAnim", foreCam);
		sys.CiTieEffectAnim = Obj("CiTieEffectAnim", player);
		Add<CiTieAnim>(sys.CiTieEffectAnim);
		// The single fog hangs under the aim point, 60 m ahead and 5 m down, so it moves with the
		// runner.
		sys.Fogs = new[] { Add<FogMesh>(Obj("Fog", aim, 0, -5, 60)) };

		// The world: water, the start area, the road builder and its pieces.
		GameObject waterPrefab = Box("WaterTile", null, Vector3.zero, new Vector3(60, 1, 60), "WATER");
		Add<WaterUVAnim>(Obj("WaterSurface", waterPrefab));
		waterPrefab.active = false;
		GameObject water = Obj("WaterManager");
		WaterManager wm = Add<WaterManager>(water);
		wm.WaterPrefab = waterPrefab;
		// Three lines and three columns of 60 m tiles make a 180 m square around the player, 3 m
		// below the road.
		wm.WaterWidth_X = wm.WaterWidth_Z = 60;
		wm.WaterY = -3;
		wm.LineCount = wm.ColumnCount = 3;
		wm.Center = player.transform;
		wm.WaterFloor = Obj("WaterFloor", water);
		sys.WaterMgrIns = wm;
		GameObject start = Obj("StartScence");
		// The start floor covers z -10 to 30, ending where RoadPieces puts RoadStart.
		// BeginCalculate crosses at z 12 and HideStart at z 35, past the floor's end.
		Box("StartFloor", start, new Vector3(0, -0.5f, 10), new Vector3(6, 1, 40), null, false);
		Box("BeginCalculate", start, new Vector3(0, 1, 12), new Vector3(6, 3, 0.5f), "BEGINCALCULATE");
		Box("HideStart", start, new Vector3(0, 1, 35), new Vector3(6, 3, 0.5f), "HIDESTART");
		sys.StartScence = start;
		// The treasure and magnet objects are inactive 1 m trigger cubes that carry their own
		// scripts.
		sys.BaoXiang = Add<BaoXiang>(Box("BaoXiang", null, Vector3.zero, new Vector3(1, 1, 1), "BAOXIANG")).gameObject;
		sys.BaoXiang.active = false;
		sys.CiTie = Add<CiTie>(Box("CiTie", null, Vector3.zero, new Vector3(1, 1, 1), "CITIE")).gameObject;
		sys.CiTie.active = false;
		sys.CoinMaterial_Yellow = new Material { name = "Yellow" };
		sys.CoinMaterial_Blue = new Material { name = "Blue" };
		sys.CoinMaterial_Red = new Material { name = "Red" };

		MapUpdate map = Add<MapUpdate>(Obj("MapUpdate"));
		sys.MapManager = p.MapManager = map;
		// The tutorial is built before RoadPieces.Set wires the map's pieces, and the same
		// Beginner is given to both the map and the player.
		Beginner beginner = BeginnerCourse();
		map.BeginnerCtrl = p.BeginnerIns = beginner;
		RoadPieces.Set(map, player, sys);

		// The logo, over everything until it ends or is skipped.
		GameObject logo = Obj("Logo");
		Loging loging = Add<Loging>(logo);
		loging.GO_Logoing = logo;
		GameObject logoCam = Camera("LogoCamera", 0, 200, -10);
		logoCam.transform.parent = logo.transform;
		loging.MainCamera = logoCam.GetComponent<Camera>();
		loging.Go_Steps = Many("LogoPiece", 7, logo);
		// The seven logo pieces stand 1 m apart, from x -3 to 3, at the logo camera's height of
		// 200.
		for (int i = 0; i < 7; i++) loging.Go_Steps[i].transform.position = new Vector3(i - 3, 200, 0);
		loging.Audio_MainMenu = music.UIBackground;
		loging.GO_MainCamera = mainCam;
		loging.GO_ForeCamera = foreCam;
		// Both game cameras start switched off; Loging holds references to them.
		mainCam.active = false;
		foreCam.active = false;
	}

	static GameObject Form(string name, GameObject parent)
	{
		// Forms hang 10 m in front of their parent camera, the same as the HUD and the menu.
		return Obj(name, parent, 0, 0, 10);
	}

	/// <summary>
	/// A form with an OperatorsChoose and six empty tip children.
	/// </summary>
	static GameObject PayForm(string name, GameObject parent)
	{
		GameObject go = Form(name, parent);
		OperatorsChoose op = Add<OperatorsChoose>(go);
		op.PayTip_4_2 = Obj("PayTip_4_2", go);
		op.PayTip_4_4 = Obj("PayTip_4_4", go);
		op.PayTip_4_1 = Obj("PayTip_4_1", go);
		op.PayTip_2_2 = Obj("PayTip_2_2", go);
		op.PayTip_2_1 = Obj("PayTip_2_1", go);
		op.PayTip_6_6 = Obj("PayTip_6_6", go);
		return go;
	}

	static GameObject Tip(string name, GameObject cam)
	{
		GameObject go = Form(name, cam);
		GameTip tip = Add<GameTip>(go);
		tip.LookAtCamera = cam.GetComponent<Camera>();
		// Each tip gets its own particles child and looks at the camera it hangs under.
		tip.steptime = 2;
		tip.Particles = Obj(name + "Particles", go);
		return go;
	}

	static void PauseMenu(GameObject go, Player p)
	{
		PauseMenu pm = Add<PauseMenu>(go);
		pm.PlayerIns = p;
		pm.Info = p.StatisticsGameObject.GetComponent<Statistics3d>();
		pm.ScoreStartPosition = Obj("ScoreStart", go, -1, 1);
		pm.DistanceStartPosition = Obj("DistanceStart", go, -1, 0);
		pm.GoldStartPosition = Obj("GoldStart", go, -1, -1);
		pm.PauseNumbers = Digits(go.name + "Digits", 10);
	}

	static void Button3D(string tag, GameObject parent, float x, float y, Menu menu, SystemControl sys)
	{
		// A 1 × 0.6 trigger box, named and tagged with the same string.
		GameObject go = Box(tag, parent, new Vector3(x, y, 0), new Vector3(1, 0.6f, 1), tag);
		Button b = Add<Button>(go);
		b.Menu = menu;
		b.SystemControlIns = sys;
	}

	static GameObject Catcher(string name, SystemControl sys, GameObject player, PlayerLocationAlign align)
	{
		// Catchers are tagged CATCHER and start at z -5; the align is set by the caller.
		GameObject go = Obj(name, null, 0, 0, -5, "CATCHER");
		PlayerCatcher c = Add<PlayerCatcher>(go);
		c.SystemControlIns = sys;
		c.GO_Player = player;
		c.CurrentAlign = align;
		c.disX = 1;
		c.GO_Model = Obj(name + "Model", go);
		Animated(c.GO_Model);
		return go;
	}

	static GameObject Store(GameObject cam, MusicManager music, AndroidPlugins android)
	{
		GameObject go = Form("StoreUI", cam);
		StoreControl store = Add<StoreControl>(go);
		store.musicManager = music;
		store.AndroidPlugin = android;
		// All the price displays share this one set of digits.
		GameObject[] digits = Digits("StoreDigits", 10);
		foreach (string row in new[] { "Baoxiang", "Citie", "Hongjinbi", "Xueliang" })
		{
			GameObject r = Obj(row, go);
			// The field names are built from the row name, so "Baoxiang" fills BaoxiangLevels,
			// BaoxiangTip, BaoxiangNumberShowIns and BaoxiangBtn. If a field of that name does not
			// exist, GetField returns null and SetValue throws.
			typeof(StoreControl).GetField(row + "Levels").SetValue(store, Toggles(row + "Level", 5, r));
			// One toggle with six states, taken out of its one-element array.
			typeof(StoreControl).GetField(row + "Tip").SetValue(store, Toggles(row + "Tip", 1, r, 6)[0]);
			typeof(StoreControl).GetField(row + "NumberShowIns").SetValue(store, Numbers(Obj(row + "Price", r), digits));
			UIStateToggleBtn btn = Add<UIStateToggleBtn>(Obj(row + "Btn", r));
			btn.scriptWithMethodToInvoke = store;
			// Pressing the button invokes BuyBaoxiang, BuyCitie and so on, on the store control.
			btn.methodToInvoke = "Buy" + row;
			typeof(StoreControl).GetField(row + "Btn").SetValue(store, btn);
		}
		// The rows that take their own presses (StoreItem), in a list.
		UIScrollList list = Add<UIScrollList>(Obj("StoreList", go));
		// One row per value of StoreItemType, named StoreItem followed by the value's name. Each
		// row takes its own presses, like the rows built above.
		foreach (StoreItemType type in Enum.GetValues(typeof(StoreItemType)))
		{
			GameObject r = Obj("StoreItem" + type, list.gameObject);
			Add<UIStateToggleBtn>(r);
			StoreItem item = Add<StoreItem>(r);
			item.AndroidPlugin = android;
			item.CurrentItemType = type;
			item.ListContainer = list;
			item.CurrentItem = Add<UIListItem>(r);
			item.Tip = Toggles(r.name + "Tip", 1, r, 6)[0];
			item.Levels = Toggles(r.name + "Level", 5, r);
			item.NumberShowIns = Numbers(Obj(r.name + "Price", r), digits);
		}
		return go;
	}

	static Beginner BeginnerCourse()
	{
		GameObject go = Obj("Beginner");
		Beginner b = Add<Beginner>(go);
		b.GestureObj = Obj("GestureHand", go);
		Animated(b.GestureObj);
		b.MobileObj = Obj("Mobile", go);
		Animated(b.MobileObj);
		// The lists are created here because RoadPieces.BeginnerCourse adds to BeginnerRoads and
		// TurnList without creating them.
		b.GestureDirections = new List<GestureDirection>();
		b.BeginnerRoads = new List<GameObject>();
		b.TurnList = new List<RoadTurn>();
		RoadPieces.BeginnerCourse(b);
		return b;
	}
}
