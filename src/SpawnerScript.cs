/*
 * Runs enemy waves. Start shows a five-second countdown, then StartWave spawns an enemy every half
 * second at a random spawn point while fewer than maxEnemiesAtATime are on the field. Spawning
 * stops once the wave's quota is reached. EnemyAI lowers enemiesLeft and enemiesOnField on each
 * kill, and when enemiesLeft reaches zero after spawning has stopped, Update calls EndWave.
 * EndWave advances the wave, restarts the countdown, and on some waves makes enemies tougher or
 * schedules a boss wave.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpawnerScript : MonoBehaviour {
	
	public Text inBetweenWaveText;
	public Text curWaveText;
	
	public int curWave = 1;
	public int startEnemiesCount = 3;
	public int enemiesLeft;
	public int addPerWave = 2;
	private int timeTillWaveStarts = 5;
	private int countdown = 5;
	public int maxEnemiesAtATime = 10;
	
	private int enemiesSpawned;
	private bool newWave = true;
	
	public GameObject[] enemyPrefabs;
	public GameObject spawnsParent;
	
	[HideInInspector()]
	public bool spawn;
	
	public GameObject[] bosses;
	public AnimationClip bossWaveTextAnimation;
	public Text bossWaveText;
	
	public bool bossWave;
	public int wavesTillBossWave;
	private int wavesTillBossWaveMax = 5;
	private bool bossMade;

	private int wavesTillNextEnemyIncrease = 10;
	
	[HideInInspector()]
	public int enemiesOnField;
	
	private int enemyModifierDamage;
	private int enemyModifierHealth;
	
	// Use this for initialization
	void Start () {
		wavesTillBossWave = wavesTillBossWaveMax;
		// startDecrease ticks once a second for the whole scene but only counts down while
		// countdown is above zero, so EndWave restarts the displayed countdown just by resetting
		// it.
		InvokeRepeating("startDecrease", 1f, 1f);
		Invoke ("StartWave", timeTillWaveStarts);
	}
	
	void startDecrease()
	{
		if(countdown > 0)
		{
			countdown--;
			
			inBetweenWaveText.text = countdown.ToString();
		}
	}
	
	void StartWave()
	{
		// spawner repeats every half second until CheckEnemyCount cancels it.
		InvokeRepeating ("spawner", 0.5f, 0.5f);
		
		if(bossWave)
		{
			StartCoroutine(boss());
		}
	}
	
	void EndWave()
	{
		curWave++;
		
		enemiesLeft = 0;
		enemiesSpawned = 0;
		Invoke("StartWave", timeTillWaveStarts);
		countdown = timeTillWaveStarts;
		// wavesTillBossWave starts at 5, and Update sets bossWave once it reaches 0, so waves 6,
		// 12 and so on are boss waves; after a boss wave it is reset to 5.
		wavesTillBossWave--;
		// This counter starts at 10, so the first upgrade follows wave 10 and later ones come
		// every 5 waves; each adds two allowed enemies, 25 health and 2 damage to enemies spawned
		// afterwards.
		wavesTillNextEnemyIncrease--;
		bossMade = false;
		
		print(wavesTillBossWave.ToString());
		print(wavesTillNextEnemyIncrease.ToString());
		
		if(bossWave)
		{
			bossWave = false;
			wavesTillBossWave = wavesTillBossWaveMax;
		}
		
		if(wavesTillNextEnemyIncrease <= 0)
		{
			print("Upgrade");
			maxEnemiesAtATime += 2;
			enemyModifierHealth += 25;
			enemyModifierDamage += 2;
			
			wavesTillNextEnemyIncrease = 5;
		}
	}
	
	void CheckEnemyCount()
	{
		// Quota is startEnemiesCount plus curWave times addPerWave: with the defaults, wave 1
		// needs 3 + 2 = 5 spawns and wave 3 needs 9.
		if(enemiesSpawned >= startEnemiesCount + (curWave * addPerWave))
		{
			newWave = false;
			CancelInvoke("spawner");
		}
	}
	
	void Update()
	{
		// newWave is false only after the quota has been spawned, so a wave cannot end early;
		// setting it back to true first stops EndWave from running twice.
		if(enemiesLeft <= 0 && newWave == false)
		{
			newWave = true;
			EndWave();
		}
		
		if(countdown <= 0)
		{
			inBetweenWaveText.enabled = false;
		}
		else if (countdown > 0)
		{
			inBetweenWaveText.enabled = true;
			inBetweenWaveText.text = countdown.ToString();	
		}
		
		curWaveText.text = "Wave: " + curWave.ToString();
		
		if(wavesTillBossWave <= 0)
		{
			bossWave = true;
		}
	}
	
	/// <summary>
	/// Shows the boss banner for the length of its animation, then stops the animation and clears
	/// the text.
	/// </summary>
	IEnumerator boss()
	{
		bossWaveText.text = "Boss Wave!";
		bossWaveText.animation.CrossFade(bossWaveTextAnimation.name);
		yield return new WaitForSeconds(bossWaveTextAnimation.length);
		bossWaveText.animation.Stop();
		bossWaveText.text = string.Empty;
	}
	
	void spawner()
	{
		// EnemyAI also rewrites enemiesOnField on each kill from the number of objects still
		// tagged Enemy.
		if(enemiesOnField < maxEnemiesAtATime)
		{
			if(bossWave == false)
			{
				// GetComponentsInChildren includes the parent's own Transform, so spawnsParent
				// itself is also a possible spawn point.
				Transform[] positions = spawnsParent.transform.GetComponentsInChildren<Transform>();
				GameObject enemy = (GameObject)Instantiate(enemyPrefabs[Random.Range(0,enemyPrefabs.Length)],positions[Random.Range(0, positions.Length)].position,Quaternion.identity);
				enemy.gameObject.GetComponent<EnemyAI>().damage += enemyModifierDamage;
				enemy.gameObject.GetComponent<EnemyAI>().maxHealth += enemyModifierHealth;
				enemy.gameObject.GetComponent<EnemyAI>().curHealth += enemyModifierHealth;
				enemiesSpawned++;
				enemiesLeft++;
				enemiesOnField++;
				CheckEnemyCount();
			}

			if(bossWave)
			{
				Transform[] positions = spawnsParent.transform.GetComponentsInChildren<Transform>();
				// The first call of a boss wave makes the boss, counted like any enemy, and
				// because bossMade is now true, that same call also spawns a normal enemy.
				if(bossMade == false)
				{
					print("Boss Not Made");
					Instantiate(bosses[Random.Range(0, bosses.Length)], positions[Random.Range(0, positions.Length)].position, Quaternion.identity);
					bossMade = true;
					enemiesSpawned++;
					enemiesLeft++;
					enemiesOnField++;
					CheckEnemyCount();
				}
			
				if(bossMade)
				{
					GameObject enemy = (GameObject)Instantiate(enemyPrefabs[Random.Range(0,enemyPrefabs.Length)],positions[Random.Range(0, positions.Length)].position,Quaternion.identity);
					enemy.gameObject.GetComponent<EnemyAI>().damage += enemyModifierDamage;
					enemy.gameObject.GetComponent<EnemyAI>().maxHealth += enemyModifierHealth;
					enemy.gameObject.GetComponent<EnemyAI>().curHealth += enemyModifierHealth;
					enemiesSpawned++;
					enemiesLeft++;
					enemiesOnField++;
					CheckEnemyCount();
				}
			}
		}
	}
}
