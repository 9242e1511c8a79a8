/*
 * Serializable marker of whose shot it is, first or second player.
 */
using System;

[Serializable]
public enum ShootTurn
{
	FirstPlayerTurn,
	SecondPlayerTurn
}
