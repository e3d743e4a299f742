/*
 * Scrolls the material's main texture offset by a fixed amount per frame, not per second,
 * resetting each axis to zero once it reaches 1.
 */
using UnityEngine;

public class OffSetManager : MonoBehaviour
{
	public float _fSpeedX;
	public float _fSpeedY;
	
	float mfXoffset;
	float mfYoffset;
	
	public Material _mMyMaterial;
	
	void Start()
	{
		_mMyMaterial.mainTextureOffset=new Vector2(0,0);
	}
	void Update ()
	{

		
		   mfXoffset+=_fSpeedX;
		   mfYoffset+=_fSpeedY;
		
		  _mMyMaterial.mainTextureOffset=new Vector2(mfXoffset,mfYoffset); 
		
		 if(mfXoffset>=1.0f)
			mfXoffset=0.0f;
		 if(mfYoffset>=1.0f)
			mfYoffset=0.0f;
	}

	
}
