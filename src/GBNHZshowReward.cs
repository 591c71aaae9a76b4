/*
 * Fetches and plays one Heyzap rewarded ad, and gives the reward when it closes. Awake sets the
 * timings and starts the fetch. Update polls on unscaled time and shows the ad once it is
 * available, or gives up when time runs out. Either way it ends the button's loading state and
 * destroys this object. rewardType 0 adds 300 to the saved score, and 1 calls
 * GameManager.Trybutton.
 */
using UnityEngine;

using Heyzap;

public class GBNHZshowReward : MonoBehaviour
{
    public GameObject btn;
    public int rewardType;
    bool isPause = false;
    float t;
    [SerializeField]
    bool showOnEnable = true;
    [SerializeField]
    float loadtime = 3.5f;
    [SerializeField]
    float updatetime = 10000f;
    void Awake()
    {
        // These lines replace the Inspector values, so the timings are always 3.5 and 10000.
        loadtime = 3.5f;
        updatetime = 10000f;
        ShowReward();
    }
    void Resp(bool state)
    {
        GameManager.Instance.Resp();
    }
    void Start()
    {
        // Set in Start, after Awake has already started the fetch. Only the show and hide states
        // do anything.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("show"))
            {
                PauseOn();
            }

            if (adState.Equals("hide"))
            {
                PauseOff();
                if (rewardType == 0)
                {
                    // Adds to the stored score, not the displayed one. A stored 1200 becomes 1500,
                    // which is written to the shop text and to PlayerPrefs.
                    ShopItem.Instance.Scoreadd = PlayerPrefs.GetInt("Score", 0) + 300;
                    ShopItem.Instance.Score.text = ShopItem.Instance.Scoreadd.ToString();
                    PlayerPrefs.SetInt("Score", ShopItem.Instance.Scoreadd);
                }
                  else  if (rewardType == 1)
                {
                      GameManager.Instance.Trybutton(true);
                }
                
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

        HZIncentivizedAd.SetDisplayListener(listener);
    }
    void PauseOn()
    {
        // A pause that was already on is kept after the ad closes.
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
    public void ShowReward()
    {
        
        t = loadtime;
        HZIncentivizedAd.Fetch();
        
    }
    void Update()
    {
        t -= Time.unscaledDeltaTime;

        // The first 1.5 seconds (3.5 down to 2) go by without a check. From then until t reaches
        // 0, each frame polls whether the ad is available.
        if (t < 2)
        {
            // Time has run out: the loading state ends and this object is destroyed without
            // showing an ad.
            if(t < 0)
            {
                btn.GetComponent<GBNHZbtnReward>().EndLoading();
                Destroy(this.gameObject);
            }
            else if (HZIncentivizedAd.IsAvailable())
            {
                t = updatetime;
                HZIncentivizedAd.Show();
                // The reward comes later, through the listener's hide event.
                btn.GetComponent<GBNHZbtnReward>().EndLoading();
                Destroy(this.gameObject);
            }
           


            
           
        }
    }
}
