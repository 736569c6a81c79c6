/*
 * Drives the game's start-up scenes through the Fresh and Host test helpers and checks what they
 * leave behind: the loading bar and runner model, the logo animation and its skip tap, the menu's
 * upgrade badge and start button, pointer states, the help version, saved data and the frame-rate
 * display. Each test builds its own scene with Fresh.Load, Fresh.Menu, Fresh.Run or Fresh.Start.
 * It then advances time with Host.Wait or Host.Step and gives input with Tap or Press before
 * asserting. The save test calls Fresh.ForgetSingletons so that the next GetInstance call must
 * read the saved values back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 2, 3, 18, 20 and 23: loading, the logo, the menu, help, saves, the FPS display.</summary>
public class StartTests
{
	[Fact]
	public void LoadingFollowsTheLoadAndBringsTheGameScene()
	{
		Host host = Fresh.Load("Loading");
		LoadingCtrl ctrl = Fresh.Find<LoadingCtrl>();
		host.Wait(0.4f);
		// The bar and x are sampled in the same frame so the model's position can be checked
		// against the bar: at bar 0.4 the expected x is -5 + 10 * 0.4 = -1.
		float bar = ctrl.ProgressBar.Value, x = ctrl.GO_PlayerModel.transform.position.x;
		Assert.InRange(bar, 0.3f, 0.5f);
		// A precision of 3 compares to three decimal places, so the model must track the bar
		// linearly, from -5 at 0 to 5 at 1.
		Assert.Equal(-5 + 10 * bar, x, 3);
		host.Wait(0.3f);
		Assert.True(ctrl.ProgressBar.Value > bar && ctrl.GO_PlayerModel.transform.position.x > x);

		// By 1.2 seconds in total the load must have switched to RandomMap, with Fresh.Sys
		// available and no engine errors.
		host.Wait(0.5f);
		Assert.Equal("RandomMap", Engine.SceneName);
		Assert.NotNull(Fresh.Sys);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheLogoPiecesEndWhereTheSceneLaidThemThenTheCamerasComeOn()
	{
		Host host = Fresh.Load();
		Loging logo = Fresh.Find<Loging>();
		// Positions are captured before any frame runs, so they are the laid-out end points that
		// the animation must return to.
		Vector3[] laid = logo.Go_Steps.Select(g => g.transform.position).ToArray();
		host.Wait(0.2f);
		Assert.NotEqual(laid[0], logo.Go_Steps[0].transform.position);
		Assert.False(logo.GO_MainCamera.active);

		// Twelve seconds outlasts the whole logo sequence, so the Logo object must be gone and
		// both cameras on.
		host.Wait(12);
		Assert.True(logo.GO_MainCamera.active && logo.GO_ForeCamera.active);
		Assert.Equal(laid, logo.Go_Steps.Select(g => g.transform.position).ToArray());
		Assert.Null(Fresh.Named("Logo"));
	}

	[Fact]
	public void ATapSkipsTheLogoOnlyOnceTheFirstPairHasArrived()
	{
		Host host = Fresh.Load();
		Loging logo = Fresh.Find<Loging>();
		host.Wait(0.1f);
		// A tap at 0.1 seconds comes too early and must leave the Logo object in place.
		host.Tap(new Vector3(400, 240, 0));
		Assert.NotNull(Fresh.Named("Logo"));

		host.Wait(1.5f);
		// After 1.6 seconds in total the first pair has arrived, so this tap ends the logo and
		// sets the global scene index to 1.
		host.Tap(new Vector3(400, 240, 0));
		Assert.Null(Fresh.Named("Logo"));
		Assert.True(logo.GO_MainCamera.active);
		Assert.Equal(1, ScenceChange.GlobleScenceIndex);
	}

	[Fact]
	public void TheMenuBadgeCountsTheAffordableUpgradesAndStartRunsTheGame()
	{
		// 500 gold buys the first chest (300), heart (200) and red-gold (500) levels, not the magnet (800).
		Host host = Fresh.Menu(gold: 500);
		Menu menu = Fresh.Sys.Menu;
		Assert.True(menu.StoreIcon.active);
		// Of the four badge number objects, only the one at index 2 is active for the three
		// upgrades counted above.
		Assert.Equal(new[] { false, false, true, false }, menu.StoreIconNumber.Select(g => g.active).ToArray());

		host.Tap("BTNSTART");
		Assert.Equal(GameState.PrepareRun, Fresh.Sys.CurrentState);
		Assert.True(Fresh.Player.gameObject.activeInHierarchy);
		// Starting is also checked through the analytics line it writes to the log.
		Assert.Contains("android: logTalkingData StartGame StartGameFormMainMenu", Fresh.Log.ToString());
		Assert.False(menu.StoreIcon.active);
	}

	[Fact]
	public void APressIsDownOnItsFirstFrameThenMovesWhileHeldThenUp()
	{
		Host host = Fresh.Menu();
		MenuEvent pointer = Fresh.Find<MenuEvent>();
		// Input is set directly and one Step runs per frame, so each assertion sees exactly one
		// frame's change.
		Input.mousePosition = new Vector3(400, 240, 0);
		Input.SetMouseButton(0, true);
		host.Step();
		Assert.Equal(MenuEventState.Down, pointer.EventState);
		host.Step();
		Assert.Equal(MenuEventState.Move, pointer.EventState);
		Input.SetMouseButton(0, false);
		host.Step();
		Assert.Equal(MenuEventState.Up, pointer.EventState);
	}

	[Fact]
	public void HelpShowsTheVersionFromItsDataFile()
	{
		Host host = Fresh.Menu();
		host.Press("BtnEvents", "ShowHelp");
		Assert.Equal("1.0.0", Fresh.Find<ez_Help>().Version.text);
	}

	[Fact]
	public void SavesAreReadBackByTheNextStart()
	{
		Fresh.Start();
		DataManager data = DataManager.GetInstance();
		// A first start grants the default item count and a max record of 500 before anything is
		// saved.
		Assert.Equal(AppConfigs.DefaultDrugNumber, data.GetCurrentDragCount());
		Assert.Equal(500, data.GetMaxRecord());
		data.AddToTatalGoldCount(1234);
		data.SaveTotalGoldCount();
		data.SaveCurrentDragCount(0);
		data.SaveStoreLevel(StoreItemType.CiTie, 3);
		data.SetMaxRecord(812);

		Fresh.ForgetSingletons();
		data = DataManager.GetInstance();
		Assert.Equal(1234, data.GetTotalGoldCount());
		Assert.Equal(0, data.GetCurrentDragCount()); // the starting item is not granted twice
		Assert.Equal(3, StoreManager.GetInstance().GetLevel(StoreItemType.CiTie));
		Assert.Equal(812, data.GetMaxRecord());

		// After 300 is written under Key_MaxRecord, the next start still reports 500, so a stored
		// record below 500 is not taken as it is.
		PlayerPrefs.SetInt("Key_MaxRecord", 300);
		Fresh.ForgetSingletons();
		Assert.Equal(500, DataManager.GetInstance().GetMaxRecord());
	}

	[Fact]
	public void TheFpsDisplayShowsTheAverageFrameRateAndTheCountTheObjects()
	{
		Host host = Fresh.Run(1);
		// 30 frames a second; the run's slow start changes the time scale between frames a little.
		Assert.InRange(float.Parse(Fresh.Named("FPS").GetComponent<GUIText>().text, System.Globalization.CultureInfo.InvariantCulture), 29.5f, 30.5f);
		Assert.Equal(30, FPS.CurrentFPS);
		// The counter must match the engine's live object count at the moment of the check.
		Assert.Equal(Engine.Objects.Count.ToString(), Fresh.Named("ObjectsCount").GetComponent<GUIText>().text);
	}
}
