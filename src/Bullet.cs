/*
 * Projectile that passes its damage to an enemy it hits and then destroys itself, or activates and
 * removes a power-up it hits.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public float damage;
	
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Enemy")
		{
			coll.gameObject.SendMessage("takeDamage", damage);
			Destroy (gameObject, 0f);
		}
		if (coll.gameObject.tag == "PowerUp")
		{
			coll.gameObject.SendMessage("Activate");
			Destroy (coll.gameObject,0);
		}
	}
}
