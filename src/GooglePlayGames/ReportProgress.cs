using System;

namespace GooglePlayGames
{
	/// <summary>
	/// Delegate type for achievements.ReportProgress()
	/// </summary>
	internal delegate void ReportProgress (string id, double progress, Action<bool> callback);
}
