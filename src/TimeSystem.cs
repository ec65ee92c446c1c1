/*
 * Counts down a level's time limit, read from a fixed table at the saved currentLevel index, and
 * shows it as mm:ss each frame. When it reaches zero it reports game over (code 1) to
 * GameController once, and clearing check stops both the countdown and further reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSystem : MonoBehaviour {

	public Text timer;
	 public float time;
	private string timeFormat;
	public int secFormat;
	private bool check;
	private int[] time_array;
	private GameController gc;
		// Use this for initialization
		void Start () 
		{
		int indexNo = PlayerPrefs.GetInt("currentLevel");
		time_array = new int[]{350, 510, 520, 350, 620, 500, 475, 680, 600, 780, 700};
		time = time_array [indexNo];
		check = true;
		gc = GameObject.Find("GameController").GetComponent<GameController>();
		}
		void Update () {
		if(check){
			time -= Time.deltaTime;
		 	float minutes = time/60; 
			 int min = (int)minutes;
			 // Example: time 125.7 gives min 2 (125.7 / 60 = 2.095) and sec 5 (125.7 % 60 = 5.7),
			 // shown as "02:05".
			 float seconds = time%60;
			 int sec = (int)seconds;
			 secFormat = sec;
			timeFormat = string.Format("{0:00}:{1:00}", min, sec);
			timer.text = timeFormat;
			if(time<=0)
			{
				gc.GameOverMessage(1);
				check = false;
			}
		}
	}
}
