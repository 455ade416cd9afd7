using System.Linq;
using UnityEngine;
using Xunit;

// J9 to J13: the car selection (level 1).
public class CarSelectionTests
{
	// Level 1 with the cash and coins in PlayerPrefs, after Start and `nexts` clicks on Next.
	static void Open(int cash, int coins, int nexts)
	{
		Engine.Reset();
		Levels.Register();
		PlayerPrefs.SetInt("cash", cash);
		PlayerPrefs.SetInt("coins", coins);
		// The prefs are set between Reset and Load, so the scene's first frame already sees this
		// cash and these coins.
		Engine.Load(1);
		Engine.Frame();
		for (int i = 0; i < nexts; i++) Tap(750, 300);
	}

	// A click, then a frame so that Engine.gui shows the screen after it.
	static void Tap(float x, float y)
	{
		Game.Click(x, y);
		Engine.Frame();
	}

	/// <summary>
	/// Single throws unless exactly one active object's name starts with bus, so this also checks
	/// that only one car is shown.
	/// </summary>
	static string Car() { return Engine.All().Single(g => g.name.StartsWith("bus") && g.activeSelf).name; }

	/// <summary>
	/// A prefix match, so Shows("button prev") is true for any button whose background texture name
	/// starts with prev.
	/// </summary>
	static bool Shows(string what) { return Engine.gui.Any(e => e.StartsWith(what)); }

	/// <summary>
	/// GUI.Record appends " (off)" while GUI.enabled is false, so a line equal to Play means the
	/// button is live.
	/// </summary>
	const string Play = "button play [620 370 120 60]";

	[Fact]
	public void NextAndPrevSwitchTheCarAndItsPrice()
	{
		Open(500, 0, 0);
		Assert.Equal("bus1", Car());
		Assert.Contains("label '500' [675 60 220 200]", Engine.gui);
		Assert.False(Shows("button prev"));
		Tap(750, 300);
		Tap(750, 300);
		Assert.Equal("bus3", Car());
		Assert.Contains("label ' 70000' [70 60 85 150]", Engine.gui);
		Assert.False(Shows("button next"));
		Tap(230, 300);
		Assert.Equal("bus2", Car());
		Assert.Contains("label ' 31000' [70 60 85 150]", Engine.gui);
	}

	[Fact]
	public void PlayOnAnOwnedCarStoresItAndLoadsTheLevel()
	{
		Open(0, 0, 0);
		PlayerPrefs.SetInt("car2", 1);
		PlayerPrefs.SetInt("level", 4);
		Tap(750, 300);
		// 680, 400 lies within Play's rect, x 620 to 740 and y 370 to 430.
		Tap(680, 400);
		Assert.True(Game.Said("level 4"));
		Assert.Equal("bus2", PlayerPrefs.GetString("selected_car"));
		Assert.Equal(new[] { 1, 23, 33, 500, 0 }, new[] { "trailer", "steer", "engine", "carscore", "fourwheeldrive" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void YesWithEnoughCashAndCoinsBuysTheCarAndNoDoesNot()
	{
		Open(80000, 1500, 2);
		Tap(680, 400);
		Assert.True(Shows("texture unlockcar"));
		// The unlock dialog is open, so the Play button behind it is drawn disabled.
		Assert.Contains(Play + " (off)", Engine.gui);
		Tap(490, 320);
		Assert.False(Shows("texture unlockcar"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Tap(680, 400);
		Tap(300, 320);
		Assert.Equal(1, PlayerPrefs.GetInt("car3"));
		// Buying bus3 takes its price and coin cost: 80000 - 70000 = 10000 cash and 1500 - 1200 =
		// 300 coins.
		Assert.Equal(10000, PlayerPrefs.GetInt("cash"));
		Assert.Equal(300, PlayerPrefs.GetInt("coins"));
		Assert.Contains(Play, Engine.gui);
	}

	[Fact]
	public void YesShortOfCashTellsSoAndOkGivesTheScreenBack()
	{
		// 20000 cash is short of bus2's price of 31000.
		Open(20000, 0, 1);
		Tap(680, 400);
		Tap(300, 320);
		Assert.Equal(0, PlayerPrefs.GetInt("car2"));
		Assert.True(Shows("texture notenoughcash"));
		Tap(395, 320);
		Assert.False(Shows("texture notenoughcash"));
		Assert.Contains(Play, Engine.gui);
	}

	[Fact]
	public void YesShortOfCoinsUnlocksNothingAndOffersTheStore()
	{
		// The cash covers bus3's 70000, but 0 coins is short of its 1200.
		Open(80000, 0, 2);
		Tap(680, 400);
		Tap(300, 320);
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Assert.Equal(80000, PlayerPrefs.GetInt("cash"));
		Assert.True(Shows("texture nocoins"));
		Tap(490, 320);
		Assert.False(Shows("texture nocoins"));
		Assert.Contains(Play, Engine.gui);
		Tap(680, 400);
		Tap(300, 320);
		// The same point on the no-coins screen now loads level 3, the store named in the test.
		Tap(300, 320);
		Assert.True(Game.Said("level 3"));
	}

	[Fact]
	public void BackAndEscapeLoadLevelOne()
	{
		Game.Load(1);
		Engine.Frame();
		Tap(330, 400);
		Game.Key(KeyCode.Escape);
		// Three loads: the Game.Load at the start, the Back button, and Escape.
		Assert.Equal(3, Engine.events.Count(e => e == "level 1"));
	}

	[Fact]
	public void CheckCarUnlockNamesTheDearestAffordableLockedCar()
	{
		Game.Load(1);
		Engine.Frame();
		// Of the locked cars, bus3 is the dearest that 80000 cash and 1500 coins can pay for; once
		// car3 is owned, bus2 is named next.
		Assert.Equal("bus3", CarSelectionSceneScript.checkCarUnlock(80000, 1500));
		Assert.Equal(new[] { 70000, 1200, 3, 28, 33, 1000, 0 }, new[] { "Cash", "Coins", "car", "steer", "engine", "carscore", "fourwheeldrive" }.Select(k => PlayerPrefs.GetInt("checkCarUnlock_" + k)));
		Assert.Equal("bus3", PlayerPrefs.GetString("checkCarUnlock_selected_car"));
		PlayerPrefs.SetInt("car3", 1);
		Assert.Equal("bus2", CarSelectionSceneScript.checkCarUnlock(80000, 1500));
	}

	[Fact]
	public void CheckCarUnlockClearsTheKeysWhenNoneFits()
	{
		Game.Load(1);
		Engine.Frame();
		CarSelectionSceneScript.checkCarUnlock(80000, 1500);
		// The call before this one filled the checkCarUnlock_ keys, so these asserts show that a
		// call that finds no car clears them rather than leaving the old values.
		Assert.Equal("", CarSelectionSceneScript.checkCarUnlock(30000, 0));
		Assert.Equal("", PlayerPrefs.GetString("checkCarUnlock_Name"));
		Assert.Equal(0, PlayerPrefs.GetInt("checkCarUnlock_Cash"));
	}
}
