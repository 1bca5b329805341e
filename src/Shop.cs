/*
 * Runs the in-game shop window, which pauses play while open. Each Update mirrors prices and stock
 * onto the labels, toggles the window on Escape, moves a just-bought turret or mine with the mouse
 * until a left click places it, and then rebinds every button. Purchases deduct from the
 * controller's curPoints and either change the controller directly or spawn a placeable prefab;
 * turret and mine counts are capped, and TurretAI lowers amountOfTurrets when a turret runs dry.
 * Two pages are shown one at a time, switched by the arrow buttons.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

    public bool showWindow;

    public PlayerController controller;

    public GameObject window;

    public GameObject turretPrefab;
    public GameObject minePrefab;

    private bool dragging;
    private GameObject curDraggedObject;

    /// <summary>
    /// Placed turrets, capped at 10; a turret that runs out of ammo subtracts itself.
    /// </summary>
    [HideInInspector]
    public int amountOfTurrets;
    [HideInInspector]
    public int amountOfMines;
    [HideInInspector]
    public int amountOfFlameThrowers;

	public UnityEngine.UI.Button turret;
    public UnityEngine.UI.Button flamethrower;
    public UnityEngine.UI.Button UpgradeGuns;
    public UnityEngine.UI.Button UpgradeHealth;
    public UnityEngine.UI.Button BuyShield;
    public UnityEngine.UI.Button leftButton;
    public UnityEngine.UI.Button rightButton;
    public UnityEngine.UI.Button upgradeTurrets;
    public UnityEngine.UI.Button upgradeMines;
    public UnityEngine.UI.Button upgradeShield;
    public UnityEngine.UI.Button BuyGrenades;
    public UnityEngine.UI.Button minesButton;

    public UnityEngine.UI.Button vortexButton;
    public UnityEngine.UI.Button spreadShotButton;
    public UnityEngine.UI.Button refillHealthButton;
    public UnityEngine.UI.Text maxHealthText;

    public UnityEngine.UI.Text upgradeGunText;

    /// <summary>
    /// Starts at 250 and grows by 125 per purchase: 250, 375, 500.
    /// </summary>
    private int upgradeGunsCost = 250;

    public UnityEngine.UI.Text turretsText;
    public UnityEngine.UI.Text minesText;

    public UnityEngine.UI.Text shieldsText;

    public UnityEngine.UI.Text grenadesText;

    /// <summary>
    /// Starts at 100 and grows by 150 per purchase: 100, 250, 400.
    /// </summary>
    private int upgradeMaxHealthCost = 100;

    /// <summary>
    /// Copy of controller.grenades refreshed at the top of each Update, used for the label and the
    /// purchase cap of 5.
    /// </summary>
    private int amountOfGrenades = 5;


    private string curMenu = "Page1";
    public GameObject page1;
    public GameObject page2;

	void Start () {
	
	}
	
	void Update () {

        amountOfGrenades = controller.grenades;

        maxHealthText.text = "Cost: " + upgradeMaxHealthCost;

        upgradeGunText.text = "Cost: " + upgradeGunsCost;

        turretsText.text = "Cost: 1000\n" + amountOfTurrets + "/10";
        minesText.text = "Cost: 1000\n" + amountOfMines + "/5";

        if (controller.activateShield == true)
        {
            shieldsText.text = "Cost: 500\n1/1";
        }
        else if (controller.activateShield == false)
        {
            shieldsText.text = "Cost: 500\n0/1";
        }


        grenadesText.text = "Cost: 500\n" + amountOfGrenades + "/5";

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            showWindow = !showWindow;
        }
        // While placing, the object follows the cursor 25 pixels to its left at a depth of 10 from
        // the camera, and the window stays hidden; a left click drops it and reopens the window.
        if (dragging == true)
        {
            Vector3 mousePos = new Vector3(Input.mousePosition.x - 25, Input.mousePosition.y, 10);
            Screen.showCursor = true;
            curDraggedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePos);
            window.gameObject.SetActive(false);
            if (Input.GetMouseButtonDown(0))
            {
                dragging = false;
                showWindow = true;
            }
        }
        // The open window freezes time and clears rotate so the player neither aims nor fires.
        // While dragging with showWindow still true, neither branch changes timeScale, so play
        // stays frozen during placement.
        if (showWindow == true)
        {
            if (dragging == false)
            {
                Time.timeScale = 0;
                Screen.showCursor = true;
                window.gameObject.SetActive(true);
                controller.rotate = false;
            }
        }
        else
        {
            Time.timeScale = 1;
            Screen.showCursor = false;
            window.gameObject.SetActive(false);
            controller.rotate = true;
        }

        // Listeners are cleared and re-added every frame, so each button keeps exactly one
        // handler.
        turret.onClick.RemoveAllListeners();
        turret.onClick.AddListener(() =>
        {
            // A turret costs 1000 and spawns at the prefab's own position, then follows the mouse
            // through dragging.
            if (controller.curPoints >= 1000 && amountOfTurrets < 10)
            {
                controller.curPoints -= 1000;
                GameObject newTurret = (GameObject)Instantiate(turretPrefab);
                curDraggedObject = newTurret;
                dragging = true;
                amountOfTurrets++;
            }
        });

        flamethrower.onClick.RemoveAllListeners();
        flamethrower.onClick.AddListener(() =>
        {
            // A flamethrower only charges 2000 points and counts up to 10; nothing is spawned
            // here.
            if (controller.curPoints >= 2000 && amountOfFlameThrowers < 10)
            {
                controller.curPoints -= 2000;
                amountOfFlameThrowers++;
            }
        });

        UpgradeGuns.onClick.RemoveAllListeners();
        UpgradeGuns.onClick.AddListener(() =>
        {
            // Each upgrade adds 0.5 to the damage given to bullets fired afterwards.
            if (controller.curPoints >= upgradeGunsCost)
            {
                controller.curPoints -= upgradeGunsCost;
                controller.damage += 0.5f;
                upgradeGunsCost += 125;
            }
        });

        UpgradeHealth.onClick.RemoveAllListeners();
        UpgradeHealth.onClick.AddListener(() =>
        {
            if (controller.curPoints >= upgradeMaxHealthCost)
            {
                controller.curPoints -= upgradeMaxHealthCost;
                // A player at full health rises with the cap and stays full; otherwise only the
                // cap grows by 5.
                if (controller.curHealth == controller.maxHealth)
                {
                    controller.curHealth += 5;
                }
                controller.maxHealth += 5;
                upgradeMaxHealthCost += 150;
            }
        });

        BuyShield.onClick.RemoveAllListeners();
        BuyShield.onClick.AddListener(() =>
        {
            // The shield costs 500 and only one can be held; takeDamage turns it off again when it
            // breaks.
            if (controller.curPoints >= 500 && controller.activateShield == false)
            {
                controller.curPoints -= 500;
                controller.activateShield = true;
            }
        });

        BuyGrenades.onClick.RemoveAllListeners();
        BuyGrenades.onClick.AddListener(() =>
        {
            if (controller.curPoints >= 500 && amountOfGrenades < 5)
            {
                controller.curPoints -= 500;
                controller.grenades++;
            }
        });

       refillHealthButton.onClick.RemoveAllListeners();
       refillHealthButton.onClick.AddListener(() =>
       {
           // The refill is allowed only below maxHealth.
           if (controller.curPoints >= 1000 && controller.curHealth < controller.maxHealth)
           {
               controller.curPoints -= 1000;
               controller.curHealth = controller.maxHealth;
           }
       });

       spreadShotButton.onClick.RemoveAllListeners();
       spreadShotButton.onClick.AddListener(() =>
       {
           // Spread shot has no cap; buying it again restarts its 90-tick timer.
           if (controller.curPoints >= 750)
           {
               controller.curPoints -= 750;
               controller.SpreadShot();
           
           }
       });

        minesButton.onClick.RemoveAllListeners();
        minesButton.onClick.AddListener(() =>
        {
            // Mines cost 1000 each, with at most 5 placed.
            if (controller.curPoints >= 1000 && amountOfMines < 5)
            {
                controller.curPoints -= 1000;
                GameObject mine = (GameObject) Instantiate(minePrefab);
                curDraggedObject = mine;
                dragging = true;
                amountOfMines++;
            }
        });

        rightButton.onClick.RemoveAllListeners();
        // Both arrows flip between the two pages, so direction does not matter.
        rightButton.onClick.AddListener(() =>
        {
            if (curMenu == "Page1")
            {
                curMenu = "Page2";
            }
            else if (curMenu == "Page2")
            {
                curMenu = "Page1";
            }
        });

        leftButton.onClick.RemoveAllListeners();
        leftButton.onClick.AddListener(() =>
        {

            if (curMenu == "Page1")
            {
                curMenu = "Page2";
            }
            else if (curMenu == "Page2")
            {
                curMenu = "Page1";
            }
        });

        // Page visibility follows curMenu every frame.
        if (curMenu == "Page1")
        {
            page1.gameObject.SetActive(true);
            page2.gameObject.SetActive(false);

        }

        if (curMenu == "Page2")
        {
            page1.gameObject.SetActive(false);
            page2.gameObject.SetActive(true);
        }
	}
}
