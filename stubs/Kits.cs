// Stand-ins for outside code that can't be had here: the asset-store kits RGSK (race UI and manager),
// EVP (vehicle camera), the vehicle kit's CarController and CameraViews, DigitalRuby RainMaker and
// Unity Standard Assets' CrossPlatformInput (only imported), and the ConsoliAds ad SDK. Only the members
// that the scripts call; the kits' physics and the SDK's ads are not rebuilt.
using System;
using System.Linq;
using UnityEngine;

namespace RGSK
{
	/// <summary>player_position: 1 plus the active opponents nearer the race end than the player.</summary>
	public class RaceUI : MonoBehaviour
	{
		public int player_position = 1;
		void Update()
		{
			var player = GameObject.FindGameObjectWithTag("Player");
			var end = GameObject.FindGameObjectWithTag("raceEnd");
			if (player == null || end == null) { player_position = 1; return; }
			float left = Vector3.Distance(player.transform.position, end.transform.position);
			player_position = 1 + Engine.objects.Count(o => o.tag == "Opponent" && o.activeInHierarchy && Vector3.Distance(o.transform.position, end.transform.position) < left);
		}
	}

	public class RaceManager : MonoBehaviour { }
}

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
		public class SmoothFollowSettings { public float height = 4, distance = 15; }
	}
}

namespace DigitalRuby.RainMaker
{
	public class RainScript : MonoBehaviour { public float RainIntensity; }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager { }
}

public enum ViewTypes { Back, Right, Left }

public class CameraViews : MonoBehaviour
{
	public ViewTypes? view;
	public void customView(ViewTypes type) => view = type;
}

/// <summary>A plain vehicle: held throttle and steer become heading and velocity, up to a top speed.</summary>
public class CarController : MonoBehaviour
{
	public float topSpeed = 30, acceleration = 8, turnRate = 45, throttle, steer;
	public void steerInputDown(float value) => steer = value;
	public void steerInputUp(float value) => steer = 0;
	public void accelerationDown(float value) => throttle = value;
	public void accelerationUp(float value) => throttle = 0;
	void Update()
	{
		var body = GetComponent<Rigidbody>();
		if (body.isKinematic) { body.velocity = Vector3.zero; return; }
		float speed = Math.Clamp(Vector3.Dot(body.velocity, transform.forward) + throttle * acceleration * Time.deltaTime, -topSpeed / 2, topSpeed);
		var e = transform.rotation.eulerAngles;
		transform.rotation = Quaternion.Euler(e.x, e.y + steer * turnRate * Time.deltaTime * Math.Sign(speed), e.z);
		body.velocity = transform.forward * speed;
	}
}

/// <summary>The ad SDK: no ads; it returns the store URLs that the host sets on it.</summary>
public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();
	public string rateUsURL, moreFunURL;
	public string RateUsURL() => rateUsURL;
	public string MoreFunURL() => moreFunURL;
}
