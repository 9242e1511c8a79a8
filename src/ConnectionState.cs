/// <summary>
/// Five connection states, from Disconnected through to InitializingApplication.
/// </summary>
public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
	InitializingApplication
}
