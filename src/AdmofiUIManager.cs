/*
 * Requests and shows full-screen ads in four independent interstitial slots and controls a top
 * banner. The first Awake in the process requests all four slots once. ShowAdd then shows the
 * first slot that reports ready and immediately requests a replacement for that same slot. The
 * static flags are shared across instances and scenes.
 */
using UnityEngine;

public class AdmofiUIManager : MonoBehaviour {
	/// <summary>
	/// Written by AdmofiAndroidManager: true after an interstitial-ready callback and false after a
	/// completed callback; it is not read here.
	/// </summary>
	public static bool isInterstitialReady;

	string startId =  "YOUR_INTERSTITIAL_AD_UNIT_ID";
	string _interstitialAdUnitId =  "YOUR_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// Static, so the start-up requests run only in the first Awake, even if the scene is reloaded
	/// or another instance is created.
	/// </summary>
	public static bool Onstart = true;
	void Awake(){
		if (Onstart) {
			Debug.Log ("AddMofiCreating");		
			// The request runs before the flag is cleared, so every later Awake skips it.
			RequestFullScreenStart();
			Onstart = false;
		}
	
	}
	/// <summary>
	/// Fills all four slots with startId at once, so any of them can be ready for the first
	/// ShowAdd.
	/// </summary>
	void RequestFullScreenStart(){
		AdmofiAndroid.requestInterstitalAd1(startId);
		AdmofiAndroid.requestInterstitalAd2(startId);
		AdmofiAndroid.requestInterstitalAd3(startId);
		AdmofiAndroid.requestInterstitalAd4(startId);
	}
	/// <summary>
	/// RequestFullScreen to RequestFullScreen4 each refill one slot, and each ShowFullScreen pairs
	/// with the request of the same number.
	/// </summary>
	void RequestFullScreen() {
		Debug.Log("Add requeted");
		AdmofiAndroid.requestInterstitalAd1(_interstitialAdUnitId);
	}

	// Displays a fullscreen ad if one has been cached already
	void ShowFullScreen() {
		Debug.Log("Add showed");
		AdmofiAndroid.showInterstitalAd1();
	}


	void RequestFullScreen2() {
		Debug.Log("Add requeted");
		AdmofiAndroid.requestInterstitalAd2(_interstitialAdUnitId);
	}
	
	// Displays a fullscreen ad if one has been cached already
	void ShowFullScreen2() {
		Debug.Log("Add showed");
		AdmofiAndroid.showInterstitalAd2();
	}




	void RequestFullScreen3() {
		Debug.Log("Add requeted");
		AdmofiAndroid.requestInterstitalAd3(_interstitialAdUnitId);
	}
	
	// Displays a fullscreen ad if one has been cached already
	void ShowFullScreen3() {
		Debug.Log("Add showed");
		AdmofiAndroid.showInterstitalAd3();
	}




	void RequestFullScreen4() {
		Debug.Log("Add requeted");
		AdmofiAndroid.requestInterstitalAd4(_interstitialAdUnitId);
	}
	
	// Displays a fullscreen ad if one has been cached already
	void ShowFullScreen4() {
		Debug.Log("Add showed");
		AdmofiAndroid.showInterstitalAd4();
	}






	/// <summary>
	/// Readiness is asked of the SDK on every call and is not taken from isInterstitialReady.
	/// </summary>
	bool IsAd1Ready() {
		return AdmofiAndroid.isReadyInterstitalAd1();
	}
	bool IsAd2Ready() {
		return AdmofiAndroid.isReadyInterstitalAd2();
	}
	bool IsAd3Ready() {
		return AdmofiAndroid.isReadyInterstitalAd3();
	}
	bool IsAd4Ready() {
		return AdmofiAndroid.isReadyInterstitalAd4();
	}

	/// <summary>
	/// Slots are checked in order 1 to 4. If slots 2 and 3 are ready but 1 is not, only slot 2 is
	/// shown and re-requested. If no slot is ready, nothing is shown or requested.
	/// </summary>
	public void ShowAdd(){

		if (IsAd1Ready ()) {
						ShowFullScreen ();
						RequestFullScreen ();
				} else if (IsAd2Ready ()) {
						ShowFullScreen2 ();
						RequestFullScreen2 ();
				} else if (IsAd3Ready ()) {
						ShowFullScreen3 ();
						RequestFullScreen3 ();
				} else if (IsAd4Ready ()) {
						ShowFullScreen4 ();
						RequestFullScreen4 ();

				}
	}

	public void RequestBanner() {
		// Creates the banner at the top of the screen.
		AdmofiAndroid.createBanner("YOUR_BANNER_AD_UNIT_ID", AdmofiAdPlacement.TOP);
	}

	public void DestroyBanner() {
		AdmofiAndroid.destroyBanner();
	}

	public void HideBanner() {
		// Passes true to the SDK's hideBanner.
		AdmofiAndroid.hideBanner(true);
	}
}
