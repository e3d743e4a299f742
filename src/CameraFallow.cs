using UnityEngine;

/// <summary>
/// Follows the truck with a fixed offset and tilts and widens the view as the truck rises from its
/// start height.
/// </summary>
public class CameraFallow : MonoBehaviour
{
    // Layer mask is used to know on what objects camera should collide.
    public LayerMask _Layer;

    // Target object to which camera is following.
    public Transform _TargetObject = null;
    public Vector3 _CameraOffset = Vector3.zero;
    private Vector3 mcurrentVelocity = new Vector3(1, 1, 1);

    // Bool to enable or disable smooth camera follow.
    public bool _SmoothFallow = false;

    // References to objects
    private Vector3 mprevPosition;
    private Vector3 mTargetInitialPos;
    private Vector3 mInitialRotation;
    private Transform mcurrentObject = null;
    private RaycastHit mHit;

    // New camera distance
    private float mfHitDistance = 0.0f;
    private float mfMaxDistance = 0.0f;

    // camera transition speed value
    private float mfmaxSpeed = 0.0f;
    private float mfCarTakeOffPosition = 0.0f;
    private float mfCurPosition = 0.0f;
    private bool mbMaxDistanceIsFound = false;

    public static CameraFallow _CameraFallow = null;
    // After all variables are set initializes them before start.
    void Start()
    {
        // This Script.
        _CameraFallow = this;

        mcurrentObject = transform;
        mprevPosition = mcurrentObject.position;
        // The truck must already exist when Start runs. If Find returns null, reading transform
        // throws.
        _TargetObject = GameObject.Find("Truck1(Clone)").transform;
        mTargetInitialPos = _TargetObject.position;
        mfCarTakeOffPosition = mTargetInitialPos.y;
        mInitialRotation = mcurrentObject.eulerAngles;
    }

    // Apply each frame after all object calculations.
    void Update()
    {
        // Checks for any target if not returns.
        if (_TargetObject == null)
        {
            // Return if object is not present
            return;
        }

        // Checks and Updates the current Position of the plane.
        if (mfCurPosition < _TargetObject.position.y)
            mfCurPosition = _TargetObject.position.y;
        
        // Updates hight while takeoff.
        else
            mfMaxDistance = mfCurPosition - mfCarTakeOffPosition;
    }

    // Apply each frame after all Update() are satisfied.
    void LateUpdate()
    {
        if (_TargetObject != null)
        {
            // Add intial values to position with car position.
             Vector3 WantedPosition = new Vector3(_TargetObject.position.x, _TargetObject.position.y,
                                                  Mathf.Abs(_TargetObject.position.z)) + _CameraOffset;
            
            // Smoothly moves the camera towards the wanted position.
            WantedPosition = Vector3.SmoothDamp(mprevPosition, WantedPosition, ref mcurrentVelocity, mfmaxSpeed);
            if (gameObject.layer == 10)
            {
                Debug.Log("Layer 10");
                // On layer 10 only x and y follow, and the camera keeps its own depth.
                mcurrentObject.position = new Vector3(WantedPosition.x, WantedPosition.y, mcurrentObject.position.z);
            }
            else
            {
                mcurrentObject.position = WantedPosition;
            }
            // As the car moves up increase the camera angle and fov for better view
            mcurrentObject.eulerAngles = new Vector3(mInitialRotation.x + Mathf.Abs(_TargetObject.position.y - mTargetInitialPos.y) / 2.0f,
                                                     mInitialRotation.y,
                                                     mInitialRotation.z);
            // As the car moves up increase the fov for nice transition
            camera.fieldOfView = 45.0f + Mathf.Abs(_TargetObject.position.y - mTargetInitialPos.y) / 4.0f;    

            // Holds the camera position.
            mprevPosition = mcurrentObject.position;
        }
    }

    // Sets and Gets variables.
    // Max distance camera initial position to target a=object.
    public float MaxDistance
    {
        get
        {
            return mfMaxDistance;
        }

        set
        {
            mfMaxDistance = value;
            return;
        }
    }

    // Sets and Gets variables.
    // Checks whether max distance is found.
    public bool MaxDistanceFound
    {
        set
        {
            mbMaxDistanceIsFound = value;
        }
    }

    // Sets and Gets variables.
    // Take off height of the plane.
    public float TakeOffPosition
    {
        get
        {
            return mfCarTakeOffPosition;
        }

        // Initializes current position with take off height.
        set
        {
            mfCarTakeOffPosition = value;
            // Restarts peak tracking from the new take-off height.
            mfCurPosition = mfCarTakeOffPosition;
        }
    }
}
