/*
 * Drives the main menu, level 0, through clicks, keys and timed runs. It then checks the recorded
 * events, PlayerPrefs, panel states and the static disableButtons flag. Menu clears
 * isBackToMainMenu and sets rateus before loading, so the menu's start-up sees these values. Click
 * positions are layout pixels from the top-left, and many actions are confirmed by the click sound
 * event.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J1 to J8 and J37: the main menu (level 0).
public class MainMenuTests
{
	const string Click = "sound click on MainMenu";

	static MainMenuSceneScript Menu(int rateus = 0)
	{
		// This is a static field, so it is set to false here before every menu load.
		MainMenuSceneScript.isBackToMainMenu = false;
		Engine.Reset();
		Levels.Register();
		PlayerPrefs.SetInt("rateus", rateus);
		Engine.Load(0);
		Engine.Frame();
		return Game.Find<MainMenuSceneScript>("MainMenu");
	}

	[Fact]
	public void PlayLoadsLevelOneHalfASecondLaterAndTheReturnShowsTheInterstitial()
	{
		Menu();
		Assert.False(Game.Said("ad showAd interstitial-gameplay-end"));
		Game.Click(400, 240);
		Assert.True(Game.Said(Click));
		// Level 1 loads after about half a second: it has not loaded at 0.3 s but has by 0.6 s.
		Engine.Run(0.3f);
		Assert.False(Game.Said("level 1"));
		Engine.Run(0.3f);
		Assert.True(Game.Said("level 1"));
		// Loading level 0 again without calling Menu keeps the event list, and the interstitial
		// event appears on the return.
		Engine.Load(0);
		Engine.Frame();
		Assert.True(Game.Said("ad showAd interstitial-gameplay-end"));
	}

	[Fact]
	public void SettingsOpensThePanelAndTiltOrSteeringStoresAndClosesIt()
	{
		MainMenuSceneScript menu = Menu();
		// The click at (60, 60) opens the driving-style panel and sets disableButtons. Then (490,
		// 240) stores steering 1 and (310, 240) stores 0, and each of them closes the panel.
		Game.Click(60, 60);
		Assert.True(menu.drivingstyle.activeSelf);
		Assert.True(MainMenuSceneScript.disableButtons);
		Game.Click(490, 240);
		Assert.Equal(1, PlayerPrefs.GetInt("steering"));
		Assert.False(menu.drivingstyle.activeSelf);
		Assert.False(MainMenuSceneScript.disableButtons);
		Game.Click(60, 60);
		Game.Click(310, 240);
		Assert.Equal(0, PlayerPrefs.GetInt("steering"));
		Assert.False(menu.drivingstyle.activeSelf);
	}

	[Fact]
	public void MusicButtonMutesTheMusicAndBringsItBack()
	{
		MainMenuSceneScript menu = Menu();
		SpriteRenderer sprite = menu.MusicButton.GetComponent<SpriteRenderer>();
		Game.Click(740, 60);
		// As asserted, muting shows OnImage and unmuting shows OffImage.
		Assert.Equal(0f, menu.audio.volume);
		Assert.Same(menu.OnImage, sprite.sprite);
		Game.Click(740, 60);
		Assert.Equal(1f, menu.audio.volume);
		Assert.Same(menu.OffImage, sprite.sprite);
	}

	[Fact]
	public void EscapeOrExitOpensTheExitDialogNoClosesItYesQuits()
	{
		MainMenuSceneScript menu = Menu();
		// Escape shows the exit interstitial and the dialog. The click at (490, 300) closes it,
		// (60, 420) reopens it, and (310, 300) quits.
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Said("ad showAd interstitial-exit"));
		Assert.True(menu.exitDialog.activeSelf);
		Game.Click(490, 300);
		Assert.False(menu.exitDialog.activeSelf);
		Game.Click(60, 420);
		Assert.True(menu.exitDialog.activeSelf);
		Assert.False(Engine.quit);
		Game.Click(310, 300);
		Assert.True(Game.Said("quit"));
	}

	[Fact]
	public void FeedbackOpensTheMailLinkAndPlaysTheClick()
	{
		Menu();
		Game.Click(280, 420);
		Assert.True(Game.Said("url mailto:?subject=Feedback"));
		Assert.True(Game.Said(Click));
	}

	[Fact]
	public void MoreOpensTheStorePageAndPlaysTheClick()
	{
		Menu();
		Game.Click(520, 420);
		Assert.True(Game.Said("url market://search?q=pub:"));
		Assert.True(Game.Said(Click));
	}

	[Fact]
	public void RateDialogShowsOnRateusTwoSureStoresRatedLaterCloses()
	{
		Menu(2);
		// With rateus 2 the dialog shows and the preference drops to 0. The click at (300, 320)
		// stores -1, while (490, 320) leaves 0, and both close the dialog.
		Assert.Contains("texture rateus [200 115 400 250]", Engine.gui);
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.True(MainMenuSceneScript.disableButtons);
		Game.Click(300, 320);
		Engine.Frame();
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		Assert.Empty(Engine.gui);
		Assert.False(MainMenuSceneScript.disableButtons);

		Menu(2);
		Game.Click(490, 320);
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.Empty(Engine.gui);
		Assert.False(MainMenuSceneScript.disableButtons);
	}

	[Fact]
	public void AdsAreInitialisedLoadedAndTheBannerShown()
	{
		Menu();
		Assert.Equal(new[] { "ad initBanner banner TopLeft", "ad loadAd interstitial-gameplay-end", "ad loadAd interstitial-selection", "ad loadAd interstitial-exit", "ad showBanner" }, Engine.events.Where(e => e.StartsWith("ad ")));
	}

	[Fact]
	public void FeedbackDoesNothingWhileTheRateDialogOrThePanelIsUp()
	{
		Menu(2);
		Game.Click(280, 420);
		Assert.False(Game.Said("url mailto:?subject=Feedback"));
		Game.Click(490, 320);
		Game.Click(60, 60);
		// The events are cleared first, so Assert.Empty proves that the ignored click did not even
		// play the click sound.
		Engine.events.Clear();
		Game.Click(280, 420);
		Assert.Empty(Engine.events);
		Game.Click(310, 240);
		Game.Click(280, 420);
		Assert.True(Game.Said("url mailto:?subject=Feedback"));
	}

	[Fact]
	public void F1RocksPlayButtonToTenAndBack()
	{
		MainMenuSceneScript menu = Menu();
		// f1 rocks the button to about 10 degrees within 2 s and back to about 0 by 4 s.
		menu.f1();
		Engine.Run(2);
		Assert.InRange(menu.PlayButton.transform.eulerAngles.z, 9.5f, 10.5f);
		Engine.Run(2);
		Assert.InRange(menu.PlayButton.transform.eulerAngles.z, 0f, 0.5f);
	}
}
