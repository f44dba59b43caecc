/*
 * Serializable enum whose first value, None, is the default zero value.
 */
using UnityEngine;

[System.Serializable]
public enum PageEnum {
	None,
	StartPage,
	InGamePage,
	GameOverPage,
	PausePage,
	MarketPage
}
