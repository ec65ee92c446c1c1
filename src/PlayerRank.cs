using UnityEngine;

public class PlayerRank : MonoBehaviour {

    RGSK.RaceUI rui;
	public Sprite[] posNos;
	private int pos;
	bool isRank;
	// Use this for initialization
	void Start () {
		pos = 1;
		rui = GameObject.Find("Race UI").GetComponent<RGSK.RaceUI>();
		isRank = false;
		// Waits 2.5 s before showing the rank, since the race position may not be valid yet.
		Invoke("enablingRank",2.5f);
	}
	void enablingRank()
	{
		isRank = true;
	}
	// Update is called once per frame
	void Update () {
		pos = rui.player_position;
		if (isRank)
		{
			// posNos index 0 is first place; pos must be between 1 and posNos.Length.
			GetComponent<SpriteRenderer>().sprite = posNos [pos - 1];
		}
		
	}
}
