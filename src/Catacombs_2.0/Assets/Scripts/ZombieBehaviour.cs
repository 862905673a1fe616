/*
 * Drives one zombie: it walks left until it passes a random stop point, then plays its attack and
 * damages the barricade once a second. Bullets that enter its trigger lower its health, and at
 * zero it plays a death animation, awards points and is destroyed five seconds later; a boss death
 * loads StageWin. The clone name tells the zombie's type and picks its animations, speed, score
 * and boss rules. Speed is set again every frame from the upgrade system's slowDown flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZombieBehaviour : MonoBehaviour
{
    float destination = -6;
    public float health;
    public float speed;
    public float damage;
    public int scoreValue;
    float destinationRand;
    ScoreScript scoreScript;
    bool active;
    bool dead;

    void Start()
    {
        scoreScript = GameObject.Find("PointsValue").GetComponent<ScoreScript>();
        // The stop point lies between -6.5 and -6, so zombies halt in a staggered line instead of
        // stacking at one x.
        destinationRand = Random.Range(destination - 0.5f, destination);

        if(this.gameObject.name == "BossZombie(Clone)")
        {
            if(SceneManager.GetActiveScene().name == "Stage2")
            {
                // Boss health is doubled on Stage2 and tripled on Stage3, so an inspector value of
                // 100 becomes 200 or 300.
                health = health * 2;
            }
        }
        if(this.gameObject.name == "BossZombie(Clone)")
        {
            if (SceneManager.GetActiveScene().name == "Stage3")
            {
                health = health * 3;
            }
        }
    }

    void Update()
    {
        if (dead == false)
        {
            if (gameObject.transform.position.x >= destinationRand)
            {
                transform.position = transform.position + Vector3.left * speed * Time.deltaTime;
                if (this.gameObject.name == "Zombie(Clone)")
                {
                    GetComponent<Animator>().Play("ZombieRun");
                }
                if (this.gameObject.name == "FastZombie(Clone)")
                {
                    GetComponent<Animator>().Play("FastZombieRun");
                }
                if (this.gameObject.name == "BigZombie(Clone)")
                {
                    GetComponent<Animator>().Play("BigZombieRun");
                }
                if (this.gameObject.name == "BossZombie(Clone)")
                {
                    GetComponent<Animator>().Play("BigZombieRun");
                }
            }
            else if (active == false)
            {
                if (this.gameObject.name == "Zombie(Clone)")
                {
                    GetComponent<Animator>().Play("ZombieAttack");
                }
                if (this.gameObject.name == "FastZombie(Clone)")
                {
                    GetComponent<Animator>().Play("FastZombieAttack");
                }
                if (this.gameObject.name == "BigZombie(Clone)")
                {
                    GetComponent<Animator>().Play("BigZombieAttack");
                }
                if (this.gameObject.name == "BossZombie(Clone)")
                {
                    GetComponent<Animator>().Play("BigZombieAttack");
                }
                // The active flag keeps this branch to one pass, so only one repeating Damage call
                // is started, and its first call comes after 0.5 seconds.
                InvokeRepeating("Damage", 0.5f, 1f);
                active = true;
            }
        }

        // Speed is set again every frame, which overrides the inspector speeds of normal, fast and
        // big zombies. The boss keeps its own speed and ignores slowDown.
        if (GameObject.Find("UpgradeSystem").GetComponent<UpgradeScript>().slowDown == true && this.gameObject.name != "BossZombie(Clone)")
            speed = 0.5f;
        else
        {
            if (this.gameObject.name == "Zombie(Clone)")
            {
                speed = 2f;
            }
            else if (this.gameObject.name == "FastZombie(Clone)")
            {
                speed = 5f;
            }
            else if (this.gameObject.name == "BigZombie(Clone)")
            {
                speed = 0.5f;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        ProjectileScript projectile = collider.gameObject.GetComponent<ProjectileScript>();
        UpgradeScript upgrader = GameObject.Find("UpgradeSystem").GetComponent<UpgradeScript>();
        if (projectile)
        {
            // Under instaKill a boss takes a flat 60 per hit instead of the multiplied damage, so
            // a boss with 300 health needs 5 hits.
            if (this.gameObject.name == "BossZombie(Clone)" && upgrader.instaKill == true)
            {
                health -= 60;
            }
            else
            { 
                health -= projectile.GetDamage();
            }
            projectile.Hit();
            if (health <= 0)
            {
                Die();
            }
        }
    }

    void Damage()
    {
        // The repeating invoke keeps running after death, and this check stops a dead zombie from
        // damaging the barricade.
        if (dead == false)
        {
            GameObject.Find("Sandbags").GetComponent<BarricadeScript>().barricadeHealth -= damage;
            // The health bar slides left by damage/10 world units, so a damage of 10 moves it 1
            // unit. UpgradeScript.Repair puts it back.
            GameObject.Find("HealthBar").transform.position -= Vector3.right * damage / 10;
        }
    }
    
    void Die()
    {
        dead = true;
        // Turning off the collider stops later bullets from hitting the zombie or calling Die
        // again.
        gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
        if (this.gameObject.name == "Zombie(Clone)")
        {
            GetComponent<Animator>().Play("ZombieDeath");
        }
        if (this.gameObject.name == "FastZombie(Clone)")
        {
            GetComponent<Animator>().Play("FastZombieDeath");
        }
        if (this.gameObject.name == "BigZombie(Clone)")
        {
            GetComponent<Animator>().Play("BigZombieDeath");
        }
        if (this.gameObject.name == "BossZombie(Clone)")
        {
            GetComponent<Animator>().Play("BigZombieDeath");
        }
        // Any kill under instaKill is worth 5. Otherwise normal, fast and big zombies give 10, 5
        // and 20, and the boss keeps its inspector scoreValue.
        if (GameObject.Find("UpgradeSystem").GetComponent<UpgradeScript>().instaKill == true)
        {
            scoreValue = 5;
        }
        else if (this.gameObject.name == "Zombie(Clone)")
        {
            scoreValue = 10;
        }
        else if (this.gameObject.name == "FastZombie(Clone)")
        {
            scoreValue = 5;
        }
        else if (this.gameObject.name == "BigZombie(Clone)")
        {
            scoreValue = 20;
        }
        scoreScript.Score(scoreValue);
        // The five-second wait lets the death animation play before the object is removed.
        Invoke("Destroy", 5.0f);
    }

    void Destroy()
    {
        Destroy(this.gameObject);
        // Object.Destroy removes the object at the end of the frame, so its name can still be
        // checked here.
        if (this.gameObject.name == "BossZombie(Clone)")
        {
            SceneManager.LoadScene("StageWin");
        }
    }
}
