/*
 * Starts rain when this object enters a trigger tagged "rain" and stops it at one tagged
 * "rainEnd". While it rains, Update lowers the sun and raises the rain intensity by a fixed step
 * each frame.
 */
using UnityEngine;

public class RainController : MonoBehaviour
{
	public DigitalRuby.RainMaker.RainScript rain_fall;
	bool isRaining;
    public GameObject sun;
	float sunAxis;
	

	// Use this for initialization
	void Start () 
	{
		 isRaining = false;
		sunAxis = 50;
		
	}
	
	
	 void Update()
    {
        if ( isRaining)
		{
			// The steps are per frame, so from 50 the sun reaches 0 after about 63 frames, and the
			// intensity rises from 0 to 0.5 in about 10 frames.
			if ( sunAxis > 0)
			{
				sun.transform.localRotation = Quaternion.Euler (sunAxis,330,0);
				sunAxis -= 0.8f;
			}
			
				if (rain_fall.RainIntensity < 0.5f)
				{
					rain_fall.RainIntensity += 0.05f;
				}
				
			
		}  
    }

	 void OnTriggerEnter(Collider col)
   {
       if (col.gameObject.tag == "rain")
       {
           isRaining = true;
       }
           if (col.gameObject.tag == "rainEnd")
       {
           isRaining = false;
		   rain_fall.RainIntensity = 0;
		   Debug.Log ("rain stoop");

       }
		
   }
	
}
