/*
 * Runs one gameplay scene's session. Awake enables the chosen truck and schedules a sound check,
 * Start records the level manager, and UI buttons drive pause, resume, restart, next level and the
 * menu. Other scripts end the round through GameOverMessage, whose code picks a coroutine that
 * waits briefly, fills the shared result dialog and in most cases freezes time. Progress lives in
 * PlayerPrefs: "currentLevel" is a zero-based level index, "levels" is the unlock count and
 * "Score" is the running total. The static isRestartButton carries a restart or next-level request
 * across the scene reload to Level_Manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public GameObject Pausebutton, PauseDialoge, Gamedialoge, ResumeButton,MainMenu, Restart, Nextbutton, RestartGameDailog, Mainmenudialog;

	public GameObject missionDialoug,missionOkBtn;
	public Sprite[] missions;
	private Level_Manager level_manager;
	public int missionDialogueNo;
	
	[Space(10)]
	private bool isRewindVideo;
	public Sprite timesUp,gameOver,levelComplete;
	public Text MoneyScore,TimeScore;
	public AudioClip TouchSound, Fail, Win;

	/// <summary>
	/// Static, so other scripts read them without a reference; Start clears isGameover on each
	/// load, but isPaused is cleared only by ResumeGame and missionOkButton.
	/// </summary>
	public static bool isPaused, isGameover;
 
	public GameObject rate_us, level_complete_retry, level_fail_retry,rate_us_dialogue, times_up_text;

	public GameObject[] trucks;

	private int score;
	AudioListener audio_listener;
	SpriteRenderer sprite_renderer;
	public static int[] timePerLevel;

	/// <summary>
	/// Set just before the scene reloads so Level_Manager.Awake takes the level from "currentLevel"
	/// instead of the level-selection value; Level_Manager then clears it.
	/// </summary>
	public static bool isRestartButton;
	public TimeSystem time_system;

	public GameObject gameEndDialogue;

	/// <summary>
	/// Filled only by soundCheck, 0.6 s after Awake; pause, resume and fail handling loop over this
	/// array and rely on that having run.
	/// </summary>
	AudioSource[] audio_source;
	void Update()
	{
		
	}
	
	void Awake ()
	{
		int selectedTruck = TruckSelection.selected_truck;
		// Only the truck whose index equals the selection is activated; the others keep their
		// scene state, and a selection outside the array activates none.
		for (int i = 0; i < trucks.Length; i++)
			{
				if (selectedTruck == i)
				{
					trucks[selectedTruck].SetActive (true);
				}
				
			}
			Invoke("soundCheck",0.6f);
	}
	void soundCheck()
	{
		audio_source = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		// A "sound" value of 1 means muted: every AudioSource is paused and the object named
		// "Background Music" is muted; any other value unpauses and unmutes them.
		if (PlayerPrefs.GetInt("sound")==1)
		{
			for (int i = 0; i < audio_source.Length; i++)
			{
				audio_source[i].Pause();
			}
			Debug.Log ("back ground");
			GameObject.Find ("Background Music").GetComponent<AudioSource>().mute = true;
		}
		else
		{
			for (int i = 0; i < audio_source.Length; i++)
			{
				audio_source[i].UnPause();
			}
			GameObject.Find ("Background Music").GetComponent<AudioSource>().mute = false;
		}
	}
	void Start()
	{
		// PlayOneShot scales its clips by this volume, so the touch, win and fail clips that
		// GameOverMessage and the buttons play through this source need it above 0.
		gameObject.GetComponent<AudioSource>().volume = 1;
		if (PlayerPrefs.GetInt("RemoveAds")==0)
		{
			
		}

		// Time.timeScale survives scene loads, so a reload from a frozen dialog has to restore
		// normal speed here.
		Time.timeScale = 1f;
		isGameover = false;
		audio_listener = GameObject.Find("Main Camera").GetComponent<AudioListener>();
		level_manager  = GameObject.Find("LevelManager").GetComponent<Level_Manager>();
	}



	void GamePause()
	{
		PauseDialoge.SetActive(true);
		Time.timeScale = 0;
		isPaused = true;
	}

	public void RateUS()
	{
		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
	}

	public void NextButton()
	{
		Debug.Log ("form new next button");
		// Play_level holds the zero-based index set by activatingLevels, so finishing index 3
		// stores 4 in "currentLevel" and the reloaded scene activates levels[4].
		int nextLevel = level_manager.Play_level+1 ;
		Debug.Log("next Level = "+nextLevel);
		PlayerPrefs.SetInt("currentLevel",nextLevel);
		isRestartButton = true;
		Application.LoadLevel(Application.loadedLevel);
	}

	void MainMenuDialoge()
	{
		Time.timeScale = 1;
		// timeScale is reset first because it survives the load.
		Application.LoadLevel(0);
	}
	void ResumeGame()
	{
		PauseDialoge.SetActive(false);

		Time.timeScale = 1;
		
		isPaused = false;
	}

	/// <summary>
	/// A message of 1 means time is up, 2 means the level is complete and 3 means failure; other
	/// values show no dialog but still mute every AudioSource below.
	/// </summary>
	public void GameOverMessage(int message)
	{
		Debug.Log("GameOverMessage");
		if (message == 1)
		{
			Debug.Log ("GameOverMessage 1");
			StartCoroutine(TimesUp());
			isGameover = true;
			GetComponent<AudioSource>().PlayOneShot (Fail);
		}
		if (message == 2)
		{
			Debug.Log ("GameOverMessage 2");
			GetComponent<AudioSource>().PlayOneShot (Win);
			StartCoroutine(GameComplete());
			isGameover = true;
			GetComponent<AudioSource> ().PlayOneShot (Win);
		}
		if (message == 3)
		{
			Debug.Log ("GameOverMessage 3");
			StartCoroutine(gameFailed());
			isGameover = true;
			GetComponent<AudioSource> ().PlayOneShot (Fail);
		}
		// Muting happens at once, before the delayed dialog appears.
		AudioSource[] as_pause = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		for (int i = 0; i < as_pause.Length; i++)
		{
			as_pause[i].mute = true;
		}
	}

	IEnumerator TimesUp()
	{
		// WaitForSeconds counts scaled time, so it needs timeScale above 0 when the round ends;
		// timeScale drops to 0 only after the dialog is filled.
		yield return new WaitForSeconds(1);
		if (PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}
		Debug.Log ("times Up");
		Gamedialoge.SetActive(true);
		Gamedialoge.GetComponent<Image>().sprite = timesUp;
		Nextbutton.SetActive(false);
		Debug.Log ("GameController TimeUp");
		level_fail_retry.SetActive(true);
		level_complete_retry.SetActive(false);
		timeCalc();
		MoneyScore.gameObject.SetActive(true);
		// A lost round shows the stored total unchanged; only GameComplete adds to it.
		MoneyScore.text = PlayerPrefs.GetInt ("Score").ToString();
		Time.timeScale = 0;
		
		// The "currentLevel" indices 2 and 6 raise the rate prompt unless "RateUs" is 1, which
		// RateUsDialogue stores on a Like.
		if (PlayerPrefs.GetInt("currentLevel") == 2 || PlayerPrefs.GetInt("currentLevel") == 6 )
		{
			if (PlayerPrefs.GetInt("RateUs")!= 1)
			{
				rate_us_dialogue.SetActive (true);
			}
		}
	}
	void timeCalc()
	{
		// The cast binds before the division, so 125.7 s becomes 125, giving 2 minutes and 5
		// seconds, shown as "02:05".
		float currentTime = Time.timeSinceLevelLoad;
		int minutes = (int) currentTime / 60;
		int seconds = (int) currentTime % 60;
		string timeText = string.Format("{0:00}:{1:00}", minutes, seconds);
			TimeScore.gameObject.SetActive(true);
		TimeScore.text = timeText;
	}

	IEnumerator GameComplete()
	{
		yield return  new WaitForSeconds(0.2f);
		if (PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}
		// Indices 0 to 8 use the shared result dialog; index 9 and above show gameEndDialogue.
		if(PlayerPrefs.GetInt("currentLevel") < 9)
		{
			Gamedialoge.SetActive(true);
			Gamedialoge.GetComponent<Image>().sprite = levelComplete;
		}
		else
		{
			gameEndDialogue.SetActive (true);
		}
		if (PlayerPrefs.GetInt("currentLevel") == 2 || PlayerPrefs.GetInt("currentLevel") == 6 )
		{
			if (PlayerPrefs.GetInt("RateUs")!= 1)
			{
				rate_us_dialogue.SetActive (true);
			}
		}
		// ScoreCalculate also saves the new total, so each call adds the bonus again.
		MoneyScore.text =  ScoreCalculate().ToString() ;
		// Unlocks one more level only when the played index is at or past the unlock frontier:
		// with "levels" 2 and "currentLevel" 1, 2 <= 2 raises it to 3, while replaying index 0
		// with "levels" 3 leaves it unchanged.
		if (PlayerPrefs.GetInt("levels")  <= PlayerPrefs.GetInt("currentLevel")+1)
		{
			PlayerPrefs.SetInt ("levels",PlayerPrefs.GetInt ("levels") + 1);
		}
		// Indices 0 to 8 show Next; the last level, index 9, shows the game-end dialog instead.
		if (PlayerPrefs.GetInt("currentLevel")<9)
		{
			Nextbutton.SetActive(true);
		}
		else
		{
			Nextbutton.SetActive (false);
		}
		


		Debug.Log ("GameController gameComplete");
		rate_us.SetActive (true);
		level_fail_retry.SetActive(false);
		level_complete_retry.SetActive(true);
	}
	IEnumerator gameFailed()
	{
		yield return new WaitForSeconds(1);
		if (PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}
		Gamedialoge.SetActive(true);
		Gamedialoge.GetComponent<Image>().sprite = gameOver;
		Nextbutton.SetActive(false);
		MoneyScore.gameObject.SetActive(true);
		timeCalc();
		MoneyScore.text =  PlayerPrefs.GetInt("Score").ToString();
		for (int i = 0; i < audio_source.Length; i++)
		{
			audio_source[i].Pause();
		}
		Debug.Log ("GameController gameFailed");
		level_fail_retry.SetActive(true);
		level_complete_retry.SetActive(false);
		if (PlayerPrefs.GetInt("currentLevel") == 2 || PlayerPrefs.GetInt("currentLevel") == 6 )
		{
			if (PlayerPrefs.GetInt("RateUs")!= 1)
			{
				rate_us_dialogue.SetActive (true);
			}
		}
		Time.timeScale = 0;
	}



	void calcScore(int n)
	{
		Debug.Log("n = "+n);
		
	}
	/// <summary>
	/// Adds a bonus chosen by the static levelselected to the saved "Score" and returns the new
	/// total. Selections 1 to 5 give 10000 times the number, any other gives 15000; with Score 5000
	/// and selection 3 the result is 35000.
	/// </summary>
	int ScoreCalculate()
	{
		Debug.Log("Level = "+LevelSelectionSceneScriptLatest.levelselected);
		int score;
		if (LevelSelectionSceneScriptLatest.levelselected == 1 )
		{
			 score = PlayerPrefs.GetInt ("Score")+10000;
			PlayerPrefs.SetInt ("Score",score);
		}
		else if (LevelSelectionSceneScriptLatest.levelselected == 2 )
		{
			score = PlayerPrefs.GetInt ("Score")+20000;
			PlayerPrefs.SetInt ("Score",score);
		}
		else if (LevelSelectionSceneScriptLatest.levelselected == 3 )
		{
			score = PlayerPrefs.GetInt ("Score")+30000;
			PlayerPrefs.SetInt ("Score",score);
		}
		else if (LevelSelectionSceneScriptLatest.levelselected == 4 )
		{
			score = PlayerPrefs.GetInt ("Score")+40000;
			PlayerPrefs.SetInt ("Score",score);
		}
		else if (LevelSelectionSceneScriptLatest.levelselected == 5 )
		{
			score = PlayerPrefs.GetInt ("Score")+50000;
			PlayerPrefs.SetInt ("Score",score);
		}
		else
		{
			score = PlayerPrefs.GetInt ("Score")+15000;
			PlayerPrefs.SetInt ("Score",score);
		}

		return score;
		
	}



	/// <summary>
	/// Only mission numbers 1 and 2 show a sprite, missions[0] or missions[1], and freeze time;
	/// other numbers still stop the music, set isPaused and hide the pause button.
	/// </summary>
	public void ShowDialoge(int missionNumber)
   {
	   GetComponent<AudioSource>().Stop();
	   isPaused = true;
	   Pausebutton.SetActive(false);
	   switch (missionNumber)
	   {
		   case 1:
				missionDialoug.SetActive(true);
			   missionDialoug.GetComponent<Image>().sprite = missions[0];
				Time.timeScale = 0;
				break;
		   case 2:
				missionDialoug.SetActive(true);
			   missionDialoug.GetComponent<Image>().sprite = missions[1];
			Time.timeScale = 0;
				break;
	   }
	   

   }

   public void restartButtonClickTaskComplete()
   {
	  
	   Gamedialoge.SetActive(false);
		   GetComponent<AudioSource>().PlayOneShot(TouchSound);
		   RestartGame();
   }
   /// <summary>
   /// Reloads the current scene with isRestartButton set, so Level_Manager replays the index stored
   /// in "currentLevel".
   /// </summary>
   void RestartGame()
   {
	   
	 
		Time.timeScale = 1;
		int current_level = PlayerPrefs.GetInt("currentLevel");
		Debug.Log("current Level = "+current_level);
		isRestartButton = true;
		Application.LoadLevel(Application.loadedLevel);
   }
   public void menuButtonTaskComplete()
   {
		   GetComponent<AudioSource>().PlayOneShot(TouchSound);
		   MainMenuDialoge();
	   
   }

   public void restartButtonPause()
   {
       RestartGame();
       GetComponent<AudioSource>().PlayOneShot(TouchSound);
   }

   public void resumeButton()
   {
	   ResumeGame();
	   // Reapplies the "sound" setting, because pauseButtonClick paused every source.
	   if (PlayerPrefs.GetInt("sound")==1)
		{
			for (int i = 0; i < audio_source.Length; i++)
			{
				audio_source[i].Pause();
			}
		}
		else
		{
			for (int i = 0; i < audio_source.Length; i++)
			{
				audio_source[i].UnPause();
			}
		}
	   
   }

   public void menuPauseDialogue()
   {
		   if (PlayerPrefs.GetInt("RemoveAds")==0)
		   {
		   }
		MainMenuDialoge();
		   GetComponent<AudioSource>().PlayOneShot(TouchSound);
   }
   public void pauseButtonClick()
   {
	   GamePause();
		for (int i = 0; i < audio_source.Length; i++)
		{
			audio_source[i].Pause();
		}
		if (PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}
      
   }

   /// <summary>
   /// Undoes ShowDialoge: restarts this object's AudioSource, shows the pause button, unfreezes
   /// time and clears isPaused.
   /// </summary>
   public void missionOkButton()
    {

		GetComponent<AudioSource>().Play();
	   
			Pausebutton.SetActive(true);
			
			Time.timeScale = 1;

	   missionDialoug.SetActive(false);
	   isPaused = false;
	   GetComponent<AudioSource>().PlayOneShot(TouchSound);
   }

    public void otherGames(string url)
    {
		Application.OpenURL(url);
    }

	/// <summary>
	/// "Like" stores "RateUs" as 1, which stops the prompt at indices 2 and 6; any other name only
	/// closes it.
	/// </summary>
	public void RateUsDialogue(string name)
	{
		if (name == "Like")
		{
			PlayerPrefs.SetInt ("RateUs",1);
		}
		rate_us_dialogue.SetActive (false);
	}
}
