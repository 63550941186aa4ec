using UnityEngine;
using System.Collections.Generic;

public class DontDestroyGO : MonoBehaviour
{

    public string id;
    /// <summary>
    /// Static, so the registered ids outlive scene loads.
    /// </summary>
    static List<string> itemLists;
    // Use this for initialization
    void Awake()
    {


        if (itemLists  == null) {
            itemLists = new List<string>();
	}

        // A later object whose id is already registered destroys itself, so the first one is kept
        // across loads. The id is registered here, so a second object of the same scene sees it.
        if (itemLists.IndexOf(id) != -1)
        {
            Destroy(this.gameObject);

        }
        else
        {
            itemLists.Add(id);
        }

    }
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

}
