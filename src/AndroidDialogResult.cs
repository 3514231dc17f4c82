/*
 * Six dialog outcomes, numbered zero to five in the order listed.
 */
using UnityEngine;

public enum AndroidDialogResult  {

	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
