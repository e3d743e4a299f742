/*
 * Unity component class, where Unity calls Start once before the first frame and Update every
 * frame.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
