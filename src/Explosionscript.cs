/*
 * On spawn, pushes every rigidbody within radius away from this object with explosion force and
 * adds an impulse torque of (1, 2, 0) times a random integer from 1 to 4, then destroys itself
 * after DestroyTime seconds.
 */
using UnityEngine;
public class Explosionscript : MonoBehaviour {

	public float radius;
	public float power;
    public float intensity;
	public float DestroyTime;
	
	void Start () {
	    Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);	    
	    foreach (Collider hit in colliders) {
            if (hit && hit.rigidbody){
	            hit.rigidbody.AddExplosionForce(power, explosionPos, radius, intensity);
                hit.rigidbody.AddTorque(new Vector3(1, 2, 0)* Random.Range(1,5), ForceMode.Impulse);
	        }
	    }
        
        Destroy(gameObject, DestroyTime);
	}
}
