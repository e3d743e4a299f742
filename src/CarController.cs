using UnityEngine;

/// <summary>
/// The truck's top speed and torque, which BoostHandler raises and restores. Callers reach the
/// running car through Inctance or _ScrCarController, the same car under both names.
/// </summary>
public class CarController : MonoBehaviour
{
    // Car top speed and acceleration torque.
    public float _MaxForwardSpeed;
    public float _MaxTorque;

    // Static.
    public static CarController _ScrCarController = null;

    void Awake()
    {
        // The car that runs last becomes the instance.
        _ScrCarController = this;
    }

    // Gets Instance.
    public static CarController Inctance
    {
        get
        {
            return _ScrCarController;
        }
    }
}
