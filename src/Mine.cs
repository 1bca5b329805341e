using UnityEngine;

public class Mine : MonoBehaviour {
	
	public GameObject explosion;
	public float damage;
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Enemy")
		{
			// One enemy sets it off, but every tagged enemy within 4 units takes damage, each
			// bringing its own explosion and shake.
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
			
			// Frees a mine slot in the Shop on the main camera once the mine is used.
			Camera.main.gameObject.GetComponent<Shop>().amountOfMines--;
			Destroy(gameObject);
		}
	}
}
