/*
 * Three annotation styles numbered zero to two, zero meaning none.
 */
using UnityEngine;

public enum AN_PlusBtnAnnotation {
	
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}
