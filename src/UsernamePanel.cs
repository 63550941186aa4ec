/*
 * Stores the typed player name in PlayerPrefs and shows the accept button only once the name has
 * at least three characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class UsernamePanel : MonoBehaviour{
    public InputField namePlayer;
    public GameObject btnAccept;

    public void SendName(){
        LoadManager.SaveUsername(namePlayer.text);
    }

    public void OnInputChange(){
        if (namePlayer.text.Length > 2){
            btnAccept.SetActive(true);
        }
        else{
            btnAccept.SetActive(false);
        }

    }
}
