/// <summary>
/// Four kinds of room request: create, join, join random, or join-or-create.
/// </summary>
internal enum JoinType
{
	CreateRoom,
	JoinRoom,
	JoinRandomRoom,
	JoinOrCreateRoom
}
