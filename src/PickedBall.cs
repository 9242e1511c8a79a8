/*
 * Serializable choice among three balls, BALL1 through BALL3.
 */
using System;
[Serializable]
	public enum PickedBall
	{
		BALL1,
		BALL2,
		BALL3,
	}
