/// <summary>
/// Byte-backed recipients: Others, All, or only the MasterClient.
/// </summary>
public enum ReceiverGroup : byte
{
	Others,
	All,
	MasterClient
}
