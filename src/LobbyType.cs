/// <summary>
/// Byte-backed lobby types; SqlLobby is 2, so AsyncRandomLobby follows as 3.
/// </summary>
public enum LobbyType : byte
{
	Default,
	SqlLobby = 2,
	AsyncRandomLobby
}
