/// <summary>
/// Three server kinds a connection can target: master, game or name.
/// </summary>
public enum ServerConnection
{
	MasterServer,
	GameServer,
	NameServer
}
