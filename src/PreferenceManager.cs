/*
 * Static accessors over Unity PlayerPrefs. Each stores one setting or statistic under its own key,
 * with a default used when the key is missing. Booleans are kept as strings written by ToString
 * and read back with Convert.ToBoolean. Nothing here calls PlayerPrefs.Save.
 */
using UnityEngine;
using System;

public class PreferenceManager {

	#region GET SET Methods

	public static int TotalDunks{
		get{
			return PlayerPrefs.GetInt("TotalDunks",0);
		}
		// Dunks are recorded only once the tutorial is complete. The game-over total is then
		// refreshed from the stored value.
		set{
			if(IsTutorialComplete){
				PlayerPrefs.SetInt("TotalDunks",value);
				UIManager.Instance.UpdateTotalDunksOnGameOver(TotalDunks);
			}
		}
	}

	public static string MachineLockStatus{
		get{ return PlayerPrefs.GetString("MachineLockStatus","10000"); }
		set{PlayerPrefs.SetString("MachineLockStatus",value);}
	}

	public static int DunksToUnlockNewTheme{
		get{ return PlayerPrefs.GetInt("DunksToUnlockNewTheme",20); }
		set{PlayerPrefs.SetInt("DunksToUnlockNewTheme",value);}
	}

	public static string PlayerName{
		get{ return PlayerPrefs.GetString("PlayerName",string.Empty); }
		set{ PlayerPrefs.SetString("PlayerName",value); }
	}

	public static int PlayerImageIndex{
		// Reads -1 when no index has been stored.
		get{ return PlayerPrefs.GetInt("PlayerImageIndex",-1); }
		set{ PlayerPrefs.SetInt("PlayerImageIndex",value); }
	}

	public static int TotalWins{
		get{ return PlayerPrefs.GetInt("TotalWins",0); }
		set{ PlayerPrefs.SetInt("TotalWins",value); }
	}

	public static bool PlayedForFirstTime{
		// A missing key yields "true", so the flag reports a first play until false is written.
		get{ return Convert.ToBoolean(PlayerPrefs.GetString("PlayedFirstTime","true")); }
		set{ PlayerPrefs.SetString("PlayedFirstTime",value.ToString()); }
	}

	public static bool PlayedFirstTimeSinglePlayer{
		get{ return Convert.ToBoolean(PlayerPrefs.GetString("PlayedFirstTimeSinglePlayer","true")); }
		set{ PlayerPrefs.SetString("PlayedFirstTimeSinglePlayer",value.ToString()); }
	}

	public static bool PlayedFirstTimeSinglePlayerArcade{
		get{ return Convert.ToBoolean(PlayerPrefs.GetString("PlayedFirstTimeSinglePlayerArcade","true")); }
		set{ PlayerPrefs.SetString("PlayedFirstTimeSinglePlayerArcade",value.ToString()); }
	}

	public static bool IsGameInMuteMode{
		get{ return Convert.ToBoolean(PlayerPrefs.GetString("IsGameInMuteMode","false")); }
		set{ PlayerPrefs.SetString("IsGameInMuteMode",value.ToString()); }
	}

	public static bool IsTutorialComplete{
		get{ return Convert.ToBoolean(PlayerPrefs.GetString("IsTutorialComplete","false")); }
		set{ PlayerPrefs.SetString("IsTutorialComplete",value.ToString()); }
	}

	#endregion
}
