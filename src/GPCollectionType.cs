/*
 * Two collection scopes: global is zero and friends is one.
 */
using UnityEngine;

public enum GPCollectionType  {
	
	GLOBAL = 0,
	FRIENDS = 1
}
