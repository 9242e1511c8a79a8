/*
 * Flags enum; GameAndActor is 3, the bitwise union of Game and Actor.
 */
using System;

[Flags]
public enum PropertyTypeFlag : byte
{
	None = 0,
	Game = 1,
	Actor = 2,
	GameAndActor = Game | Actor
}
