/*
 * Same two values as GP_RTM_MessageType, written with uppercase names.
 */
using UnityEngine;

public enum GP_RTM_PackageType  {
	
	RELIABLE = 0,
	UNRELIABLE = 1
}
