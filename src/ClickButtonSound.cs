/*
 * Plays this object's AudioSource on each left mouse press while the EventSystem's selected object
 * carries a Button component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickButtonSound : MonoBehaviour {

    private AudioSource audioSourceRef;
	// Use this for initialization
	void Awake () {
        audioSourceRef = transform.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {

        if(Input.GetMouseButtonDown(0))
        {
            // Checks for no selection first, so GetComponent is never called on null.
            if(EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<Button>() != null)
            {
                audioSourceRef.Play();
            }
        }
	}
}
