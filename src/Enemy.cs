/*
 * Controls one enemy. Each frame it moves sideways in a way set by its type. A ghost turns
 * see-through and turns off its collider while ImmortalTime counts down. On a trigger hit with the
 * player's body, the run ends through GameManager. A hit with Legs kills and scores a zombie, but
 * ends the run for saws and ghosts. A hit with BordersDestroy takes the enemy out of its spawn
 * point's bots list.
 */
using UnityEngine;


public class Enemy : MonoBehaviour {


    [SerializeField]
    public enum EnemyType
    {
        Zombie, Saw, Ghost
    }
    public EnemyType eType=EnemyType.Zombie;
	public Color color;
	public Color colorStart;
	public SkinnedMeshRenderer render;
	public BoxCollider boxcol;
	public int speed;
	public bool rotationleft;
	public GameObject ParticleDeath;
	public SpawnPoint sp;
	public float hitpoints;
	public	bool isImmortal;
	public float ImmortalTime;
	void Start () {
		isImmortal =false;
		render = GetComponentInChildren<SkinnedMeshRenderer>();
		// Only ghosts change colour, so only they save their starting colour.
		if(eType == EnemyType.Ghost)
		colorStart=render.material.color;
		boxcol = this.GetComponent<BoxCollider>();
	
	}
	void MoveEnemy () {
		
			

		switch (eType)
		{
			case EnemyType.Zombie:
			{
				if (rotationleft){
					transform.position+= speed*Vector3.left*Time.deltaTime;}
				else {
				transform.position += speed * Vector3.right * Time.deltaTime;}
			}
		break;
			case EnemyType.Saw:
			{
				if (rotationleft){
					// Saws move five times faster. They also spin their second child 8 degrees
					// each frame, turning the way they travel.
					transform.position+= 5*speed*Vector3.left*Time.deltaTime;
					transform.GetChild(1).Rotate(Vector3.back, 8.0f);}
				else {
				transform.position+= 5*speed*Vector3.right*Time.deltaTime;
				transform.GetChild(1).Rotate(Vector3.forward, 8.0f);
				}
			}
			break;
			case EnemyType.Ghost:
			{
				if (rotationleft){
					transform.position+= speed*Vector3.left*Time.deltaTime;
					// Vertical speed is speed/2, which is integer division, so a speed of 3 gives
					// 1. This is multiplied by cos(speed·time), so the ghost bobs up and down
					// along its straight path.
					transform.position+= (speed/2)*Vector3.up*Time.deltaTime*Mathf.Cos(speed*Time.time);
					}
				else {
				transform.position+= speed*Vector3.right*Time.deltaTime;
				transform.position+= (speed/2)*Vector3.up*Time.deltaTime*Mathf.Cos(speed*Time.time);
					}
			}
			break;
		}
	}
	// Update is called once per frame
	void Update () {
		if(eType == EnemyType.Ghost){
		// The ghost stays immortal while ImmortalTime is above zero. It counts down in scaled
		// time.
		if (ImmortalTime <= 0)
		{isImmortal = false;}else
		{isImmortal = true;}

		if (isImmortal){
		ImmortalTime-=Time.deltaTime;
		// Alpha is 0.3 while immortal. Turning off the BoxCollider stops all trigger hits.
		render.material.color = new Color( colorStart.r,colorStart.g,colorStart.b, 0.3f );
		boxcol.enabled=false;
		}
		else
		{render.material.color = colorStart;
		boxcol.enabled=true;
		}}
		MoveEnemy();
	}

    public void KillBot(){
		
		// Makes the death effect in the enemy's own colour and destroys the enemy. The effect is
		// removed after 2 seconds.
		GameObject particle = Instantiate(ParticleDeath, transform.position, transform.rotation);
		particle.GetComponent<ParticleSystem>().startColor = color;
		Destroy(this.gameObject);
		Destroy(particle, 2);
	}
	void OnTriggerEnter(Collider col){
		if (col.CompareTag("Player"))
		{GameManager.Instance.lose=true;
		col.tag="Legs";
		GameManager.Instance.losetimer = 4;
		GameObject particle = Instantiate(ParticleDeath, col.transform.position, col.transform.rotation);
		particle.GetComponent<ParticleSystem>().startColor = Color.red;
		particle.name = "PLRED";
		col.gameObject.SetActive(false);
		Destroy(particle, 2);
		// The body is now tagged "Legs", so the Legs check below must not run for it.
		return;
		}
		if(col.CompareTag("BordersDestroy"))
		{
		// Taking the enemy out of sp.bots before destroying it keeps the list free of destroyed
		// objects.
		sp.bots.Remove(this.gameObject);	
		GameObject particle = Instantiate(ParticleDeath, col.transform.position, col.transform.rotation);
		particle.GetComponent<ParticleSystem>().startColor = Color.red;
		Destroy(this.gameObject);
		Destroy(particle, 2);
		}
		if(col.CompareTag("Legs"))
		{
			if(eType == EnemyType.Zombie)
			{
			sp.bots.Remove(this.gameObject);	
			GameObject particle = Instantiate(ParticleDeath, col.transform.position, col.transform.rotation);
			particle.GetComponent<ParticleSystem>().startColor = color;
			// Only zombies die from a Legs hit. The kill count goes up by one and the score text
			// is rewritten.
			GameManager.Instance.numberkills+=1;
			GameManager.Instance.textScores.text=GameManager.Instance.numberkills.ToString();
			Destroy(this.gameObject);
			Destroy(particle, 2);
			}
			else
			{   GameManager.Instance.lose = true;
			GameManager.Instance.losetimer = 4;
			
			GameObject particle = Instantiate(ParticleDeath, col.transform.position, col.transform.rotation);
			particle.GetComponent<ParticleSystem>().startColor = Color.red;
			col.gameObject.SetActive(false);
			Destroy(particle, 2);
			}

		}
		
	}
	void OnDestroy () {

		// This runs on every destruction, including KillBot and the border. The Die sound plays
		// only if its source is active and enabled.
		if(SoundController.Instance.Die.isActiveAndEnabled)
		SoundController.Instance.Die.Play();
	}

}
