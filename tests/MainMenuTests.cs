/*
 * Drives the main menu through scripted taps, key presses and waits passed to Play, then checks
 * the stored preferences, the sprites, which objects are shown and what the engine records. The
 * sound, rate-prompt and remove-ads tests each go to mode selection and come back, so what they
 * check must hold after the menu scene loads again. The Android test swaps the console output
 * around Host.Begin so that it can read the plugin calls written there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Game
{
	[Fact]
	public void SoundToggleMutesAndSurvivesAReturnToTheMenu()
	{
		Play("tap MainMenu sound_control");
		// A stored sound value of 1 means muted; the button sprite and the paused background music
		// must agree with it.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("mute", Get<Image>("soundButton").sprite.name);
		Assert.True(Get<AudioSource>("Background Music").paused);
		// Leaving for mode selection and coming back checks that the mute state holds through the
		// reload, and that the next tap turns sound back on.
		Play("tap MainMenu playButton", "tap ModeSelection backButton", "wait 0.1", "tap MainMenu sound_control");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("sound", Get<Image>("soundButton").sprite.name);
		Assert.False(Get<AudioSource>("Background Music").paused);
	}

	[Fact]
	public void PlayLoadsModeSelection()
	{
		Play("tap MainMenu playButton");
		// Scene index 1 is mode selection.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("ModeSelection"));
	}

	[Fact]
	public void EscapeShowsTheExitDialogNoHidesItYesQuits()
	{
		Play("key Escape");
		Assert.True(Shown("exitDialogue"));
		Play("tap MainMenu exitNo");
		Assert.False(Shown("exitDialogue"));
		Assert.True(Shown("logo"));
		Play("tap MainMenu exitYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AndroidStartAsksThePluginForTheExitDialog()
	{
		var said = new System.IO.StringWriter();
		var before = System.Console.Out;
		// Console output is restored right after Host.Begin, so only text written during start-up
		// is searched.
		System.Console.SetOut(said);
		Application.platform = RuntimePlatform.Android;
		Host.Begin();
		System.Console.SetOut(before);
		Assert.Contains("com.unity.exitdialog.MainActivity.instance()", said.ToString());
		Assert.Contains("com.unity.exitdialog.MainActivity.instance.CreateExitDialog()", said.ToString());
	}

	[Fact]
	public void ControlSettingsOpenCloseAndStoreTheScheme()
	{
		Play("tap MainMenu controlSettings");
		Assert.True(Shown("controlSettings"));
		// Picking scheme 1 both stores it under "controls" and closes the panel.
		Play("tap MainMenu crossButton", "tap MainMenu controlSettings", "tap MainMenu changingContols 1");
		Assert.False(Shown("controlSettings"));
		Assert.Equal(1, PlayerPrefs.GetInt("controls"));
	}

	[Fact]
	public void RatePromptShowsOnEverySecondVisitOnly()
	{
		Assert.False(Shown("rateUsDialoge"));
		// The first return to the menu shows the rate prompt over the logo; the second return does
		// not, so only every second visit prompts.
		Play("tap MainMenu playButton", "tap ModeSelection backButton", "wait 0.1");
		Assert.True(Shown("rateUsDialoge"));
		Assert.False(Shown("logo"));
		Play("tap MainMenu dismissButton");
		Assert.False(Shown("rateUsDialoge"));
		Assert.True(Shown("logo"));
		Play("tap MainMenu playButton", "tap ModeSelection backButton", "wait 0.1");
		Assert.False(Shown("rateUsDialoge"));
	}

	[Fact]
	public void LinksOpenTheirUrlsAndRemoveAdsHidesItsButton()
	{
		Play("tap MainMenu ratusButton");
		Assert.Equal(ConsoliAds.Instance.RateUsURL(), Engine.url);
		Play("tap MainMenu moreApps");
		Assert.Equal(ConsoliAds.Instance.MoreFunURL(), Engine.url);
		Play("tap MainMenu otherGames https://example.com/more");
		Assert.Equal("https://example.com/more", Engine.url);
		Assert.True(Shown("removeAdsButton"));
		PlayerPrefs.SetInt("RemoveAds", 1);
		// The button does not react to the preference at once; it hides only after this short
		// wait.
		Play("wait 0.02");
		Assert.False(Shown("removeAdsButton"));
	}
}
