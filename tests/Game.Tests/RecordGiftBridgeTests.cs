/*
 * Plays runs and menu actions through Fresh and Host and checks what the game saves and shows
 * around a finished run: the new-record banner and the best distance in PlayerPrefs, the level
 * earned by distance and its stars and level items on the menu and level screen, the gift form's
 * gold and items, and the calls the game makes to the Android side, read from the console log.
 * Saved values are checked after Fresh.ForgetSingletons, so they are read back from prefs as a new
 * start would read them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 16, 17 and 19: the new-record tip, the saved best distance and game level and the
/// level displays; the gift form; the Android bridge.</summary>
public class RecordGiftBridgeTests
{
	/// <summary>
	/// One overload reads the state of each star button, the other gives what a level should light:
	/// 1 for each of the first `level` of 5 stars, so level 2 gives 1 1 0 0 0.
	/// </summary>
	static int[] Lit(UIStateToggleBtn[] stars) { return stars.Select(s => s.StateNum).ToArray(); }
	static int[] Lit(int level) { return Enumerable.Range(0, 5).Select(i => i < level ? 1 : 0).ToArray(); }
	/// <summary>The index of the one shown, or -1.</summary>
	static int Shown(Component[] items) { return System.Array.FindIndex(items, c => c.gameObject.activeInHierarchy); }

	[Fact]
	public void ARunPastTheBestShowsTheTipThenTheBestAndTheLevelAreSavedAndShown()
	{
		Host host = Fresh.Menu();
		DataManager.GetInstance().ActivateGame(); // past the trial, so the run may go beyond 500 m
		host.Tap("BTNSTART");
		host.Wait(3);
		SystemControl sys = Fresh.Sys;
		Assert.False(sys.GameTip_NewRecord.active);
		sys.Trans_Player.position += sys.Trans_Player.forward * 600; // as if 600 m more were run
		// One frame later the run is still Normal and the banner is up, since 600 m more beats the
		// best of 500.
		host.Wait(0.1f);
		Assert.Equal(GameState.Normal, sys.CurrentState);
		Assert.True(sys.GameTip_NewRecord.active);

		host.Wait(3); // past the laid road the runner falls and is asked to revive; it gives up
		Assert.Equal(GameState.QueryRevive, sys.CurrentState);
		// Giving up ends the run; its distance, between 601 and 1500 m, is saved as the best and
		// earns level 2.
		host.Press("BtnEvents", "GameFail");
		int metres = sys.Statics3dIns.CurrentMeter;
		Assert.InRange(metres, 601, 1500);
		Assert.Equal(metres, PlayerPrefs.GetInt("Key_MaxRecord"));
		Assert.Equal(2, DataManager.GetInstance().GetGameLevel());

		host.Press("BtnEvents", "PauseReturnMainmenu");
		// The menu lights two stars and shows the second level item, index 1.
		LevelsBtnControl stars = Fresh.Find<LevelsBtnControl>();
		Assert.Equal(Lit(2), Lit(stars.Stars));
		Assert.Equal(1, Shown(stars.levels));
		// The level screen agrees: two stars, with the second level item and the second tip shown.
		host.Press("BtnEvents", "ShowLevel");
		Assert.Equal(GameState.GameLevel, sys.CurrentState);
		LevelsUIControl screen = Fresh.Find<LevelsUIControl>();
		Assert.Equal(Lit(2), Lit(screen.Stars));
		Assert.Equal(new[] { 1, 1 }, new[] { Shown(screen.levels), Shown(screen.Tips) });
		host.Press("BtnEvents", "CloseLevel");
		Assert.Equal(GameState.Menu, sys.CurrentState);
		// Closing hides the level screen and sys.item.
		Assert.False(sys.GameLevelUI.active || sys.item.active);
		Assert.True(stars.gameObject.activeInHierarchy); // the menu's stars stay
		// The engine recorded no errors along the way.
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Each bound belongs to the lower level: 500 gives 1 and 501 gives 2, and likewise at 1500,
	/// 3000 and 6000; a saved 4 stays when 1000 m would earn only 2.
	/// </summary>
	[Theory]
	[InlineData(0, 500, 1)]
	[InlineData(0, 501, 2)]
	[InlineData(0, 1500, 2)]
	[InlineData(0, 1501, 3)]
	[InlineData(0, 3000, 3)]
	[InlineData(0, 3001, 4)]
	[InlineData(0, 6000, 4)]
	[InlineData(0, 6001, 5)]
	[InlineData(4, 1000, 4)]
	public void AGameOverSavesTheLevelOfItsDistanceAndNeverALowerOne(int saved, int metres, int level)
	{
		Fresh.Menu();
		DataManager.GetInstance().SaveGameLevel(saved);
		Fresh.Sys.Statics3dIns.CurrentMeter = metres;
		Fresh.Sys.GameFail();
		Assert.Equal(level, DataManager.GetInstance().GetGameLevel());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(5)]
	public void TheLevelDisplaysCoverNoLevelAndTheLast(int level)
	{
		Host host = Fresh.Menu();
		DataManager.GetInstance().SaveGameLevel(level);
		// One step lets the displays pick up the level just saved.
		host.Step();
		LevelsBtnControl menu = Fresh.Find<LevelsBtnControl>();
		Assert.Equal(Lit(level), Lit(menu.Stars));
		// Level 0 shows no level item (index -1) and level 5 the last one (index 4).
		Assert.Equal(level - 1, Shown(menu.levels));
		host.Press("BtnEvents", "ShowLevel");
		LevelsUIControl screen = Fresh.Find<LevelsUIControl>();
		Assert.Equal(Lit(level), Lit(screen.Stars));
		Assert.Equal(level - 1, Shown(screen.levels));
		Assert.Equal(level == 0 ? 5 : level - 1, Shown(screen.Tips)); // level 0 has a tip of its own
	}

	[Fact]
	public void TheRecordTipNeedsMoreThanTheBestAndShowsOnceARun()
	{
		Host host = Fresh.Menu();
		host.Tap("BTNSTART");
		SystemControl sys = Fresh.Sys;
		sys.CheckMaxRecord(500); // the best is never below 500
		Assert.False(sys.GameTip_NewRecord.active);
		// 501 shows the tip; once it is hidden, a better 900 in the same run does not show it
		// again.
		sys.CheckMaxRecord(501);
		Assert.True(sys.GameTip_NewRecord.active);
		sys.GameTip_NewRecord.SetActiveRecursively(false);
		sys.CheckMaxRecord(900);
		Assert.False(sys.GameTip_NewRecord.active);
		host.Press("BtnEvents", "PauseReturnMainmenu");
		// A new run resets this, so 501 shows it once more.
		host.Tap("BTNSTART");
		sys.CheckMaxRecord(501);
		Assert.True(sys.GameTip_NewRecord.active);
	}

	[Fact]
	public void TheGiftFormAddsItsGoldAndItemsAndClosesBackToTheMenu()
	{
		Host host = Fresh.Menu(gold: 100);
		SystemControl sys = Fresh.Sys;
		// The gift state hides every menu button and the store badge; closing brings them back and
		// returns to Menu.
		host.Press("SystemControl", "ShowGiftUI");
		Assert.Equal(GameState.Gift, sys.CurrentState);
		Assert.True(sys.GiftUI.activeInHierarchy);
		Assert.DoesNotContain(sys.btns, b => b.active);
		Assert.False(sys.Menu.StoreIcon.active); // the badge is the menu's alone

		host.Press("SystemControl", "CloseGiftUI");
		Assert.Equal(GameState.Menu, sys.CurrentState);
		Assert.False(sys.GiftUI.activeInHierarchy);
		Assert.All(sys.btns, b => Assert.True(b.activeInHierarchy));
		Assert.True(sys.Menu.StoreIcon.active);
		Fresh.ForgetSingletons(); // saved: what the next start reads
		// The prefs now hold 8988 gold, 8888 more than the 100 the test began with, and 5 items.
		Assert.Equal(8988, DataManager.GetInstance().GetTotalGoldCount());
		Assert.Equal(5, DataManager.GetInstance().GetCurrentDragCount());
	}

	[Fact]
	public void TheBridgeAsksTheBonusAtStartPassesTheMenusCallsOnAndAsksTheOperatorOnce()
	{
		Host host = Fresh.Menu();
		// Startup alone logs getBonusCoins; the presses then log the two QQ web calls with 1 and
		// 2, the quit query, getMNO once before the first buy form, and the form's show each time
		// it opens.
		foreach (string method in new[] { "QQCenter", "QQHighScore", "QueryExitGame", "ShowBuyGoldDirectForm", "CloseBuyGoldDirectForm", "ShowBuyGoldDirectForm" })
			host.Press("BtnEvents", method);
		string shown = "android: logTalkingData JiFei_ShowBuyGold ShowBuyGoldForm";
		Assert.Equal(new[] { "android: getBonusCoins", "android: startQQWeb 1", "android: startQQWeb 2", "android: queryQuitGame", "android: getMNO", shown, shown },
			Fresh.Log.ToString().Split('\n').Where(l => l.StartsWith("android: ")).ToArray());
		Assert.True(Engine.Running); // the exit is only asked of the phone
		Fresh.Named("AndroidPlugins").SendMessage("quit"); // its answer
		Assert.False(Engine.Running);
	}

	/// <summary>
	/// A numeric string adds to the 100 starting gold; a non-number or null leaves it at 100.
	/// </summary>
	[Theory]
	[InlineData("250", 350)]
	[InlineData("lots", 100)]
	[InlineData(null, 100)]
	public void CoinsFromThePhoneAreAddedAndSavedWhenTheyAreANumber(string coins, int total)
	{
		Fresh.Load(gold: 100).Step(); // the start asks the bonus (none) and saves the gold
		Fresh.Find<AndroidPlugins>().AddCoins(coins);
		// The next read comes from the saved prefs, so only coins that were saved count.
		Fresh.ForgetSingletons();
		Assert.Equal(total, DataManager.GetInstance().GetTotalGoldCount());
	}
}
