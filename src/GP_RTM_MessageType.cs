/*
 * Two message kinds: reliable is zero and unreliable is one.
 */
using UnityEngine;

public enum GP_RTM_MessageType  {

	Reliable = 0,
	Unreliable = 1
}
