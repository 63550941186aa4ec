/*
 * Drives a top-down camera from mouse and touch input. It pans over ground hit on the NavMesh
 * layer, zooms by changing the camera's height, and turns and tilts through local Euler angles.
 * Each frame, Update sends two touches to pinch zoom and two-finger turn or tilt. It sends one
 * touch or a mouse to drag panning, right-button turn and tilt, and wheel zoom. mPerformAction and
 * mPerformTouchAction carry gesture state across frames, so a gesture that starts over UI is
 * ignored until it ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraOrbit : MonoBehaviour
{
    /// <summary>
    /// Baseline density for the px/dp conversions: at 320 dpi the factor is 2, so 100 px becomes 50
    /// dp.
    /// </summary>
    const int MIN_DENSITY_SCREEN = 160;
    const float PINCH_TURN_RATIO = Mathf.PI / 2;

    /// <summary>
    /// mArePanBoundaries turns on clamping to the mPanLimit values. mDoPan stays true only while a
    /// drag that began on a NavMesh hit is held.
    /// </summary>
    [SerializeField] private bool mArePanBoundaries; private bool mDoPan = false;
    private Camera  mCamera;
    private LayerMask mNavMeshLayer;
    private Vector3 mInitMousePosition;
    /// <summary>
    /// Latches the first frame of a two-finger gesture so the UI check runs once per gesture; it is
    /// cleared when either finger lifts.
    /// </summary>
    private bool mPerformTouchAction = false;
    private bool mPerformAction = false;

    [HideInInspector] public bool MCanZoom { get { return mCanZoom; } set { mCanZoom = value; } }

    [Header("Pan Props")]
    [SerializeField] private bool mCanPan = true;
    [SerializeField] private float mPanLimitTop = 800;
    [SerializeField] private float mPanLimitLeft = -800;
    [SerializeField] private float mPanLimitRight = 800;
    [SerializeField] private float mPanLimitBottom = -800;

    [Header("Zoom Props")]
    [SerializeField] private bool mCanZoom = true;

    /// <summary>
    /// Zoom is the camera's world height, kept between these bounds; Start places the camera at
    /// mMaxZoom.
    /// </summary>
    [SerializeField] public float mMinZoom = 140;
    [SerializeField] public float mMaxZoom = 200;
    [SerializeField] public float mMouseZoomFactor = 1f;
    [SerializeField] public float mMouseZoomSensibility = 0.1f;
    [SerializeField] public float mTouchZoomFactor = 0.1f;
    [SerializeField] public float mTouchZoomSensibility = 2f;


    [Header("Rotate&Tilt Props")]
    [SerializeField] bool mCanRotateTilt = true;

    [SerializeField] public float mMouseRotateSensibility = 0.1f;
    [SerializeField] public float mMouseRotateSpeed = 0.1f;

    [SerializeField] bool mCanTilt = true;
    [SerializeField] public float mMinTilt = 30;
    [SerializeField] public float mMaxTilt = 60;

    [SerializeField] public float mTouchRotateSpeed = 200;
    [SerializeField] float mTouchTiltFactor = 0.3f;
    [SerializeField] float mTouchMinTiltDistanceY = 1;
    [SerializeField] float mTouchMaxTiltErrorX = 5;
    [SerializeField] float mTouchMinTurnAngle = 0.3f;
    /// <summary>
    /// A change in finger distance above this many pixels in a frame counts as a pinch, and that
    /// frame neither turns nor tilts.
    /// </summary>
    [SerializeField] float mTouchRotateMaxDistanceError = 7.5f;


    // Use this for initialization
    void Start()
    {
        mCamera = GetComponent<Camera>();
        mNavMeshLayer = 1 << LayerMask.NameToLayer("NavMesh");

        //set initial rotation
        transform.localEulerAngles = new Vector3(mMaxTilt, -45, 0);
        //set initial zoom
        transform.position = new Vector3(transform.position.x, mMaxZoom, transform.position.z);  
    }

    // Update is called once per frame
    void Update()
    {
        if (!mCamera || GlobalParameters.IsPopup)
            return;

        //Touch screen controls
        if (Input.touchCount == 2)
        {
            mDoPan = false;
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            if (!mPerformTouchAction)
            {
                mPerformTouchAction = true;
                // If either finger starts over UI, the whole gesture is ignored until a finger
                // lifts.
                mPerformAction = !EventSystem.current.IsPointerOverGameObject(touch0.fingerId) && !EventSystem.current.IsPointerOverGameObject(touch1.fingerId);
            }

            if (mPerformAction && (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved))
            {
                // deltaPosition is the movement since last frame, so subtracting it recovers last
                // frame's positions.
                Vector2 prevTouch0Pos = touch0.position - touch0.deltaPosition;
                Vector2 prevTouch1Pos = touch1.position - touch1.deltaPosition;

                if (mCanZoom)
                    TouchZoomCamera(touch0, touch1, prevTouch0Pos, prevTouch1Pos);

                if (mCanRotateTilt)
                {
                    TouchRotateTiltCamera(touch0, touch1, prevTouch0Pos, prevTouch1Pos);
                }
            }
            else if (touch0.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Ended)
            {
                mPerformAction = false;
                mPerformTouchAction = false;
            }

        }
        //Mouse controls
        else if (Input.mousePresent || Input.touchCount == 1)
        {
            
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    mPerformAction = true;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    mPerformAction = false;
                }
            }
            //mouse
            else if (Input.mousePresent)
            {
                // Pressing either button away from UI starts an action, and releasing either one
                // stops it.
                if (!EventSystem.current.IsPointerOverGameObject() && (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)))
                    mPerformAction = true;
                else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
                    mPerformAction = false;


            }

            if (mPerformAction)
            {
                if (mCanPan)
                    PanCamera();

                if (mCanRotateTilt)
                    MouseRotateTiltCamera();
            }
            

            // Wheel zoom sits outside the mPerformAction gate, so it also works over UI.
            if(mCanZoom)
                MouseZoomCamera();
        }

       

    }

    /// <summary>
    /// Keeps the ground point grabbed at press under the cursor by shifting the camera by grabbed
    /// minus current point. A grab at (10, 0, 10) with the cursor now over (14, 0, 10) lowers x by
    /// 4. After the shift the cursor lies over the grabbed point again, so mInitMousePosition stays
    /// fixed.
    /// </summary>
    void PanCamera()
    {
        if(Input.GetMouseButtonDown(0))
        {
            //get init pos
            mInitMousePosition = GetWorldPoint(Input.mousePosition);

            // GetWorldPoint gives Vector3.zero on a miss, so a press off the NavMesh starts no
            // pan.
            if(mInitMousePosition != Vector3.zero)
            {
                mDoPan = true;
            }
        }
        else if(Input.GetMouseButton(0) && mDoPan)
        {
            Vector3 currMousePos = GetWorldPoint(Input.mousePosition);
            if(currMousePos != Vector3.zero)
            {
                if((currMousePos - mInitMousePosition).magnitude > 2f)
                {
                    Vector3 diffMousePos = mInitMousePosition - currMousePos;
                    float x = transform.position.x + diffMousePos.x;
                    float z = transform.position.z + diffMousePos.z;
                    if (mArePanBoundaries)
                    {
                        x = Mathf.Clamp(x, mPanLimitLeft, mPanLimitRight);
                        z = Mathf.Clamp(z, mPanLimitBottom, mPanLimitTop);
                    }
                    transform.position = new Vector3(x, transform.position.y, z);
                }
                
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            mDoPan = false;
        }

    }

    /// <summary>
    /// Only the axis sign is used: wheel up lowers the camera by mMouseZoomFactor. With the default
    /// values, height 200 and axis 0.1 give clamp(199, 140, 200) = 199.
    /// </summary>
    void MouseZoomCamera()
    {
        float axis = Input.GetAxis("Mouse ScrollWheel");
        if (Mathf.Abs(axis) >= mMouseZoomSensibility)
        {
            float zoomTo = Mathf.Clamp(transform.position.y - Mathf.Sign(axis) * mMouseZoomFactor, mMinZoom, mMaxZoom);
            transform.position = new Vector3(transform.position.x, zoomTo, transform.position.z);
                
        }
    }

    void MouseRotateTiltCamera()
    {
        if (Input.GetMouseButton(1))
        {

            float axisY = Input.GetAxis("Mouse Y");
            float axisX = -Input.GetAxis("Mouse X");
            float tiltAngle = this.transform.localEulerAngles.x;

            if (mCanTilt && Mathf.Abs(axisY) >= mMouseRotateSensibility)
            {
                // Mouse tilt uses mMouseRotateSpeed, as turning below does.
                tiltAngle = Mathf.Clamp(tiltAngle + axisY * mMouseRotateSpeed * Time.deltaTime, mMinTilt, mMaxTilt);
            }

            float turnAngle = this.transform.localEulerAngles.y;
            if (Mathf.Abs(axisX) >= mMouseRotateSensibility)
            {
                turnAngle += axisX * mMouseRotateSpeed * Time.deltaTime;
            }

            transform.localEulerAngles = new Vector3(tiltAngle, turnAngle, 0);
        }
    }

    /// <summary>
    /// difference is last frame's finger distance minus this frame's, so spreading the fingers
    /// lowers the camera. Going from 300 px to 310 px gives -10, which passes the 2 px default, and
    /// the height moves by -0.1.
    /// </summary>
    void TouchZoomCamera(Touch _touch0, Touch _touch1, Vector2 _prevTouch0Pos, Vector2 _prevTouch1Pos)
    {
        if (_touch0.phase == TouchPhase.Moved && _touch1.phase == TouchPhase.Moved)
        {
            float prevMagnitude = (_prevTouch0Pos - _prevTouch1Pos).magnitude;
            float magnitude = (_touch0.position - _touch1.position).magnitude;
            float difference = prevMagnitude - magnitude;

            if (Mathf.Abs(difference) > mTouchZoomSensibility)
            {
                float zoomTo = Mathf.Clamp(transform.position.y + Mathf.Sign(difference) * mTouchZoomFactor, mMinZoom, mMaxZoom);
                transform.position = new Vector3(transform.position.x, zoomTo, transform.position.z);
            }
        }
    }

    /// <summary>
    /// Fingers within 250 px of each other vertically, both sliding up or both sliding down with
    /// little sideways drift, tilt the camera. The tilt step is sign × mTouchTiltFactor ×
    /// mTouchRotateSpeed × deltaTime, which is 60 degrees per second at the defaults. Fingers more
    /// than 250 px apart vertically turn the camera by the change in the angle of the line between
    /// them.
    /// </summary>
    void TouchRotateTiltCamera(Touch _touch0, Touch _touch1, Vector2 _prevTouch0Pos, Vector2 _prevTouch1Pos)
    {
        if (Mathf.Abs((_touch0.position - _touch1.position).magnitude - (_prevTouch0Pos - _prevTouch1Pos).magnitude) > mTouchRotateMaxDistanceError)
            return;

        float tiltAngle = this.transform.localEulerAngles.x;

        if (Mathf.Abs(_touch0.position.y - _prevTouch0Pos.y) > mTouchMinTiltDistanceY)
            if (Mathf.Abs(_touch1.position.y - _prevTouch1Pos.y) > mTouchMinTiltDistanceY)
                if (Mathf.Abs(_touch0.position.x - _prevTouch0Pos.x) < mTouchMaxTiltErrorX)
                    if (Mathf.Abs(_touch1.position.x - _prevTouch1Pos.x) < mTouchMaxTiltErrorX)
                        if (Mathf.Sign(_touch0.position.y - _prevTouch0Pos.y) == Mathf.Sign(_touch1.position.y - _prevTouch1Pos.y))
                            if (Mathf.Abs(_touch0.position.y - _touch1.position.y) < 250f)
                            {
                                float sideFactor = Mathf.Sign(_touch0.position.y - _prevTouch0Pos.y) * mTouchTiltFactor;
                                tiltAngle = Mathf.Clamp((sideFactor) * mTouchRotateSpeed * Time.deltaTime + tiltAngle, mMinTilt, mMaxTilt);
                            }

        float turnAngle = this.transform.localEulerAngles.y;

        if (Mathf.Abs(_touch0.position.y - _touch1.position.y) > 250f)
        {
            float rawAngle = Angle(_touch0.position, _touch1.position);

            float prevRawAngle = Angle(_prevTouch0Pos, _prevTouch1Pos);
            // DeltaAngle gives the signed shortest difference, so going from 359 to 1 reads as +2,
            // not -358.
            float prevsRawAngleCorected = Mathf.DeltaAngle(prevRawAngle, rawAngle);

            if (Mathf.Abs(prevsRawAngleCorected) > mTouchMinTurnAngle)
            {
                prevsRawAngleCorected = prevsRawAngleCorected * PINCH_TURN_RATIO;
                // A 2-degree change at 0.02 s per frame gives 2 × 1.571 × 200 × 0.02, about 12.6
                // degrees of yaw.
                turnAngle += (prevsRawAngleCorected) * mTouchRotateSpeed * Time.deltaTime;
            }
        }
        


        transform.localEulerAngles = new Vector3(tiltAngle, turnAngle, 0);

    }

    /// <summary>
    /// Casts through the screen point against the NavMesh layer only. On a miss, hit stays default
    /// and its point is Vector3.zero, which callers treat as no hit.
    /// </summary>
    Vector3 GetWorldPoint(Vector2 _screenPoint)
    {
        Ray ray = GetComponent<Camera>().ScreenPointToRay(_screenPoint);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, Mathf.Infinity, mNavMeshLayer);
        return hit.point;
    }

    /// <summary>
    /// Returns the direction from _pos1 to _pos2 as a counterclockwise angle from +x in [0, 360).
    /// Vector2.Angle is unsigned, and cross.z equals -from.y, so downward directions map to the
    /// upper range: (0, 1) gives 90 and (0, -1) gives 270.
    /// </summary>
    float Angle(Vector2 _pos1, Vector2 _pos2)
    {
        Vector2 from = _pos2 - _pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        if (cross.z > 0)
        {
            result = 360f - result;
        }

        return result;
    }

    /// <summary>
    /// Divides pixels by dpi / 160 and rounds; ConvertDpToPx multiplies instead.
    /// </summary>
    float ConvertPxToDp(int _px)
    {
        return Mathf.Round(_px / (Screen.dpi / MIN_DENSITY_SCREEN));
    }

    float ConvertDpToPx(int _dp)
    {
        return Mathf.Round(_dp * (Screen.dpi / MIN_DENSITY_SCREEN));
    }



}
