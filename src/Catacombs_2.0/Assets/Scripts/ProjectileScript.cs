/*
 * Holds a bullet's base damage and scales it by the upgrade state each time it is read.
 * ZombieBehaviour reads it on contact, then calls Hit.
 */
using UnityEngine;
//Declares damage and allows upgrades to modify damage
public class ProjectileScript : MonoBehaviour
{
    public float damage;
    public float GetDamage()
    {
        UpgradeScript upgrader = GameObject.Find("UpgradeSystem").GetComponent<UpgradeScript>();
        if (upgrader.instaKill == true)
            return damage * 9999;
        else 
            return damage * upgrader.damageBuff;
    }

    public void Hit() 
	{
		Destroy (gameObject);
	}
}
