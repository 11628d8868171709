/*
 * Declares an interstitial ad client with string-parameter load and show calls, plus a listener
 * for loaded, error and dismissed events.
 */
using UnityEngine;

namespace SDK.Common {
	internal interface IntertitialAdClient {
		void setAdListener();
		void loadAds(string param);
		void loadAndShowAds(string param);
		void showAds(string param);
		void showTest (string str);
	}

	internal interface IAdListener {
		void onLoaded(string param);
		void onError(string param);
		void onDismissed(string param);
	}
}
