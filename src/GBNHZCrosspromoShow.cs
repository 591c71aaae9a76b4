/*
 * After loadTimer seconds of unscaled time, shows a Heyzap interstitial tagged crosspromo, fetches
 * the next one, then destroys its own GameObject.
 */
using UnityEngine;

public class GBNHZCrosspromoShow : MonoBehaviour
{
    public float loadTimer = 1;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        loadTimer -= Time.unscaledDeltaTime;
        if (loadTimer < 0) {
            Heyzap.HZInterstitialAd.ShowWithOptions(new Heyzap.HZShowOptions { Tag = "crosspromo" });
            Heyzap.HZInterstitialAd.Fetch("crosspromo");
            Destroy(this.gameObject);
            
        }
    }
}
