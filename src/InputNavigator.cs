using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// This class adds basick keyboard support to menu navigation
/// </summary>

public class InputNavigator : MonoBehaviour {

    /// <summary>
    /// EventSystem.current is captured once in Start, so a different EventSystem activated later is
    /// not seen here.
    /// </summary>
    EventSystem system;
    bool _keyDown;
    public KeyCode[] NavigationKeys = new KeyCode[] { KeyCode.Tab };

	// Use this for initialization
	void Start () {
        system = EventSystem.current;
    }

    void Update()
    {
        // Reset every frame so that one key press moves the selection by only one field.
        _keyDown = false;

        // Only frames with a new key press run the key loop below.
        if (Input.anyKeyDown)
        {
            foreach ( KeyCode k in NavigationKeys )
            {
                if (Input.GetKeyDown(k))
                {
                    _keyDown = true;
                    break;
                }
            }
        }
        
        if (_keyDown)
        {
            // Tab follows the Down link in each Selectable's navigation, not the on-screen order.
            Selectable next = system.currentSelectedGameObject == null ? null : system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                    inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
            else 
            {
                // When nothing is below, or nothing is selected, selection goes back to the
                // EventSystem's first selected object.
                system.SetSelectedGameObject(system.firstSelectedGameObject, new BaseEventData(system));
            }
        }
    }
}
