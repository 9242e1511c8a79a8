/// <summary>
/// Whether the second player is the AI or a multiplayer opponent.
/// </summary>
public enum SecondPlayerType
{
	AI,
	MULTIPLAYER
}
