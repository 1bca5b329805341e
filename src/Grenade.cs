/*
 * When it hits an enemy, sends takeDamage to every enemy collider within 4 units, with an
 * explosion and a camera shake for each one, then destroys itself. When it hits a power-up, it
 * activates and removes that power-up instead.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
	
	public GameObject explosion;
	public float damage;
	
	void Start () {
	
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Enemy")
		{
			Collider2D[] cols = Physics2D.OverlapCircleAll (new Vector2 (transform.position.x, transform.position.y), 4f);
			foreach( Collider2D c in cols)
			{
				if(c.gameObject.tag == "Enemy")
				{
					c.gameObject.SendMessage("takeDamage", damage);
					GameObject expl = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
					Destroy (expl, 0.3f);
					Camera.main.gameObject.GetComponent<CameraShake>().Shake();
				}
			}
			Destroy (gameObject, 0f);
		}
		if (coll.gameObject.tag == "PowerUp")
		{
			coll.gameObject.SendMessage("Activate");
			Destroy (coll.gameObject,0);
		}
	}
}
