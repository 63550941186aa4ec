/*
 * Drag-pans the transform in LateUpdate by keeping the NavMesh point grabbed on left press under
 * the cursor, moving by grabbed minus current point. The move is clamped to the mLimit values when
 * mAreBoundaries is set. mCanPan holds the drag between frames and is cleared on release, on
 * multi-touch and during a popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace NaviActions
{
    public class PanAction : MonoBehaviour
    {
        public bool mAreBoundaries = false;
        private Vector3 mInitMousePosition;
        private Vector3 mCurrMousePosition;
        private LayerMask mNavMeshLayer;
        private bool mCanPan;

        public float mLimitTop = 800;
        public float mLimitLeft = -800;
        public float mLimitRight = 800;
        public float mLimitBottom = -800;


        // Use this for initialization
        void Start()
        {
            mNavMeshLayer = 1 << LayerMask.NameToLayer("NavMesh");
        }

        // Update is called once per frame
        void LateUpdate()
        {
            // && binds first, so this returns when the pointer is over UI with no drag in
            // progress, when more than one finger touches, or during a popup. A drag that moves
            // onto UI carries on.
            if (EventSystem.current.IsPointerOverGameObject() && !mCanPan || (Input.touchCount > 1) || GlobalParameters.IsPopup)
            {
                mCanPan = false;
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                mInitMousePosition = GetWorldPoint(Input.mousePosition);
                if (mInitMousePosition != Vector3.zero)
                {
                    mCanPan = true;
                }
            }
            else if (Input.GetMouseButton(0) && mCanPan)
            {
                Vector3 worldPoint = GetWorldPoint(Input.mousePosition);
                // Work is skipped until the hit point moves over 1 unit from the last applied
                // point, and the camera moves only when the point is over 1 unit from the grab.
                if ((mCurrMousePosition - worldPoint).magnitude > 1f)
                {
                    mCurrMousePosition = worldPoint;
                    if ((mCurrMousePosition - mInitMousePosition).magnitude > 1f)
                    {
                        Vector3 diffMousePos = mInitMousePosition - GetWorldPoint(Input.mousePosition);
                        float x = transform.position.x + diffMousePos.x;
                        float z = transform.position.z + diffMousePos.z;

                        if (mAreBoundaries)
                        {
                            x = Mathf.Clamp(x, mLimitLeft, mLimitRight);
                            z = Mathf.Clamp(z, mLimitBottom, mLimitTop);
                        }

                        transform.position = new Vector3(x, transform.position.y, z);
                    }
                }

            }
            else if (Input.GetMouseButtonUp(0))
            {
                mCanPan = false;
            }
        }

        /// <summary>
        /// Returns Vector3.zero when the ray misses the NavMesh layer, which the press check treats
        /// as no grab.
        /// </summary>
        Vector3 GetWorldPoint(Vector2 _screenPoint)
        {
            Ray ray = GetComponent<Camera>().ScreenPointToRay(_screenPoint);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, Mathf.Infinity, mNavMeshLayer);
            return hit.point;
        }

    }
}
