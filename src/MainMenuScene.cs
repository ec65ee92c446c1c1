/*
 * Runs the main menu. Start applies the saved sound state to the toggle sprite, sets up the
 * Android exit dialog, resets the control scheme and counts visits for the rate prompt. Update
 * watches the back key and keeps every AudioSource paused or playing to match "sound" each frame,
 * so sound_control only has to flip the stored value. The other methods are button handlers that
 * play a click and open dialogs, URLs or the next scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour
{
	public AudioClip Click;
	/// <summary>
	/// Cleared by changingContols once the player picks a scheme.
	/// </summary>
	public static bool control_check = true;
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;

	[Space(10)]
	public GameObject rateUsDialoge, exitDialogue,logo,sound_button;
	public Sprite sound_sprite,mute_sprite;
    AudioSource[] audio_source;
	public static bool isBeginnerMode, isAdvanceMode;
	public GameObject remove_button,control_setting;
	/// <summary>
	/// Set while the rate prompt hides the logo.
	/// </summary>
	bool isDisable;
	/// <summary>
	/// Taken from "sound" in Start, so the first tap flips the stored state.
	/// </summary>
	bool isMute;
	void Start ()
	{
	    Time.timeScale = 1f;
		isMute = PlayerPrefs.GetInt("sound") == 1;
		audio_source = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

		if (PlayerPrefs.GetInt("sound") == 1)
		{
			sound_button.GetComponent<Image>().sprite = mute_sprite;
		}
		else
		{
			sound_button.GetComponent<Image>().sprite = sound_sprite;
		}
		if( PlayerPrefs.GetInt("RemoveAds")== 0)
		{
			 
			Debug.Log ("in adds");
			if (!Constants.gamepause)
			{
			}
		}
		
		isDisable = false;
		// The native exit dialog is created only on Android; exitClass and exitClassObject stay
		// null elsewhere.
		if ( Application.platform == RuntimePlatform.Android)
		{
			exitClass = new AndroidJavaClass ("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");
			exitClassObject.Call ("CreateExitDialog");
		}
		// Stores scheme 2 on each menu visit, overwriting any earlier changingContols choice.
		PlayerPrefs.SetInt("controls",2);
		// Each menu visit is counted, so every second one shows the rate prompt.
		PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus") + 1);
		ShowDialoge();
	}
	void ShowDialoge()
	{
		// A "rateus" value strictly between 1 and 3 is exactly 2: the prompt shows and the counter
		// returns to 0, so the count runs 1, 2, then 1 again.
		if (PlayerPrefs.GetInt("rateus")>1 && PlayerPrefs.GetInt("rateus")<3)
		{
			rateUsDialoge.SetActive (true);
			PlayerPrefs.SetInt("rateus",0);
			isDisable = true;
			logo.SetActive(false);
		}
		
		else if (PlayerPrefs.GetInt("rateus") == 2)
		{
			PlayerPrefs.SetInt("rateus",0);
		}
		
	}

	void Update()
	{
		// On Android the back key arrives as Escape, so back on the menu opens the exit dialog.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			exitDialogue.SetActive (true);
		}

		if (PlayerPrefs.GetInt("RemoveAds") == 1)
		{
			remove_button.SetActive(false);
		}
		 // Runs every frame, so a change from sound_control reaches the sources found in Start on
		 // the next frame; sources created later are not in the array.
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

	 public void exitYes()
  {
	  Application.Quit();
  }
  public void exitNo()
  {
	  exitDialogue.SetActive(false);
	  logo.SetActive (true);
  }
	public void moreApps()
	{
		GetComponent<AudioSource> ().PlayOneShot (Click);
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}

	public void feedBack()
	{
		GetComponent<AudioSource> ().PlayOneShot (Click);
	}

	public void playButton()
	{
		GetComponent<AudioSource> ().PlayOneShot (Click);
		Application.LoadLevel (1);
	}
	public void dismissButton()
	{
		rateUsDialoge.SetActive(false);
		GetComponent<AudioSource> ().PlayOneShot (Click);
		logo.SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (Click);
	}

	public void ratusButton()
	{
		
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			GetComponent<AudioSource> ().PlayOneShot (Click);
		}
		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
	}
	public void controlSettings()
	{
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			GetComponent<AudioSource> ().PlayOneShot (Click);
		}
		control_setting.SetActive (true);
	}
	public void crossButton()
	{
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			GetComponent<AudioSource> ().PlayOneShot (Click);
		}
		control_setting.SetActive (false);
	}
	public void changingContols(int controlNo)
	{
		PlayerPrefs.SetInt("controls",controlNo);
		control_check = false;
		control_setting.SetActive (false);
	}

	/// <summary>
	/// Flips isMute, stores the matching "sound" value (1 for muted) and swaps the button sprite;
	/// Update does the actual pausing.
	/// </summary>
	public void sound_control()
	{
		if (isMute)
		{
			PlayerPrefs.SetInt("sound",0);
			sound_button.GetComponent<Image>().sprite = sound_sprite;
		
			isMute = false;
			
		}

		else
		{
			PlayerPrefs.SetInt("sound",1);
			sound_button.GetComponent<Image>().sprite = mute_sprite;
			isMute = true;

		}
	}
	 public void otherGames(string url)
    {
		Application.OpenURL(url);
    }


}
