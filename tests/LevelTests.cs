/*
 * Plays levels through the host's text commands and checks what the game leaves behind: which
 * level and truck objects are active, the game dialog's picture, the timer and score texts, saved
 * prefs, time scale, audio state and opened URLs. Each test starts from the main menu through the
 * Game base class, reaches a level with ToLevel or explicit taps, then uses waits, taps on
 * GameController methods and contacts such as entering raceEnd. Play requires an empty reply for
 * every command, so a missing object, method or bad argument fails the test at that command.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// Get throws when the object is inactive or missing, since GameObject.Find then returns null.
	/// </summary>
	static GameController Controller => Get<GameController>("GameController");
	/// <summary>
	/// Null while the game dialog is hidden. Otherwise it is the sprite name that Scenes gave it,
	/// such as timesUp, gameOver or levelComplete.
	/// </summary>
	static string Dialog => Shown("gameDialog") ? Get<Image>("gameDialog").sprite.name : null;

	[Fact]
	public void StartActivatesTheLevelAndTruckAppliesSoundAndStartsTheTimer()
	{
		PlayerPrefs.SetInt("Score", 60000);
		// The taps pick the second garage truck and level button 2, so the asserts below expect
		// index 1 of both the truck and level lists. Level picks count from 1, while level objects
		// count from 0.
		Play("tap MainMenu sound_control", "tap MainMenu playButton", "tap ModeSelection nextButton", "tap TruckSelection nextButton",
			"tap TruckSelection buyButtonPressed", "tap TruckSelection selectButton", "tap LevelSelection levelButtonPressed 2", "tap LevelSelection SelectBtnClick", "wait 0.5");
		Assert.True(Shown("level1") && !Shown("level0") && !Shown("level2"));
		Assert.True(Shown("playerTruck1") && !Shown("playerTruck0"));
		Assert.False(Get<AudioSource>("Background Music").mute);
		Play("wait 0.1");
		Assert.True(Get<AudioSource>("Background Music").mute);
		Assert.True(Get<AudioSource>("Main Camera").paused);
		Assert.Equal("08:29", Get<Text>("timer").text);
	}

	[Fact]
	public void TimeUpShowsScoreAndElapsedTimeAndStopsTime()
	{
		PlayerPrefs.SetInt("Score", 7000);
		ToLevel(1);
		// ToLevel already ran 1 s, so 349 s of level time have passed when the timer is expected
		// to show 00:01.
		Play("wait 348");
		Assert.Equal("00:01", Get<Text>("timer").text);
		Play("wait 3");
		Assert.Equal("timesUp", Dialog);
		Assert.Equal("7000", Get<Text>("moneyScore").text);
		Assert.Equal("05:51", Get<Text>("timeScore").text);
		Assert.True(Shown("failRetry") && !Shown("nextButton") && !Shown("completeRetry"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("rateUsDialog"));
	}

	[Fact]
	public void PauseFreezesResumeUndoesRestartReloadsMenuLeaves()
	{
		ToLevel(2);
		Play("tap GameController pauseButtonClick");
		Assert.True(Shown("pauseDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<AudioSource>("Background Music").paused);
		Play("tap GameController resumeButton");
		Assert.False(Shown("pauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<AudioSource>("Background Music").paused);
		// Restart is tapped while paused. The test expects the reload to bring timeScale back to 1
		// and leave the same level, index 1, shown.
		Play("tap GameController pauseButtonClick", "tap GameController restartButtonPause", "wait 0.1");
		Assert.True(Shown("level1") && !Shown("pauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Play("tap GameController menuPauseDialogue");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MissionDialogShowsItsPictureUntilOk()
	{
		ToLevel(1);
		// The argument 2 goes through Arg as an int. Scenes supplies two mission sprites, and the
		// test expects 2 to pick mission2.
		Play("tap GameController ShowDialoge 2");
		Assert.Equal("mission2", Get<Image>("missionDialog").sprite.name);
		Assert.False(Shown("pauseButton"));
		Assert.Equal(0, Time.timeScale);
		Play("tap GameController missionOkButton");
		Assert.True(!Shown("missionDialog") && Shown("pauseButton"));
		var source = Get<AudioSource>("GameController");
		Assert.Equal((Controller.TouchSound, 1f), (source.lastClip, source.volume));
		Assert.Equal(1, Time.timeScale);
		// An index beyond the two mission sprites is expected to leave the dialog hidden and time
		// running.
		Play("tap GameController ShowDialoge 7");
		Assert.False(Shown("missionDialog"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CompletingAddsTheBonusUnlocksTheNextAndShowsTheCompletionDialog()
	{
		PlayerPrefs.SetInt("Score", 500);
		ToLevel(1);
		// enter sends OnTriggerEnter with raceEnd's collider to the active Player truck. The
		// expected score 10500 is the 500 set above plus a 10000 bonus.
		Play("enter raceEnd", "wait 0.3");
		Assert.Equal("levelComplete", Dialog);
		Assert.Equal(10500, PlayerPrefs.GetInt("Score"));
		Assert.Equal("10500", Get<Text>("moneyScore").text);
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.True(Shown("nextButton") && Shown("completeRetry") && Shown("rateUsButton") && !Shown("failRetry"));
		Play("tap GameController RateUS");
		Assert.Equal(ConsoliAds.Instance.RateUsURL(), Engine.url);
	}

	[Theory]
	[InlineData(6, 9, 15000, 9, true)] // bonus for picks above 5; a replayed level unlocks nothing
	[InlineData(10, 10, 15000, 11, false)] // the last level, index 9, shows the game-end dialog and hides Next
	public void CompletionRules(int level, int unlocked, int bonus, int levelsAfter, bool next)
	{
		// Sets the unlocked count before the level loads, so completion finds it already at or
		// past the chosen level.
		PlayerPrefs.SetInt("levels", unlocked);
		ToLevel(level);
		Play("enter raceEnd", "wait 0.3");
		Assert.Equal(bonus, PlayerPrefs.GetInt("Score"));
		Assert.Equal(levelsAfter, PlayerPrefs.GetInt("levels"));
		Assert.Equal(next, Controller.Nextbutton.activeSelf);
		Assert.Equal(level >= 10, Shown("gameEndDialog"));
	}

	[Fact]
	public void NextLoadsTheFollowingLevelWithItsTime()
	{
		ToLevel(1);
		// Next is expected to save currentLevel 1 and show level1 with a fresh timer, the same
		// reading as in the first test.
		Play("enter raceEnd", "wait 0.3", "tap GameController NextButton", "wait 0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.True(Shown("level1") && !Shown("level0") && !Shown("gameDialog"));
		Assert.Equal("08:29", Get<Text>("timer").text);
	}

	[Fact]
	public void FailShowsTheCashAndTimeAndPausesAudio()
	{
		PlayerPrefs.SetInt("Score", 4200);
		ToLevel(1);
		// The frames run add up to 1 + 9 + 1.1 = 11.1 s of level time, which matches the expected
		// elapsed time of 00:11.
		Play("wait 9", "tap GameController GameOverMessage 3", "wait 1.1");
		Assert.Equal("gameOver", Dialog);
		Assert.Equal("4200", Get<Text>("moneyScore").text);
		Assert.Equal("00:11", Get<Text>("timeScore").text);
		Assert.True(Get<AudioSource>("Background Music").paused);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RateDialogOnLevelIndexTwoUntilLiked()
	{
		// Level pick 3 is level index 2, the index on which the rate dialog is expected after a
		// fail.
		ToLevel(3);
		Play("tap GameController GameOverMessage 3", "wait 1.1");
		Assert.True(Shown("rateUsDialog"));
		// Later is passed as a string. The test expects the dialog to close without setting
		// RateUs.
		Play("tap GameController RateUsDialogue Later");
		Assert.False(Shown("rateUsDialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
		Play("tap GameController restartButtonClickTaskComplete", "wait 0.02", "tap GameController GameOverMessage 3", "wait 1.1");
		Assert.True(Shown("level2") && Shown("rateUsDialog"));
		// After Like, RateUs is expected to be 1. The otherGames argument is passed as plain text
		// and ends up as the recorded URL.
		Play("tap GameController RateUsDialogue Like", "tap GameController otherGames https://example.com/g");
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Equal("https://example.com/g", Engine.url);
		// Once liked, the same fail no longer brings up the rate dialog.
		Play("tap GameController restartButtonClickTaskComplete", "wait 0.02", "tap GameController GameOverMessage 3", "wait 1.1");
		Assert.False(Shown("rateUsDialog"));
		Play("tap GameController menuButtonTaskComplete");
		Assert.Equal(0, Application.loadedLevel);
	}
}
