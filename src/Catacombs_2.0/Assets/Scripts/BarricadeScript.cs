using UnityEngine;
using UnityEngine.SceneManagement;
//Uses Unity's scene system to reload the scene or load a new scene on barricade death
public class BarricadeScript : MonoBehaviour
{
    public float barricadeHealth;
    void Update()
    {
        // Checked every frame, so the barricade dies as soon as zombie damage brings its health to
        // zero or below.
        if (barricadeHealth <= 0)
        {
            Die();
        }
    }
    void Die()

    {
        LevelManager manager = GameObject.Find("LevelManager").GetComponent<LevelManager> ();
        // Endless mode has its own game over scene; every other scene goes to the stage version.
        if (SceneManager.GetActiveScene().name != "Endless")
        {
            manager.LoadLevel ("StageGameOver");
        } 
        else
            manager.LoadLevel ("GameOver");
    }
}
