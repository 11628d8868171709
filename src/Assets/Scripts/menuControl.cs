/*
 * Handles menu start-up. The static countPlay survives scene loads, so starting the SDK, creating
 * the Audio prefab and initializing ads happen only on the first menu load of a run. ToMenu loads
 * the gameplay scene.
 */
using UnityEngine;
using SDK.Api;
using UnityEngine.Advertisements;


public class menuControl : MonoBehaviour {

    public GameObject Audio;

    private static int countPlay;
	// Use this for initialization
	void Start () {
        if(countPlay==0)
        {
            sdkControl = new SDKControl();
            sdkControl.startSDK("YOUR_SDK_APP_ID");
            countPlay++;
            Instantiate(Audio);

            if (Advertisement.isSupported)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            }
        }
	}

    static SDKControl sdkControl = null;

    public void ToMenu()
    {
        Application.LoadLevel("gameplay");
    }
}
