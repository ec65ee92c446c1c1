/*
 * Walks the selection flow from mode choice through the truck garage to level choice, using the
 * scene index at each step. Index 0 is the menu, 1 mode selection, 2 the garage, 3 level
 * selection, 4 a level and 5 free mode. The tests cover truck browsing, buying with stored Score,
 * the order in which level locks are shown and delayed back navigation. ToGarage and ToLevels
 * replay the taps that reach the garage or level list, with a short wait so the scene's start-up
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Game
{
	[Fact]
	public void ModesLoadFreeLevelOrGarageOrGoBack()
	{
		Play("tap MainMenu playButton", "tap ModeSelection buttonAnim modeImage");
		Assert.Equal("imageRot", Get<Animation>("modeImage").played);
		Play("tap ModeSelection freeModeButton", "tap ModeSelection nextButton");
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(ModeSelection.isFreeMode);
		// Pausing in free mode and going back to the menu lets the same run also check carrier
		// mode, which goes to the garage instead.
		Play("tap GameController menuPauseDialogue", "tap MainMenu playButton", "tap ModeSelection carrierModeButton", "tap ModeSelection nextButton");
		Assert.Equal(2, Application.loadedLevel);
		Play("tap TruckSelection backButton", "tap ModeSelection backButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	/// <summary>
	/// The garage opens on truck 1, as the previousButton tap in the next test shows.
	/// </summary>
	static void ToGarage() => Play("tap MainMenu playButton", "tap ModeSelection nextButton", "wait 0.02");

	[Fact]
	public void BrowsingShowsOneTruckItsPriceAndLockAndStopsAtTheEnds()
	{
		ToGarage();
		// Only truck 0 starts owned, so its lock is the only one hidden.
		Assert.True(Shown("truckLock1") && Shown("truckLock3") && !Shown("truckLock0"));
		Play("tap TruckSelection previousButton");
		Assert.True(Shown("truck0") && Shown("selectButton"));
		Play("tap TruckSelection nextButton");
		Assert.True(Shown("truck1") && Shown("specs1") && !Shown("truck0") && !Shown("specs0"));
		Assert.Equal("50000", Get<Text>("price").text);
		Assert.Equal(1, PlayerPrefs.GetInt("truckno"));
		Assert.True(Shown("lockButton") && !Shown("buyButton") && !Shown("selectButton"));
		// From truck 1, three next taps give 2, 3 and then 3 again, so index 3 is the last truck
		// and the browse stops there.
		Play("tap TruckSelection nextButton", "tap TruckSelection nextButton", "tap TruckSelection nextButton");
		Assert.True(Shown("truck3") && !Shown("truck2"));
		Assert.Equal(3, PlayerPrefs.GetInt("truckno"));
	}

	[Fact]
	public void BuyingDeductsThePriceOwnsTheTruckAndShowsSelect()
	{
		// Truck 2 costs 100000 here: 120000 minus 100000 leaves the 20000 that is checked below in
		// both Score and the cash label.
		PlayerPrefs.SetInt("Score", 120000);
		ToGarage();
		Play("tap TruckSelection nextButton", "tap TruckSelection nextButton");
		Assert.True(Shown("buyButton") && !Shown("lockButton"));
		Play("tap TruckSelection buyButtonPressed");
		Assert.Equal(20000, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("truck2"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockTrucks"));
		Assert.Equal("20000", Get<Text>("cash").text);
		Assert.True(Shown("selectButton") && !Shown("buyButton"));
		// With two trucks unlocked, the lock on truck 1 hides and truck 2 keeps its lock.
		Assert.True(!Shown("truckLock1") && Shown("truckLock2"));
		// Browsing away and back checks that the select button comes from stored ownership and not
		// just from the buy tap.
		Play("tap TruckSelection nextButton", "tap TruckSelection previousButton");
		Assert.True(Shown("selectButton"));
	}

	[Fact]
	public void SelectKeepsTheShownTruckAndLoadsLevelSelection()
	{
		ToGarage();
		Play("tap TruckSelection nextButton", "tap TruckSelection selectButton");
		Assert.Equal(1, TruckSelection.selected_truck);
		Assert.Equal(3, Application.loadedLevel);
	}

	static void ToLevels() => Play("tap MainMenu playButton", "tap ModeSelection nextButton", "tap TruckSelection selectButton", "wait 0.02");

	[Fact]
	public void LocksShowFromTheUnlockedCountUp()
	{
		ToLevels();
		// On a fresh start one level is unlocked, so only level 1 has no lock.
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Assert.True(!Shown("level1Lock") && Shown("level2Lock") && Shown("level10Lock"));
		PlayerPrefs.SetInt("levels", 3);
		// Going back and choosing the truck again reloads the level list, which then shows locks
		// from level 4 up after levels is set to 3.
		Play("tap LevelSelection BackBtnClick", "wait 0.5", "tap TruckSelection selectButton", "wait 0.02");
		Assert.True(!Shown("level3Lock") && Shown("level4Lock"));
	}

	[Fact]
	public void ChosenLevelLoadsTheLevelScene()
	{
		ToLevels();
		Play("tap LevelSelection buttonAnim levelImage");
		Assert.Equal("imageRot", Get<Animation>("levelImage").played);
		Play("tap LevelSelection levelButtonPressed 3", "tap LevelSelection SelectBtnClick");
		Assert.Equal(4, Application.loadedLevel);
		// Choosing level 3 shows the object named level2, so the level objects are numbered from
		// 0.
		Assert.Equal(3, LevelSelectionSceneScriptLatest.levelselected);
		Assert.True(Shown("level2") && !Shown("level0"));
	}

	[Fact]
	public void CheckLevelLockedLoadsOnlyUnlockedLevelsAndBackWaits()
	{
		ToLevels();
		// With one level unlocked, index 1 is locked, so no scene loads and no "level" key is
		// written.
		Play("tap LevelSelection CheckLevelLocked 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("level"));
		// The back tap waits before loading: the scene is still 3 after 0.4 seconds and is 2 after
		// 0.5.
		Play("tap LevelSelection BackBtnClick", "wait 0.4");
		Assert.Equal(3, Application.loadedLevel);
		Play("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Play("tap TruckSelection selectButton", "tap LevelSelection CheckLevelLocked 0");
		// An unlocked index 0 is stored as level 1.
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, Application.loadedLevel);
	}
}
