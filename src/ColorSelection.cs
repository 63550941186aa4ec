/*
 * Holds the chosen variant index for hair, shirt and pants. Each setter wraps around within 0 to
 * nrOfVariants - 1, so stepping past either end cycles to the other. The indexer maps 0, 1 and 2
 * to these parts in the same order as ColorVariant.
 */
using System;
using UnityEngine;


[System.Serializable]
public class ColorSelection{
    [SerializeField] private int hair;
    [SerializeField] private int shirt;
    [SerializeField] private int pants;
    /// <summary>
    /// The setters wrap against this value, so it must be set before any part is assigned.
    /// </summary>
    public int nrOfVariants;

    public int Hair {
        get {
            return this.hair;
        }
        set {
            // The wrap jumps to the far end instead of taking a modulo. With 4 variants, -1 and -2
            // both give 3, while 4 and 9 both give 0.
            if (value < 0) {
                this.hair = this.nrOfVariants - 1;
            }
            else if (value >= this.nrOfVariants) {
                this.hair = 0;
            }
            else {
                this.hair = value;
            }
        }
    }


    public int Shirt {
        get {
            return this.shirt;
        }
        set {
            if (value < 0) {
                this.shirt = this.nrOfVariants - 1;
            }
            else if (value >= this.nrOfVariants) {
                this.shirt = 0;
            }
            else {
                this.shirt = value;
            }
        }
    }


    public int Pants {
        get {
            return this.pants;
        }
        set {
            if (value < 0) {
                this.pants = this.nrOfVariants - 1;
            }
            else if (value >= this.nrOfVariants) {
                this.pants = 0;
            }
            else {
                this.pants = value;
            }
        }
    }

    /// <summary>
    /// Reads and writes go through the wrapping properties. An unknown index logs an error: the
    /// getter then returns -1 and the setter leaves every part unchanged.
    /// </summary>
    public int this[int _index] {
        get {
            switch(_index) {
		    case 0: return this.Hair;
		    case 1: return this.Shirt;
		    case 2: return this.Pants;
		    }
            Debug.LogError("No index for value:" + _index + ".");
            return -1;
	    }
	    set {
            switch(_index) {
		    case 0: this.Hair = value; break;
		    case 1: this.Shirt = value; break;
		    case 2: this.Pants = value; break;
		    default: Debug.LogError("No index for value:" + _index + ".") ; break;
		    }
	    }
	}

    /// <summary>
    /// Copies the backing fields directly, so the wrap rules are bypassed and the values are copied
    /// as they stand.
    /// </summary>
    public ColorSelection DeepCopy() {
        return new ColorSelection {
            hair = this.hair,
            shirt = this.shirt,
            pants = this.pants,
            nrOfVariants = this.nrOfVariants
        };
    }

}
