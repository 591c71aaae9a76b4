/*
 * Holds the music, death and shooting sounds and exposes one shared instance that is looked up in
 * the scene on first access.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	public AudioSource Music;
	public AudioSource Die;
	public AudioSource Shoot;
	
	private static SoundController _instance; 
	public static SoundController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType <SoundController>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		  // Start replaces any inspector assignments with sources found by these clone names.
		  Music      = GameObject.Find("Music(Clone)").GetComponent<AudioSource>();
		  Die        = GameObject.Find("Die(Clone)").GetComponent<AudioSource>();
		  Shoot      = GameObject.Find("Shoot(Clone)").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
