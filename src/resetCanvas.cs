/*
 * Hides every listed canvas, then shows the third (index 2), so the list needs at least three
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class resetCanvas : MonoBehaviour
{
    public List<GameObject> Canvases;

    public void reset()
    {
        for(int i=0;i<Canvases.Count;i++)
        {
            Canvases[i].SetActive(false);
        }

        Canvases[2].SetActive(true);

    }

	void Update ()
    {
	
	}
	
	
}
