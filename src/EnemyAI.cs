/*
 * Drives one enemy. Each frame it moves toward the object tagged Player until it is within one
 * unit, then hits that player's PlayerController at most once every hitRate seconds. takeDamage is
 * reached from bullets, grenades and mines through SendMessage. When health falls to zero it
 * awards 75 points, updates the SpawnerScript counts, may drop a power-up, plays a sound, shakes
 * the camera and destroys itself.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {
	public float hitRate;
	public float maxHealth;
	public float damage;
	public TextMesh healthText;
	public GameObject explosion;
	public GameObject[] powerups;
	
	private GameObject player;
	private GameObject spawnManager;
	private float nextHit;
	
	[HideInInspector()]
	public float curHealth;
	
	public float speed = 2f;
	public AudioClip hit1;
	
	void Start () {
		curHealth = maxHealth;
		player = GameObject.FindGameObjectWithTag("Player");
		spawnManager = GameObject.FindGameObjectWithTag("spawnManager");
	}
	
	void Update () {
		if(player != null)
		{
			healthText.text = "+" + curHealth;
			if( Vector3.Distance( player.transform.position, transform.position ) > 1 )
			{
				transform.position = Vector2.MoveTowards(transform.position,player.transform.position, speed * Time.deltaTime);
			}
			else
			{
				if(Time.time > nextHit)
				{
					// nextHit holds the earliest time of the next hit: with hitRate 1 and a hit at
					// 10.0 seconds, the next hit can land only after 11.0.
					nextHit = Time.time + hitRate;
					player.transform.GetComponent<PlayerController>().takeDamage(damage);
				}
			}
			// LookRotation with forward as the view axis turns the object's up direction toward
			// the player, which rotates a 2D sprite to face it.
			transform.rotation = Quaternion.LookRotation (Vector3.forward, player.transform.position - transform.position);
		}
	}
	
	public void takeDamage(float amount)
	{
		// An enemy already at 0 health dies this frame; a second hit in that frame changes nothing.
		if(curHealth <= 0)
		{
			return;
		}
		curHealth -= amount;
		if(curHealth <= 0)
		{
			player.gameObject.GetComponent<PlayerController>().AddPoints(75);
			// The count subtracts one because this enemy still carries the Enemy tag until Destroy
			// takes effect at the end of the frame.
			spawnManager.gameObject.GetComponent<SpawnerScript>().enemiesOnField = GameObject.FindGameObjectsWithTag("Enemy").Length - 1;
			spawnManager.gameObject.GetComponent<SpawnerScript>().enemiesLeft--;
			
			if(dropItem())
			{
				// The integer Random.Range excludes its upper bound, so any index of powerups can
				// be picked.
				Instantiate(powerups[Random.Range(0, powerups.Length)], transform.position, transform.rotation);
			}
			Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(hit1);
			Camera.main.gameObject.GetComponent<CameraShake>().Shake();
			GameObject expl = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
			Destroy(expl,0.3f);
			Destroy(gameObject);
		}
	}
	
	public bool dropItem()
	{
		// Random.Range with ints excludes the upper bound, so roll runs 1 to 9 and an item drops on a
		// 1 in 9 chance.
		int roll = Random.Range(1,10);
		
		if(roll == 2)
		{
			return true;
		}
		
		return false;
	}
}
