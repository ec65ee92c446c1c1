/*
 * Scrolls this object's material texture sideways at a speed that every instance shares through
 * the static Speed.
 */
using UnityEngine;

public class MudMovement : MonoBehaviour
{
	public float UserSpeed = 1.0f;
    public static float Speed;
	void Start () {
		Speed = UserSpeed;
	}
	
	void Update ()
	{
		transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time*Speed,0);
	}
}
