/*
 * Account token access: the email directly or by callback, an access token, an ID token for a
 * server client id, and a rationale string.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	internal interface TokenClient
	{
		string GetEmail();
		void GetEmail(Action<CommonStatusCodes, String> callback);
		string GetAccessToken();
		void GetIdToken(string serverClientId, Action<string> idTokenCallback);
		void SetRationale(string rationale);
	}
}
