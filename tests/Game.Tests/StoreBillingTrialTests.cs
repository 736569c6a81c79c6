/*
 * Exercises the store, the billing requests and the trial gate by pressing named buttons and by
 * feeding answers straight into AndroidPlugins.billingPointCB. Billing requests are only observed
 * as billingPointUp lines in Fresh.Log. Gold, item counts and levels are read back through the
 * DataManager and StoreManager singletons. The private helpers find UI objects by name, read a
 * NumberShow's digits from its children's names and join level pips into a string of state
 * numbers. Meters writes the map updater's private meters field and steps one frame so the run
 * sees the new distance.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Jobs 12, 13 and 14: the store, the unpaid billing, the trial.</summary>
public class StoreBillingTrialTests
{
	static bool Shown(string name) { return Fresh.Named(name).activeInHierarchy; }
	static DataManager Data { get { return DataManager.GetInstance(); } }
	static StoreControl Store { get { return Fresh.Find<StoreControl>(); } }
	static StoreItem Item(StoreItemType t) { return Fresh.Named("StoreItem" + t).GetComponent<StoreItem>(); }
	/// <summary>
	/// Each child contributes the text after its first underscore, cut at any '(', so a child named
	/// like x_5(Clone) adds 5.
	/// </summary>
	static string Price(NumberShow n) { return string.Concat(n.transform.Cast<Transform>().Select(t => t.name.Split('_', '(')[1])); }
	/// <summary>
	/// The toggles' StateNum values are joined in order, so 1 is lit and 0 is not: "10000" is level
	/// 1 and "11111" is level 5.
	/// </summary>
	static string Pips(UIStateToggleBtn[] levels) { return string.Concat(levels.Select(l => l.StateNum)); }

	/// <summary>The metres the road builder has counted; the runner reads them each frame.</summary>
	static void Meters(int m)
	{
		// The value is cast to float because reflection's SetValue does not convert an int into a
		// float field.
		typeof(MapUpdate).GetField("meters", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Fresh.Sys.MapManager, (float)m);
		Fresh.Host.Step();
	}

	/// <summary>A run whose last heart goes on an ordinary bar, to the go-to-store question.</summary>
	static Host LoseLastHeart(int gold = 0)
	{
		Host host = Fresh.Run(4, gold: gold);
		// With one heart left, a trigger bar three units ahead of the runner costs the last heart,
		// and 4.5 seconds lets the runner reach it and the question appear.
		Fresh.Player.BloodNum = 1;
		GameObject bar = Scenes.Obj("Bar", null, 0, 0.4f, Fresh.Player.transform.position.z + 3, "GF_SHIQIAOTIAO");
		BoxCollider c = bar.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = new Vector3(4, 0.8f, 0.6f);
		host.Wait(4.5f);
		Assert.True(Shown("QueryGotoStore"));
		return host;
	}

	[Fact]
	public void TheStoreFromTheMenuSpendsGoldLightsPipsAndAsksForGoldWhenShort()
	{
		Host host = Fresh.Menu(gold: 1100);
		host.Press("BtnEvents", "StartStore");
		Assert.True(Shown("StoreUI"));
		host.Press("BaoxiangBtn", "Press");
		// 1100 less the chest's first level of 300 leaves 800, and the next chest price shows as
		// 650.
		Assert.Equal(800, Data.GetTotalGoldCount());
		Assert.Equal("10000", Pips(Store.BaoxiangLevels));
		Assert.Equal("650", Price(Store.BaoxiangNumberShowIns));
		host.Press("StoreItemCiTie", "Press");
		// The magnet's first level takes the remaining 800, leaving 0.
		Assert.Equal(0, Data.GetTotalGoldCount());
		Assert.Equal("10000", Pips(Item(StoreItemType.CiTie).Levels));
		Assert.Equal(1, StoreManager.GetInstance().GetLevel(StoreItemType.CiTie));

		// Short of gold: the row's price swells and back, and the buy-gold form shows.
		host.Press("XueliangBtn", "Press");
		Assert.Equal("200", Price(Store.XueliangNumberShowIns));
		host.Wait(0.2f);
		// Mid-animation the first price digit is scaled above 1.2; by 0.7 seconds it is back to 1.
		Assert.True(Store.XueliangNumberShowIns.transform.GetChild(0).localScale.x > 1.2f);
		host.Wait(0.5f);
		Assert.Equal(1, Store.XueliangNumberShowIns.transform.GetChild(0).localScale.x, 3);
		Assert.True(Shown("MoneyTipForm_DirectBuy"));
		Assert.Equal(0, StoreManager.GetInstance().GetLevel(StoreItemType.XueLiang));

		host.Press("BtnEvents", "CloseBuyGoldDirectForm");
		host.Press("BtnEvents", "CloseStore");
		Assert.False(Shown("StoreUI"));
		Assert.Equal(GameState.Menu, Fresh.Sys.CurrentState);
	}

	[Fact]
	public void ALowStoreItemRowAsksForGoldThroughTheMoneyTipForm()
	{
		// With 100 gold the red-gold row's 500 price is out of reach, so the plain MoneyTipForm
		// shows instead of the direct-buy form and no gold is taken.
		Host host = Fresh.Menu(gold: 100);
		host.Press("BtnEvents", "StartStore");
		host.Press("StoreItemHongJinBi", "Press");
		Assert.True(Shown("MoneyTipForm"));
		Assert.False(Shown("MoneyTipForm_DirectBuy"));
		Assert.Equal("500", Price(Item(StoreItemType.HongJinBi).NumberShowIns));
		Assert.Equal(100, Data.GetTotalGoldCount());
	}

	[Fact]
	public void AtTheLastLevelBothRowsOnlyClick()
	{
		Host host = Fresh.Menu(gold: 500000);
		// The level is saved before the store opens, so all five pips are lit when it shows.
		Data.SaveStoreLevel(StoreItemType.BaoXiang, 5);
		host.Press("BtnEvents", "StartStore");
		Assert.Equal("11111", Pips(Store.BaoxiangLevels));
		host.Press("BaoxiangBtn", "Press");
		// At the last level a press only plays the click sound, which is checked by the name of
		// the last clip played.
		Assert.Equal("StoreBtnClick", MusicManager.Instance.EffectSource.Played.Last().name);
		host.Press("StoreItemBaoXiang", "Press");
		Assert.Equal(500000, Data.GetTotalGoldCount());
		Assert.Equal(5, StoreManager.GetInstance().GetLevel(StoreItemType.BaoXiang));
		Assert.False(Shown("MoneyTipForm_DirectBuy") || Shown("MoneyTipForm"));
	}

	[Theory]
	[InlineData(true, 1, GameState.QueryRevive)]
	[InlineData(false, 0, GameState.QueryBuyDrag)]
	public void TheGoToStoreQuestionLeadsThroughTheStoreOrStraightToTheReviveQuestion(bool store, int items, GameState then)
	{
		// The two cases differ in both path and item count: through the store with one item the
		// state becomes QueryRevive, and dismissed with none it becomes QueryBuyDrag.
		Host host = LoseLastHeart(gold: 250);
		Data.SaveCurrentDragCount(items);
		if (store)
		{
			host.Press("BtnEvents", "StartStoreInGame");
			Assert.False(Shown("QueryGotoStore"));
			Assert.Equal(1, Store.XueliangBtn.StateNum); // the hearts row is picked
			host.Press("BaoxiangBtn", "Press");
			Assert.Equal(0, Store.XueliangBtn.StateNum); // one row lit at a time
			host.Press("BtnEvents", "CloseStore");
			Assert.False(Shown("StoreUI"));
		}
		else host.Press("BtnEvents", "CloseGotoStoreForm");
		Assert.Equal(then, Fresh.Sys.CurrentState);
		// The state changes at once, but its form appears only after a delay, so two seconds pass
		// before the form is checked.
		host.Wait(2);
		Assert.True(Shown(then == GameState.QueryRevive ? "QueryRevive" : "QueryBuyDragUI"));
	}

	[Fact]
	public void BuyingGoldAsksTheUnpaidBillingAndOnlyItsAnswerGrants()
	{
		Host host = Fresh.Menu();
		host.Press("BtnEvents", "StartStore");
		host.Press("CitieBtn", "Press");
		host.Press("BtnEvents", "GetMoneyDirect");
		// Three seconds after the request no gold has been granted, because only the answer
		// grants.
		host.Wait(3);
		Assert.Contains("android: billingPointUp 4 BuyGold 2", Fresh.Log.ToString());
		Assert.Equal(0, Data.GetTotalGoldCount());
		Assert.True(Shown("MoneyTipForm_DirectBuy"));

		// Delivering the answer through billingPointCB grants AppConfigs.Money2_Gold and closes
		// the direct-buy form.
		Fresh.Find<AndroidPlugins>().billingPointCB("22");
		Assert.Equal(AppConfigs.Money2_Gold, Data.GetTotalGoldCount());
		Assert.False(Shown("MoneyTipForm_DirectBuy"));
	}

	[Fact]
	public void ARequestWithinASecondOfTheLastIsDropped()
	{
		Host host = Fresh.Run(4);
		Data.SaveCurrentDragCount(0);
		Fresh.Sys.QuereRevive();
		host.Wait(2);
		host.Press("BtnEvents", "BuyDrag");
		// This press comes in the same frame as the first and is dropped; the one after a second
		// is sent, so exactly two requests are logged.
		host.Press("BtnEvents", "BuyDrag");
		host.Wait(1);
		host.Press("BtnEvents", "BuyDrag");
		Assert.Equal(2, Fresh.Log.ToString().Split('\n').Count(l => l == "android: billingPointUp 2 BuyDrag 3"));
		// No answer was delivered, so no items are granted.
		Assert.Equal(0, Data.GetCurrentDragCount());
	}

	[Theory]
	[InlineData("32", GameState.QueryRevive, 1)]
	[InlineData("31", GameState.QueryBuyDrag, 0)] // not paid
	[InlineData("52", GameState.QueryBuyDrag, 0)] // no such purchase
	public void OnlyAPaidAnswerGrantsItsPurchase(string answer, GameState state, int items)
	{
		Host host = Fresh.Run(4);
		Data.SaveCurrentDragCount(0);
		// With no items, QuereRevive leads after two seconds to the buy-item question against
		// which each answer is checked.
		Fresh.Sys.QuereRevive();
		host.Wait(2);
		Fresh.Find<AndroidPlugins>().billingPointCB(answer);
		Assert.Equal(state, Fresh.Sys.CurrentState);
		Assert.Equal(items, Data.GetCurrentDragCount());
		Assert.Equal(0, Data.GetTotalGoldCount());
		// No case activates the game or grants gold.
		Assert.False(Data.IsActived());
	}

	[Fact]
	public void At500MetresTheTrialStopsTheRunUntilCancelledToTheMenu()
	{
		Host host = Fresh.Run(4);
		// 499 metres keeps the run normal; 500 is the first distance that opens the trial form.
		Meters(499);
		Assert.Equal(GameState.Normal, Fresh.Sys.CurrentState);
		Meters(500);
		Assert.Equal(GameState.ActivateGame, Fresh.Sys.CurrentState);
		Assert.True(Shown("ActiveGameForm"));

		host.Press("BtnEvents", "DoActiveGame");
		Fresh.Sys.QuereRevive(); // a fall or a catcher meanwhile does not take the form away
		host.Wait(3);
		Assert.Contains("android: billingPointUp 6 ActiveGame 1", Fresh.Log.ToString());
		// Three seconds after the request, the state and form remain until an answer or a cancel
		// arrives.
		Assert.Equal(GameState.ActivateGame, Fresh.Sys.CurrentState);
		Assert.False(Data.IsActived());

		// Cancelling returns to the menu and hides the form.
		host.Press("BtnEvents", "DoCancelActiveGame");
		Assert.Equal(GameState.Menu, Fresh.Sys.CurrentState);
		Assert.False(Shown("ActiveGameForm"));
		Assert.True(Shown("Menu"));
	}

	[Fact]
	public void TheTrialComesBackEveryRunUntilActivatedAndNotAfter()
	{
		Host host = Fresh.Run(4);
		Meters(500);
		host.Press("BtnEvents", "DoCancelActiveGame");
		// A new run started from the menu hits the trial again at 600 metres because the cancelled
		// run did not activate.
		host.Tap("BTNSTART");
		host.Wait(4);
		Meters(600);
		Assert.Equal(GameState.ActivateGame, Fresh.Sys.CurrentState);

		// This answer activates the game: the run resumes, the item count becomes 3 and the
		// activation bonus is added to zero gold.
		Fresh.Find<AndroidPlugins>().billingPointCB("12");
		Assert.Equal(GameState.Normal, Fresh.Sys.CurrentState);
		Assert.Equal(3, Data.GetCurrentDragCount());
		Assert.Equal(AppConfigs.Money_ActiveGameBonus, Data.GetTotalGoldCount());
		// After activation a further distance no longer stops the run.
		Meters(700);
		Assert.Equal(GameState.Normal, Fresh.Sys.CurrentState);
		Fresh.ForgetSingletons();
		// The activated flag survives a restart of the singletons.
		Assert.True(Data.IsActived());
	}
}
