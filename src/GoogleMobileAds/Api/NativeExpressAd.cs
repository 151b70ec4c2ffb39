using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Unknown is 0, so a default Gender value reads as Unknown.
	/// </summary>
	public enum Gender
	{
		Unknown = 0,
		Male,
		Female
	};

	/// <summary>
	/// An enum that describes the different types of native ads.
	/// Keep in sync with GADAdLoaderAdType enum.
	/// </summary>
	public enum NativeAdType
	{
		/// <summary>
		/// The only native ad type here has value 0, which is also the default.
		/// </summary>
		CustomTemplate = 0
	};
}
