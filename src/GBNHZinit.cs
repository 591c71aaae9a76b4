using UnityEngine;
using Heyzap;
public class GBNHZinit : MonoBehaviour
{
    public bool testAds;
    // Start is called before the first frame update
    void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", 1);
        Debug.Log("HEYZAP IS LOADED");
        // Opens the mediation test suite before the first interstitial fetch.
        if (testAds) {
            HeyzapAds.ShowMediationTestSuite();
        }
        HZInterstitialAd.Fetch();
    }

}
