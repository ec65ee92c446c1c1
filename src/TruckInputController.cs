/*
 * Forwards on-screen input to the player's CarController and switches among three control panels
 * selected by the "controls" PlayerPrefs value: 1 for tilt, 2 for buttons, anything else for
 * steering. The player truck, its TruckManager and CarController, and the GameController are found
 * half a second after Awake, so the input handlers depend on that delay having passed. Choosing a
 * scheme from the pause dialogue saves it, swaps the visible panel, hides the dialogue and resumes
 * the game through GameController.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using EVP;
using UnityEngine.UI;
using RGSK;

public class TruckInputController : MonoBehaviour {

	//*******************PUBLIC VARIABLES*******************
	public GameObject reset_truck_position;
	public GameObject tilt_controls;
	public GameObject steering_controls;
	public GameObject button_controls;
	public GameObject pauseDialogue;
	public GameObject race_panel;
	public AudioSource audio_source;
	public AudioClip break_clip;
	//*******************PRIVATE VARIABLES*******************
		public CarController cc;
	private VehicleCameraController vcc;
	private TruckManager tm;
	private GameController gc;

	void Awake () {
	  // Until this delayed lookup runs, cc, tm and gc are null, and any input forwarded before
	  // then would throw.
	  Invoke("resetPosition", 0.5f);

		// When MainMenuScene.control_check is set, button controls (2) are forced once and the
		// flag is cleared; a scheme chosen in the menu's control settings clears it first.
		if (MainMenuScene.control_check) {
			PlayerPrefs.SetInt ("controls", 2);
			MainMenuScene.control_check = false;
			}
			// Runs after the possible override above, so it reads the forced value of 2 when the
			// menu flag was set.
			Invoke ("activeControls", 0.5f);
	}
	void Start(){
		race_panel.SetActive (true);
	}
	void activeControls(){
				if (PlayerPrefs.GetInt ("controls") == 1) {
					tilt_controls.SetActive (true);
					steering_controls.SetActive (false);
					button_controls.SetActive (false);
				} else if (PlayerPrefs.GetInt ("controls") == 2) {
					tilt_controls.SetActive (false);
					steering_controls.SetActive (false);
					button_controls.SetActive (true);
				} else {
					tilt_controls.SetActive (false);
					steering_controls.SetActive (true);
					button_controls.SetActive (false);
			}
	}

	void resetPosition(){
		reset_truck_position = GameObject.FindGameObjectWithTag("Player");
		tm = GameObject.FindGameObjectWithTag("Player").GetComponent<TruckManager>();
		cc = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
		gc = GameObject.Find("GameController").GetComponent<GameController>();
	}
		// Update is called once per frame
		void Update () {
	}
	public void steerInputDown (float steerValue){
		cc.steerInputDown (steerValue);
	}
	public void steerInputUp (float steerValue){
		cc.steerInputUp (steerValue);
	}
	public void accelerationDown (float acc){
		
		cc.accelerationDown (acc);
		// An acc of -1 is the brake or reverse input. The clip plays only above 15 on
		// TruckManager's scaled speed, the same number the speed label shows.
		if (acc == -1 && tm.truck_speed > 15f) {
			audio_source.PlayOneShot(break_clip);
			Debug.Log("pressed = " + tm.truck_speed);
		}
       
	}
	public void accelerationUp (float acc){
		cc.accelerationUp (acc);
	}
	/// <summary>
	/// The pressed button object must carry an Animation component with clips named "accAnim" and
	/// "accUP".
	/// </summary>
	public void animDown (GameObject obj){
		obj.GetComponent<Animation> ().Play ("accAnim");
	}
	public void animUp(GameObject obj){
		obj.GetComponent<Animation> ().Play ("accUP");
	}

	public void resetTruckPosition(){
		// Rights a flipped truck by lifting it 3 units and zeroing its roll (z) angle while
		// keeping its pitch and yaw.
		reset_truck_position.transform.localPosition = new Vector3 (reset_truck_position.transform.position.x, reset_truck_position.transform.position.y +3 , reset_truck_position.transform.position.z);
		reset_truck_position.transform.rotation = Quaternion.Euler (reset_truck_position.transform.rotation.eulerAngles.x, reset_truck_position.transform.rotation.eulerAngles.y, 0);
	}

	public void tiltControls(){
		PlayerPrefs.SetInt ("controls", 1);
		tilt_controls.SetActive (true);
		steering_controls.SetActive (false);
		button_controls.SetActive (false);
		pauseDialogue.SetActive (false);
		gc.resumeButton ();
	}
	public void buttonControls(){
		PlayerPrefs.SetInt ("controls", 2);
		tilt_controls.SetActive (false);
		steering_controls.SetActive (false);
		button_controls.SetActive (true);
		pauseDialogue.SetActive (false);
		gc.resumeButton ();
	}
	public void steeringControls(){
		PlayerPrefs.SetInt ("controls", 3);
		tilt_controls.SetActive (false);
		steering_controls.SetActive (true);
		button_controls.SetActive (false);

		pauseDialogue.SetActive (false);
		gc.resumeButton ();
	}

}
