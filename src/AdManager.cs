using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Sits on the object "AdManager" of the menu scene and is kept across scene loads. Keeps one
/// interstitial requested, and puts a banner at the top of the game scene.
/// </summary>
public class AdManager : MonoBehaviour {

	[SerializeField]
	private string interstitialUnitId, bannerUnitId;

	private InterstitialAd interstitial;
	private BannerView bannerView;
	private GameManager gameManager;

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		requestInterstitial ();
	}

	private void requestInterstitial() {
		interstitial = new InterstitialAd (interstitialUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public bool isInterstitialLoaded() {
		return interstitial.IsLoaded ();
	}

	/// <summary>
	/// Shows the interstitial and requests the next one.
	/// </summary>
	public void showInterstitial() {
		interstitial.Show ();
		requestInterstitial ();
	}

	public int getAdPerKill() {
		return 5;
	}

	public void showAds() {
		if (isInterstitialLoaded ()) {
			showInterstitial ();
		}
	}

	/// <summary>
	/// Puts a banner at the top; once it has loaded, the game's top UI moves below it.
	/// </summary>
	public void setGameManager(GameManager gm) {
		gameManager = gm;
		bannerView = new BannerView (bannerUnitId, AdSize.Banner, AdPosition.Top);
		bannerView.OnAdLoaded += (sender, args) => gameManager.setBgTop (bannerView.GetHeightInPixels ());
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
	}
}
