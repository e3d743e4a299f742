/*
The script spawns the specified particle systems at intervals around the game object that has the script attached, this way it creates 
the winning animation.
*/



using UnityEngine;

/// <summary>
/// Spreads HowmanyTimes spawns of randomly chosen firework prefabs over DelayTime seconds around
/// this object.
/// </summary>
public class GenerateFireWorkParticle : MonoBehaviour {	
	
	public GameObject[] FireworkPrefab;
	

	// References the created prefab
	
	GameObject CreatedObject;
	int RandomValue;
	
	// Amount of spawns
	
	public int HowmanyTimes;
	
	// total time over which the spawns are spread
	
	public float DelayTime;

    // randomizing particle system inflence area

    public float Width_X;
    public float Width_Y;
    public float Width_Z;

    // variables for randomizing rotation

    public float RotationMax_X;
    public float RotationMax_Y;
    public float RotationMax_Z;

    /// <summary>
    /// When true, the random rotation is drawn for the first spawn only and reused for all later
    /// ones.
    /// </summary>
    public bool UseSameRotation;
    /// <summary>
    /// When false, each spawn is parented to this object and moves with it.
    /// </summary>
    public bool DetachToWorld = true;
    bool RotationDecided;

    float CurrentX_Pos;
    float CurrentY_Pos;
    float CurrentZ_Pos;

    float CurrentX_Rotation;
    float CurrentY_Rotation;
    float CurrentZ_Rotation;

    // variables for stopping effect
    float TimeCounter;
    int EffectCounter;
    float Trigger;

    void Start()
    {

        // Interval between spawns. For example, DelayTime 3 and HowmanyTimes 6 give one spawn
        // every 0.5 s. With HowmanyTimes zero the result is infinity or NaN, TimeCounter > Trigger
        // is never true, and nothing spawns.
        Trigger = DelayTime / HowmanyTimes;
    }

    void Update()
    {
        TimeCounter += Time.deltaTime;

        // At most one spawn per frame. A long frame leaves extra time in TimeCounter that later
        // frames use up.
        if (TimeCounter > Trigger && EffectCounter < HowmanyTimes)
        {
            // The int overload of Random.Range excludes its maximum, so the prefab index stays inside
            // the array.
            RandomValue = Random.Range(0, FireworkPrefab.Length);
            CurrentX_Pos = transform.position.x + Random.value * Width_X - Width_X * 0.5f;
            CurrentY_Pos = transform.position.y + Random.value * Width_Y - Width_Y * 0.5f;
            CurrentZ_Pos = transform.position.z + Random.value * Width_Z - Width_Z * 0.5f;

            if (!UseSameRotation || !RotationDecided)
            {
                CurrentX_Rotation = transform.rotation.x + Random.value * RotationMax_X * 2 - RotationMax_X;
                CurrentY_Rotation = transform.rotation.y + Random.value * RotationMax_Y * 2 - RotationMax_Y;
                CurrentZ_Rotation = transform.rotation.z + Random.value * RotationMax_Z * 2 - RotationMax_Z;

                RotationDecided = true;
            }
            
                CreatedObject = Instantiate(FireworkPrefab[RandomValue], new Vector3(CurrentX_Pos, CurrentY_Pos, CurrentZ_Pos), transform.rotation) as GameObject;
            

            CreatedObject.transform.Rotate(CurrentX_Rotation, CurrentY_Rotation, CurrentZ_Rotation);

            if (!DetachToWorld)
                CreatedObject.transform.parent = transform;

            // Subtracting the interval instead of zeroing keeps the leftover time, so the spacing
            // does not drift with frame length.
            TimeCounter -= Trigger;
            EffectCounter++;
        }
    }
	
}
