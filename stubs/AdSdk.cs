// A plain stand-in for the ad SDK that the game shows its interstitials through: it only reports
// that one was shown.
using System;

public static class AdSdk {

	public static void ShowInterstitial () {
		Console.WriteLine("interstitial shown");
	}
}
