/*
 * Serializable network stages, from CONNECTED through to OTHER_PLAYER_JOINED.
 */
using System;

[Serializable]
public enum NetworkState
{
	CONNECTED,
	JOINED_ROOM,
	OTHER_PLAYER_JOINED
}
