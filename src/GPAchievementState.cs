/*
 * Three achievement states: unlocked is zero, revealed one, hidden two.
 */
using UnityEngine;

public enum GPAchievementState  {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}
