/*
 * Defines four serializable enum values, Harley through Race, whose order fixes their integers.
 */
using UnityEngine;

[System.Serializable]
public enum MotoEnum {
	Harley,
	Cross,
	Police,
	Race
}
