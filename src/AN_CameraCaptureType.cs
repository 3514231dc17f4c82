/*
 * Two capture sizes: thumbnail as zero and full-size photo as one.
 */
using UnityEngine;

public enum AN_CameraCaptureType {
	
	Thumbnail = 0,
	FullSizePhoto = 1
}
