using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh from the main menu, as the start command does.</summary>
public abstract class Game
{
	protected Game()
	{
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Engine.url = null;
		MainMenuScene.control_check = true;
		ModeSelection.isFreeMode = false;
		TruckSelection.selected_truck = 0;
		LevelSelectionSceneScriptLatest.levelselected = 1;
		GameController.isRestartButton = false;
		Host.Begin();
	}

	protected static void Play(params string[] lines)
	{
		foreach (var line in lines) Assert.Equal("", Host.Run(line));
	}

	/// <summary>Menu, career, garage, level selection, then level n, one second in.</summary>
	protected static void ToLevel(int n) => Play("tap MainMenu playButton", "tap ModeSelection nextButton", "tap TruckSelection selectButton",
		"tap LevelSelection levelButtonPressed " + n, "tap LevelSelection SelectBtnClick", "wait 1");

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static bool Shown(string name) => GameObject.Find(name) != null;
	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
