namespace ChartboostSDK
{
    /// <summary>
    /// <c>CBStatusBarBehavior</c> controls the behavior for when the status bar is visible.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Makes Chartboost ignore the status bar when Interstitial and More Apps screens are presented.
        /// </summary>
        Ignore = 0,
        
		/// <summary>
        /// Makes Chartboost ignore the status bar but adjust the views' layout parameters to respect the notch or rounded corners of the screen when
        ///	Interstitial and More Apps screens are presented
        /// </summary>
		RespectButtons = 1,
        
		/// <summary>
        /// Makes Chartboost hides the status bar when Interstitial and More Apps screens are presented and add left, right and bottom paddings to the views
        /// when the status bar is visible.
        /// </summary>
		Respect = 2
    }
}
