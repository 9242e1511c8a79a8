/// <summary>
/// Two game modes: ARCADE, the default, and TIME_TRIAL.
/// </summary>
public enum GameType
{
	ARCADE,
	TIME_TRIAL
}
