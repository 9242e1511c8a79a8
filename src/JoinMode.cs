/// <summary>
/// Byte-backed join behaviours, valued zero to three, from Default to RejoinOnly.
/// </summary>
public enum JoinMode : byte
{
	Default = 0,
	CreateIfNotExists = 1,
	JoinOrRejoin = 2,
	RejoinOnly = 3
}
