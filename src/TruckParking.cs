/*
 * Handles the parking stages for the player truck. Entering a parking slot trigger at a speed
 * under 10 adds 0.1 to a fill bar, and leaving a slot that was counted takes the 0.1 back. A full
 * bar at the civilian parking freezes the truck, hides the controls and makes two civilians walk
 * toward it. Touching both civilians either ends level 0 or gives control back and opens the final
 * parking. A full bar at the Finish slots ends the game through GameController.
 */
using UnityEngine;
using UnityEngine.UI;
public class TruckParking : MonoBehaviour {
		public GameObject civilian_parking;
		public GameObject parking_health;
		public GameObject final_parking;
		public GameObject civilian1,civilian2;
		public GameController gc;
		private GameObject ui_controls;
		int total_parking_colliders;
		private int parking_counter;
		Image parking;
		public float truck_speed;
		int civilians_counter;
		
		bool isWalk;
		bool isPark;
		private GameObject parkings;
		private GameObject civilians;
		// Use this for initialization
		void Start () {
		if (!ModeSelection.isFreeMode) {
			total_parking_colliders = civilian_parking.transform.GetChildCount ();
		}
		parking = parking_health.transform.GetChild(0).gameObject.GetComponent<Image>();
		ui_controls = GameObject.Find("controls");
		civilians_counter = 0;
                    isWalk = false;
		  	isPark = true;
		if (!ModeSelection.isFreeMode) {
			// In story mode, references are rebound by child index after 0.5 s: parkings child 0
			// is the civilian parking, child 1 the final parking, and civilians children 0 and 1
			// are the two walkers.
			Invoke ("basicInitializations", 0.5f);
		}
		}
		void basicInitializations(){
			parkings = GameObject.Find ("parkings");
			civilians = GameObject.Find ("civilians");
                   	 civilian_parking = parkings.transform.GetChild (0).gameObject;
			final_parking = parkings.transform.GetChild (1).gameObject;
			civilian1 = civilians.transform.GetChild (0).gameObject;
			civilian2 = civilians.transform.GetChild (1).gameObject;
		}
		// Update is called once per frame
		void Update () {
				
			if (isWalk) {
				
				civilian1.transform.Translate (0,0, Time.deltaTime);
				civilian2.transform.Translate (0,0, Time.deltaTime);
               	   Debug.Log ("parkingsdf");
				}
				// This is the raw velocity in m/s, unlike the 1.5-scaled value in TruckManager, so
				// the limit of 10 below is in m/s.
				truck_speed = gameObject.GetComponent<Rigidbody>().velocity.magnitude;
			}
		void OnTriggerEnter(Collider col){
			if (col.gameObject.tag == "parking" && truck_speed < 10f) {
				// Retagging stops the same slot from counting twice while the truck is still
				// inside it. OnTriggerExit restores the tag and takes the 0.1 back.
				col.gameObject.tag = "done";
				parking_counter++;
				parking.fillAmount += 0.1f;
				// isPark stays false after this stage until a civilian is touched, which stops the
				// full bar from triggering completion again.
				if (parking.fillAmount == 1 && isPark) {
					GetComponent<Rigidbody> ().isKinematic = true;
					Debug.Log ("in fill amount");
					civilian1.transform.LookAt(transform.GetChild (0));
					civilian2.transform.LookAt(transform.GetChild (0));
						civilian1.GetComponent<Animation>().Play("walk");
						civilian2.GetComponent<Animation>().Play("walk");
						ui_controls.SetActive (false);
						isWalk = true;
						isPark = false;
						// The bar is emptied here so that the final parking stage starts from
						// zero.
						parking.fillAmount = 0;
						final_parking.SetActive(true);
						civilian_parking.SetActive (false);
						parking_health.SetActive (false);
				}
			}
			if (col.gameObject.tag == "Finish" && truck_speed < 10f) {
				col.gameObject.tag = "done1";
				parking_counter++;
				parking.fillAmount += 0.1f;
				if (parking.fillAmount == 1 && isPark ) {
					GetComponent<Rigidbody> ().isKinematic = true;
					Debug.Log ("Game OVer");
					gc.GameOverMessage(2);
					ui_controls.SetActive (false);
					isPark = false;
					final_parking.SetActive (false);
					parking_health.SetActive (false);
				}
			}
			if (col.gameObject.tag == "mainParking" || col.gameObject.tag == "civilianEnd") {
				parking_health.SetActive (true);
			}
			// Each civilian reached is hidden and counted. On the second one, level 0 ends, while
			// later levels give the controls back and unfreeze the truck.
			if (col.gameObject.tag == "civilians") {
					Debug.Log ("civilans touch");
					isPark = true;
				col.gameObject.SetActive (false);
				civilians_counter++;
				if (civilians_counter == 2) {
					Debug.Log(PlayerPrefs.GetInt("currentLevel"));
					if (PlayerPrefs.GetInt ("currentLevel") == 0) {
						
						gc.GameOverMessage (2);
					} else {
						ui_controls.SetActive (true);
							GetComponent<Rigidbody> ().isKinematic = false;
					}
					// Shows the first child of the object named "luggage" once both civilians have
					// been picked up.
					GameObject.Find("luggage").transform.GetChild(0).gameObject.SetActive(true);
					
				}

			}
		}
		void OnTriggerExit(Collider col){
			if (col.gameObject.tag == "done") {
				col.gameObject.tag = "parking";
				parking.fillAmount -= 0.1f;
				parking_counter--;
			}
			// Leaving a whole parking area, as opposed to a single slot, clears the bar and hides
			// it.
			if (col.gameObject.tag == "mainParking") {
				parking.fillAmount = 0;
				parking_health.SetActive (false);
			}
			if (col.gameObject.tag == "Finish") {
				parking.fillAmount = 0;
				parking_health.SetActive (false);
			}
			if (col.gameObject.tag == "done1") {
				col.gameObject.tag = "Finish";
				parking.fillAmount -= 0.1f;
				parking_counter--;
			}
		}


}
