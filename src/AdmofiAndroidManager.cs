/*
 * Receives ad SDK callbacks on Android and rebroadcasts each one as a static C# event that game
 * code can subscribe to. Every callback logs its name, checks whether the event has any
 * subscribers, and invokes it only if it does. The interstitial ready and completed callbacks also
 * set or clear AdmofiUIManager.isInterstitialReady, so that flag records whether an interstitial
 * is waiting to be shown. The string argument is unused, except that the interstitial-ready log
 * appends it.
 */
using UnityEngine;
using System;

/// <summary>
/// One instance is expected; it persists across scene loads and keeps a fixed object name.
/// </summary>
public class AdmofiAndroidManager : MonoBehaviour {

	// Begin: Events

	public static event Action onAdmAdLoadedEvent;
	/// <summary>
	/// The events are static, so subscribers attach to the class, not to an instance.
	/// </summary>
	public static event Action onAdmAdReadyInterstitialEvent;
	public static event Action onAdmAdReadyBannerEvent;
	public static event Action onAdmErrorNoNetworkEvent;
	public static event Action onAdmExceptionEvent;
	public static event Action onAdmIllegalHttpStatusCodeEvent;
	public static event Action onAdmAdClickedEvent;
	public static event Action onAdmCompletedEvent;
	public static event Action onAdmNoAdEvent;

	void Awake() {
		// Renames the GameObject to the class name, "AdmofiAndroidManager", whatever name it had
		// in the scene.
		gameObject.name = this.GetType().ToString();
		// Keeps the receiver alive across scene changes so callbacks that arrive later still find
		// it.
		DontDestroyOnLoad(this);
	}

	// Callback receiving methods
	public void onAdmAdLoaded(string empty) {
		Debug.Log("onAdmAdLoadedEvent");

		if (onAdmAdLoadedEvent != null) {
			onAdmAdLoadedEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmAdReadyBanner(string empty) {
		Debug.Log ("onAdmAdReadyBannerEvent");

		if (onAdmAdReadyBannerEvent != null) {
			onAdmAdReadyBannerEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmAdReadyInterstitial(string empty) {
		// Sets the flag before notifying subscribers, so a subscriber that reads it already sees
		// true.
		AdmofiUIManager.isInterstitialReady = true;
		Debug.Log("onAdmAdReadyInterstitialEvent" + empty);

		if (onAdmAdReadyInterstitialEvent != null) {
			onAdmAdReadyInterstitialEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmErrorNoNetwork(string empty) {
		Debug.Log("onAdmErrorNoNetworkEvent");

		if (onAdmErrorNoNetworkEvent != null) {
			onAdmErrorNoNetworkEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmException(string empty) {
		Debug.Log("onAdmException");

		if (onAdmExceptionEvent != null) {
			onAdmExceptionEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmIllegalHttpStatusCode(string empty) {
		Debug.Log("onAdmIllegalHttpStatusCodeEvent");

		if (onAdmIllegalHttpStatusCodeEvent != null) {
			onAdmIllegalHttpStatusCodeEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmAdClicked(string empty) {
		Debug.Log("onAdmAdClickedEvent");

		if (onAdmAdClickedEvent != null) {
			onAdmAdClickedEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmCompleted(string empty) {
		Debug.Log("onAdmCompletedEvent");
		// Clears the ready flag before subscribers run, which marks the shown interstitial as used
		// up.
		AdmofiUIManager.isInterstitialReady = false;

		if (onAdmCompletedEvent != null) {
			onAdmCompletedEvent();
		} else {
			//No subscribers
		}
	}

	public void onAdmNoAd(string empty) {
		Debug.Log("onAdmNoAdEvent");

		if (onAdmNoAdEvent != null) {
			onAdmNoAdEvent();
		} else {
			//No subscribers
		}
	}
}
