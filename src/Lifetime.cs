using UnityEngine;

public class Lifetime : MonoBehaviour 
{
    public float lifetime;

	//Use this for init
	void Start () 
    {
        // The shot is removed after lifetime seconds even if it hits nothing.
        Destroy(gameObject, lifetime);
	}
	
	//Update every frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Borders"))
        {
            Destroy(gameObject,0);
        }
        if (col.CompareTag("Enemy"))
        {
            // Saw enemies take no damage, and the shot passes through them without being
            // destroyed.
            if (col.GetComponentInChildren<Enemy>().eType != Enemy.EnemyType.Saw)
            {
                float cur = col.GetComponentInChildren<Enemy>().hitpoints;
                cur -= WeaponController.Instance.currentdamage;
                col.GetComponentInChildren<Enemy>().hitpoints = cur;
                // A kill takes the enemy out of its spawner's bots list before destroying it,
                // bumps the score text and leaves a death effect tinted with the enemy's color,
                // which is removed after 2 s. An enemy already out of that list was killed this
                // frame and is not counted again.
                if (cur <= 0 && col.GetComponentInChildren<Enemy>().sp.bots.Contains(col.gameObject))
                {
                    col.GetComponentInChildren<Enemy>().sp.bots.Remove(col.gameObject);
                    GameManager.Instance.numberkills++;
                    GameManager.Instance.textScores.text = (GameManager.Instance.numberkills).ToString();
                    GameObject go = Instantiate(col.GetComponentInChildren<Enemy>().ParticleDeath, col.transform.position, col.transform.rotation);
                    go.GetComponent<ParticleSystem>().startColor = col.GetComponentInChildren<Enemy>().color;
                    Destroy(col.gameObject);
                    Destroy(go, 2);

                }
                else if (col.GetComponentInChildren<Enemy>().eType == Enemy.EnemyType.Ghost)
                {
                    col.GetComponentInChildren<Enemy>().isImmortal = true;
                    col.GetComponentInChildren<Enemy>().ImmortalTime = 3;
                }
                Destroy(this.gameObject);
            }
        }
    }

}
