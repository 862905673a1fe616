using UnityEngine;
//Very simple. Spawns a different zombie, allowing the use of three different spawners in the scene for all 3 zombies. 
//Controlled difficulty scaling is made using a surprisingly simple set of invokes and methods. Difficulty scaling is handled within this script.
using UnityEngine.SceneManagement;

public class SpawnerScript : MonoBehaviour
{
    public GameObject zombiePrefab;
    public float spawnStartDelay;
    public float spawnDelayMin;
    public float spawnDelayMax;
    void Start()
    {
        // Each step from 60 to 300 seconds halves both delays; 8 to 16 seconds ends at 0.25 to 0.5
        // after all five.
        Invoke("Spawn", spawnStartDelay);
        Invoke("Hard", 60);
        Invoke("VeryHard", 120);
        Invoke("Insane", 180);
        Invoke("Nightmare", 240);
        Invoke("UltraNightmare", 300);
        if (SceneManager.GetActiveScene().name != "Endless")
        {
            // Boss runs at 180 seconds alongside Insane, which switches the named spawners off in
            // stage scenes.
            Invoke("Boss", 180);
        }
    }

    void Hard()
    {
        spawnDelayMin = spawnDelayMin / 2;
        spawnDelayMax = spawnDelayMax / 2;
        Debug.Log("Hard");
    }
    void VeryHard()
    {
        spawnDelayMin = spawnDelayMin / 2;
        spawnDelayMax = spawnDelayMax / 2;
        Debug.Log("VeryHard");
    }
    void Insane()
    {
        if (SceneManager.GetActiveScene().name != "Endless")
        {
            GameObject.Find("Spawner").SetActive(false);
            GameObject.Find("FastSpawner").SetActive(false);
            GameObject.Find("BigSpawner").SetActive(false);
        }
        spawnDelayMin = spawnDelayMin / 2;
        spawnDelayMax = spawnDelayMax / 2;
        Debug.Log("Insane");
    }
    void Nightmare()
    {
        spawnDelayMin = spawnDelayMin / 2;
        spawnDelayMax = spawnDelayMax / 2;
        Debug.Log("Nightmare");
    }
    void UltraNightmare()
    {
        spawnDelayMin = spawnDelayMin / 2;
        spawnDelayMax = spawnDelayMax / 2;
        Debug.Log("UltraNightmare");
    }
    void Spawn()
    { 
        // Each spawn schedules the next, so delay changes take effect from the following spawn.
        Instantiate(zombiePrefab, gameObject.transform.position, Quaternion.identity);
        Invoke("Spawn", Random.Range(spawnDelayMin, spawnDelayMax));
    }

    void Boss()
    {
        // A 999 second delay keeps this spawner from producing again for a long time.
        spawnDelayMin = 999;
        spawnDelayMax = 999;
    }
}
