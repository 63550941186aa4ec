/*
 * Fills a progress bar at 40 units per second and reveals three characters past 10, 30 and 60. It
 * then sets the PlayMaker state machine to SwitchToMenu and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	public Slider progressBar;
	public GameObject pers1;
	public GameObject pers2;
	public GameObject pers3;
    [SerializeField] private PlayMakerFSM fsm;

	// Use this for initialization
	void Start () {
		
		if (progressBar.maxValue != 100.0f)
		{
			progressBar.maxValue = 100.0f;
		}
		progressBar.value = 0.0f;
		
	}
	// Update is called once per frame
	void Update () {
		if (progressBar.value != 100.0f)
		{
			// Slider clamps value at maxValue, so it reaches exactly 100 and the else branch runs;
			// the else-if chain reveals at most one character per frame.
			progressBar.value += Time.deltaTime * 40;

			if ((!pers1.activeSelf)&&(progressBar.value>10)){
				pers1.SetActive (true);
			} else if ((!pers2.active) && (progressBar.value > 30)) {
				pers2.SetActive (true);
			} else if ((!pers3.active) && (progressBar.value > 60)) {
				pers3.SetActive (true);
			}

        }
        else
        {
            fsm.Fsm.SetState("SwitchToMenu");
            GetComponent<Loading>().enabled = false;
            
        }
    }
}
