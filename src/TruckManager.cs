/*
 * Runs on the player truck. Each frame it turns nearby obstacles into physics objects, computes
 * and displays the speed, and shows water or mud particles. Its trigger and collision callbacks
 * change drag, switch camera views, play sounds and end the race. Start finds scene objects by
 * name and hides them, then shows the controls and standings again after four seconds. truck_speed
 * is public, and TruckInputController reads it to decide whether to play the brake sound.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;

using EVP;

public class TruckManager : MonoBehaviour {
	private RaycastHit hit;
	private GameObject water_splash;
	private GameController gc;
	private GameObject tyre_water;
	private GameObject mud_particles;
	private Image truckPower;
	public float truck_speed;
	private bool isWater;
	private bool isMudArea;
	public Text truckSpeed;

	public AudioClip collapse_sound;
	private Rigidbody rb;
	private RaceUI race_ui;
	private RaceManager race_manager;
	private GameObject controls;
	private GameObject standings_names;
	// Use this for initialization
	void Start () {
		RenderSettings.fog = false;
		water_splash = GameObject.Find("SurfaceSplash");
		tyre_water = GameObject.Find("Font");
		mud_particles = GameObject.Find ("mudParticles");
		gc = GameObject.Find("GameController").GetComponent<GameController>();
		if (!ModeSelection.isFreeMode) {
				truckPower = GameObject.Find ("truckPower").GetComponent<Image> ();
		}
		mud_particles.SetActive (false);
		tyre_water.SetActive (false);
		water_splash.SetActive (false);
		isWater = false;
		truckSpeed = GameObject.Find("truckSpeed").GetComponent<Text>();
		race_ui = GameObject.Find ("Race UI").GetComponent<RaceUI>();
		race_manager = GameObject.Find ("Race Manager").GetComponent<RaceManager> ();

		controls = GameObject.FindGameObjectWithTag ("controls");
		controls.SetActive (false);
		standings_names = GameObject.Find ("Standings");
		standings_names.SetActive (false);
		Invoke ("enableControls",4);
	}
	void enableControls(){
		controls.SetActive (true);
		standings_names.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		
				RaycastHit rHit;
				// Sweeps a sphere of radius 80 forward for 80 units. A hit tagged hurdle or drum
				// gets a Rigidbody with mass 5500 or 1500 and is retagged, so later casts pass
				// over it.
				if(Physics.SphereCast(transform.position,80.0f,transform.forward,out rHit,80.0f))
				{
					if(rHit.collider.tag == "hurdle")
					{
						rHit.collider.gameObject.AddComponent<Rigidbody>().mass = 5500;
						rHit.collider.tag = "usedHurdle";

					}
					if(rHit.collider.tag == "drum")
					{		
						rHit.collider.gameObject.AddComponent<Rigidbody>().mass = 1500;
						rHit.collider.tag = "usedDrum";
					}
					
				}
				 

				truck_speed = gameObject.GetComponent<Rigidbody>().velocity.magnitude;
				// The int cast binds to truck_speed before the scaling. Example: 12.8 m/s becomes
				// 12 * 1.5 = 18, shown as "18  km/h".
				truck_speed = (int) truck_speed * 1.5f;
					truckSpeed.text  = ((int)truck_speed).ToString () +  "  km/h";

				// Water spray and mud particles appear only while inside that area and moving
				// faster than 4 on the scaled speed.
				if (isWater) {
					if (truck_speed > 4f) {
						tyre_water.SetActive (true);
					} else {
						tyre_water.SetActive (false);
					}
					} else {
						tyre_water.SetActive (false);
					}
				if (isMudArea) {
						if (truck_speed > 4f) {
							mud_particles.SetActive (true);
						} else {
							mud_particles.SetActive (false);
						}
					} else {
						mud_particles.SetActive (false);
					}
				}
				

	/// <summary>
	/// Water and mud raise drag to 0.09 and 0.06 and unmute the area's own AudioSource.
	/// OnTriggerExit sets drag back to 0.01 and mutes it again, so every such area needs an
	/// AudioSource.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "water"){
			transform.gameObject.GetComponent<Rigidbody>().drag = 0.09f;
			isWater = true;
			water_splash.SetActive(true); 
			col.gameObject.GetComponent<AudioSource>().mute = false;
			Debug.Log ("sound is on");
		}
		if(col.gameObject.tag == "mud"){
			transform.gameObject.GetComponent<Rigidbody>().drag = 0.06f;
			isMudArea = true;
			col.gameObject.GetComponent<AudioSource>().mute = false;
		}
		if (col.gameObject.tag == "rightView") {
			Camera.main.GetComponent<CameraViews> ().customView (ViewTypes.Right);
		}
		if (col.gameObject.tag == "leftView") {
			Camera.main.GetComponent<CameraViews> ().customView (ViewTypes.Left);
		}
		if (col.gameObject.tag == "backView") {
			Camera.main.GetComponent<CameraViews> ().customView (ViewTypes.Back);

		}
		// Finishing the race reports game over with code 2, while the timer in TimeSystem uses
		// code 1.
		if (col.gameObject.tag == "raceEnd") {
			
			Debug.Log ("game over player position = " + race_ui.player_position);
			gc.GameOverMessage(2);
		}
	}
	void OnTriggerExit(Collider col){
		// An object tagged piece gets a Rigidbody as the truck leaves it, so it starts falling. A
		// "sound" value of 0 means sound is on throughout these scripts.
		if(col.gameObject.tag == "piece"){
			Debug.Log("exiting");
			GameObject obj = col.gameObject;
			obj.AddComponent<Rigidbody>();
			if (PlayerPrefs.GetInt ("sound") == 0) {
				Camera.main.GetComponent<AudioSource> ().PlayOneShot (collapse_sound);
			}
		}
		if(col.gameObject.tag == "water"){
			transform.gameObject.GetComponent<Rigidbody>().drag = 0.01f;
			isWater = false;
			water_splash.SetActive(false);
			col.gameObject.GetComponent<AudioSource>().mute = true;

		}
		if(col.gameObject.tag == "mud"){
			transform.gameObject.GetComponent<Rigidbody>().drag = 0.01f;
			isMudArea = false;
			col.gameObject.GetComponent<AudioSource>().mute = true;
		}
	}
	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "usedHurdle" || col.gameObject.tag == "usedDrum" ){
			Debug.Log("inc ollision:");
		}
		// Any collision above 20 on the scaled speed plays the crash sound, whatever was hit.
		if (truck_speed > 20) {
			if (PlayerPrefs.GetInt ("sound") == 0) {
				Camera.main.GetComponent<AudioSource> ().PlayOneShot (collapse_sound);
			}
		
		}
	}

}
