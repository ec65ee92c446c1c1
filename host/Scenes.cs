// The scenes in the build order that the scripts' LoadLevel calls imply, built as the inspector would wire
// them: only the objects that the scripts find by name or tag or hold in fields, dialogs and locks
// inactive. Sprites and clips are blank placeholders that carry a name.
using System;
using System.Linq;
using DigitalRuby.RainMaker;
using EVP;
using RGSK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as a plain object tree for Engine.Load, which clears the object list, runs the
/// builder at the loaded index and then wakes the active objects. Builders create objects through
/// Make, which registers each with the engine, and attach stub components whose fields they fill
/// with other objects, named sprites and named clips. The Level builder wires a game controller and
/// its dialogs, a camera, input controls, parking and finish zones, trigger zones, an opponent and
/// four player trucks. Each of the four trucks holds references to the same zones, bar, walkers,
/// rain and controller.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The array index is the build index that Application.LoadLevel and Engine.Load use; indexes 4
	/// and 5 both build the level scene.
	/// </summary>
	public static readonly Action[] All = { MainMenu, Modes, Trucks, Levels, Level, Level };

	/// <summary>
	/// Runs while Engine.building is true, so setting activeSelf and the parent here sends no
	/// Awake; Load wakes the finished tree. Setting transform.parent also adds the object to the
	/// parent's children, which activeInHierarchy and Show rely on.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		var o = new GameObject(name) { activeSelf = active, tag = tag ?? "Untagged" };
		o.transform.parent = parent?.transform;
		return o;
	}

	static T Add<T>(this GameObject o) where T : Component, new() => o.AddComponent<T>();
	/// <summary>
	/// Sprites and clips carry only a name, which Show prints and tests compare.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void MainMenu()
	{
		var menu = Make("MainMenu").Add<MainMenuScene>();
		menu.gameObject.Add<AudioSource>();
		menu.Click = Clip("click");
		menu.logo = Make("logo");
		// An inactive object is invisible to GameObject.Find until a script activates it.
		menu.rateUsDialoge = Make("rateUsDialoge", active: false);
		menu.exitDialogue = Make("exitDialogue", active: false);
		menu.sound_button = Make("soundButton");
		menu.sound_button.Add<Image>();
		menu.sound_sprite = Art("sound");
		menu.mute_sprite = Art("mute");
		menu.remove_button = Make("removeAdsButton");
		menu.control_setting = Make("controlSettings", active: false);
		Make("Background Music").Add<AudioSource>();
	}

	static void Modes()
	{
		var modes = Make("ModeSelection").Add<ModeSelection>();
		modes.button_click = Clip("click");
		modes.loading = Make("loading", active: false);
		// The MainCamera tag lets Camera.main find this object.
		var camera = Make("Main Camera", tag: "MainCamera");
		camera.Add<Camera>();
		camera.Add<AudioSource>();
		Make("modeImage").Add<Animation>();
	}

	static void Trucks()
	{
		var garage = Make("TruckSelection").Add<TruckSelection>();
		garage.gameObject.Add<AudioSource>();
		garage.button_sound = Clip("click");
		// Only truck0 and specs0 start shown, so the garage opens on the first truck.
		garage.trucks = Enumerable.Range(0, 4).Select(i => Make("truck" + i, active: i == 0)).ToArray();
		garage.truck_specs = Enumerable.Range(0, 4).Select(i => Make("specs" + i, active: i == 0)).ToArray();
		garage.buyButton = Make("buyButton", active: false);
		garage.lockButton = Make("lockButton", active: false);
		garage.selectNextButton = Make("selectButton");
		garage.current_cash = Make("cash").Add<Text>();
		garage.truckPrice = Make("price").Add<Text>();
		garage.locks = Make("locks");
		// The four lock objects are inactive children of locks, so activating locks alone shows
		// none of them.
		for (int i = 0; i < 4; i++) Make("truckLock" + i, garage.locks, false);
	}

	static void Levels()
	{
		var select = Make("LevelSelection").Add<LevelSelectionSceneScriptLatest>();
		select.gameObject.Add<AudioSource>();
		select.sound_touch = Clip("touch");
		// Pictures are named level1 to level10, and each gets an inactive lock child named after
		// it, for example level3Lock.
		select.LevelPictures = Enumerable.Range(1, 10).Select(i => Make("level" + i)).ToArray();
		select.Locks = select.LevelPictures.Select(l => Make(l.name + "Lock", l, false)).ToArray();
		select.levelLockedDialogue = Make("levelLockedDialogue", active: false);
		select.Backbutton = Make("backButton");
		select.loading = Make("loading", active: false);
		Make("levelImage").Add<Animation>();
	}

	/// <summary>
	/// Gives each zone a tag and a Collider, which Physics.SphereCast and the enter, leave and hit
	/// commands need. It sits at height 0.
	/// </summary>
	static GameObject Zone(string name, string tag, GameObject parent = null, float x = 0, float z = 0)
	{
		var zone = Make(name, parent, true, tag);
		zone.Add<Collider>();
		zone.transform.position = new Vector3(x, 0, z);
		return zone;
	}

	static void Level()
	{
		var gc = Make("GameController").Add<GameController>();
		gc.gameObject.Add<AudioSource>();
		gc.time_system = gc.gameObject.Add<TimeSystem>();
		gc.time_system.timer = Make("timer").Add<Text>();
		gc.Pausebutton = Make("pauseButton");
		gc.PauseDialoge = Make("pauseDialog", active: false);
		// The pause buttons are children of the inactive pause dialog, so activeInHierarchy keeps
		// them hidden and unfindable until the dialog is shown.
		gc.ResumeButton = Make("resumeButton", gc.PauseDialoge);
		gc.Restart = Make("restartButton", gc.PauseDialoge);
		gc.MainMenu = Make("menuButton", gc.PauseDialoge);
		// The game dialog's Image sprite is what tests read to tell time up, game over and level
		// complete apart. Its buttons start hidden.
		var dialog = gc.Gamedialoge = Make("gameDialog", active: false);
		dialog.Add<Image>();
		gc.Nextbutton = Make("nextButton", dialog, false);
		gc.MoneyScore = Make("moneyScore", dialog).Add<Text>();
		gc.TimeScore = Make("timeScore", dialog).Add<Text>();
		gc.rate_us = Make("rateUsButton", dialog, false);
		gc.level_complete_retry = Make("completeRetry", dialog, false);
		gc.level_fail_retry = Make("failRetry", dialog, false);
		gc.RestartGameDailog = Make("restartGameDialog", active: false);
		gc.Mainmenudialog = Make("mainMenuDialog", active: false);
		gc.rate_us_dialogue = Make("rateUsDialog", active: false);
		gc.times_up_text = Make("timesUpText", active: false);
		gc.gameEndDialogue = Make("gameEndDialog", active: false);
		gc.missionDialoug = Make("missionDialog", active: false);
		gc.missionDialoug.Add<Image>();
		gc.missionOkBtn = Make("missionOkButton", gc.missionDialoug);
		gc.missions = new[] { Art("mission1"), Art("mission2") };
		gc.timesUp = Art("timesUp");
		gc.gameOver = Art("gameOver");
		gc.levelComplete = Art("levelComplete");
		gc.TouchSound = Clip("touch");
		gc.Fail = Clip("fail");
		gc.Win = Clip("win");
		// The level objects are named level0 to level9 and all start inactive, one index below the
		// level pictures of the selection scene.
		Make("LevelManager").Add<Level_Manager>().levels = Enumerable.Range(0, 10).Select(i => Make("level" + i, active: false)).ToArray();

		var camera = Make("Main Camera", tag: "MainCamera");
		camera.Add<Camera>();
		camera.Add<AudioSource>();
		camera.Add<AudioListener>();
		camera.Add<CameraViews>();
		camera.Add<VehicleCameraController>();
		Make("Background Music").Add<AudioSource>();
		foreach (var name in new[] { "SurfaceSplash", "Font", "mudParticles", "waterParticles", "warningImage", "Standings" }) Make(name);
		Make("truckPower").Add<Image>();
		Make("truckSpeed").Add<Text>();
		// The control layouts are inactive children of the tagged controls object.
		var controls = Make("controls", tag: "controls");
		var input = Make("TruckInput").Add<TruckInputController>();
		input.audio_source = input.gameObject.Add<AudioSource>();
		input.break_clip = Clip("brake");
		input.tilt_controls = Make("tiltControls", controls, false);
		input.steering_controls = Make("steeringControls", controls, false);
		input.button_controls = Make("buttonControls", controls, false);
		// The input controller holds the same pause dialog object as the game controller.
		input.pauseDialogue = gc.PauseDialoge;
		input.race_panel = Make("racePanel", active: false);
		Make("accButton").Add<Animation>();
		Make("Race UI").Add<RaceUI>();
		Make("Race Manager").Add<RaceManager>();

		var parkings = Make("parkings");
		var civilianParking = Make("civilianParking", parkings);
		var finalParking = Make("finalParking", parkings, false);
		// Ten parking zones go under the active civilianParking. Ten Finish-tagged zones go under
		// the inactive finalParking, so Find and FindGameObjectWithTag miss them until that parent
		// is activated.
		for (int i = 1; i <= 10; i++)
		{
			Zone("parking" + i, "parking", civilianParking);
			Zone("finish" + i, "Finish", finalParking);
		}
		var bar = Make("parkingBar", active: false);
		// The parking bar fill starts empty. The Image setter clamps any later value to 0–1.
		Make("parkingFill", bar).Add<Image>().fillAmount = 0;
		var civilians = Make("civilians");
		// The two walkers stand at x = -10 and x = 10. Each truck's TruckParking gets them as
		// civilian1 and civilian2.
		var walkers = new[] { Zone("civilian1", "civilians", civilians, -10), Zone("civilian2", "civilians", civilians, 10) };
		foreach (var walker in walkers) walker.Add<Animation>();
		Make("bags", Make("luggage"), false);
		// Each of these zones is tagged with its own name.
		foreach (var name in new[] { "mainParking", "civilianEnd", "rain", "rainEnd", "underWater", "rightView", "leftView", "backView", "piece" }) Zone(name, name);
		// Water and mud carry audio sources that start muted.
		foreach (var name in new[] { "water", "mud" }) Zone(name, name).Add<AudioSource>().mute = true;
		// Race end sits 3000 units ahead. With a player truck at the origin and the opponent at z
		// = 30, RaceUI counts the opponent as nearer (2970 < 3000) and gives player_position 1 + 1
		// = 2.
		Zone("raceEnd", "raceEnd", z: 3000);
		Zone("hurdle", "hurdle", z: 200);
		Zone("drum", "drum", z: 260);
		var rank = Make("rank").Add<PlayerRank>();
		rank.gameObject.Add<SpriteRenderer>();
		rank.posNos = Enumerable.Range(1, 4).Select(i => Art("rank" + i)).ToArray();
		Make("road").Add<MudMovement>().gameObject.Add<Renderer>();
		var opponent = Make("opponent", tag: "Opponent");
		opponent.transform.position = new Vector3(0, 0, 30);
		// The follower holds the opponent's transform, not a copy of its position.
		Make("opponentFollower").Add<TargetFollow>().opponent_target = opponent.transform;
		var rain = Make("RainMaker").Add<RainScript>();
		var sun = Make("sun");

		// All four trucks start inactive with the Player tag. FindGameObjectWithTag returns the
		// first active one, so contact commands reach whichever truck a script activates.
		gc.trucks = Enumerable.Range(0, 4).Select(i => Make("playerTruck" + i, active: false, tag: "Player")).ToArray();
		foreach (var truck in gc.trucks)
		{
			truck.Add<Rigidbody>();
			truck.Add<CarController>();
			var parking = truck.Add<TruckParking>();
			parking.civilian_parking = civilianParking;
			parking.final_parking = finalParking;
			parking.parking_health = bar;
			parking.civilian1 = walkers[0];
			parking.civilian2 = walkers[1];
			parking.gc = gc;
			truck.Add<TruckManager>().collapse_sound = Clip("collapse");
			truck.Add<underWater>();
			var weather = truck.Add<RainController>();
			weather.rain_fall = rain;
			weather.sun = sun;
			// Each truck has a cabin child, which is hidden whenever its truck is inactive.
			Make("cabin", truck);
		}
	}
}
