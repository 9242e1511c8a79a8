namespace ChartboostSDK
{
	/// <summary>    
	/// <c>CBClickError</c> defines Chartboost click closing errors.
	/// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// The URL provided is invalid.
        /// </summary>
		UriInvalid,
        
		/// <summary>
        /// The URL could not be opened.
        /// </summary>
		UriUnrecognized,
        
		/// <summary>
        /// A failure was indicated by age-gate.
        /// </summary>
		AgeGateFailure,
        
		/// <summary>
        /// An internal error occurred while attempting to open the URL.
        /// </summary>
		Internal
    }
}
