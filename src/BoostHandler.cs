using UnityEngine;

/// <summary>
/// Switches the car between normal and boosted speed and torque, and drains the shared boost
/// reserve.
/// </summary>
public class BoostHandler : MonoBehaviour
{
    // Remaining boost time
    float mfRemainingBoostTime;
    // One second of reserve is used per second of boost.
    float mfBoostDecreasingFactor = 1.0f;

    float mfCarNormalSpeed;
    float mfCarNormalAcc;
    float mftime;
    bool mbHeadStartBoost;

    // Reference to data handler
    CarController mScrCarControllerInstance;

    // Static.
    static BoostHandler mScrBoostHandlerInstance = null;
    void Start()
    {
        // CarController.Inctance must be set before this Start runs.
        mScrCarControllerInstance = CarController.Inctance;
    }

    void Update()
    {
        // Checking Headstart boost for 1 seconds only at the beginning.
        // Headstart boost is automatically applied if user selected the headstart boost before starting
        // the gameplay.
        if (!DataHandler.GameOver)
        {
            if (mbHeadStartBoost)
            {
                mftime += Time.deltaTime;
                // The head start lasts just over one second of unpaused play. The timer stops
                // while the game is over.
                if (mftime > 1.0f)
                {
                    mbHeadStartBoost = false;
                    EndBoost();
                }
            }
        }
	}

    // Boost applied for the duration.
    public void Boost()
    {
        StartBoost();

        // Boost applied till remaining boost time comes to zero.
        if (DataHandler.RemainingBoost > 0)
        {
            DataHandler.RemainingBoost -= mfBoostDecreasingFactor * Time.deltaTime;
        }
        else
        {
            EndBoost();
        }
    }

    // Sets and Gets Instance.
    public static BoostHandler Instance
    {
        get
        {
            return mScrBoostHandlerInstance;
        }

        set
        {
            // Checks whether there is any other instance.
            if (mScrBoostHandlerInstance == null)
            {
                // Then sets the reference.
                mScrBoostHandlerInstance = value;
            }
        }
    }

    public void HeadStartBoost()
    {
        // Head start boost enabled.
        mbHeadStartBoost = true;
        mftime = 0.0f;

        // Car speed is increased.
        mScrCarControllerInstance._MaxForwardSpeed = 170.0f;
        mScrCarControllerInstance._MaxTorque = 90.0f;
    }

    public void StartBoost()
    {
        // Car speed is increased.
        mScrCarControllerInstance._MaxForwardSpeed = 120.0f;
        mScrCarControllerInstance._MaxTorque = 65.0f;
    }

    public void EndBoost()
    {
        // After boost is oversets car speed.
        mScrCarControllerInstance._MaxForwardSpeed = mfCarNormalSpeed;
        mScrCarControllerInstance._MaxTorque = mfCarNormalAcc;
    }

    // Resets Normal speed.
    public void NormalSpeed(float acc, float speed)
    {
        mfCarNormalAcc = acc;
        mfCarNormalSpeed = speed;
    }

    // Sets and Gets remaining boost time.
    public float BoostRemaining
    {
        get
        {
            return DataHandler.RemainingBoost;
        }

        set
        {
            // Adds to the reserve instead of replacing it, so setting 5 adds 5 seconds.
            DataHandler.RemainingBoost += value;
        }
    }

    // Resets remaining boost time.
    public void ResetBoost()
    {
        DataHandler.RemainingBoost = 0.0f;
    }
}
