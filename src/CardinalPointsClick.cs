/*
 * Switches between four direction previews: each click handler hides the budget and reserve images
 * and the other three previews, then shows its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardinalPointsClick : MonoBehaviour
{
    //Cardinal point previews
    public GameObject PreviewN;
    public GameObject PreviewS;
    public GameObject PreviewE;
    public GameObject PreviewW;
    public GameObject ImgBudget;
    public GameObject ImgReserve;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void N_Click()
    {
        ResetPreview(true, false, false, false);
        PreviewN.SetActive(true);
    }

    public void E_Click()
    {
        ResetPreview(false, false, true, false);
        PreviewE.SetActive(true);
    }

    public void W_Click()
    {
        ResetPreview(false, false, false, true);
        PreviewW.SetActive(true);
    } 

    public void S_Click()
    {
        ResetPreview(false, true, false, false);
        PreviewS.SetActive(true);
    }

    /// <summary>
    /// Flags follow the order of previews N, S, E, W. True leaves that preview as it is and false
    /// hides it, while both images are hidden on every call.
    /// </summary>
    protected void ResetPreview(bool nord, bool sud, bool est, bool vest)
    {
        ImgBudget.SetActive(false);
        ImgReserve.SetActive(false);
        if (!nord) PreviewN.SetActive(false);

        if (!sud) PreviewS.SetActive(false);

        if (!est) PreviewE.SetActive(false);

        if (!vest) PreviewW.SetActive(false);
    }
}
