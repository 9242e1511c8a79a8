namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The types of native ads that the Google Mobile Ads SDK supports.
	/// </summary>
	public enum NativeAdType
	{
		/// <summary>Native ads from templates hosted by Google.</summary>
		CustomTemplate,
	}
}
