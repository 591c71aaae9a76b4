/*
 * Shows Heyzap interstitial ads on a timer, through a singleton that is found or created when
 * first needed. The countdown t runs on unscaled time. When t drops below zero, an available ad is
 * shown and t resets to updatetime. If no ad comes within a short grace period, the cycle starts
 * over. The display listener pauses and mutes the game while an ad is on screen, and fetches the
 * next ad when it closes.
 */
using UnityEngine;
using Heyzap;
public class GBNHZshow : MonoBehaviour
{
    private static GBNHZshow _instance;

    public static GBNHZshow Instance
    {
        get
        {
            // The lookup order is the cached instance, then any GBNHZshow in the scene, then a new
            // GameObject carrying one.
            if (_instance == null)

            {

                _instance = FindObjectOfType<GBNHZshow>();


                if (_instance == null)

                {
                    GameObject go = new GameObject("GBNHZshow");
                    _instance = go.AddComponent<GBNHZshow>();
                }
            }
            return _instance;
        }
    }
    public float t;
    bool isPause = false;
    public bool showOnEnable = true;
    [SerializeField]
    public float loadtime = 1.0f;
    [SerializeField]
    public float updatetime = 120f;
    void Awake()
    {

        // Only the show and hide states do anything. The listener is set once, in Awake.
        HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag)
         {
             if (adState.Equals("show"))
             {
                 PauseOn();
             }

             if (adState.Equals("hide"))
             {
                 PauseOff();
                 HZInterstitialAd.Fetch();
             }

             if (adState.Equals("click"))
             {
             }

             if (adState.Equals("failed"))
             {
             }

             if (adState.Equals("available"))
             {
             }

             if (adState.Equals("fetch_failed"))
             {
             }

             if (adState.Equals("audio_starting"))
             {
             }

             if (adState.Equals("audio_finished"))
             {
             }
         };

        HZInterstitialAd.SetDisplayListener(listener);
    }
    void OnEnable()
    {
        t = updatetime;
        if (showOnEnable)
            Show();
        HZInterstitialAd.Fetch();
    }
    void PauseOn()
    {
        // Remembers whether the game was already paused, so PauseOff puts that pause back instead
        // of resuming.
        if (Time.timeScale == 0)
            isPause = true;
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }
    void PauseOff()
    {
        Time.timeScale = 1;
        if (isPause)
        {
            Time.timeScale = 0;
            isPause = false;
        }
        AudioListener.volume = 1;
    }
    public void Show()
    {
        Debug.Log("Show ADS");

        // Nothing is shown here. The countdown is shortened so that Update tries after loadtime
        // seconds.
        t = loadtime;


    }
    public void ShowNow()
    {
        Debug.Log("Show ADS");
        // When no ad is loaded, nothing happens and t is left unchanged.
        if (HZInterstitialAd.IsAvailable())
        {
            t = updatetime;
            HZInterstitialAd.Show();
        }
    }
    void Update()
    {
        // Unscaled time keeps the countdown running while timeScale is 0.
        t -= Time.unscaledDeltaTime;

        if (t < 0)
        {
            if (HZInterstitialAd.IsAvailable())
            {
                t = updatetime;
                HZInterstitialAd.Show();
            }
            // This is the grace window. With loadtime 1, polling goes on until t drops below -1.2,
            // then t restarts at updatetime (120) with nothing shown.
            if (t < -(loadtime * 1.2f))
            {
                t = updatetime;
            }





        }
    }
}
