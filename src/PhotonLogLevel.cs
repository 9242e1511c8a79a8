/// <summary>
/// Log verbosity in rising detail: errors only, informational, then full.
/// </summary>
public enum PhotonLogLevel
{
	ErrorsOnly,
	Informational,
	Full
}
