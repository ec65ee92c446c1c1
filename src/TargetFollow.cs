using UnityEngine;

public class TargetFollow : MonoBehaviour {

	//******************* PUBLIC VARIABLES ***********************
	public Transform opponent_target;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame turns this object so its forward axis points at opponent_target.
		transform.LookAt (opponent_target);
	}
}
