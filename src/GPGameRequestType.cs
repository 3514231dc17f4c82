/*
 * Request kinds numbered from one; the default zero matches no member.
 */
using UnityEngine;

public enum GPGameRequestType  {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
