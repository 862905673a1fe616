using UnityEngine;
//Because zombies are 2D, I use them to trigger the grinder. Very awkward
public class GrinderScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Destroys any object whose 2D collider enters the trigger, whatever it is.
        Destroy(collider.gameObject);
    }
}
