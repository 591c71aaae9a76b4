/*
 * Spawns enemy bots at this object's position on a timer, with a cap and a spawn chance that both
 * grow with the game difficulty. Each bot gets its facing, speed, extra hit points and a reference
 * back to this spawner, and more bot types join the random pool over time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class SpawnPoint : MonoBehaviour {
	 public enum Rotation{
		IsLeft,IsRight
	}
	public Rotation Rotations;

	
	public GameObject botsPrefabGhost;
	public GameObject botsPrefabSaw;
	public int check;
	public List<GameObject> botsPrefab;
	public  List<GameObject> bots;
	public int startmaxbot;
	public int maxbot;
	public int persent;
	public int startpersent;
	public float waittime;
	public float timer;
	
	void Start(){
		if (SceneManager.GetActiveScene().buildIndex == 0) {
			Destroy (this);
		}
		// The two delayed calls unlock the ghost after 20 seconds and the saw after 40.
		Invoke ("getnewbots", 20f);
		Invoke ("getnewbots", 40f);

	}

	void getnewbots(){
		if (check == 0) {
			botsPrefab.Add(botsPrefabGhost);
			check++;
		}
		else if (check == 1) {
			botsPrefab.Add(botsPrefabSaw);
		}

	}
	// Update is called once per frame
	void Update () {

	
		timer -= Time.deltaTime;
		maxbot = startmaxbot + GameManager.Instance.difficult;
		// With startpersent 30 and difficulty 2, each attempt has a 40 percent chance.
		persent = startpersent + GameManager.Instance.difficult*5;
		if ((bots.Count< maxbot)&&timer < 0){

			if (Random.RandomRange(0, 100)<persent){

				GameObject bot = Instantiate (botsPrefab [Random.RandomRange (0, botsPrefab.Count)],
				                transform.position, transform.rotation);
				// A spawner set to face right makes its bots rotate left.
				if (Rotations != Rotation.IsLeft){

					bot.GetComponentInChildren<Enemy>().rotationleft =true;
				} else {
					bot.GetComponentInChildren<Enemy>().rotationleft =false;
					}
				// The integer overload excludes the top value, so speed is 2 or 3.
				bot.GetComponentInChildren<Enemy>().speed = Random.RandomRange(2, 4);
				bot.GetComponentInChildren<Enemy>().hitpoints += GameManager.Instance.difficult*5;
				bot.GetComponentInChildren<Enemy>().sp = this;
				bots.Add (bot);

			}
			// The wait restarts after every attempt below the cap, even when the roll fails.
			timer =waittime;
		}
	}

}
