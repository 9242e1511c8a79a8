/// <summary>
/// Five arena themes, ARENA1 through ARENA5, valued zero to four.
/// </summary>
public enum GameThemes
{
	ARENA1,
	ARENA2,
	ARENA3,
	ARENA4,
	ARENA5
}
