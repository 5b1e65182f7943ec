using UnityEngine;

public class ReklamScript : MonoBehaviour {

	/// <summary>
	/// Asks the ad SDK for an interstitial.
	/// </summary>
	public static void applovinInterstitial () {

		AdSdk.ShowInterstitial();
	}
}
