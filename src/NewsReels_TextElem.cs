/*
 * Holds the references one ticker element needs. NewsReels reads isBracket so separators wrap
 * round without being refilled.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class NewsReels_TextElem : MonoBehaviour {
	public bool isBracket;
	public Text textRef;
	public Button btnRef;
	public Localize locRef;
}
