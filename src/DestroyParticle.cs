using UnityEngine;

public class DestroyParticle : MonoBehaviour 
{
    // After game value been destroyed.
    public float _DestroyTime;
	
	/// <summary>
	/// The lifetime is counted from the first active frame. Zero removes the object at the end of
	/// that frame.
	/// </summary>
	void Start()
	{
		// Destroys after some time.
        Destroy(gameObject, _DestroyTime);
	}
}
