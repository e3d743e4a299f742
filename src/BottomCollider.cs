/*
 * While the game is not over, any trigger contact with a collider on layer 12 logs a message and
 * adds one crash to the play area count.
 */
using UnityEngine;

public class BottomCollider : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (!DataHandler.GameOver && other.collider.gameObject.layer == 12)
        {
			Debug.Log ("Truck Bottom Body Collied with Path.......");
			PlayAreaManager.Instance.UpdateCrashCount();
            return;
        }
    }
}
