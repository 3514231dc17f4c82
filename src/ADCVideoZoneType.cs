/*
 * Lists three video zone kinds, with None as the default value zero.
 */
using UnityEngine;

public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC,
}
