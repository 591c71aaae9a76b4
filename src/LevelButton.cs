/*
 * A level-select button: LoadLevel stores its number as the current level and opens the Game
 * scene, and SetStars shows the button as locked or as opened with its earned stars.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
	public int levelNumber;
	public Text textLevelNumber;
	public Sprite spriteButtonOpened;
	public Sprite spriteButtonLocked;
	public GameObject[] starsOpened;
	public GameObject[] starsLocked;

	public void LoadLevel ()
	{
		Time.timeScale = 1f;
		PlayerPrefs.SetInt( "levelCurrent", levelNumber );
        Debug.Log("<color=yellow><b>Уровень " + levelNumber.ToString() + " загружен</b></color>");
		SceneManager.LoadScene( "Game" );
	}

	/// <summary>
	/// n is -1 for a locked level, or 0 to 3 for the stars earned; both star arrays need at least
	/// three entries.
	/// </summary>
	public void SetStars ( int n )
	{
		// Уровень закрыт.
		if ( n == -1 ) {
			GetComponent <Image>().sprite = spriteButtonLocked;
			for ( int i = 0; i < 3; i++ ) {
				starsOpened[i].SetActive( false );
				starsLocked[i].SetActive( false );
			}
			// disable button
			GetComponent <Button>().enabled = false;

			textLevelNumber.text = string.Empty;
		}
		else {
			GetComponent <Image>().sprite = spriteButtonOpened;
			// Only the first n locked placeholders are hidden; the others keep whatever state they
			// already had.
			for ( int i = 0; i <= n - 1; i++ ) {
				starsLocked[i].SetActive( false );
			}
			for ( int i = 0; i < n; i++ ) {
				starsOpened[i].SetActive( true );
			}
			for ( int i = n; i < 3; i++ ) {
				starsOpened[i].SetActive( false );
			}
			textLevelNumber.text = levelNumber.ToString();
		}
	}
}
