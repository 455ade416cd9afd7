/*
 * Calls the public pieces directly: the exit and restart dialogs, Timer, GamePlaySounds and Utils.
 * The dialogs are not components, so Owner adds a MonoBehaviour whose OnGUI forwards to the given
 * draw action, and the tests pass one that calls the dialog's OnGUI. Timer tests run real frames
 * and compare elapsed seconds to one decimal place, which absorbs the frame steps.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J33 to J36: the public calls.
public class PublicCallTests
{
	// Stands in for the script whose OnGUI draws a dialog.
	class DialogOwner : MonoBehaviour
	{
		/// <summary>
		/// This is called from every OnGUI, so it must be set before the first frame.
		/// </summary>
		public Action draw;
		void OnGUI() { draw(); }
	}

	static DialogOwner Owner(Action draw)
	{
		Game.Load(-1);
		DialogOwner owner = new GameObject("owner").AddComponent<DialogOwner>();
		owner.draw = draw;
		return owner;
	}

	[Fact]
	public void ExitDialogRaisesYesAndNoWhileShown()
	{
		ConfirmationExitDialog dialog = null;
		// The lambda reads dialog when it runs, so assigning the dialog after Owner still works.
		Owner(() => dialog.OnGUI());
		dialog = new ConfirmationExitDialog();
		string said = "";
		dialog.Exit_Button_Yes_OnClick += () => said += "yes";
		dialog.Exit_Button_No_OnClick += () => said += "no";
		Engine.Frame();
		Assert.Empty(Engine.gui);
		dialog.Show();
		// The click at (250, 300) raises yes, and (440, 300) raises no.
		Game.Click(250, 300);
		Assert.Contains("texture exit [200 115 400 250]", Engine.gui);
		Game.Click(440, 300);
		Assert.Equal("yesno", said);
		dialog.Hide();
		// After Hide, the click adds nothing to said.
		Game.Click(250, 300);
		Assert.Equal("yesno", said);
		Assert.Empty(Engine.gui);
	}

	[Fact]
	public void RestartDialogRaisesYesAndNo()
	{
		ConfirmationRestartDialog dialog = null;
		Owner(() => dialog.OnGUI());
		dialog = new ConfirmationRestartDialog();
		string said = "";
		dialog.Restart_Button_Yes_OnClick += () => said += "yes";
		dialog.Restart_Button_No_OnClick += () => said += "no";
		dialog.Show();
		Game.Click(250, 300);
		Game.Click(440, 300);
		Assert.Equal("yesno", said);
		Assert.Contains("texture restart [200 115 400 250]", Engine.gui);
	}

	[Fact]
	public void TimerCountsSecondsLessPausedTime()
	{
		Game.Load(-1);
		Timer timer = new GameObject("timer").AddComponent<Timer>();
		Engine.Frame();
		Engine.Run(2.5f);
		// GetElapsedTime counts whole seconds, giving 2 for 2.5. The second spent paused is not
		// counted.
		Assert.Equal(2, timer.GetElapsedTime());
		Assert.Equal(2.5f, timer.GetElapsedSeconds(), 1);
		timer.pause();
		Engine.Run(1);
		Assert.Equal(2.5f, timer.GetElapsedSeconds(), 1);
		timer.resume();
		Engine.Run(0.5f);
		Assert.Equal(3f, timer.GetElapsedSeconds(), 1);
	}

	[Fact]
	public void TimerIncrementAndDecrementMoveTheStartAndResetPastTheEnds()
	{
		Game.Load(-1);
		Timer timer = new GameObject("timer").AddComponent<Timer>();
		Engine.Frame();
		Engine.Run(3);
		// After 3 s, Increment(1) gives 2 and Decrement(0.5) gives 2.5. Both overshoots give 0:
		// Increment(10) from 2.5, and Decrement(5) from 1.
		timer.Increment(1);
		Assert.Equal(2f, timer.GetElapsedSeconds(), 1);
		timer.Decrement(0.5f);
		Assert.Equal(2.5f, timer.GetElapsedSeconds(), 1);
		timer.Increment(10);
		Assert.Equal(0f, timer.GetElapsedSeconds(), 1);
		Engine.Run(1);
		timer.Decrement(5);
		Assert.Equal(0f, timer.GetElapsedSeconds(), 1);
	}

	[Fact]
	public void TimerToggleIsTrueOnceEachDuration()
	{
		Game.Load(-1);
		Timer timer = new GameObject("timer").AddComponent<Timer>();
		// The duration is set before the first frame. How many trues appear in 150 frames depends
		// on Engine.FrameTime.
		timer.SetTimeDuration(1);
		Engine.Frame();
		int trues = 0;
		for (int i = 0; i < 150; i++) {
			Engine.Frame();
			if (timer.Toggle()) trues++;
		}
		Assert.Equal(2, trues);
	}

	[Fact]
	public void GamePlaySoundsLoadTheirClips()
	{
		Func<AudioClip>[] sounds = { GamePlaySounds.Sound_ignition, GamePlaySounds.Sound_win, GamePlaySounds.Sound_fail, GamePlaySounds.Sound_star, GamePlaySounds.Sound_touch, GamePlaySounds.Sound_crash, GamePlaySounds.Sound_coinMixer };
		Assert.Equal(new[] { "car1", "win", "fail", "star", "click", "crash", "coins_mixdown5" }, sounds.Select(s => s().name));
	}

	[Fact]
	public void UtilsMapTheLayoutToTheScreenAndSeeTheBackKey()
	{
		Game.Load(-1);
		Screen.width = 1280;
		Screen.height = 720;
		// At 1280 by 720, the asserted 640 and 360 are half the screen, so 400 and 240 are the
		// layout's centre. The perc functions match get for the same input.
		Assert.Equal(640f, Utils.getX(400));
		Assert.Equal(360f, Utils.getY(240));
		Assert.Equal(Utils.getX(123), Utils.percX(123));
		Assert.Equal(Utils.getY(77), Utils.percY(77));
		Assert.False(new Utils().isBackKeyPressed());
		Engine.Key(KeyCode.Escape, true);
		Assert.True(new Utils().isBackKeyPressed());
	}
}
