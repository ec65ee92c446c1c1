/*
 * Handles the mode-selection screen. The mode buttons set the static isFreeMode and play a click
 * through the main camera's AudioSource, and nextButton branches on that flag to choose the scene.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour 
{
    public static bool isFreeMode;

    // button click sound for all buttons
     public AudioClip button_click;
    public GameObject loading;
	
	void Start () 
	{
       
	}
	

	void Update ()
	{
	
	}

     public void buttonAnim(GameObject obj)
    {
        obj.GetComponent<Animation>().Play("imageRot");
    }

    public void freeModeButton()
    {
        isFreeMode = true;
         Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
    }
    public void carrierModeButton()
    {
        isFreeMode = false;
         Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
    }
    public void backButton()
    {
         Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
         Application.LoadLevel(Application.loadedLevel-1);
    }
    public void nextButton()
    {
         Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
        // Free mode jumps straight to scene 5 behind the loading overlay; the other mode goes to
        // the next scene in build order.
        if (isFreeMode)
        {
            loading.SetActive(true);
            Application.LoadLevel(5);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel+1);
        }
    }
}
