/*
 * Runs the in-game shop: UI buttons call the public methods, and each method checks the points on
 * the ScoreScript found on PointsValue, takes off the price, rewrites the points text and sets a
 * flag or multiplier. ProjectileScript reads damageBuff and instaKill, ZombieBehaviour reads
 * slowDown and instaKill, and GunSwitcher reads weaponUpgrade. The timed effects turn themselves
 * off through Invoke after 10 seconds. Spending lowers only points, not the static score total.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScript : MonoBehaviour
{
    Text scoreText;
    bool damageUpgrade1;
    bool damageUpgrade2;
    bool damageUpgrade3;
    public float damageBuff=1f;
    public bool weaponUpgrade;
    public bool instaKill;
    float instaKillDuration = 10f;
    public bool slowDown;
    float slowDownDuration = 10f;

    public void Start()
    {
        // The three damage tiers unlock in order because tiers 2 and 3 start disabled and each
        // purchase enables the next button. The tier methods do not check the previous tier
        // themselves.
        GameObject.Find("DamageUpgradeButton2").GetComponent<Button>().interactable = false;
        GameObject.Find("DamageUpgradeButton3").GetComponent<Button>().interactable = false;
    }

    public void Update()
    {
		
		        // This is polled every frame, so the repair button follows the 100-point price as
		        // points rise and fall.
		        if (GameObject.Find ("PointsValue").GetComponent<ScoreScript> ().points >= 100) 
		        {
		            GameObject.Find ("RepairButton").GetComponent<Button> ().interactable = true;
		        } 
		        else 
		        {
		            GameObject.Find ("RepairButton").GetComponent<Button> ().interactable = false;
		        }
	}
    
    public void Repair()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        BarricadeScript barricadeStat = GameObject.Find("Sandbags").GetComponent<BarricadeScript>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 100 && barricadeStat.barricadeHealth != 100)
        {
            // Puts the health bar back at a fixed position, which undoes the leftward shifts that
            // ZombieBehaviour.Damage applies on each hit (damage/10 units each).
            GameObject.Find("HealthBar").transform.position = new Vector3(-7.45f, -1.85f, 0);
            barricadeStat.barricadeHealth = 100;
            // points is changed directly here, so the text has to be rewritten in this method,
            // because ScoreScript only refreshes it inside Score.
            scoreScript.points -= 100;
            textBox.text = scoreScript.points.ToString();
        }
       
    }

    
    public void DamageUpgrade()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 300 && damageUpgrade1 == false)
        {
            scoreScript.points -= 300;
            textBox.text = scoreScript.points.ToString();
            // damageBuff goes 1, then 1.5, 2 and 3 across the three tiers, which cost 300, 900 and
            // 1800 points. A base damage of 10 becomes 30 after all three.
            damageBuff += 0.5f;
            damageUpgrade1 = true;
            GameObject.Find("DamageUpgradeButton1").GetComponent<Button>().interactable = false;
            GameObject.Find("DamageUpgradeButton2").GetComponent<Button>().interactable = true;
        }
    }
    public void DamageUpgrade2()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 900 && damageUpgrade2 == false)
        {
            scoreScript.points -= 900;
            textBox.text = scoreScript.points.ToString();
            damageBuff += 0.5f;
            damageUpgrade2 = true;
            GameObject.Find("DamageUpgradeButton2").GetComponent<Button>().interactable = false;
            GameObject.Find("DamageUpgradeButton3").GetComponent<Button>().interactable = true;
        }
    }
    public void DamageUpgrade3()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 1800 && damageUpgrade3 == false)
        {
            scoreScript.points -= 1800;
            textBox.text = scoreScript.points.ToString();
            damageBuff += 1;
            damageUpgrade3 = true;
            GameObject.Find("DamageUpgradeButton3").GetComponent<Button>().interactable = false;
        }
    }

    public void WeaponUpgrade()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 300 && weaponUpgrade == false)
        {
            scoreScript.points -= 300;
            textBox.text = scoreScript.points.ToString();
            // GunSwitcher polls this flag and swaps the pistol for the rifle once.
            weaponUpgrade = true;
            GameObject.Find("WeaponUpgradeButton").GetComponent<Button>().interactable = false;
        }
    }

    public void InstaKill()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 200 && instaKill == false)
        {
            scoreScript.points -= 200;
            textBox.text = scoreScript.points.ToString();
            instaKill = true;
            // The button stays disabled for the 10 seconds, so the effect cannot be bought again
            // until InstaKillShutoff clears the flag and enables the button again.
            Invoke("InstaKillShutoff", instaKillDuration);
            GameObject.Find("InstaKillButton").GetComponent<Button>().interactable = false;
        }
    }
    public void InstaKillShutoff()
    {
        instaKill = false;
        GameObject.Find("InstaKillButton").GetComponent<Button>().interactable = true;
    }

    public void SlowDown()
    {
        Text textBox = GameObject.Find("PointsValue").GetComponent<Text>();
        ScoreScript scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        if (scoreScript.points >= 200 && slowDown == false)
        {
            scoreScript.points -= 200;
            textBox.text = scoreScript.points.ToString();
            slowDown = true;
            // While slowDown is set, ZombieBehaviour forces non-boss zombies to speed 0.5. After
            // the shutoff they return to their per-type speed on the next frame.
            Invoke("SlowDownShutoff", slowDownDuration);
            GameObject.Find("SlowDownButton").GetComponent<Button>().interactable = false;
        }
    }
    public void SlowDownShutoff()
    {
        slowDown = false;
        GameObject.Find("SlowDownButton").GetComponent<Button>().interactable = true;
    }
}
