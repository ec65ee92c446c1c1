/*
 * Runs the truck selection screen. Next and previous step through the trucks, keeping one truck
 * and its specs panel visible, saving the index as "truckno", and showing the lock, buy or select
 * button according to the price table and the saved flags truck1 to truck3. Buying deducts the
 * price from the saved Score, marks the truck as owned and increments unlockTrucks, which sets how
 * many lock overlays stay hidden. Start also pauses or resumes every AudioSource in the scene
 * according to the sound setting (1 off, 0 on). Select stores the index in a static field and
 * loads the next scene, and back loads the previous one.
 */
using UnityEngine;
using UnityEngine.UI;


public class TruckSelection : MonoBehaviour {

	public GameObject[] trucks;
	public GameObject[] truck_specs;
	public GameObject buyButton;
	public GameObject lockButton;
	public GameObject selectNextButton;
	public Text current_cash;
	public Text truckPrice;
	public GameObject locks;
	private int truck_counter;
	private int total_trucks;
	private int lock_length;
	public static int selected_truck;
	private int[] truck_price;
	public AudioClip button_sound;
	private AudioSource[] audio_source;

		// Use this for initialization
		void Start () {
			total_trucks = trucks.Length;
			truck_counter = 0;

			lock_length = locks.transform.childCount;
			if (PlayerPrefs.HasKey ("unlockTrucks")) {
				Debug.Log ("its ok already exits");
			} else {
					PlayerPrefs.SetInt ("unlockTrucks", 1);
			}
				// Shows only the lock overlays whose index is at least unlockTrucks. Example: with
				// unlockTrucks 2 and four overlays, children 2 and 3 are shown, and the default of
				// 1 leaves child 0 hidden.
				for (int i = PlayerPrefs.GetInt ("unlockTrucks"); i < lock_length; i++) {
					locks.transform.GetChild (i).gameObject.SetActive (true);
				}
			
			current_cash.text  = PlayerPrefs.GetInt ("Score").ToString ();
			// Prices are indexed by truck_counter, and truck 0 costs nothing. nextButton indexes
			// this table, so the trucks array must not hold more than four entries.
			truck_price = new int[]{0, 50000, 100000, 150000};
			audio_source = FindObjectsOfType <AudioSource> ();
			if (PlayerPrefs.GetInt ("sound") == 1) {
					for (int i = 0; i < audio_source.Length; i++) {
						audio_source [i].Pause ();
					}
				} else {
					for (int i = 0; i < audio_source.Length; i++) {
						audio_source [i].UnPause ();
					}
				}
		}
	
		// Update is called once per frame
		void Update () {
		
		}
		public void nextButton(){
			// Stops at the last truck instead of wrapping around. The click sound still plays.
			if (truck_counter < total_trucks-1) {
				truck_counter = truck_counter + 1 ;
				trucks[truck_counter].SetActive(true);

				truckPriceChecking(truck_counter);
				truckPrice.text = truck_price[truck_counter].ToString();
				PlayerPrefs.SetInt("truckno",truck_counter);
				truck_specs [truck_counter].SetActive(true);
				truck_specs [truck_counter - 1].SetActive(false);
				trucks[truck_counter - 1].SetActive(false);
			}
			if (PlayerPrefs.GetInt ("sound") == 0) {
					GetComponent<AudioSource> ().PlayOneShot (button_sound);
			}
			
		}

	/// <summary>
	/// Truck 0 is always selectable. For trucks 1 to 3, ownership shows select, otherwise a Score
	/// at or above the price shows buy, otherwise the lock is shown. Example: with a Score of
	/// 60000, truck 1 (price 50000) shows buy and truck 2 (price 100000) shows the lock.
	/// </summary>
	void truckPriceChecking(int truckNo){
		int current_score = PlayerPrefs.GetInt ("Score");
			if(truckNo == 0){
					if (current_score >= truck_price [truckNo]) {
						lockButton.SetActive (false);
						buyButton.SetActive (false);
						selectNextButton.SetActive (true);
					} else {
						lockButton.SetActive (false);
						buyButton.SetActive (false);
						selectNextButton.SetActive (true);
					}
			}
			if(truckNo == 1){
				if(PlayerPrefs.GetInt("truck1")==1){
					selectNextButton.SetActive(true);
					lockButton.SetActive(false);
					buyButton.SetActive(false);
				}
				else if(current_score >= truck_price[truckNo]){
					lockButton.SetActive(false);
					buyButton.SetActive(true);
					selectNextButton.SetActive(false);
				}else
				{
				 	lockButton.SetActive(true);
					buyButton.SetActive(false);
					selectNextButton.SetActive(false);
				}

			}
			if(truckNo == 2){
				if(PlayerPrefs.GetInt("truck2")==1){
					selectNextButton.SetActive(true);
					lockButton.SetActive(false);
					buyButton.SetActive(false);
				}
				else if(current_score >= truck_price[truckNo]){
					lockButton.SetActive(false);
					buyButton.SetActive(true);
					selectNextButton.SetActive(false);
				}else
				{
					lockButton.SetActive(true);
					buyButton.SetActive(false);
					selectNextButton.SetActive(false);

				}

			}
			if(truckNo == 3){
				if(PlayerPrefs.GetInt("truck3")==1){
					selectNextButton.SetActive(true);
					lockButton.SetActive(false);
					buyButton.SetActive(false);
				}
				else if(current_score >= truck_price[truckNo]){
					lockButton.SetActive(false);
					buyButton.SetActive(true);
					selectNextButton.SetActive(false);
				}else
				{
					lockButton.SetActive(true);
					buyButton.SetActive(false);
					selectNextButton.SetActive(false);
				}

			}

		}

	public void buyButtonPressed(){

		int currentScore = PlayerPrefs.GetInt ("Score");
		// unlockTrucks counts purchases, not which truck was bought. All overlays are hidden, then
		// those from the new count upward are shown again, so going from 1 to 2 also hides child
		// 1.
		int unlocked_trucks_counter = PlayerPrefs.GetInt ("unlockTrucks");
		unlocked_trucks_counter++;
		PlayerPrefs.SetInt ("unlockTrucks", unlocked_trucks_counter);
		for (int i = 0; i < lock_length; i++) {
			locks.transform.GetChild (i).gameObject.SetActive (false);
		}
		for (int i = PlayerPrefs.GetInt ("unlockTrucks"); i < lock_length; i++) {
			locks.transform.GetChild (i).gameObject.SetActive (true);
		}
		if (truck_counter == 1) {
			// Only trucks 1 to 3 are charged. The new Score is saved and then read back for the
			// label.
			currentScore = currentScore - truck_price [truck_counter];
			PlayerPrefs.SetInt ("truck1", 1);
			lockButton.SetActive (false);
			buyButton.SetActive (false);
			selectNextButton.SetActive (true);
			PlayerPrefs.SetInt ("Score", currentScore);
			current_cash.text = PlayerPrefs.GetInt ("Score").ToString ();
		}
		if (truck_counter == 2) {
			currentScore = currentScore - truck_price [truck_counter];
			PlayerPrefs.SetInt ("truck2", 1);
			lockButton.SetActive (false);
			buyButton.SetActive (false);
			selectNextButton.SetActive (true);
			PlayerPrefs.SetInt ("Score", currentScore);
			current_cash.text = PlayerPrefs.GetInt ("Score").ToString ();

		}
		if (truck_counter == 3) {
			currentScore = currentScore - truck_price [truck_counter];
			PlayerPrefs.SetInt ("truck3", 1);
			lockButton.SetActive (false);
			buyButton.SetActive (false);
			selectNextButton.SetActive (true);
			PlayerPrefs.SetInt ("Score", currentScore);
			current_cash.text = PlayerPrefs.GetInt ("Score").ToString ();
		}
			if (PlayerPrefs.GetInt ("sound") == 0) {
					GetComponent<AudioSource> ().PlayOneShot (button_sound);
			}

	}

	public void previousButton(){
		// Stops at the first truck. The newly selected truck is shown before its neighbour is
		// hidden.
		if (truck_counter >= 1) {
			truck_counter = truck_counter - 1;
			trucks [truck_counter].SetActive (true);
			truck_specs [truck_counter].SetActive(true);
			truckPriceChecking(truck_counter);
			truckPrice.text = truck_price[truck_counter].ToString();
			PlayerPrefs.SetInt("truckno",truck_counter);
			truck_specs [truck_counter + 1].SetActive(false);
			trucks [truck_counter + 1].SetActive (false);
		}
			if (PlayerPrefs.GetInt ("sound") == 0) {
					GetComponent<AudioSource> ().PlayOneShot (button_sound);
			}

	}

	public void selectButton(){
		// A static field keeps its value through the scene load, next to the "truckno" PlayerPrefs
		// value already saved.
		selected_truck = truck_counter;
		if (PlayerPrefs.GetInt ("sound") == 0) {
				GetComponent<AudioSource> ().PlayOneShot (button_sound);
		}
		// Loads by build index, so this depends on the gameplay scene coming straight after this
		// one in the build order.
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	public void backButton(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
				GetComponent<AudioSource> ().PlayOneShot (button_sound);
		}
		Application.LoadLevel (Application.loadedLevel -1);

	}
}
