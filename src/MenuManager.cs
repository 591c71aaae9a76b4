/*
 * Drives the main menu. On Awake it fills in PlayerPrefs defaults, unlocks levels from the stars
 * already earned, builds one LevelButton per level and applies the sound setting. btnStart goes
 * straight into the Game scene when there is only one level; otherwise it shows the level list,
 * whose buttons and btnLevel set levelCurrent before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager: MonoBehaviour
{
	[Header("GUI")]
	public GameObject popupMainMenu;
	public GameObject popupLevels;
	public GameObject textLoading;
	public GameObject textLoadingLevel;

	[Header("Buttons Select Level")]
	public GameObject panelLevels;
	public GameObject levelButton;
	public LevelButton[] levelButtons;

	[Header("Game Parameters")]
	public int LevelMax = 6;

	[Header("Main Camera")]
	public Camera cameraMain;
	public AudioListener cameraAudioListener;

	private float ftimer;
	
	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}

	public void btnQuit ()
	{
		Application.Quit();
	}
	
	public void btnStart ()
	{
		Time.timeScale = 1f;
		if ( PlayerPrefs.GetInt( "levelMax" ) == 1)
		{
			PlayerPrefs.SetInt( "levelCurrent", 1 );
			textLoading.SetActive( true );
			SceneManager.LoadScene( "Game" );
			GameObject.Find ("LANRIDORFlurry").GetComponent <LANRIDORFlurry> ().pSetEventStr ("Tap Play Game");
		}
		else
		{
			popupMainMenu.SetActive( false );
			popupLevels.SetActive( true );
		}
	}
	
	public void btnLevel ( int n )
	{
		Debug.Log( "<color=yellow><b>Уровень " + n.ToString() + " загружен</b></color>" );
		Time.timeScale = 1f;
		PlayerPrefs.SetInt( "levelCurrent", n );
		textLoadingLevel.SetActive( true );
		SceneManager.LoadScene( "Game" );
	}

	/// <summary>
	/// Загрузка настроек
	/// </summary>
	public void PlayerPrefsLoad ()
	{
		// Written on every menu start, so btnStart and ButtonNextLevel in GameManager read the
		// current inspector value.
		PlayerPrefs.SetInt( "levelMax", LevelMax );
		
		if ( !PlayerPrefs.HasKey("sound") ) {
			PlayerPrefs.SetInt( "sound", 1);
		}

		if ( !PlayerPrefs.HasKey( "scores" ) )
        {
			PlayerPrefs.SetInt( "scores", 0 );
		}
		if ( !PlayerPrefs.HasKey( "levelCurrent" ) ) {
			PlayerPrefs.SetInt( "levelCurrent", 0 );
		}
		// Set to 0 before the loop so level 1 starts open with no stars, while other missing
		// levels become -1 (locked).
		if ( !PlayerPrefs.HasKey( "levelStars1" ) ) {
			PlayerPrefs.SetInt( "levelStars1", 0 );
		}
		
		for ( int i = 1; i <= LevelMax; i++ )
		{
			if ( !PlayerPrefs.HasKey( "levelStars" + i.ToString() ) )
			{
				PlayerPrefs.SetInt( "levelStars" + i.ToString(), -1 );
			}
			// Если уровень не последний
			else if ( PlayerPrefs.GetInt( "levelStars" + i.ToString() ) > 0 && i != PlayerPrefs.GetInt( "levelMax" ) )
			{
				if ( PlayerPrefs.GetInt( "levelStars" + ( i + 1 ).ToString() ) == -1 )
				{
					PlayerPrefs.SetInt( "levelStars" + ( i + 1 ).ToString(), 0 );
				}
			}
		}

		// Create Levels Buttons
		if ( LevelMax != 1 ) {

			// The button object already in the panel becomes level 1; clones for levels 2 to
			// LevelMax are parented to the panel and stored at their number minus one.
			levelButtons = new LevelButton[LevelMax];
			levelButtons[0] = levelButton.GetComponent <LevelButton>();
			for ( int i = 2; i <= LevelMax; i++ ) {
				GameObject go = Instantiate( levelButton );
				go.transform.parent = panelLevels.transform;
				go.name = "btnLevel" + i.ToString();
				go.GetComponent <LevelButton>().levelNumber = i;
				go.GetComponent <LevelButton>().textLevelNumber.text = i.ToString();
				// Reset after reparenting, because setting the parent keeps the world scale and so
				// can change the clone's local scale.
				go.transform.localScale = new Vector3( 1f, 1f, 1f );
				levelButtons[i - 1] = go.GetComponent <LevelButton>();
			}
			
			LoadLevelButtons();
		}
		// Audio is heard only when the saved sound value is exactly 1.
		cameraAudioListener.enabled = PlayerPrefs.GetInt( "sound" ) == 1;
	}

	/// <summary>
	/// Загрузка количества звезд для всех кнопок
	/// </summary>
	public void LoadLevelButtons ()
	{
		for ( int i = 0; i < LevelMax; i++ ) {
			levelButtons[i].SetStars( PlayerPrefs.GetInt( "levelStars" + ( i + 1 ).ToString() ) );
		}
	}
	
	void Awake ()
	{
		PlayerPrefsLoad();
	}

	void Update () {
		// Unscaled time keeps counting even while timeScale is 0.
		ftimer += Time.unscaledDeltaTime;
	}
}
