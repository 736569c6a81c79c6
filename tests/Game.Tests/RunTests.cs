/*
 * Plays the generated road frame by frame through Host and checks the run: the start with its
 * catchers, metres and speed levels, turning, jumping and sliding, hits, falls into water and
 * gaps, coins and pick-ups, the tutorial, and the effects that follow the runner. Play is the
 * shared driver: each frame it looks at the first entry Host.Ahead(3) returns and swipes to turn,
 * jump or slide, otherwise it steps, and it stops early once `until` holds. Ahead lays a prefab in
 * front of the runner, so a test can meet a chosen obstacle or pick-up without waiting for the
 * road to bring one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4-8 and 15, and the effects that follow the runner (22): the run on the generated road.</summary>
public class RunTests
{
	static Transform Runner { get { return Fresh.Player.transform; } }

	/// <summary>A piece laid on the road `metres` ahead of the runner, as the road builder lays it.</summary>
	static GameObject Ahead(GameObject prefab, float metres, float side = 0)
	{
		// Placed `metres` along the runner's forward and `side` to its right, turned the way the
		// runner faces, and activated with its children.
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.position = Runner.position + Runner.forward * metres + Runner.right * side;
		go.transform.eulerAngles = Runner.eulerAngles;
		go.SetActiveRecursively(true);
		return go;
	}

	/// <summary>
	/// Names as Host.Ahead reports them: Low ones are jumped, Gaps only while jumpGaps holds, High
	/// ones slid under.
	/// </summary>
	static readonly string[] Low = { "GF_SHIQIAOTIAO", "SMALLBARRIER", "GF_MUQIAOBANCHE", "GF_SHITAIZHUZI" };
	static readonly string[] Gaps = { "GF_SHIQIAODUANCEN", "GF_MUQIAODUANCEN", "GF_SHITAIDUANCEN", "GF_SHIQIAOSLIDEROAD" };
	static readonly string[] High = { "GF_SHIQIAOHUA", "GF_MUQIAOSHUICHE" };

	/// <summary>Plays as a person would for up to `seconds`: jumps what is low or a gap, slides under
	/// what is high, and swipes `turn` at each turn (none: runs on); stops once `until` holds.</summary>
	static int Play(Host host, float seconds, string turn, System.Func<bool> until = null, bool jumpGaps = true)
	{
		int turns = 0;
		// The frame count is seconds / Host.Frame, and `until` is checked before each frame, so a
		// condition already true means no step at all.
		for (int frame = 0; frame < seconds / Host.Frame && (until == null || !until()); frame++)
		{
			// With nothing ahead FirstOrDefault gives a null key, which matches no list, so that
			// frame just steps.
			KeyValuePair<string, float> next = host.Ahead(3).FirstOrDefault();
			// A turn is swiped only while the player accepts a direction and a turn was given; a
			// jump only when grounded and a slide only when not already lying down, so one
			// obstacle gets one swipe.
			if (next.Key == "DIRECTION" && Fresh.Player.enableDirection && turn != null) { host.Swipe(turn); turns++; }
			else if ((Low.Contains(next.Key) || jumpGaps && Gaps.Contains(next.Key)) && Runner.GetComponent<CharacterMotor>().IsGrounded()) host.Swipe("up");
			else if (High.Contains(next.Key) && !Fresh.Player.IsLieDown()) host.Swipe("down");
			else host.Step();
		}
		// Counts only the swipes made at turns.
		return turns;
	}

	/// <summary>The water tiles the water manager has laid.</summary>
	static Transform[] WaterTiles() { return Fresh.Find<WaterManager>().transform.Cast<Transform>().Where(t => t.name.StartsWith("WaterTile")).ToArray(); }

	static void RunToTurn(Host host)
	{
		// Runs straight on with no turning until a turn can be taken; the 100 s cap ends the wait,
		// and the assert fails if no turn came.
		Play(host, 100, null, () => Fresh.Player.enableDirection);
		Assert.True(Fresh.Player.enableDirection);
	}

	[Fact]
	public void ARunStartsWithTheCatchersAndCountsFromBeginCalculate()
	{
		Host host = Fresh.Menu();
		host.Tap("BTNSTART");
		SystemControl sys = Fresh.Sys;
		// The start tap enters PrepareRun with both catchers out.
		Assert.Equal(GameState.PrepareRun, sys.CurrentState);
		Assert.True(sys.CatcherLeft.active && sys.CatcherRight.active);
		host.Wait(2);
		// Two seconds on, the run is Normal, metres are counted and the camera follows.
		Assert.Equal(GameState.Normal, sys.CurrentState);
		Assert.True(sys.BeginCalculateMeter);
		Assert.Equal(CameraState.Follow, sys.NormalCamera.CurrentState);
		Assert.True(sys.StartScence.active);
		// The start scenery is gone 3 s later, and the catchers 3 s after that.
		host.Wait(3);
		Assert.False(sys.StartScence.active);
		host.Wait(3);
		Assert.False(sys.CatcherLeft.active || sys.CatcherRight.active);
	}

	[Fact]
	public void MetresCountTheGroundCoveredTheSpeedRisesAtItsMetreAndTheHudShowsThem()
	{
		Host host = Fresh.Menu();
		// Lowering the second speed level's metre to 40 lets the test reach it within a few
		// seconds.
		Fresh.Player.DifficultyMeters[1] = 40;
		host.Tap("BTNSTART");
		host.Wait(4);
		Statistics3d stats = Fresh.Sys.Statics3dIns;
		// Between 15 and 35 m after 4 s, since metres count only once BeginCalculateMeter is set,
		// about 2 s in.
		Assert.InRange(stats.CurrentMeter, 15, 35);
		Assert.Equal(0, Fresh.Player.DifficultyCurrentLevel);
		Assert.Equal(8, Fresh.Named("RunNumbers").GetComponent<MeshFilter>().mesh.vertices.Length); // two digits
		host.Wait(2.5f);
		// Past 40 m the difficulty level is 1 and the motor's top speed is that level's speed.
		Assert.Equal(1, Fresh.Player.DifficultyCurrentLevel);
		Assert.Equal(Fresh.Player.DifficultySpeeds[1], Runner.GetComponent<CharacterMotor>().movement.maxForwardSpeed);
	}

	[Fact]
	public void ASwipeAtATurnTurnsOntoTheNextRoadAndElsewhereDoesNothing()
	{
		Host host = Fresh.Run(3);
		// Away from a turn a right swipe leaves the heading at 0.
		host.Swipe("right");
		Assert.Equal(0, Runner.eulerAngles.y, 1);

		RunToTurn(host);
		// At a turn the same swipe turns the runner 90 degrees.
		host.Swipe("right");
		Assert.Equal(90, Runner.eulerAngles.y, 1);
		int metres = Fresh.Sys.Statics3dIns.CurrentMeter;
		// The runner then runs 5 s without stopping and covers more than 40 m.
		Play(host, 5, null, Stopped);
		Assert.Equal(GameState.Normal, Fresh.Sys.CurrentState);
		Assert.True(Fresh.Sys.Statics3dIns.CurrentMeter > metres + 40);
	}

	/// <summary>
	/// True once the run is in neither Normal nor PrepareRun, such as a revive query, a pause or
	/// the trial's ActivateGame stop.
	/// </summary>
	static bool Stopped() { return Fresh.Sys.CurrentState != GameState.Normal && Fresh.Sys.CurrentState != GameState.PrepareRun; }

	[Fact]
	public void APlayerWhoDodgesAndTurnsRunsOnPastSeveralTurns()
	{
		Host host = Fresh.Run(1);
		// Turns left at each turn and dodges everything until the run stops.
		int turns = Play(host, 120, "left", Stopped);
		// The trial stops the run at 500 m; paying for the game (the billing's answer) lets it go on.
		Assert.Equal(GameState.ActivateGame, Fresh.Sys.CurrentState);
		Assert.True(turns >= 2);
		int gold = Fresh.Sys.Statics3dIns.CurrentGoldCount;
		Fresh.Find<AndroidPlugins>().billingPointCB(AndroidPlugins.ActiveGameID + "2");
		// The first Play waits for the run to be Normal again, and the second plays on until it
		// stops; turns from both are added.
		turns += Play(host, 60, "right", () => Fresh.Sys.CurrentState == GameState.Normal);
		turns += Play(host, 60, "right", Stopped);
		// Five or more turns, over 1000 m and more gold than at the trial's stop.
		Assert.True(turns >= 5);
		Assert.True(Fresh.Sys.Statics3dIns.CurrentMeter > 1000);
		Assert.True(Fresh.Sys.Statics3dIns.CurrentGoldCount > gold);
	}

	// The water is there on the first run and, after the menu, on the next: a missed turn lands in it.
	[Fact]
	public void MissingATurnFallsIntoTheWaterAndAsksToRevive()
	{
		Host host = Fresh.Run(3);
		// Twice: run to a turn without turning, fall into the water, give up, go to the menu and
		// start again; the log then holds one Sea_5 death for each run.
		for (int run = 0; run < 2; run++)
		{
			RunToTurn(host);
			host.Wait(3);
			Assert.Equal(GameState.QueryRevive, Fresh.Sys.CurrentState);
			Assert.Contains("QueryRevive", host.State());
			Assert.True(Fresh.Player.BloodNum <= 0);
			host.Press("BtnEvents", "GameFail");
			host.Press("BtnEvents", "PauseReturnMainmenu");
			host.Tap("BTNSTART");
			host.Wait(3);
		}
		Assert.Equal(2, Fresh.Logged("DieReason Sea_5"));
	}

	[Theory]
	[InlineData("ShiQiao_ShiZhuTiao", "up")]
	[InlineData("ShiQiao_ShiZhuHua", "down")]
	[InlineData("ShiQiao_ShiZhuTiao", null)]
	public void AJumpClearsALowObstacleAndASlidePassesUnderAHighOne(string obstacle, string swipe)
	{
		Host host = Fresh.Run(3);
		MapUpdate map = Fresh.Sys.MapManager;
		// The obstacle prefab is read from the MapUpdate field of that name, so the theory can
		// name it as a string.
		Ahead((GameObject)typeof(MapUpdate).GetField(obstacle).GetValue(map), 5);
		if (swipe != null) host.Swipe(swipe);
		host.Wait(1);
		// Clearing the obstacle keeps all 5 hearts; running into the low one without a swipe costs
		// one.
		Assert.Equal(swipe == null ? 4 : 5, Fresh.Player.BloodNum);
	}

	[Fact]
	public void TheCameraAimFallsBackInALongJumpAndNeverPassesTheRunner()
	{
		Host host = Fresh.Run(3);
		Transform aim = Fresh.Named("AimFollowPlayer").transform;
		host.Swipe("up");
		host.Wait(0.4f);
		// Over a drop: the ground is 7 m further down, so the runner is in the air over a second.
		Runner.position += Vector3.up * 7;
		// Each airborne frame, up to 90, records how far the aim is ahead of the runner along z;
		// that must never be above 0.
		float most = float.MinValue;
		for (int frame = 0; frame < 90 && !Runner.GetComponent<CharacterMotor>().IsGrounded(); frame++, host.Step())
			most = Mathf.Max(most, aim.position.z - Runner.position.z);
		Assert.True(most <= 0);
	}

	[Fact]
	public void AHitCostsAHeartAndWakesTheCatchersAndTheLastSmallHitOffersTheStore()
	{
		Host host = Fresh.Run(9);
		SystemControl sys = Fresh.Sys;
		Assert.False(sys.CatcherLeft.active);
		// Running into the ShuZhuang piece 3 m ahead costs one of the 5 hearts and brings back the
		// left catcher, gone by 9 s in.
		Ahead(sys.MapManager.ShiQiao_ShuZhuang, 3);
		host.Wait(0.5f);
		Assert.Equal(4, Fresh.Player.BloodNum);
		Assert.True(sys.CatcherLeft.active);
		// With one heart left the same hit ends in the store query, not the revive query.
		Fresh.Player.BloodNum = 1;
		Ahead(sys.MapManager.ShiQiao_ShuZhuang, 3);
		host.Wait(2);
		Assert.Equal(GameState.QueryGotoStore, sys.CurrentState);
	}

	[Fact]
	public void ADeadlyGapAsksToRevive()
	{
		Host host = Fresh.Run(1);
		// With gap jumps off the runner falls into a gap and loses Player.DieHP of its 5 hearts.
		Play(host, 60, "right", Stopped, jumpGaps: false);
		Assert.Equal(GameState.QueryRevive, Fresh.Sys.CurrentState);
		Assert.Equal(5 - Player.DieHP, Fresh.Player.BloodNum);
	}

	[Fact]
	public void CoinsChestAndMagnetAddGold()
	{
		// In the start area, before the road and its own coins.
		Host host = Fresh.Run(0.3f);
		SystemControl sys = Fresh.Sys;
		// A coin beside the road is out of reach, until a magnet pulls it in.
		Ahead(sys.MapManager.Coins, 6, 3).GetComponent<Coin>().Reset(1);
		// The magnet 2 m ahead is reached first, and its pull brings in the coin 3 m to the side,
		// worth the 1 it was reset to.
		Ahead(sys.CiTie, 2);
		host.Wait(0.8f);
		Assert.True(Player.CiTieAction);
		Assert.Equal(1, sys.Statics3dIns.CurrentGoldCount);
		Ahead(sys.MapManager.Coins, 2).GetComponent<Coin>().Reset(3);
		Ahead(sys.BaoXiang, 4);
		host.Wait(0.8f);
		// The two coins' 1 and 3 plus the first chest amount in AppConfigs; the run's gold is
		// already in the saved total.
		int gold = 1 + 3 + AppConfigs.Store_BaoXiangCount[0];
		Assert.Equal(gold, sys.Statics3dIns.CurrentGoldCount);
		Assert.Equal(gold, DataManager.GetInstance().GetTotalGoldCount());
	}

	[Fact]
	public void TheTutorialWaitsForEachGestureThenTheRoadIsTheNormalOne()
	{
		Host host = Fresh.Run(3, beginner: true);
		SystemControl sys = Fresh.Sys;
		foreach (string swipe in new[] { "right", "left", "up", "down" })
		{
			// For each gesture the tutorial is waited for, up to 600 frames, until it halts in
			// Beginner, and the right swipe puts it straight back into Normal.
			for (int i = 0; i < 600 && sys.CurrentState != GameState.Beginner; i++) host.Step();
			Assert.Equal(GameState.Beginner, sys.CurrentState);
			host.Swipe(swipe);
			Assert.Equal(GameState.Normal, sys.CurrentState);
		}
		// At the closing tip the beginner flag is cleared and the runner still has all 5 hearts.
		Play(host, 10, null, () => sys.GameTip_NewGamerEnd.active);
		Assert.True(sys.GameTip_NewGamerEnd.active);
		Assert.False(DataManager.GetInstance().IsBeginner());
		Assert.Equal(5, Fresh.Player.BloodNum);
		host.Wait(3);
		// Three seconds later the road laid is the normal one, whose pieces end in _Normal(Clone).
		Assert.Contains(Engine.Objects, o => o.activeInHierarchy && o.name.EndsWith("_Normal(Clone)"));
	}

	[Fact]
	public void TheWaterFollowsTheRunnerAndTheLayersReact()
	{
		Host host = Fresh.Run(3);
		// Early in the run one of RunLine's two children is shown and the fire emits.
		Assert.True(Fresh.Named("RunLine").transform.GetChild(0).gameObject.active || Fresh.Named("RunLine").transform.GetChild(1).gameObject.active);
		Assert.True(Fresh.Named("Fire").GetComponent<ParticleEmitter>().emit);
		RunToTurn(host);
		Material far = Fresh.Named("FarPlane").renderer.material;
		// After a left turn the far plane's texture offset in x has gone down, the fire has
		// stopped and no run line is shown.
		float before = far.GetTextureOffset("_MainTex").x;
		host.Swipe("left");
		host.Wait(1);
		Assert.True(far.GetTextureOffset("_MainTex").x < before);
		Assert.False(Fresh.Named("Fire").GetComponent<ParticleEmitter>().emit);
		Assert.DoesNotContain(Fresh.Named("RunLine").transform.Cast<Transform>(), t => t.gameObject.active);
		Transform[] water = WaterTiles();
		// Nine tiles, at least one within 30 units of the runner on both axes.
		Assert.Equal(9, water.Length);
		Assert.Contains(water, t => Mathf.Abs(t.position.x - Runner.position.x) <= 30 && Mathf.Abs(t.position.z - Runner.position.z) <= 30);
	}

	[Fact]
	public void TheWaterGridCanHaveMoreColumnsThanLines()
	{
		Host host = Fresh.Load();
		// With 5 columns and three lines there are 15 tiles, 60 units apart and centred on 0:
		// columns along z, lines along x.
		Fresh.Find<WaterManager>().ColumnCount = 5;
		host.Wait(1);
		Transform[] water = WaterTiles();
		Assert.Equal(15, water.Length);
		Assert.Equal(new[] { -60f, 0, 60 }, water.Select(t => t.position.x).Distinct().OrderBy(x => x));
		Assert.Equal(new[] { -120f, -60, 0, 60, 120 }, water.Select(t => t.position.z).Distinct().OrderBy(z => z));
	}
}
