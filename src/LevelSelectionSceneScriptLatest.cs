/*
 * Drives the level-selection screen. Start makes sure at least one level is unlocked, shows locks
 * on the rest and applies the "sound" setting to every AudioSource. Level buttons record their
 * number in the static levelselected, which Level_Manager reads in the gameplay scene, and the
 * select and back buttons move through the build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionSceneScriptLatest : MonoBehaviour
{
	public AudioClip sound_touch;
	RaycastHit hit;
	
	public GameObject[] LevelPictures;
	public GameObject levelLockedDialogue;
	public GameObject[] Locks;
	public GameObject Backbutton;
	public GameObject loading;
	public GameObject levelObj;
	
	private int totalLevels = 10;

	public Sprite[] LevelRefrence;

	int unlockedLevels;
	int selectedLevel = 1;

	bool IsShowLevelLockDialogue;

	AudioSource[] audio_source;

	void Start ()
	{
		
		 if( PlayerPrefs.GetInt("RemoveAds")== 0)
		{
		}
		// A missing or zero "levels" becomes 1, so the first level is open on a fresh install.
		if (PlayerPrefs.GetInt ("levels", 0) == 0) {
			PlayerPrefs.SetInt ("levels", 1);
		}
		unlockedLevels = PlayerPrefs.GetInt ("levels");

		Debug.Log (unlockedLevels);
		LevelLockDisplay (unlockedLevels);
		 audio_source = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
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

	void Update ()
	{


	}

	public void sound_click()
	{
	 GetComponent<AudioSource> ().PlayOneShot (sound_touch);
	}


	/// <summary>
	/// Shared one-based level number; Level_Manager subtracts 1 from it and
	/// GameController.ScoreCalculate picks its bonus from it.
	/// </summary>
	public static int levelselected = 1;

	/// <summary>
	/// levelIndex is zero-based; the level is open only while levelIndex &lt; unlockedLevels, and
	/// its scene is levelIndex + 2 in build order, e.g. index 0 loads scene 2.
	/// </summary>
	public void CheckLevelLocked (int levelIndex)
	{
		Debug.Log (unlockedLevels);
        GetComponent<AudioSource>().PlayOneShot(sound_touch);
		if (levelIndex < unlockedLevels) {
			 if ( Application.platform == RuntimePlatform.Android && !Application.isEditor) 
            {
            }
			
			// Stores the one-based number under "level", a separate key from the "currentLevel"
			// that GameController uses.
			PlayerPrefs.SetInt ("level", (levelIndex + 1));
			PlayerPrefs.Save ();
					
			loading.SetActive(true);
			Application.LoadLevel (levelIndex+2);
			
		} else {
			Debug.Log (levelIndex);
		}
	}
	
	public void LevelLockDisplay(int unlocked)
	{
		 // Locks from index unlocked onward are shown; with 3 unlocked, Locks[0] to Locks[2] stay
		 // as placed and the rest appear. Nothing is hidden here.
		 for (int i = unlocked; i < Locks.Length; i++)
		{
			Locks[i].SetActive (true);
		}
	}

	IEnumerator WaitForLevel()
	{
		yield return new WaitForSeconds(.5f);

	  // Goes to the previous scene in build order after half a second of scaled time.
	  Application.LoadLevel(Application.loadedLevel-1);
	}

	// Back button in level selction scene
	public void BackBtnClick ()
	{
        StartCoroutine(WaitForLevel());
	}

	public void levelButtonPressed (int levelNo)
	{
		levelselected = levelNo;
		Debug.Log("pressed button = "+levelselected);
	}
	
	public void buttonAnim(GameObject obj)
	{
		obj.GetComponent<Animation>().Play ("imageRot");
	}

	public void SelectBtnClick ()
	{
		loading.SetActive(true);
        Debug.Log("level selected = "+levelselected);
		// Only a positive selection loads the next scene in build order.
		if (levelselected > 0)
		{

			 Application.LoadLevel (Application.loadedLevel+1);
		}
		// Here "sound" 0 means sound is on, so the click plays only then.
		if ( PlayerPrefs.GetInt("sound") == 0)
		{
			sound_click();
		}
		
	}

    IEnumerator WaitForNewLevel()
    {
        yield return new WaitForSeconds(1.5f);

     Application.LoadLevel(Application.loadedLevel+levelselected);
    }

}
