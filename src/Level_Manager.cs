/*
 * Picks which level object is active when a gameplay scene loads. The choice comes from the level
 * selection, or, after a restart or next-level reload, from the saved "currentLevel" index.
 */
using UnityEngine;

public class Level_Manager : MonoBehaviour
{
	private int current_level;
	[HideInInspector]
	public int Play_level;

	public GameObject[] User_Cars;
	public GameObject[] levels;
	public GameObject button_Steer;


	void Awake()
	{
		if (GameController.isRestartButton)
		{
			current_level = PlayerPrefs.GetInt("currentLevel");
		activatingLevels(current_level);
		GameController.isRestartButton = false;
		Debug.Log ("from level restart and next");
		}
		else
		{
			Play_level = LevelSelectionSceneScriptLatest.levelselected;

			// levelselected is one-based, so selection 1 becomes index 0, which is saved for
			// GameController's next-level and unlock checks.
			current_level = Play_level - 1;
			PlayerPrefs.SetInt ("currentLevel",current_level);
			Debug.Log ("current lever from level manager  " + PlayerPrefs.GetInt ("currentLevel"));
			activatingLevels(current_level);
		}
		
		
	}
	void shiftControlsforLevel(int j)
	{
	}
	public void Start()
	{
		
	}


	public  void activatingLevels(int index)
	{
		Play_level = index;
			// Disables the levels before the index, enables the one at it and stops, leaving later
			// ones as placed; for example, index 2 turns off levels[0] and levels[1]. An index
			// past the end turns all of them off.
			for(int i = 0; i < levels.Length; i++)
				{
					if( i == Play_level)
					{
						levels[i].SetActive(true);
						break;
					}
					else
					{   
						levels[i].SetActive(false);
					}
				}

				shiftControlsforLevel(index);
	 
	}

	public void activatingPlayerCars(int index)
	{
	}
	
}
