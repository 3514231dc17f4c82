/*
 * Four connection states numbered zero to three, unconfigured being the default.
 */
using UnityEngine;

public enum GPConnectionState {
	
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED

}
