/*
 * Drives the player in a 2D shooter: each frame Update refreshes the health and points labels,
 * runs the power-up countdown and, while rotate is set, aims at the mouse and fires bullets or
 * grenades. Other scripts steer it through public state: the shop clears rotate to pause input and
 * spends curPoints, and power-up pickups set the activate flags and the timer. PowerUpTimer,
 * called once per removeRate seconds while deductTime is set, counts one shared timer down and
 * ends every active power-up when it reaches zero. takeDamage sends hits through the shield first
 * and, at zero health, freezes time and fills the death screen.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float maxHealth;

    public GameObject bulletPrefab;
    public GameObject grenadePrefab;
    public GameObject bulletSpawn;

    public float fireRate;

    public float speedModifier = 5;
    /// <summary>
    /// Copied onto each fired bullet; each gun upgrade in the shop raises it by 0.5.
    /// </summary>
    public float damage = 25;
    /// <summary>
    /// Holds either "Bullet" or "Grenade"; right-click swaps between the two, and firing compares
    /// it by exact string.
    /// </summary>
    private string curWeapon = "Bullet";

    public UnityEngine.UI.Text healthText;

    public UnityEngine.UI.Text pointsText;

    [HideInInspector]
    public float curHealth;
    [HideInInspector]
    public int curPoints;

    /// <summary>
    /// Gates all aiming and firing in Update; the shop sets it to false while its window is open.
    /// </summary>
    [HideInInspector]
    public bool rotate;

    /// <summary>
    /// Scratch value for AddPoints, left holding the last award after any doubling.
    /// </summary>
    [HideInInspector]
    public int amountToAdd;

    [HideInInspector]
    public bool activateDoublePoints;
    [HideInInspector]
    public bool activateInstantKill;
    [HideInInspector]
    public bool ActivateInvincibilty;
    [HideInInspector]
    public bool activateShield;

    /// <summary>
    /// Points the shield absorbs before it breaks; set back to 100 each time it breaks.
    /// </summary>
    private float shieldHealth = 100;

    /// <summary>
    /// Countdown shared by every timed power-up, in ticks of removeRate seconds: 30 ticks last
    /// about 4.5 seconds and 90 ticks about 13.5.
    /// </summary>
    public int timer = 30;

    /// <summary>
    /// While true, Update calls PowerUpTimer once per removeRate; PowerUpTimer clears it when the
    /// timer runs out.
    /// </summary>
    public bool deductTime;

    private float nextRemove;
    private float removeRate = 0.15f;

    public AudioClip shoot1;

    public UnityEngine.UI.Text powerUpText;

    public UnityEngine.UI.Text grenadeText;
    /// <summary>
    /// Grenades in stock; the shop stops selling them once this reaches 5.
    /// </summary>
    public int grenades;

    private float nextFire;

    public GameObject deathScreen;

    public GameObject explosion;

    public GameObject crosshair;

    private KongregateAPI kongregate = KongregateAPI.Create();

    /// <summary>
    /// Run statistics written to the death screen; wavesSurvived is copied from the spawner every
    /// frame.
    /// </summary>
    int enemysKilled;
    int wavesSurvived;
    int powerUpsPickedUp;

    public UnityEngine.UI.Text enemysKilledText;
    public UnityEngine.UI.Text wavesSurvivedText;
    public UnityEngine.UI.Text powerUpsPickedUpText;

    public SpawnerScript spawner;

    public bool activateSpreadShot;

    void Start()
    {
        // The run starts at full health with 1000 points, enough for one 1000-point shop item.
        curHealth = maxHealth;
        curPoints = 1000;
    }

    void Update()
    {
        // Health is shown rounded to a whole number, green above 25 and red at 25 or below.
        healthText.text = "+"+Mathf.RoundToInt(curHealth);

        if (curHealth > 25)
        {
            healthText.color = Color.green;
        }
        else if (curHealth <= 25)
        {
            healthText.color = Color.red;
        }

        pointsText.text = string.Empty + curPoints;

        wavesSurvived = spawner.curWave;

        // Ticks at most once per removeRate regardless of frame rate; since Time.time stops
        // advancing while timeScale is 0, the countdown also pauses while the shop has time
        // frozen.
        if (deductTime == true)
        {
            if (Time.time > nextRemove)
            {

                nextRemove = Time.time + removeRate;
                PowerUpTimer();
            }
        }

        if (rotate == true)
        {

            if (Input.GetMouseButtonDown(1))
            {
                if (curWeapon == "Bullet")
                {
                    curWeapon = "Grenade";
                }
                else if (curWeapon == "Grenade")
                {
                    curWeapon = "Bullet";
                }
            }
            Screen.showCursor = false;

            // The player's up axis turns toward the mouse world point, and Vector2.Lerp clamps t
            // to 1, so the crosshair sits on the mouse point itself.
            Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.rotation = Quaternion.LookRotation(Vector3.forward, mouseWorldPoint - transform.position);
            crosshair.transform.position = Vector2.Lerp(transform.position, mouseWorldPoint, 2);

            // Holding Fire1 repeats bullets at most once per fireRate seconds; grenades below need
            // a fresh press.
            if (Input.GetButton("Fire1") && Time.time > nextFire && curWeapon == "Bullet")
            {

                Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(shoot1);

                if (activateSpreadShot == false)
                {


                    nextFire = Time.time + fireRate;

                    GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
                    bullet.gameObject.GetComponent<Bullet>().damage = damage;
                    // Only the single-shot path applies instant kill, replacing the damage just
                    // set with 1000000.
                    if (activateInstantKill == true)
                    {
                        bullet.gameObject.GetComponent<Bullet>().damage = 1000000;
                    }
                    // Direction is measured in screen space from the bullet to the cursor and
                    // normalized, so the launch force is 100 whatever the cursor distance.
                    Vector3 bulletScreenPoint = Camera.main.WorldToScreenPoint(bullet.transform.position);

                    Vector3 direction = (Input.mousePosition - bulletScreenPoint).normalized;
                    bullet.rigidbody2D.AddForce(direction * 100);

                    Destroy(bullet.gameObject, 3);
                }

                // Three bullets share the same base force, nudged by -10, 0 and +10 along world y
                // rather than across the aim direction.
                if (activateSpreadShot == true)
                {
                    nextFire = Time.time + fireRate;

                    GameObject bullet = (GameObject)Instantiate(bulletPrefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
                    GameObject bullet2 = (GameObject)Instantiate(bulletPrefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
                    GameObject bullet3 = (GameObject)Instantiate(bulletPrefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
                    bullet.gameObject.GetComponent<Bullet>().damage = damage;
                    bullet2.gameObject.GetComponent<Bullet>().damage = damage;
                    bullet3.gameObject.GetComponent<Bullet>().damage = damage;

                    Vector3 bulletScreenPoint = Camera.main.WorldToScreenPoint(bullet.transform.position);

                    Vector3 direction = (Input.mousePosition - bulletScreenPoint).normalized;
                    bullet.rigidbody2D.AddForce(direction * 100 + new Vector3(0, -10, 0));
                    bullet2.rigidbody2D.AddForce(direction * 100 + new Vector3(0, 0, 0));
                    bullet3.rigidbody2D.AddForce(direction * 100 + new Vector3(0, 10, 0));

                    Destroy(bullet.gameObject, 3);
                    Destroy(bullet2.gameObject, 3);
                    Destroy(bullet3.gameObject, 3);
                }
            }

            // The sound plays before the stock check; with no grenades, return ends this Update
            // early and skips the label refresh below.
            if (Input.GetButtonDown("Fire1") && curWeapon == "Grenade")
            {
                Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(shoot1);
                if (grenades <= 0)
                {
                    return;
                }
                // Grenades launch with force 40 and are removed after 2 seconds.
                GameObject grenade = (GameObject)Instantiate(grenadePrefab, bulletSpawn.transform.position, Quaternion.identity);

                Vector3 grenadeScreenPoint = Camera.main.WorldToScreenPoint(grenade.transform.position);

                Vector3 direction = (Input.mousePosition - grenadeScreenPoint).normalized;
                grenade.rigidbody2D.AddForce(direction * 40);

                Destroy(grenade.gameObject, 2);

                grenades--;
            }

            // The grenade count is shown only while the grenade weapon is selected.
            if (curWeapon == "Grenade")
            {
                grenadeText.gameObject.SetActive(true);
                grenadeText.text = grenades.ToString();
            }
            else if (curWeapon == "Bullet")
            {
                grenadeText.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Ignored while invincible or already dead. With a shield up the hit goes to shieldHealth, and
    /// the hit that breaks the shield also lands in full on health because the flag is read again
    /// after being cleared. Example: shield 100 takes four 30-point hits; the fourth leaves -20,
    /// the shield turns off and resets to 100, and health loses 30.
    /// </summary>
    public void takeDamage(float amount)
    {
        if (ActivateInvincibilty == false && curHealth > 0)
        {
            if (activateShield == true)
            {
                print("Hit Shield");
                shieldHealth -= amount;

                if (shieldHealth <= 0)
                {
                    activateShield = false;
                    shieldHealth = 100;
                    powerUpText.text = string.Empty;
                }
            }
            if (activateShield == false)
            {
                curHealth -= amount;
            }
            // The label is refreshed here because the object is destroyed below and Update will
            // not run again; time is then frozen, the cursor shown and the death screen filled
            // with the run stats.
            if (curHealth <= 0)
            {
                curHealth = 0;
                healthText.text = "+" + Mathf.RoundToInt(curHealth);
                if (curHealth > 25)
                {
                    healthText.color = Color.green;
                }
                else if (curHealth <= 25)
                {
                    healthText.color = Color.red;
                }

                GameObject expl = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(expl.gameObject, 0.3f);
                Time.timeScale = 0;
                Screen.showCursor = true;
                deathScreen.gameObject.SetActive(true);

                // Submits the wave stat through the kongregate object before the labels are
                // written.
                kongregate.SubmitStats("Wave ", wavesSurvived--);

                enemysKilledText.text = "Enemys Killed: " + enemysKilled;
                wavesSurvivedText.text = "Waves Survived: " + wavesSurvived--;
                powerUpsPickedUpText.text = "PowerUps Picked Up: " + powerUpsPickedUp;

                Destroy(gameObject, 0);
            }
        }
    }
    /// <summary>
    /// Gives a 90-tick timer; because the timer is shared, this also extends any other active
    /// power-up, and a later pickup resets it to 30.
    /// </summary>
    public void SpreadShot()
    {
        timer = 90;

        deductTime = true;
        activateSpreadShot = true;
    }

    /// <summary>
    /// Doubles the award while double points is active, so 50 becomes 100, and counts each call as
    /// one enemy killed.
    /// </summary>
    public void AddPoints(int amount)
    {
        amountToAdd = amount;

        if (activateDoublePoints == true)
        {
            amountToAdd = amountToAdd * 2;
        }

        curPoints += amountToAdd;

        enemysKilled++;
    }


    /// <summary>
    /// Decrements once per call and, at zero, ends every active power-up together. Each of the
    /// three announced power-ups clears the label and adds one to powerUpsPickedUp when it ends,
    /// while spread shot is cleared without either; deductTime is cleared last so Update stops
    /// calling here.
    /// </summary>
    public void PowerUpTimer()
    {
        if (timer > 0)
        {
            timer--;

        }
        if (timer <= 0)
        {
            if (activateDoublePoints == true)
            {
                powerUpText.text = string.Empty;
                powerUpsPickedUp++;
                activateDoublePoints = false;
            }
            if (activateInstantKill == true)
            {
                powerUpText.text = string.Empty;
                powerUpsPickedUp++;
                activateInstantKill = false;
            }
            if (ActivateInvincibilty == true)
            {
                powerUpText.text = string.Empty;
                powerUpsPickedUp++;
                ActivateInvincibilty = false;
            }
            if (activateSpreadShot == true)
            {

                activateSpreadShot = false;
            }
            deductTime = false;
        }
    }

}
