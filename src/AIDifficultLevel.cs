/*
 * Three AI difficulty levels, EASY through HARD, marked serializable.
 */
using System;
using UnityEngine;

[Serializable]
public enum AIDifficultLevel
{
		EASY,
		MEDIUM,
		HARD
}
