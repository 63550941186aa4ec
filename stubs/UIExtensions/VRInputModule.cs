// Stand-in for UI Extensions' VRInputModule: the static members VRCursor calls. Enter and exit
// mark the object as hovered; submit clicks its Button.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class VRInputModule : Behaviour
    {
        public static Vector3 cursorPosition;

        public static void PointerEnter(GameObject _obj) { SetHovered(_obj, true); }
        public static void PointerExit(GameObject _obj) { SetHovered(_obj, false); }

        public static void PointerSubmit(GameObject _obj)
        {
            Button button = _obj.GetComponent<Button>();
            if (button == null) return;
            EventSystem.current?.SetSelectedGameObject(_obj);
            button.onClick.Invoke();
        }

        static void SetHovered(GameObject _obj, bool _hovered)
        {
            Selectable s = _obj.GetComponent<Selectable>();
            if (s != null) s.mHovered = _hovered;
        }
    }
}
