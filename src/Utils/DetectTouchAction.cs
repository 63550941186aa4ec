using UnityEngine;

namespace Utils
{
    /// <summary>
    /// This class is used to process touch input events. Current gestures detected:
    /// - pinch in/out distance
    /// - rotation angle (huge effort. AndEngine TwoFingerGestureDetector don't have an implementation for it)
    /// - tilt angle
    /// - convertPXtoDP tool could come in handy
    /// Callbacks will be called from outside also.
    /// </summary>
    public class DetectTouchAction : MonoBehaviour
    {
        #region Constants

        // pixel density of screen thershold: a baseline of 160 dpi, so at 320 dpi 1 dp equals 2 px
        const short MIN_DENSITY_SCREEN = 160;
        // a turn ratio of 90 degrees (PI/2)
        const float PINCH_TURN_RATIO = Mathf.PI / 2;
        // the threshold of the rotation angle from we consider to turn something
        // Note: At the moment we don't toleranta, we must turn something only if we want to do that
        const float MIN_TURN_ANGLE = 1;
        // the ratio when we increase or decrease the scale
        const float PINCH_RATIO = 1;
        const float MIN_PINCH_DISTANCE = 2;
        // the ratio when we rotate the view
        const float TILT_RATIO = 3;
        // the threshold from we consider to tilt (the minimum distance of vertical move to detect a tilt gesture)
        const float MIN_TILT_Y_DISTANCE = 4;
        // the maximum distance of horizontal move to detect a tilt gesture
        const float MAX_TILT_X_ERROR = 8;

        #endregion

        #region Static attributes

        // Last detected settings
        public static float sTurnAngleDelta, sTiltAngle;
        /// <summary>
        /// Absolute angle of the two fingers, cleared whenever the frame's turn is below the
        /// threshold.
        /// </summary>
        private static float sTurnAngle;

        #endregion

        #region Static functions

        /// <summary>
        /// Returns 1 when two fingers got more than 10 px closer this frame, -1 when they spread
        /// that far, else 0. Example: 100 px before and 85 px now gives 15, so 1. Any touch count
        /// other than two gives 0.
        /// </summary>
        public static int GetPinchMagnitude()
        {
            if (Input.touchCount == 2)
            {
                Touch touch0 = Input.GetTouch(0);
                Touch touch1 = Input.GetTouch(1);

                if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
                {
                    // Previous-frame positions are rebuilt from deltaPosition.
                    Vector2 lastFrame0 = touch0.position - touch0.deltaPosition;
                    Vector2 lastFrame1 = touch1.position - touch1.deltaPosition;

                    float actualPinchDistance = (lastFrame0 - lastFrame1).magnitude;
                    float currentPinchDistance = (touch0.position - touch1.position).magnitude;
                    float pinchMagnitude = actualPinchDistance - currentPinchDistance;
                    return Mathf.Abs(pinchMagnitude) > 10f ? (int)Mathf.Sign(pinchMagnitude) : 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// This method recognize a up-down movement in this case the tiltAngle not equals 0.
        /// The turnAngle is calculated with Angle() function.
        /// </summary>
        /// Note: !!! All angels are float type!
        public static void CalculateRoatationAndTilt()
        {
            sTurnAngle = sTurnAngleDelta = sTiltAngle = 0;

            if (Input.touchCount == 2)
            {
                Touch pointerTouch1 = Input.touches[0];
                Touch pointerTouch2 = Input.touches[1];

                if (pointerTouch1.phase == TouchPhase.Moved || pointerTouch2.phase == TouchPhase.Moved)
                {
                    Vector2 lastFrame0 = pointerTouch1.position - pointerTouch1.deltaPosition;
                    Vector2 lastFrame1 = pointerTouch2.position - pointerTouch2.deltaPosition;

                    // A tilt needs both fingers to move more than 4 px vertically and less than 8
                    // px horizontally this frame.
                    if (Mathf.Abs(pointerTouch1.position.y - lastFrame0.y) > MIN_TILT_Y_DISTANCE
                        && Mathf.Abs(pointerTouch2.position.y - lastFrame1.y) > MIN_TILT_Y_DISTANCE
                        && Mathf.Abs(pointerTouch1.position.x - lastFrame0.x) < MAX_TILT_X_ERROR
                        && Mathf.Abs(pointerTouch2.position.x - lastFrame1.x) < MAX_TILT_X_ERROR)
                    {
                        // Fingers moving in opposite vertical directions leave sTiltAngle at 0;
                        // a match sets it to +3 or -3.
                        if (Mathf.Sign(pointerTouch1.position.y - lastFrame0.y) == Mathf.Sign(pointerTouch2.position.y - lastFrame1.y))
                        {
                            sTiltAngle = Mathf.Sign(pointerTouch1.position.y - lastFrame0.y) * TILT_RATIO;
                        }
                    }
                    else
                    {
                        sTiltAngle = 0;
                    }

                    sTurnAngle = Angle(pointerTouch1.position, pointerTouch2.position);
                    float lastTurnAngle = Angle(
                        pointerTouch1.position - pointerTouch1.deltaPosition,
                        pointerTouch2.position - pointerTouch2.deltaPosition
                    );
                    // DeltaAngle wraps across 0/360: from 350 to 10 gives +20, not -340.
                    sTurnAngleDelta = Mathf.DeltaAngle(lastTurnAngle, sTurnAngle);

                    // Turns of 1 degree or less are dropped. Larger ones are scaled by PI/2, so 2
                    // becomes about 3.14.
                    if (Mathf.Abs(sTurnAngleDelta) > MIN_TURN_ANGLE)
                    {
                        sTurnAngleDelta *= PINCH_TURN_RATIO;
                    }
                    else
                    {
                        sTurnAngle = sTurnAngleDelta = 0;
                    }
                }
            }
        }

        public static float ConvertPxToDp(int _px)
        {
            // Example: at 480 dpi the factor is 3, so 300 px gives 100 dp.
            return Mathf.Round(_px / (Screen.dpi / MIN_DENSITY_SCREEN));
        }

        public static float ConvertDpToPx(int _dp)
        {
            return Mathf.Round(_dp * (Screen.dpi / MIN_DENSITY_SCREEN));
        }

        #endregion

        #region Helper functions

        // Returns the angle in degrees (0-360) of the direction from pos1 to pos2, measured from the x axis.
        private static float Angle(Vector2 _pos1, Vector2 _pos2)
        {
            Vector2 fromOriginToPos1 = _pos2 - _pos1;
            Vector2 fromOriginToPos2 = new Vector2(1, 0);
            float angle = Vector2.Angle(fromOriginToPos1, fromOriginToPos2);
            // Vector2.Angle only returns 0-180. The cross product's z equals -y of the direction,
            // so a downward direction is mapped to 180-360; (0,-1) gives 270.
            if (Vector3.Cross(fromOriginToPos1, fromOriginToPos2).z > 0) angle = 360f - angle;
            return angle;
        }

        #endregion
    }
}
