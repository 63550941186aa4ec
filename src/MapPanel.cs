/*
 * Region map panel. On enable it shows tax revenue, reserve and the amount left to distribute, in
 * millions, and resets the map. SetClickedRegion takes a one-letter code, N, S, W or E, swaps the
 * map sprite and turns on that region's popup and overlay. ClearOld then turns off the previous
 * region's pair and records the new code. Any other code shows the clear map.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapPanel : MonoBehaviour {
	public Image mapRef;
	public Sprite clearMap;

	[Header( "North" )]
	public Sprite mapNorth;
	public GameObject popUpNorth;
	public GameObject overlayNorth;

	[Header( "East" )]
	public Sprite mapEast;
	public GameObject popUpEast;
	public GameObject overlayEast;

	[Header( "West" )]
	public Sprite mapWest;
	public GameObject popUpWest;
	public GameObject overlayWest;

	[Header( "South" )]
	public Sprite mapSouth;
	public GameObject popUpSouth;
	public GameObject overlaySouth;

	string currentRegion;
	string prevRegion;

	Text taxRevenue;
	Text reserveFund;
	Text toDistribute;

	void Awake () {
		// These indices follow the child order in the hierarchy; reordering the panel's children
		// changes which objects are read.
		taxRevenue = transform.GetChild( 2 ).GetChild( 2 ).GetComponent<Text>();
		reserveFund = transform.GetChild( 3 ).GetChild( 2 ).GetComponent<Text>();
		toDistribute = transform.GetChild( 4 ).GetChild( 0 ).GetChild( 1 ).GetComponent<Text>();
	}

    void OnEnable () {
        // The cast binds before the division, so the float is cut to an int and then divided as
        // integers: 12,700,000 gives 12.
        int taxRev = (int)Budget.getInstance().mTotalIncomes / 1000000;
        int reserve     = (int)Budget.getInstance().mReserveBudget / 1000000;
        // Worked from the truncated millions: 12.7 M and 2.9 M give 12 and 2, so 10 rather than
        // 9.8.
        int toDist      = taxRev - reserve;

        taxRevenue.text  = "€ " + taxRev + " M";
        reserveFund.text = "€ " + reserve + " M";
        toDistribute.text = "€ " + toDist + " M";

        // Shows the clear map and hides the region left open last time, unless the previous code
        // already matches.
        SetClickedRegion( string.Empty );
    }

    public void SetClickedRegion( string region ) {
        currentRegion = region;

        // Clicking the region that is already open does nothing, and it stays shown.
        if ( currentRegion == prevRegion )
            return;

        switch ( currentRegion ) {
            case "N":
                mapRef.sprite = mapNorth;
                popUpNorth.SetActive( true );
                overlayNorth.SetActive( true );
                break;

            case "S":
                mapRef.sprite = mapSouth;
                popUpSouth.SetActive( true );
                overlaySouth.SetActive( true );
                break;

            case "W":
                mapRef.sprite = mapWest;
                popUpWest.SetActive( true );
                overlayWest.SetActive( true );
                break;

            case "E":
                mapRef.sprite = mapEast;
                popUpEast.SetActive( true );
                overlayEast.SetActive( true );
                break;

            default:
                mapRef.sprite = clearMap;
                break;
        }

        // Runs after the new pair is switched on; prevRegion still holds the old code at this
        // point.
        ClearOld();
    }

    void ClearOld() {
        switch ( prevRegion ) {
            case "N":
                popUpNorth.SetActive( false );
                overlayNorth.SetActive( false );
                break;

            case "S":
                popUpSouth.SetActive( false );
                overlaySouth.SetActive( false );
                break;

            case "W":
                popUpWest.SetActive( false );
                overlayWest.SetActive( false );
                break;

            case "E":
                popUpEast.SetActive( false );
                overlayEast.SetActive( false );
                break;
        }

        prevRegion = currentRegion;
    }
}
