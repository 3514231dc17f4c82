/*
 * Component holding two inspector flags: dontDestroy is off and showOnTop is on by default.
 */
using UnityEngine;

public class iAd : MonoBehaviour
{
	public bool dontDestroy = false;
	
	public bool showOnTop = true;
}
