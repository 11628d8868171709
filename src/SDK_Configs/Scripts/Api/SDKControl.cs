// Stand-in for the ad SDK's native side, which is not here: it writes through Debug.Log what it was given.
using UnityEngine;
using SDK.Common;

namespace SDK.Api {
	public class SDKControl : SDKClient {
		/// <summary>
		/// The tests look for "SDK start " followed by the app id.
		/// </summary>
		public void startSDK(string app_id) {
			Debug.Log("SDK start " + app_id);
		}

		public void showTest(string str) {
			Debug.Log("SDK test " + str);
		}
	}
}
