/*
 * Turret that aims at and shoots any object tagged Enemy inside its trigger, spending one ammo per
 * shot. Update shows the remaining ammo and, once it reaches zero, lowers the Shop count on the
 * main camera and destroys the turret, freeing a slot for another purchase.
 */
using UnityEngine;

public class TurretAI : MonoBehaviour {

    public GameObject bulletSpawn;

    public GameObject bullet;

    public int ammo = 200;
    public int damage = 10;
    public float fireRate;
    private float nextFire;

    public TextMesh ammoText;

	void Start () {
	
	}
	

	void Update () {

        ammoText.text = ammo.ToString();

        if (ammo <= 0)
        {
            Camera.main.GetComponent<Shop>().amountOfTurrets--;
            Destroy(gameObject, 0);
        }
	}

    /// <summary>
    /// Runs for each enemy collider in the trigger every physics step, so several enemies share one
    /// fire-rate cooldown and the turret turns toward each in turn.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {

            if (coll.gameObject != null)
            {
                Vector3 diff = coll.gameObject.transform.position - transform.position;
                float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

                Quaternion rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
                // Slerp with a factor of deltaTime times 5 eases the turn instead of snapping.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5);

                if (Time.time > nextFire)
                {
                    nextFire = Time.time + fireRate;

                    GameObject newBullet = (GameObject)Instantiate(bullet, bulletSpawn.transform.position, Quaternion.identity);
                    newBullet.gameObject.GetComponent<Bullet>().damage = damage;
                    // diff is not normalized, so a target twice as far away launches the bullet
                    // twice as hard.
                    newBullet.rigidbody2D.AddForce(diff * 100);

                    Destroy(newBullet.gameObject, 3);

                    ammo--;
                }
            }
        }
    }
}
