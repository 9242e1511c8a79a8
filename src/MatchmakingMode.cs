/// <summary>
/// Byte-backed matchmaking modes valued zero to two: fill, serial or random.
/// </summary>
public enum MatchmakingMode : byte
{
	FillRoom,
	SerialMatching,
	RandomMatching
}
