// Stand-in for Unity's UI module (UnityEngine.UI): graphics with a screen rectangle, the controls
// and their events, navigation down, and a horizontal layout laid left to right from padding.left.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        internal override string Info() { return "\"" + text + "\""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        internal override string Info()
        {
            string info = (sprite != null ? "sprite " + sprite.name : "") + (enabled ? "" : " (hidden)");
            return info.Length > 0 ? info.Trim() : null;
        }
    }

    /// <summary>A control the pointer and the keyboard can select; navigation finds the nearest one below.</summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;
        internal bool mHovered;

        public Selectable FindSelectableOnDown()
        {
            Vector3 me = transform.position;
            // This picks the nearest enabled Selectable of any kind that lies lower, by
            // straight-line distance, and ignores interactable and navigation settings. Unity's
            // navigation also weighs direction and follows each control's Navigation mode.
            return Object.FindObjectsOfType<Selectable>()
                .Where(s => s != this && s.enabled && s.transform.position.y < me.y - 0.01f)
                .OrderBy(s => (s.transform.position - me).sqrMagnitude)
                .FirstOrDefault();
        }

        internal virtual void Click() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void Click() { onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool mIsOn = true;

        public bool isOn
        {
            get { return mIsOn; }
            set { if (mIsOn == value) return; mIsOn = value; onValueChanged.Invoke(value); }
        }

        internal override void Click() { isOn = !isOn; }
        internal override string Info() { return "toggle " + (mIsOn ? "on" : "off"); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        float mValue;

        /// <summary>Clamped to min..max; onValueChanged runs only when the value changes.</summary>
        public float value
        {
            get { return mValue; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == mValue) return;
                mValue = v;
                onValueChanged.Invoke(v);
            }
        }

        internal override string Info()
        {
            return "slider " + mValue.ToString("0.###", CultureInfo.InvariantCulture) + " (" + minValue.ToString(CultureInfo.InvariantCulture) + ".." + maxValue.ToString(CultureInfo.InvariantCulture) + ")";
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string mText = "";

        public string text
        {
            get { return mText; }
            set { if (mText == value) return; mText = value ?? ""; onValueChanged.Invoke(mText); }
        }

        public void OnPointerClick(PointerEventData _eventData) { EventSystem.current?.SetSelectedGameObject(gameObject); }
        internal override string Info() { return "input \"" + mText + "\""; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();

        /// <summary>Places the active children left to right, starting padding.left from the left edge.</summary>
        internal void Layout()
        {
            RectTransform rect = transform as RectTransform;
            float x = (rect != null ? -rect.sizeDelta.x / 2 : 0) + padding.left;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf || !(child is RectTransform c)) continue;
                // Children sit edge to edge, with no spacing, childAlignment or top and bottom
                // padding, and their sizes are never changed. Unity's HorizontalLayoutGroup
                // applies those settings and can resize children.
                c.localPosition = new Vector3(x + c.sizeDelta.x / 2, c.localPosition.y, c.localPosition.z);
                x += c.sizeDelta.x;
            }
        }

        internal override string Info() { return "padding.left " + padding.left; }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform _layoutRoot)
        {
            // Only the root's own HorizontalLayoutGroup is laid out, and nothing lays out on its
            // own. Unity rebuilds the whole subtree here and also rebuilds dirty layouts by itself
            // before rendering.
            _layoutRoot.GetComponent<HorizontalLayoutGroup>()?.Layout();
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public class BaseEventData
    {
        public BaseEventData(EventSystem _eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem _eventSystem) : base(_eventSystem) { }
    }

    /// <summary>
    /// The current event system: the selected object, and pointer presses over the UI. A press
    /// selects the control under the pointer; the release over it clicks it.
    /// </summary>
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
        public GameObject firstSelectedGameObject;
        GameObject mSelected;
        static Selectable sPressed;
        /// <summary>The object the player presses by path: the pointer is over it while it does.</summary>
        internal static GameObject sForced;

        public GameObject currentSelectedGameObject { get { return mSelected ? mSelected : null; } }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        public void SetSelectedGameObject(GameObject _selected) { mSelected = _selected; }
        public void SetSelectedGameObject(GameObject _selected, BaseEventData _data) { mSelected = _selected; }

        public bool IsPointerOverGameObject() { return sForced != null || RaycastUI(Input.mousePosition) != null; }

        public bool IsPointerOverGameObject(int _pointerId)
        {
            foreach (Touch t in Input.sTouches)
                if (t.fingerId == _pointerId) return RaycastUI(t.position) != null;
            return IsPointerOverGameObject();
        }

        /// <summary>The topmost active raycast-target graphic whose screen rectangle holds the point.</summary>
        internal static Graphic RaycastUI(Vector2 _point)
        {
            Graphic hit = null;
            foreach (GameObject root in PlayerLoop.sObjects.Where(g => g.transform.parent == null).ToList())
                foreach (GameObject g in root.Subtree())
                {
                    if (!g.activeInHierarchy) continue;
                    Graphic gr = g.GetComponent<Graphic>();
                    // Later objects in the walk overwrite earlier hits, so the last match wins,
                    // and the rectangle ignores rotation and scale. Unity's raycasters order hits
                    // by sort order and depth instead.
                    if (gr != null && gr.enabled && gr.raycastTarget && gr.rectTransform != null && gr.rectTransform.ScreenRect.Contains(_point)) hit = gr;
                }
            return hit;
        }

        static Selectable Under(GameObject _target)
        {
            return _target == null ? null : _target.GetComponentInParent<Selectable>();
        }

        /// <summary>Run at the start of each frame, before the scripts' Update.</summary>
        internal static void ProcessPointer()
        {
            if (current == null) return;
            if (Input.sDown[0])
            {
                GameObject target = sForced ?? RaycastUI(Input.mousePosition)?.gameObject;
                sPressed = Under(target);
                if (sPressed != null && !sPressed.interactable) sPressed = null;
                current.mSelected = sPressed != null ? sPressed.gameObject : null;
            }
            if (Input.sUp[0])
            {
                Selectable pressed = sPressed;
                sPressed = null;
                GameObject over = sForced ?? RaycastUI(Input.mousePosition)?.gameObject;
                if (pressed != null && pressed.isActiveAndEnabled && Under(over) == pressed) pressed.Click();
            }
        }
    }
}
