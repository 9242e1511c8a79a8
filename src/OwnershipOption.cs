/// <summary>
/// Ownership modes for a networked object: Fixed, Takeover or Request.
/// </summary>
public enum OwnershipOption
{
	Fixed,
	Takeover,
	Request
}
