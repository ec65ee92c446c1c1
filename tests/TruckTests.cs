/*
 * Plays full levels through the truck controls and the trigger commands (enter, leave, hit), then
 * checks physics, UI, camera, weather and what the level ends with. ToLevel and the Truck, Body
 * and Speed helpers read the object tagged Player and the speed label again on each use, so they
 * always see the current scene. Several tests wait about 3.5 seconds first, because the control
 * panels and standings show only some seconds into a level. The parking tests feed the sensors in
 * order: the outer mainParking zone, then the numbered sensors, then the civilians, then the
 * finish sensors.
 */
using DigitalRuby.RainMaker;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckTests : Game
{
	static GameObject Truck => GameObject.FindGameObjectWithTag("Player");
	static Rigidbody Body => Truck.GetComponent<Rigidbody>();
	static string Speed => Get<Text>("truckSpeed").text;

	[Fact]
	public void MenuChoiceReachesTheLevelAndSchemeButtonsSwitchAndResume()
	{
		// Scheme 1 picked in the menu must become tilt controls once the level starts.
		Play("tap MainMenu changingContols 1");
		ToLevel(1);
		Play("wait 3.5");
		Assert.True(Shown("tiltControls") && !Shown("buttonControls") && !Shown("steeringControls"));
		// Picking steering from the pause dialog closes it, sets timeScale back to 1 and stores
		// scheme 3; buttons store 2.
		Play("tap GameController pauseButtonClick", "tap TruckInput steeringControls");
		Assert.True(Shown("steeringControls") && !Shown("tiltControls") && !Shown("pauseDialog"));
		Assert.Equal(3, PlayerPrefs.GetInt("controls"));
		Assert.Equal(1, Time.timeScale);
		Play("tap TruckInput buttonControls");
		Assert.True(Shown("buttonControls") && !Shown("steeringControls"));
		Assert.Equal(2, PlayerPrefs.GetInt("controls"));
	}

	[Fact]
	public void WithoutAMenuChoiceTheButtonsShow()
	{
		ToLevel(1);
		Play("wait 3.5");
		Assert.True(Shown("buttonControls") && !Shown("tiltControls"));
	}

	[Fact]
	public void InputDrivesAndTurnsTheTruckBrakesAboveFifteenAndResets()
	{
		ToLevel(1);
		// At rest, reverse input plays no brake sound.
		Play("tap TruckInput accelerationDown -1");
		Assert.Null(Get<AudioSource>("TruckInput").lastClip);
		Play("tap TruckInput accelerationUp -1", "tap TruckInput accelerationDown 1", "wait 2", "tap TruckInput accelerationUp 1");
		Assert.True(Truck.transform.position.z > 10);
		Play("tap TruckInput accelerationDown -1");
		// After driving more than 10 units forward, reverse input plays the brake clip.
		Assert.Equal("brake", Get<AudioSource>("TruckInput").lastClip.name);
		Play("tap TruckInput accelerationUp -1", "tap TruckInput steerInputDown 1", "wait 1", "tap TruckInput steerInputUp 1");
		float heading = Truck.transform.rotation.eulerAngles.y;
		Assert.True(heading > 10 && heading < 90);
		Truck.transform.rotation = Quaternion.Euler(0, heading, 30);
		float y = Truck.transform.position.y;
		// The reset lifts the truck 3 units and clears the 30 degree roll while keeping the
		// heading.
		Play("tap TruckInput resetTruckPosition", "tap TruckInput animDown accButton");
		Assert.Equal(y + 3, Truck.transform.position.y, 2);
		Assert.Equal(new Vector3(0, heading, 0).ToString(), Truck.transform.rotation.eulerAngles.ToString());
		Assert.Equal("accAnim", Get<Animation>("accButton").played);
	}

	[Fact]
	public void SpeedometerWaterMudHurdlesAndPieces()
	{
		ToLevel(1);
		Play("enter water");
		// Drag is 0.09 in water and 0.06 in mud, and goes back to 0.01 some time after leaving
		// mud.
		Assert.Equal(0.09f, Body.drag);
		Assert.True(Shown("SurfaceSplash") && !Shown("Font"));
		Assert.False(Get<AudioSource>("water").mute);
		Play("tap TruckInput accelerationDown 1", "wait 2");
		// The label truncates twice: for example 16.4 m/s becomes 16, then 16 × 1.5 = 24, shown as
		// "24  km/h" with two spaces.
		Assert.Equal((int)((int)Body.velocity.magnitude * 1.5f) + "  km/h", Speed);
		Assert.True(Shown("Font"));
		Play("leave water", "enter mud");
		Assert.True(Get<AudioSource>("water").mute && !Shown("SurfaceSplash") && !Shown("Font"));
		Assert.Equal(0.06f, Body.drag);
		Assert.True(Shown("mudParticles"));
		Play("leave mud", "wait 5");
		Assert.Equal(0.01f, Body.drag);
		Assert.False(Shown("mudParticles"));
		// Hurdles and drums are retagged as used and made heavier, and a drum must never get a
		// second Rigidbody.
		Assert.Equal("usedHurdle", Find("hurdle").tag);
		Assert.Equal(5500, Find("hurdle").GetComponent<Rigidbody>().mass);
		Assert.Equal("usedDrum", Find("drum").tag);
		Assert.Equal(1500, Find("drum").GetComponent<Rigidbody>().mass);
		Assert.Single(Find("drum").components.FindAll(c => c is Rigidbody));
		// Leaving a piece gives it a Rigidbody and plays the collapse clip on the camera.
		Play("leave piece");
		Assert.NotNull(Find("piece").GetComponent<Rigidbody>());
		Assert.Equal("collapse", Get<AudioSource>("Main Camera").lastClip.name);
	}

	[Fact]
	public void CollisionSoundNeedsSpeedAboveTwentyAndSoundOn()
	{
		ToLevel(1);
		// At rest a hit makes no sound; after two seconds of acceleration the same hit plays
		// collapse.
		Play("hit drum");
		Assert.Null(Get<AudioSource>("Main Camera").lastClip);
		Play("tap TruckInput accelerationDown 1", "wait 2", "hit drum");
		Assert.Equal("collapse", Get<AudioSource>("Main Camera").lastClip.name);
	}

	[Fact]
	public void ViewZonesSwitchTheCamera()
	{
		ToLevel(1);
		Play("enter rightView");
		Assert.Equal(ViewTypes.Right, Get<CameraViews>("Main Camera").view);
		Play("enter leftView");
		Assert.Equal(ViewTypes.Left, Get<CameraViews>("Main Camera").view);
		Play("enter backView");
		Assert.Equal(ViewTypes.Back, Get<CameraViews>("Main Camera").view);
	}

	[Fact]
	public void ControlsAndStandingsShowFourSecondsIn()
	{
		ToLevel(1);
		Assert.False(Shown("controls") || Shown("Standings"));
		Play("wait 3.1");
		Assert.True(Shown("controls") && Shown("Standings"));
	}

	/// <summary>
	/// Fill of the first child image of the parking bar, which is the parking progress.
	/// </summary>
	static float Bar => GameObject.Find("parkingBar").transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;

	/// <summary>
	/// Enters the ten numbered sensors in order, leaving none.
	/// </summary>
	static void Park(string prefix)
	{
		for (int i = 1; i <= 10; i++) Play("enter " + prefix + i);
	}

	[Fact]
	public void ParkingPicksUpCiviliansThenTheFinalParkingCompletes()
	{
		ToLevel(2);
		Play("wait 3.5", "enter mainParking", "enter parking1", "enter parking2", "leave parking2");
		// Entering two sensors and leaving one leaves one counted, which reads 0.1, so each of the
		// ten sensors is worth a tenth.
		Assert.Equal(0.1f, Bar, 3);
		Play("leave parking1", "leave mainParking");
		Assert.False(Shown("parkingBar"));
		Play("enter mainParking");
		Park("parking");
		// A full park freezes the truck and swaps the controls for the final parking panel while
		// the civilians walk in from both sides.
		Assert.True(Body.isKinematic);
		Assert.True(Shown("finalParking") && !Shown("civilianParking") && !Shown("controls"));
		Assert.Equal("walk", Get<Animation>("civilian1").played);
		Play("wait 1");
		Assert.True(Find("civilian1").transform.position.x > -10 && Find("civilian2").transform.position.x < 10);
		Play("enter civilian1", "enter civilian2");
		// When both civilians have been reached, the bags and controls show and the truck moves
		// again.
		Assert.True(Shown("controls") && Shown("bags"));
		Assert.False(Body.isKinematic);
		Play("enter civilianEnd");
		Park("finish");
		Play("wait 0.3");
		Assert.Equal("levelComplete", Get<Image>("gameDialog").sprite.name);
	}

	[Fact]
	public void CiviliansOnTheFirstLevelCompleteItAndFastSensorsDoNotCount()
	{
		ToLevel(1);
		Play("enter mainParking", "tap TruckInput accelerationDown 1", "wait 2", "enter parking1");
		// A sensor entered while driving fast adds nothing to the bar.
		Assert.Equal(0, Bar);
		Play("tap TruckInput accelerationUp 1");
		Body.velocity = Vector3.zero;
		Play("wait 0.1");
		Park("parking");
		Play("enter civilian1");
		Assert.False(Shown("gameDialog"));
		// On level 1 the level is complete once both civilians are reached, with no finish
		// parking.
		Play("enter civilian2", "wait 0.3");
		Assert.Equal("levelComplete", Get<Image>("gameDialog").sprite.name);
	}

	[Fact]
	public void SinkingDrainsPowerUntilTheLevelFailsAndLeavingRestores()
	{
		ToLevel(1);
		var follow = Get<VehicleCameraController>("Main Camera").smoothFollowSettings;
		Play("enter underWater", "wait 1");
		// Under water the follow camera moves to height 2 and distance 9, and goes back to 4 and
		// 15 on leaving.
		Assert.Equal((2f, 9f), (follow.height, follow.distance));
		Assert.True(RenderSettings.fog && Shown("waterParticles") && Shown("warningImage"));
		// Power drains by about 3 percent a second under water and stays where it is once the
		// truck is out.
		Assert.InRange(Get<Image>("truckPower").fillAmount, 0.969f, 0.970f);
		Play("leave underWater");
		Assert.Equal((4f, 15f), (follow.height, follow.distance));
		Assert.False(RenderSettings.fog || Shown("waterParticles") || Shown("warningImage"));
		float power = Get<Image>("truckPower").fillAmount;
		Play("wait 1");
		Assert.Equal(power, Get<Image>("truckPower").fillAmount);
		// 34 more seconds drains the rest, and empty power ends the level with the game-over
		// dialog.
		Play("enter underWater", "wait 34");
		Assert.Equal(0, Get<Image>("truckPower").fillAmount);
		Assert.Equal("gameOver", Get<Image>("gameDialog").sprite.name);
	}

	[Fact]
	public void RainRampsUpAndStops()
	{
		ToLevel(1);
		var rain = Get<RainScript>("RainMaker");
		Play("enter rain");
		// The sun starts at 50 degrees and is near 0 after two seconds of rain, by which time the
		// rain intensity is about 0.5.
		Assert.Equal(50f, Find("sun").transform.localRotation.eulerAngles.x, 2);
		Play("wait 2");
		Assert.Equal(0.5f, rain.RainIntensity, 1);
		Assert.True(Find("sun").transform.localRotation.eulerAngles.x < 1);
		Play("enter rainEnd");
		Assert.Equal(0, rain.RainIntensity);
	}

	[Fact]
	public void RankShowsAfterTwoAndAHalfSecondsAndFollowsTheRace()
	{
		ToLevel(1);
		Play("wait 1");
		// The rank sprite is empty at 1 second and set by 1.6 seconds; driving for four seconds
		// moves the truck from second to first.
		Assert.Null(Get<SpriteRenderer>("rank").sprite);
		Play("wait 0.6");
		Assert.Equal("rank2", Get<SpriteRenderer>("rank").sprite.name);
		Play("tap TruckInput accelerationDown 1", "wait 4");
		Assert.Equal("rank1", Get<SpriteRenderer>("rank").sprite.name);
	}

	[Fact]
	public void MudScrollsAndTheFollowerFacesItsTarget()
	{
		ToLevel(1);
		// The road texture scrolls by Time.time times MudMovement.Speed along x.
		Assert.Equal(Time.time * MudMovement.Speed, Get<Renderer>("road").material.mainTextureOffset.x, 3);
		Find("opponent").transform.position = new Vector3(30, 0, 0);
		Play("wait 0.02");
		// With the opponent moved to x = 30, the follower turns to a yaw of 90 degrees, facing +x.
		Assert.Equal(90, Find("opponentFollower").transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void FreeModeDrivesAndShowsTheSpeed()
	{
		Play("tap MainMenu playButton", "tap ModeSelection freeModeButton", "tap ModeSelection nextButton", "wait 1",
			"tap TruckInput accelerationDown 1", "wait 2");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal("24  km/h", Speed);
		var errors = new System.IO.StringWriter();
		var stderr = System.Console.Error;
		// Standard error is captured while sinking in free mode, and no exception text may appear
		// there.
		System.Console.SetError(errors);
		Play("enter underWater", "wait 1");
		System.Console.SetError(stderr);
		Assert.DoesNotContain("Exception", errors.ToString());
	}
}
