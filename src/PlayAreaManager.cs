using UnityEngine;

/// <summary>
/// Counts the truck's crashes and attaches effects to the car.
/// </summary>
public class PlayAreaManager : MonoBehaviour
{
    // Crashes in this run.
    int miCrashCount;

    // Static.
    public static PlayAreaManager Instance = null;

    void Awake()
    {
        Instance = this;
    }

    // Counts one crash.
    public void UpdateCrashCount()
    {
        miCrashCount++;
    }

    // Gets crash count.
    public int CrashCount
    {
        get
        {
            return miCrashCount;
        }
    }

    // Makes the object a child of the car, so it moves with the car.
    public void AddAsAChildToCar(GameObject pObject)
    {
        pObject.transform.parent = CarController._ScrCarController.transform;
    }
}
