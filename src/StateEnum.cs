/*
 * Serializable enum where None is zero, so an unset field reads None.
 */
using UnityEngine;

[System.Serializable]
public enum StateEnum {
	None,
	Play,
	Pause,
	End
}
