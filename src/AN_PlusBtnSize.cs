/*
 * Four button sizes with explicit values zero to three.
 */
using UnityEngine;

public enum AN_PlusBtnSize {
	
	SIZE_SMALL = 0,
	SIZE_MEDIUM= 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}
