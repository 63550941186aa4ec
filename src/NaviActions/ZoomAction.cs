/*
 * Zooms by changing the camera's field of view rather than its position, using a pinch or the
 * scroll wheel and skipping input over UI or during a popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace NaviActions
{
    public class ZoomAction : MonoBehaviour
    {
        private Camera mCamera;
        [SerializeField] private float mMouseZoomFactor = 5;
        [SerializeField] private float mTouchZoomFactor = 50;
        [SerializeField] private float mMinFOV = 20;
        [SerializeField] private float mMaxFOV = 80;

        void Start()
        {
            mCamera = GetComponent<Camera>();
        }

        void LateUpdate()
        {
            if (EventSystem.current.IsPointerOverGameObject() || GlobalParameters.IsPopup)
                return;

            if (Input.touchCount == 2)
            {
                int pinchMagnitude = Utils.DetectTouchAction.GetPinchMagnitude();
                if (pinchMagnitude != 0)
                    ZoomCamera(pinchMagnitude * mTouchZoomFactor);
            }
            else
            {
                float axis = Input.GetAxis("Mouse ScrollWheel");
                // Only the wheel's sign is used: scrolling up subtracts mMouseZoomFactor and
                // narrows the view.
                if (axis != 0)
                    ZoomCamera(-Mathf.Sign(axis) * mMouseZoomFactor);
            }

        }

        private void ZoomCamera(float _zoomBy)
        {

            float change = mCamera.fieldOfView + _zoomBy;

            // Clamped to mMinFOV..mMaxFOV, so from 78 a +5 step stops at 80.
            mCamera.fieldOfView = Mathf.Clamp(change, mMinFOV, mMaxFOV);
        }
    }
}
