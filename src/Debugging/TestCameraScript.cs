/*
 * Shows on one Text, every frame, whether the main camera's pan, zoom and rotate-tilt actions are
 * active and enabled, plus the popup flag and the touch count.
 */
using NaviActions;
using UnityEngine;
using UnityEngine.UI;

namespace Debugging
{
    public class TestCameraScript : MonoBehaviour
    {
        [SerializeField]
        private Text Info;

        private void LateUpdate()
        {
            // GetComponent runs for each action every frame. Camera.main must carry all three
            // actions, or the read on a missing one fails.
            Info.text =
                "is pan on: " + Camera.main.GetComponent<PanAction>().isActiveAndEnabled +
                ", is zoom on: " + Camera.main.GetComponent<ZoomAction>().isActiveAndEnabled +
                ", is rotate on: " + Camera.main.GetComponent<RotateTiltAction>().isActiveAndEnabled +
                ", popUp: " + GlobalParameters.IsPopup +
                ", touchNo: " + Input.touchCount;
        }
    }
}
