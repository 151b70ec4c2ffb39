using UnityEngine;

public class LoadingController : MonoBehaviour {

	/// <summary>
	/// Serialized for the Inspector, but Start replaces it with the component found on the
	/// "AdManager" object.
	/// </summary>
	[SerializeField]
	private AdManager adManager;
	private Main main;
	private float startTime;
	public Transform imgLoading;
	private bool act;

	// Use this for initialization
	void Start () {
		adManager = GameObject.Find ("AdManager").GetComponent<AdManager>();
		main = GameObject.Find ("Canvas").GetComponent<Main>();
		startTime = Time.time;
		act = false;
	}
	
	// Update is called once per frame
	void Update () {	
		// act makes the object hide only once, either when an interstitial is ready or after the
		// 5000 ms timeout.
		if (!act) {
			if (adManager.isInterstitialLoaded()) {
				gameObject.SetActive (false);
				act = true;
			}

			// Elapsed seconds times 1000 gives milliseconds, so this fires after 5 seconds without
			// an ad.
			if (!act && (Time.time - startTime) * 1000 > 5000) {
				gameObject.SetActive (false);
				act = true;
			}
		}


	}
}
