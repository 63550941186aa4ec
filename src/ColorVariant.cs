/*
 * Groups three ObjectColor settings for hair, shirt and pants, reached by name or by index 0 to 2
 * in the same order as ColorSelection.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ColorVariant{
    public ObjectColor hair;
    public ObjectColor shirt;
    public ObjectColor pants;

    /// <summary>
    /// Gives each part an empty ObjectColor, so reads by name never return null.
    /// </summary>
    public ColorVariant() {
        this.hair = new ObjectColor();
        this.shirt = new ObjectColor();
        this.pants = new ObjectColor();
    }

    public ObjectColor this[int _index] {
        get {
            switch(_index) {
		    case 0: return this.hair;
		    case 1: return this.shirt;
		    case 2: return this.pants;
		    }
            // An unknown index logs an error and returns null, so callers indexing dynamically
            // must handle null.
            Debug.LogError("No index for value:" + _index + ".");
            return null;
	    }
	    set {
            switch(_index) {
		    case 0: this.hair = value; break;
		    case 1: this.shirt = value; break;
		    case 2: this.pants = value; break;
		    default: Debug.LogError("No index for value:" + _index + ".") ; break;
		    }
	    }
	}
}
