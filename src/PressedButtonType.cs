/*
 * Serializable YES or NO answer, the argument of the ButtonPressed delegate.
 */
using UnityEngine;
using System;

[Serializable]
public enum PressedButtonType{
	YES,
	NO
}
