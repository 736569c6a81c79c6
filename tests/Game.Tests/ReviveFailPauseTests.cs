using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9, 10 and 11: revive with items, the buy dialog, the game-over screen, pause and
/// resume, main menu and new game.</summary>
public class ReviveFailPauseTests
{
	// The runner, left to run on, drops into the first gap or off the first turn; the test goes on
	// once the dialog has shown.
	static Host FallWith(int items)
	{
		Host host = Fresh.Run(0);
		DataManager.GetInstance().SaveCurrentDragCount(items);
		SystemControl sys = Fresh.Sys;
		for (int i = 0; i < 3000 && !sys.QueryRevive.activeInHierarchy && !sys.QueryBuyDragUI.activeInHierarchy; i++) host.Step();
		host.Wait(0.2f);
		return host;
	}

	static int Lit(UIStateToggleBtn[] stars) { return stars.Count(s => s.StateNum == 1); }

	[Fact]
	public void AnItemRevivesTheRunnerOnItsMarkerAfterThreeTwoOne()
	{
		Host host = FallWith(1);
		SystemControl sys = Fresh.Sys;
		Transform runner = Fresh.Player.transform;
		Assert.True(sys.QueryRevive.activeInHierarchy);
		host.Press("BtnEvents", "Revive");
		Vector3 marker = runner.parent.position;
		Assert.StartsWith("ReviveMarker", runner.parent.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Key_DragCount"));
		Assert.False(sys.QueryRevive.activeInHierarchy);
		Assert.True(sys.DaoShu[2].active);
		host.Wait(1.2f);
		Assert.True(sys.DaoShu[1].active && runner.position == marker);
		host.Wait(1);
		Assert.True(sys.DaoShu[0].active);
		Assert.Equal(GameState.Waiting, sys.CurrentState);
		host.Wait(1.1f);
		Assert.Equal(GameState.Normal, sys.CurrentState);
		Assert.Null(runner.parent);
		host.Wait(1);
		Assert.True(runner.position.z > marker.z + 5);
	}

	[Fact]
	public void WithoutItemsTheBuyDialogCountsDownToTheGameOverScreen()
	{
		Host host = FallWith(0);
		SystemControl sys = Fresh.Sys;
		int metres = sys.Statics3dIns.CurrentMeter;
		Assert.True(sys.QueryBuyDragUI.activeInHierarchy && !sys.QueryRevive.activeInHierarchy);
		host.Wait(8.6f);
		Assert.Equal(GameState.QueryBuyDrag, sys.CurrentState);
		host.Wait(0.4f);
		Assert.Equal(GameState.GameFail, sys.CurrentState);
		Assert.True(sys.GameFailUI.activeInHierarchy && !sys.QueryBuyDragUI.activeInHierarchy);
		Assert.Equal(1, Fresh.Logged("DieReason Sea_5")); // it fell into the water with its hearts
		Assert.Equal(1, Fresh.Logged("DieDistance 0_500_0"));

		GameFail fail = sys.GameFailUI.GetComponent<GameFail>();
		host.Wait(0.5f);
		Assert.Equal(metres, sys.GameFailUI.GetComponent<PauseMenu>().CurrentDistance);
		Assert.Equal(1, Lit(fail.Stars));
		Material title = fail.ChengHaos[0].renderer.material;
		Assert.InRange(title.GetColor("_TintColor").a, 0.1f, 0.9f);
		host.Wait(1);
		Assert.Equal(1, title.GetColor("_TintColor").a);
		Assert.Equal(Vector3.one, fail.ChengHaos[0].transform.localScale);
		Assert.Equal(1, DataManager.GetInstance().GetGameLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("Key_Fail800Meter"));
	}

	// The stars lit while the numbers count up (with their percentage) and after it (with the
	// title), the level saved, the short-run counter (2 before) and the death's 500 m bracket.
	[Theory]
	[InlineData(400, 2, 10, 1, 1, 3, "0_500_0")]
	[InlineData(500, 2, 10, 1, 1, 3, "0_500_0")]
	[InlineData(501, 2, 10, 2, 2, 0, "500_1000_0")]
	[InlineData(1201, 3, 20, 2, 2, 0, "1000_1500_0")]
	[InlineData(6001, 5, 98, 5, 5, 0, "6000_6500_0")]
	public void TheGameOverScreenRatesAndSavesTheDistance(int metres, int counting, int percent, int stars, int level, int shortRuns, string bracket)
	{
		Host host = Fresh.Menu();
		PlayerPrefs.SetInt("Key_Fail800Meter", 2);
		SystemControl sys = Fresh.Sys;
		GameFail fail = sys.GameFailUI.GetComponent<GameFail>();
		sys.Statics3dIns.CurrentMeter = metres;
		sys.GameFail();
		Assert.Equal(counting, Lit(fail.Stars));
		Assert.True(fail.JiBais[counting - 1].active);
		Assert.Equal(percent.ToString(), string.Concat(fail.GetComponentsInChildren<Transform>().Select(t => t.name).Where(n => n.StartsWith("FailDigits_")).Select(n => n[11])));
		host.Wait(3.5f);
		Assert.Equal(stars, Lit(fail.Stars));
		Assert.True(fail.ChengHaos[stars - 1].active);
		DataManager data = DataManager.GetInstance();
		Assert.Equal(level, data.GetGameLevel());
		Assert.Equal(System.Math.Max(500, metres), data.GetMaxRecord());
		Assert.Equal(shortRuns, PlayerPrefs.GetInt("Key_Fail800Meter"));
		Assert.Equal(1, Fresh.Logged("DieDistance " + bracket));
	}

	// A deadly hazard (the sea, a gap) takes Player.DieHP and is logged with the hearts it found;
	// the last heart lost to a small hit is not.
	[Theory]
	[InlineData(3 - Player.DieHP, "Sea_3")]
	[InlineData(0, "NoHeart")]
	public void ADeathIsLoggedOnceWithItsReason(int blood, string reason)
	{
		Fresh.Menu();
		Fresh.Sys.GameFailRushIntoSea(3);
		Fresh.Player.BloodNum = blood;
		Fresh.Sys.GameFail();
		Fresh.Sys.GameFail();
		Assert.Equal(1, Fresh.Logged("DieReason " + reason));
		Assert.Equal(1, Fresh.Logged("DieReason"));
	}

	[Fact]
	public void APaidItemTurnsTheBuyDialogIntoTheReviveQuery()
	{
		Host host = Fresh.Run(3);
		SystemControl sys = Fresh.Sys;
		DataManager.GetInstance().SaveCurrentDragCount(0);
		sys.QuereRevive();
		host.Wait(2);
		host.Press("BtnEvents", "BuyDrag");
		Assert.Equal(GameState.QueryBuyDrag, sys.CurrentState);
		Fresh.Find<AndroidPlugins>().billingPointCB("32");
		Assert.Equal(GameState.QueryRevive, sys.CurrentState);
		Assert.True(sys.QueryRevive.activeInHierarchy && !sys.QueryBuyDragUI.activeInHierarchy);
		host.Press("BtnEvents", "Revive");
		Assert.Equal(GameState.Waiting, sys.CurrentState);
		Assert.Equal(0, DataManager.GetInstance().GetCurrentDragCount());
	}

	[Fact]
	public void ThePauseButtonStopsTheRunnerAndResumeCountsBackIntoTheRun()
	{
		Host host = Fresh.Run(5);
		SystemControl sys = Fresh.Sys;
		Transform runner = Fresh.Player.transform;
		host.Tap("BTNPAUSE");
		Vector3 at = runner.position;
		Assert.Equal(GameState.Pause, sys.CurrentState);
		Assert.True(sys.GamePauseUI.activeInHierarchy);
		host.Wait(1);
		Assert.True(runner.position == at);
		host.Tap("BTNRETURNGAME");
		Assert.Equal(GameState.Waiting, sys.CurrentState);
		Assert.False(sys.GamePauseUI.activeInHierarchy);
		host.Wait(3.1f);
		Assert.Equal(GameState.Normal, sys.CurrentState);
		host.Wait(1);
		Assert.True(runner.position.z > at.z + 5);

		host.Tap("BTNPAUSE");
		host.Tap("BTNNEWGAME");
		Assert.Equal(GameState.PrepareRun, sys.CurrentState);
		Assert.Equal(0, sys.Statics3dIns.CurrentMeter);
		Assert.True(runner.position.z < 1 && !sys.GamePauseUI.activeInHierarchy);
		Assert.Equal(1, Fresh.Logged("ReStartGame"));

		// The main menu also puts back the start state a new game leaves for the next scene load.
		host.Wait(2);
		host.Tap("BTNPAUSE");
		host.Tap("BTNMAINMENU");
		Assert.Equal(GameState.Menu, sys.CurrentState);
		Assert.True(sys.Menu.gameObject.activeInHierarchy && !runner.gameObject.activeInHierarchy);
	}

	// The back key and the app pausing or losing focus pause a run; in the menu the back key quits
	// and a lost focus does nothing.
	[Theory]
	[InlineData(true, "key escape", GameState.Pause, true)]
	[InlineData(true, "pause", GameState.Pause, true)]
	[InlineData(true, "focus", GameState.Pause, true)]
	[InlineData(false, "focus", GameState.Menu, true)]
	[InlineData(false, "key escape", GameState.Menu, false)]
	public void ThePhonePausesOnlyARun(bool run, string input, GameState state, bool goesOn)
	{
		Host host = run ? Fresh.Run(5) : Fresh.Menu();
		host.Do(input);
		Assert.Equal(state, Fresh.Sys.CurrentState);
		Assert.Equal(goesOn, Engine.Running);
	}

	[Fact]
	public void APauseDuringTheStartResumesTheStart()
	{
		Host host = Fresh.Run(0.5f);
		host.Do("pause");
		host.Press("BtnEvents", "PauseResume");
		host.Wait(5.2f); // the start's slowed time stretches the countdown
		Assert.Equal(GameState.PrepareRun, Fresh.Sys.CurrentState);
	}

	[Fact]
	public void TheMainMenuKeepsTheRunsBestAndTheNextRunStartsSlow()
	{
		Host host = Fresh.Run(5);
		host.Do("key escape");
		Fresh.Player.DifficultyCurrentLevel = 2; // as a run past 1000 m leaves it
		Fresh.Sys.Statics3dIns.CurrentMeter = 1200;
		host.Press("BtnEvents", "PauseReturnMainmenu");
		Assert.Equal(GameState.Menu, Fresh.Sys.CurrentState);
		Assert.Equal(1200, DataManager.GetInstance().GetMaxRecord());
		Assert.Equal(0, Fresh.Sys.Statics3dIns.CurrentMeter);
		Assert.Equal(0, Fresh.Player.DifficultyCurrentLevel);
	}
}
