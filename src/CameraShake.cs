/*
 * Shakes the camera as a coroutine. Each frame, it jitters the z component of the rotation by a
 * random amount whose range shrinks by the decay value, then restores the starting rotation once
 * the intensity reaches zero. Start publishes the instance through a static field. The properties
 * let callers tune intensity and decay and read fixed maxima.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	
	Quaternion mOriginRotation;
	float mfshake_decay = 0.0045f;
	float mfshake_intensity = 0.12f;
	
	float mfMaxShakeDecay = 0.0045f;
	float mfMaxShakeIntensity = 0.12f;
	float mfMaxHieght = 10.0f;
	
	// Static.
	public static CameraShake _CameraShake = null;
	void Start () 
	{
		_CameraShake = this;
	}


  public IEnumerator  ShakeCamera()
    {
      Transform ShakingObject = transform;
      mOriginRotation = transform.rotation;
        
      float fshake_intensity = mfshake_intensity;
    				
	 // With the defaults, 0.12 falls by 0.0045 per frame, so the loop runs 27 frames before the
	 // intensity drops below zero; a decay of zero or less never ends it.
	 while(fshake_intensity > 0)
		{
			ShakingObject.rotation = new Quaternion(mOriginRotation.x, 
			                                        ShakingObject.rotation.y,
			                                        mOriginRotation.z + Random.Range(-fshake_intensity, fshake_intensity) * .2f,
			                                        mOriginRotation.w);
			fshake_intensity -= mfshake_decay;
			yield return null;
		}
     
	 ShakingObject.rotation = mOriginRotation;
     yield return null;
	 
	}
	#region PropertiesAndGetterSetter
	public float ShakeDecay
	{
		get
		{
			return mfshake_decay;
		}
		
		set
		{
			mfshake_decay = value;
		}
	}
	
	public float ShakeIntensity
	{
		get
		{
			return mfshake_intensity;
		}
		
		set
		{
			mfshake_intensity = value;
		}
	}
	
	public float MaxShakeIntensity
	{
		get
		{
			return mfMaxShakeIntensity;
		}
	}
	
	public float MaxShakeDecay
	{
		get
		{
			return mfMaxShakeDecay;
		}
	}
	
	public float MaxCarHeight
	{
		get
		{
			return mfMaxHieght;
		}
	}

    #endregion
}
