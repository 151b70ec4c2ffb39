using System;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0067

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The IDefaultInAppPurchaseProcessor is an interface used by AdMob plugins to process
	/// completed in application purchases received from AdMob or AdMediation.
	/// </summary>
	public interface IDefaultInAppPurchaseProcessor
	{
		/// <summary>
		/// This is an asynchronous callback invoked once the purchase is completed. Some providers may
		/// allow a transaction to be processed across multiple application sessions, FinishPurchase
		/// should be called once the host application is finished processing the purchase.
		/// </summary>
		/// <param name="result">The completed purchase.</param>
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		///<summary>
		/// Returns true if an android transaction should be processed by AndroidBillingPlugin,
		/// false otherwise.
		/// </summary>
		bool IsValidPurchase(string sku);

		/// <summary>
		/// Returns the Android public key used for all in app billing transations from AdMob or
		/// AdMediation.
		/// </summary>
		/// <returns>Android public key.</returns>
		string AndroidPublicKey {get;}
	}

	/// <summary>
	/// ICustomInAppPurchaseProcessor is a common interface implemented by custom in app purchase
	/// plugins and used by AdMob loaders to provide resolution of in app purchases .
	/// </summary>
	public interface ICustomInAppPurchaseProcessor
	{
		/// <summary>
		/// ProcessInAppPurchase handles an in app purchase started by an ad.
		/// </summary>
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}

	/// <summary>
	/// ICustomInAppPurchase is a simple interface which gets the product ID and allows for the
	/// resoltuion of an in app purchase for a custom in app purchase processor.
	/// </summary>
	public interface ICustomInAppPurchase {

		/// <summary>
		/// RecordResolution is called to record the resolution of the purchase.
		/// </summary>
		/// <param name="resolution">Resolution of the purchase.</param>
		void RecordResolution(PurchaseResolutionType resolution);

		/// <summary>
		/// ProductId returns the identifier for the the in app purchase.
		/// </summary>
		string ProductId { get; }
	}

	/// <summary>
	/// The IInAppPurchaseResult interface is an interface which is associated with an in app
	/// purchase, allowing the user to consume the transaction.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// FinishPurchase marks the in app purchase as processed.
		/// </summary>
		void FinishPurchase();
		/// <summary>
		/// ProductId returns the identifier for the product.
		/// </summary>
		string ProductId { get;}
	}

	/// <summary>
	/// PurchaseResolutionType is an enumeration returned by the custom in app processor to
	/// determine whether a purchase was succesful.
	/// </summary>
	public enum PurchaseResolutionType {
		/// <summary>
		/// The order sets the values: Failure 0, Success 1, Cancelled 2, InvalidProduct 3.
		/// Reordering changes any stored or compared number.
		/// </summary>
		Failure,
		Success,
		Cancelled,
		InvalidProduct
	}

	/// <summary>
	/// AdPosition is used to specify where a banner ad should be positioned on the screen.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Top is fixed at 0 and the rest follow in order, Bottom 1 through Center 6. A cast yields
		/// these integers.
		/// </summary>
		Top = 0,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}
}



namespace GoogleMobileAds.Common
{
	using System;
	using System.Collections.Generic;
	using GoogleMobileAds.Api;

	/// <summary>
	/// An interface for Banner clients.
	/// </summary>
	internal interface IBannerClient
	{
		/// <summary>
		/// Raised when an ad request has loaded. The events below cover failure, opening, closing
		/// and leaving.
		/// </summary>
		event EventHandler<EventArgs> OnAdLoaded;

		/// <summary>
		/// Called when an ad request failed to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// Called when an ad opened an overlay that covers the screen.
		/// </summary>
		event EventHandler<EventArgs> OnAdOpening;

		/// <summary>
		/// Called when an ad is closed.
		/// </summary>
		event EventHandler<EventArgs> OnAdClosed;

		/// <summary>
		/// Called when an ad leaves the application (e.g., to go to the browser).
		/// </summary>
		event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Creates the banner view.
		/// </summary>
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		/// <summary>
		/// Loads the banner with the ad request.
		/// </summary>
		void LoadAd(AdRequest request);

		/// <summary>
		/// Shows the banner.
		/// </summary>
		void ShowBannerView();

		/// <summary>
		/// Hides the banner view.
		/// </summary>
		void HideBannerView();

		/// <summary>
		/// Destroys the banner view.
		/// </summary>
		void DestroyBannerView();
	}
}

namespace GoogleMobileAds.Common
{
	using System;
	using GoogleMobileAds.Api;

	// Interface for client interfacing with ad loader
	internal interface IAdLoaderClient
	{
		/// <summary>
		/// Called when an ad failed to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// Called when a custom native template ad has loaded.
		/// </summary>
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		/// <summary>
		/// Creates a instance of AdLoader and posts the ad request.
		/// </summary>
		/// <param name="request"> Ad request to be chained with AdLoader </param>
		void LoadAd(AdRequest request);
	}

	// Interface for a custom native template client
	internal interface ICustomNativeTemplateClient
	{
		/// <summary>
		/// Called when getting the template id for the formatted ad.
		/// </summary>
		string GetTemplateId();

		/// <summary>
		/// Called when getting an image from a custom native template ad. May
		/// return null.
		/// </summary>
		byte[] GetImageByteArray(string key);

		/// <summary>
		/// Called when getting a list of available asset names.
		/// </summary>
		List<string> GetAvailableAssetNames();

		/// <summary>
		/// Called when getting text from a custom native template ad. May return
		/// null.
		/// </summary>
		string GetText(string key);

		/// <summary>
		/// Called when a custom native ad performs a click.
		/// </summary>
		void PerformClick(string assetName);

		/// <summary>
		/// Called to record a custom native ad impression.
		/// </summary>
		void RecordImpression();
	}
}
