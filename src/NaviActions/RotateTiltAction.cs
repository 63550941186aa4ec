/*
 * Turns and tilts the transform from a right-button mouse drag, or from values that
 * Utils.DetectTouchAction leaves in static fields after CalculateRoatationAndTilt. Input over UI
 * or during a popup is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace NaviActions
{
    public class RotateTiltAction : MonoBehaviour
    {
        
        [SerializeField] private int RotateSpeed = 200;
        [SerializeField] private int MinTilt = 45;
        [SerializeField] private int MaxTilt = 90;

        void LateUpdate()
        {
            if (EventSystem.current.IsPointerOverGameObject() || GlobalParameters.IsPopup)
                return;

            // touchCount < 2 keeps a two-finger gesture out of the mouse branch.
            if (Input.GetMouseButton(1) && Input.touchCount < 2)
            {
                float axisY = Input.GetAxis("Mouse Y");
                float axisX = Input.GetAxis("Mouse X");

                if (axisY != 0 || axisX != 0)
                    RotateCamera(
                    Input.GetAxis("Mouse Y"),
                    -Input.GetAxis("Mouse X")
                    );
            }
            else if (Input.touchCount == 2)
            {
                Utils.DetectTouchAction.CalculateRoatationAndTilt();
                if (Utils.DetectTouchAction.sTiltAngle != 0 || Utils.DetectTouchAction.sTurnAngleDelta != 0)
                    RotateCamera(
                    Utils.DetectTouchAction.sTiltAngle,
                    Utils.DetectTouchAction.sTurnAngleDelta
                    );
            }

        }

        /// <summary>
        /// Adds ratio × RotateSpeed × deltaTime degrees to each angle: ratio 0.5 at 0.02 s gives 2
        /// degrees. Tilt is clamped to MinTilt..MaxTilt, yaw is not, and roll is set to zero.
        /// </summary>
        private void RotateCamera(float _xAxisRatio, float _yAxisRatio)
        {
            float x = _xAxisRatio * RotateSpeed * Time.deltaTime + this.transform.localEulerAngles.x;
            x = Mathf.Clamp(x, MinTilt, MaxTilt);

            float y = _yAxisRatio * RotateSpeed * Time.deltaTime + this.transform.localEulerAngles.y;

            transform.localEulerAngles = new Vector3(x, y, 0);

        }

    }
}
