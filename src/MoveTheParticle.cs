/*
 * Waits DelayTime seconds from Start, then moves the object by the speed vector per second for 0.8
 * seconds, plays the firework effect once and destroys the object 0.8 seconds later.
 */
using UnityEngine;

public class MoveTheParticle : MonoBehaviour 
{
	public float SpeedX;
	public float SpeedY;
	public float SpeedZ;
	private float startTime;
	
	private bool isTriger;

	public ParticleSystem FireWorkEffect;

	public float DelayTime;
	private float DelayStartTime;
	private bool DelayTriger;
	
	
	void Start()
	{
		DelayTriger = true;
		DelayStartTime = Time.time;
	}

	void Update () 
	{
		if (DelayTriger && Time.time - DelayStartTime > DelayTime)
		{
			isTriger = true;
			startTime = Time.time;
			DelayTriger = false;
			
		}

		if(isTriger )
		{
			if (Time.time - startTime < 0.8f) 
			{
	        	transform.Translate (new Vector3 (SpeedX,SpeedY,SpeedZ) * Time.deltaTime);
			}else
			{
				FireWorkEffect.Play ();	
				Destroy (gameObject, 0.8f);
				isTriger = false;
			}
		}
	}
}
