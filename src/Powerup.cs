/*
 * Pickup that grants double points, instant kill or invincibility to the object tagged Player and
 * announces it on the object tagged PowerUpText. Start finds both by tag and schedules the pickup
 * to disappear after 10 seconds. Activate writes straight into the player's PlayerController
 * fields, resetting the shared timer to 30 ticks and setting deductTime so the player's
 * PowerUpTimer counts it down.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

    public GameObject player;

    public bool doublePoints;
    public bool InstantKill;
    public bool invincibilty;

    public GameObject powerUpText;
    public AnimationClip powerUpTextAnim;

	void Start () {
        powerUpText = GameObject.FindGameObjectWithTag("PowerUpText");
        Destroy(gameObject, 10);
        player = GameObject.FindGameObjectWithTag("Player");
	}


    /// <summary>
    /// Each enabled flag applies on its own, so a pickup with several flags grants them all and the
    /// last message wins; every branch overwrites whatever remains on the shared timer, including a
    /// longer spread-shot timer.
    /// </summary>
    public void Activate()
    {

        if (doublePoints == true)
        {
            player.gameObject.GetComponent<PlayerController>().timer = 30;
            player.gameObject.GetComponent<PlayerController>().deductTime = true;
            player.gameObject.GetComponent<PlayerController>().activateDoublePoints = true;
            powerUpText.gameObject.GetComponent<UnityEngine.UI.Text>().text = string.Empty;

            NewPowerUp("Double Points!");
        }
        if (InstantKill == true)
        {
            player.gameObject.GetComponent<PlayerController>().timer = 30;
            player.gameObject.GetComponent<PlayerController>().deductTime = true;
            player.gameObject.GetComponent<PlayerController>().activateInstantKill = true;
            powerUpText.gameObject.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            NewPowerUp("Instant Kill!");
        }
        if (invincibilty == true)
        {
            player.gameObject.GetComponent<PlayerController>().timer = 30;
            player.gameObject.GetComponent<PlayerController>().deductTime = true;
            player.gameObject.GetComponent<PlayerController>().ActivateInvincibilty = true;
            powerUpText.gameObject.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            NewPowerUp("Invincibility!");
        }
    }
    /// <summary>
    /// Stops the running animation before setting the text so the crossfade plays it again for each
    /// new message.
    /// </summary>
    void NewPowerUp(string text)
    {
        powerUpText.gameObject.animation.Stop();
        powerUpText.gameObject.GetComponent<UnityEngine.UI.Text>().text = text;
        powerUpText.gameObject.animation.CrossFade(powerUpTextAnim.name);
    }
}
