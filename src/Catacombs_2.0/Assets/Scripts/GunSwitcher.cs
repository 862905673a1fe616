using UnityEngine;
//Uses the weaponUpgrade from the Upgrader script to switch out the pistol for the rifle. This is on an empty GameObject that is a parent of both pistol and rifle.
public class GunSwitcher : MonoBehaviour
{
    public GameObject pistol;
    public GameObject rifle;
    bool active;
    void Start()
    {
        rifle.SetActive(false);
    }
    void Update()
    {
        // The active flag makes the swap happen once; after that only the lookup runs each frame.
        if (GameObject.Find("UpgradeSystem").GetComponent<UpgradeScript>().weaponUpgrade == true && active == false)
        {
            rifle.SetActive(true);
            pistol.SetActive(false);
            active = true;
        }
    }
}
