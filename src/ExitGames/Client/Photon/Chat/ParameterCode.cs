namespace ExitGames.Client.Photon.Chat
{
    /// <summary>Codes for parameters that may be used with PhotonChat operations.</summary>
    /// \ingroup publicApi
    public class ParameterCode
    {
        /// <summary>
        /// Each value is a one-byte key naming a parameter in a Photon Chat operation, so values
        /// must stay unique.
        /// </summary>
        public const byte ApplicationId = 224;
        public const byte Secret = 221;
        public const byte AppVersion = 220;
        public const byte ClientAuthenticationType = 217;
        public const byte ClientAuthenticationParams = 216;
        public const byte ClientAuthenticationData = 214;
        public const byte Region = 210;
        public const byte Address = 230;
        public const byte UserId = 225;
    }
}
