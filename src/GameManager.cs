/*
 * Runs one play session of the Game scene. Awake picks the saved player and location and fits the
 * camera to the screen. Update advances the game timer and difficulty and drives the loss
 * sequence. The button handlers pause, restart, change level or return to the menu. Loss, the
 * offer to watch for a revive and the final result share the lose, isWatchAdsWindow and two timer
 * fields, so Trybutton and Win both act through state that Update reads every frame. Score, stars
 * and level progress are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager: MonoBehaviour
{
	[Header("Game Parameters")]
	public int ScoresOnCurrentLevel;
	public Text ScoresText;
	public Text timeText;
	public Text moneyText;
    public int respawncost;
    public Text respawntext;
    public Button Respawn;

    public int numberkills;
	public int difficult;
    public int Playercurr;
    public int Locationcurr;

    public bool isWatchAdsWindow;
    public bool lose;
    public float losetimer;
    public float losetimer2;
    public float Gametimer;

    public SpawnPoint[] spawns;
    public GameObject[] Player;
    public GameObject[] Locations;
    [HideInInspector]
	public Animator PlayerAnim;
	[HideInInspector]
	public Vector3 PlayerPos;

	[Header("GUI")]
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
    public GameObject popupWatch;
    public GameObject[] starsEnabled;
	public GameObject[] starsDisabled;
	public Text textScores;
	public Text textTimer;

	[Header("Main Camera")]
	public Camera cameraMain;
	public AudioListener cameraAudioListener;

	private static GameManager _instance;
	/// <summary>
	/// Looked up in the scene on first access and cached after that; other scripts reach this
	/// manager through it.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}

	public void ButtonRestart ()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Game");
		// The object named LANRIDORFlurry must exist in the scene, or the lookup result is null
		// before GetComponent is called.
		GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pSetEventStr ("Restart game");
	}

	public void ButtonNextLevel ()
	{
		Debug.Log( "<color=yellow><b>Уровень " + ( PlayerPrefs.GetInt( "levelCurrent" ) + 1 ).ToString() + " загружен</b></color>" );

		Time.timeScale = 1f;
		// Advances only while below levelMax, so finishing the last level loads that same level
		// again.
		if ( PlayerPrefs.GetInt( "levelCurrent" ) < PlayerPrefs.GetInt( "levelMax" ) ) {
			PlayerPrefs.SetInt( "levelCurrent", PlayerPrefs.GetInt( "levelCurrent" ) + 1 );
		}
		SceneManager.LoadScene( "Game" );
	}

	public void ButtonMainMenu ()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Menu");
		GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pSetEventStr ("Go To MM");
	}
    public void Resp()
    {
        // Invoked two seconds after a revive to put back the "Player" tag that Trybutton swaps to
        // "Legs".
        Instance.Player[Instance.Playercurr].transform.parent.gameObject.tag = "Player";
    }
    /// <summary>
    /// With reward true, it clears the bots of every spawn point, brings the current player back
    /// with the "Legs" tag until Resp runs, and resets lose and losetimer. With reward false, lose
    /// stays set; because isWatchAdsWindow is now true, Update calls Win once losetimer is below
    /// zero.
    /// </summary>
    public void Trybutton(bool reward)
    {
        if (reward)
        {
            cameraMain.GetComponent<SimplePixelizer>().pixelize = 1;
            foreach (var sp in spawns)
            {
                foreach (var b in sp.bots)
                {
                    b.GetComponent<Enemy>().KillBot();
                }
                sp.bots.Clear();
            }
            Destroy(GameObject.Find("PLRED"));
            Instance.Player[Instance.Playercurr].transform.parent.gameObject.SetActive(true);
            Instance.Player[Instance.Playercurr].transform.parent.gameObject.tag = "Legs";
            Invoke("Resp", 2f);
            Instance.lose = false;
            Instance.losetimer = -1;
        }
        // Keeps Update from reopening the offer for this loss; Update sets it back to false on the
        // next frame without a loss.
        Instance.isWatchAdsWindow = true;
        Instance.popupWatch.SetActive(false);
        Time.timeScale = 1f;
    }
	public void ButtonPause ( bool pauseOn )
	{
		if ( pauseOn ) {
			Time.timeScale = 0f;
			popupPause.SetActive( true );
			GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pSetEventStr ("Tap Pause Button");
			// The counter defaults to 0, so the first pause shows it, and then every fourth pause
			// does (counts 0, 4, 8 and so on).
			if ( PlayerPrefs.GetInt( "adspasuecount", 0) % 4 == 0) {
				GBNHZshow.Instance.ShowNow ();
			}
			PlayerPrefs.SetInt ("adspasuecount", PlayerPrefs.GetInt ("adspasuecount") + 1);
		} else {
			Time.timeScale = 1f;
			popupPause.SetActive( false );
			GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pSetEventStr ("Resume Game");
		}
	}

	public void Win ()
	{
		Time.timeScale = 0f;

		int stars = 0;

		moneyText.text = "Your score: " + numberkills.ToString();
		timeText.text = "Your time: " + textTimer.text;
		// Kills plus whole seconds played; for example, 30 kills and 45.7 s give 75, which earns
		// two stars below.
		ScoresOnCurrentLevel = numberkills + (int)Gametimer;
		PlayerPrefs.SetInt( "Score", PlayerPrefs.GetInt( "Score" ) + ScoresOnCurrentLevel );
		ScoresText.text = "+" + ScoresOnCurrentLevel.ToString();
		
		popupWin.SetActive ( true );
		if ( ScoresOnCurrentLevel >= 100 )
		{
			stars = 3;

		}
		else if ( ScoresOnCurrentLevel >= 50 )
		{
			stars = 2;
		}
		else
		{
			stars = 1;
		}
		
		// starsEnabled and starsDisabled each need at least three entries; the first stars entries
		// are lit and the rest show their disabled version.
		for ( int i = 0; i < stars; i++ )
		{
			starsEnabled[i].SetActive ( true );
			starsDisabled[i].SetActive ( false );
		}
		for ( int i = stars; i < 3; i++ )
		{
			starsEnabled[i].SetActive ( false );
			starsDisabled[i].SetActive ( true );
		}

		// Если набрано звезд больше чем записано - записать!
		if ( PlayerPrefs.GetInt( "levelStars" + PlayerPrefs.GetInt( "levelCurrent").ToString() ) < stars )
		{
			PlayerPrefs.SetInt( "levelStars" + PlayerPrefs.GetInt( "levelCurrent" ).ToString(), stars );
		}
		GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pSetEventStr ("Win Level " + PlayerPrefs.GetInt ("levelCurrent"));
		GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pEndTimedEvent ("Time Level " + PlayerPrefs.GetInt ("levelCurrent"));

        // Pushes losetimer far above zero so the Win branch in Update is not taken again after
        // this call.
        losetimer = 1e+16f;
	}

	public void Lose ()
	{
		Time.timeScale = 0f;
		popupLose.SetActive ( true );
	}

	void Awake ()
	{
        // The saved indices select entries of Player and Locations and must lie within those
        // arrays.
        Playercurr = PlayerPrefs.GetInt("Player");
        Locationcurr = PlayerPrefs.GetInt("Location");

		Init.Instance.prefabs.Add(Locations[Locationcurr]);
		ScoresOnCurrentLevel = 0;
		
		// Вычисление размера камеры для сохранения размера мира на разных экранах.
		var size = GetComponent<Canvas>().pixelRect;
		float screenratio = size.width/size.height;
		// Rounded up, then halved with integer division; for example, a width of 1081 gives 540.
		Slide.Instance.halfwidth = Mathf.CeilToInt(size.width)/2;

		// For example, 1920x1080 gives a ratio of 1.78 and 77.7; 16:10 gives 1.6 and 84; 4:3 gives
		// 1.33 and 94.8.
		if (screenratio < 1.65f)
		{
			if(screenratio<1.4f)
				cameraMain.fieldOfView = 94.8f;
			else 
				cameraMain.fieldOfView = 84f;
		}
		else
			cameraMain.fieldOfView = 77.7f;
		
		// Активация игрока
		foreach (var p in Player)
			p.SetActive(false);
		Player[Playercurr].SetActive(true);
		PlayerAnim = Player[Playercurr].GetComponent<Animator>();

        // Checked only once at scene start; later changes to Score do not update the button here.
        if (PlayerPrefs.GetInt("Score") >= respawncost)
        {
            Respawn.interactable = true;
        }
        else
        {
            Respawn.interactable = false;
        }
        
    }
    // Use this for initialization
    void Start()
    {
        this.Respawn.GetComponentInChildren<Text>().text = "Respawn for " + respawncost + " gold";
    }

    // Update is called once per frame
    void Update ()
	{
        // Counts down every frame in scaled time, so it stops moving while timeScale is 0.
        losetimer -= Time.deltaTime;
        respawntext.text = PlayerPrefs.GetInt("Score").ToString() + " gold";
        // The "00.00" format pads and rounds; for example, 5.3 seconds shows as 05.30.
        textTimer.text = Gametimer.ToString("00.00");
        // Raises difficulty by at most one step per frame whenever play time passes ten seconds
        // per step; for example, 2 becomes 3 once Gametimer exceeds 20.
        if (Gametimer > 10 * difficult)
        {
            difficult++;
        }
        if (!lose)
        {
            // A revive keeps the "Legs" tag until Resp restores "Player".
            if (!IsInvoking("Resp"))
            {
                Player[0].transform.parent.tag = "Player";
            }
            isWatchAdsWindow = false;
            Gametimer += Time.deltaTime;
            PlayerPos = cameraMain.WorldToScreenPoint(Player[Playercurr].transform.position);
            // Held at 2 while playing, so after a loss the watch offer waits two seconds of scaled
            // time.
            losetimer2 = 2;
        }
        else
        {
            Player[0].transform.parent.tag = "Legs";
            losetimer2 -= Time.deltaTime;
            // Ends the run with Win once the offer has been answered and losetimer has run out.
            if (losetimer < 0 && isWatchAdsWindow) {
                Win();
            }
            else
            {
                if(!isWatchAdsWindow && losetimer2 < 0)
                {
                    // Freezes the game with the offer open until Trybutton closes it.
                    popupWatch.SetActive(true);
                    Time.timeScale = 0f;
                    
                }
                else
                {
                    Time.timeScale = 1f;
                }
                // Raises pixelize by one per frame up to a cap of 8 while the loss plays out; a
                // rewarded Trybutton sets it back to 1.
                if (cameraMain.GetComponent<SimplePixelizer>().pixelize < 8)
                {
                    cameraMain.GetComponent<SimplePixelizer>().pixelize += 1;
                }
            }
        }
		
	}
    
}
