/*
 * Tracks whether this object is underwater using trigger enter and exit on colliders tagged
 * "underWater" or "Vehicle". A "underWater" contact also swaps the camera framing, particles, fog
 * and warning image. While underwater and a power gauge exists, Update drains the gauge every
 * frame and ends the game with message 3 once it is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class underWater : MonoBehaviour
{
	GameObject warning_message ;
	GameObject waterParticles;
	
	private Image truckPower;
	/// <summary>
	/// Starts at zero and only decreases while draining, so its logged value is minus the total
	/// submerged seconds.
	/// </summary>
	private float time;

	bool under_water;

	GameController gc;
	
	// Use this for initialization
	void Start ()
	{
		under_water = false;
		// Scene objects are looked up 0.6 seconds later; until postStart runs, waterParticles, gc,
		// warning_message and truckPower are unset.
		Invoke("postStart", 0.6f);
	}



	void postStart(){
		
		waterParticles=GameObject.Find("waterParticles");
		waterParticles.SetActive(false);

		gc=GameObject.Find("GameController").GetComponent<GameController>();
		

		warning_message= GameObject.Find("warningImage");
		if (!ModeSelection.isFreeMode) {
			truckPower = GameObject.Find("truckPower").GetComponent<Image>();
		}
		warning_message.SetActive(false);
	}
	
	// To update
	void Update ()
	{
		// Free mode has no power gauge, so nothing drains there.
		if (under_water && truckPower != null) {
			
			time -= Time.deltaTime;
			// The drain is per frame, not per second: at 60 fps a full gauge of 1 empties in 2000
			// frames, about 33 seconds.
			truckPower.fillAmount -= 0.0005f;
			
			// Image clamps fillAmount to zero, so the exact comparison is reached.
			if (truckPower.fillAmount == 0) {
				under_water=false;
				warning_message.SetActive(false);
				gc.GameOverMessage(3);
			}
		}
	}
	
	
	
	void OnTriggerEnter (Collider col)
	{
		
		if (col.gameObject.tag == "underWater") {

			Debug.Log("Sinking");
			// Pulls the camera lower and closer underwater; the exit handler restores 4 and 15.
			Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.height =  2f ;
			Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.distance = 9f ;
			
			waterParticles.SetActive(true);
			RenderSettings.fog = true;
			
			under_water=true;
			
			Debug.Log ("fallen");
			
			warning_message.SetActive(true);
		}

		// A "Vehicle" contact starts the drain without the camera, particle, fog or warning
		// changes.
		if (col.gameObject.tag == "Vehicle") {
			under_water=true;
			
			Debug.Log ("fallen");
		} 


		
		
	}
	
	
	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.tag == "underWater") {
			
			Debug.Log ("saved");
			Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.height =  4f ;
			Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.distance = 15f  ;
			
			waterParticles.SetActive(false);
			RenderSettings.fog = false;
			
			under_water = false;
			warning_message.SetActive(false);
			
			
			
			
			Debug.Log ("time = " + time);
		}
		if (col.gameObject.tag == "Vehicle") {
			under_water=false;
			Debug.Log ("time = " + time);
		}
	}
}
