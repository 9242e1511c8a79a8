/// <summary>
/// Byte-backed authentication types; None is 255, set apart from 0 to 2.
/// </summary>
public enum CustomAuthenticationType : byte
{
	Custom = 0,
	Steam = 1,
	Facebook = 2,
	None = byte.MaxValue
}
