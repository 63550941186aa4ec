using UnityEngine;

public class PlayAnimWithin : MonoBehaviour
{
    public GameObject AnimatedGameObject;
    public string AnimName;
    Animator animator;
	// Use this for initialization
	void Start ()
    {
        PlayAnim();
	}

    void PlayAnim()
    {
        // Loop is forced before Play so the clip repeats instead of stopping. AnimName must match
        // a clip on the Animation component.
        AnimatedGameObject.GetComponent<Animation>()[AnimName].wrapMode = WrapMode.Loop;
        AnimatedGameObject.GetComponent<Animation>().Play(AnimName);
        Debug.Log("Animatii playAnimName" + AnimName);
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
