/*
 * Aims and fires like the pistol, but GetKey keeps firing while the button is held. A held button
 * gives one shot every 0.2 seconds, when the Delay invoke clears the flag, and each bullet sprite
 * stays hidden for 0.04 seconds.
 */
using UnityEngine;

public class RifleScript : MonoBehaviour
{
    bool delay;
    public GameObject projectile;
    GameObject bullet;
    public AudioClip gunshot;
    void Update()
    {
        Vector2 positionOnScreen = Camera.main.WorldToViewportPoint(transform.position);
        Vector2 mouseOnScreen = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        float angle = AngleBetweenTwoPoints(positionOnScreen, mouseOnScreen);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        if (Input.GetKey(KeyCode.Mouse0) && delay == false)
        {
            bullet = Instantiate(projectile, transform.position, transform.rotation * Quaternion.Euler(0, 180, 0));
            AudioSource.PlayClipAtPoint(gunshot, Camera.main.transform.position);
            bullet.GetComponent<SpriteRenderer>().enabled = false;
            Invoke("EnableSprite", 0.04f);

            Vector3 objectPos = Camera.main.WorldToScreenPoint(transform.position);
            // The direction runs in screen space from the gun to the cursor and is normalized, so
            // every shot gets the same push of 3000 however far away the cursor is.
            Vector3 direction = Input.mousePosition - objectPos;
            direction.Normalize();
            bullet.GetComponent<Rigidbody2D>().AddForce(direction * 3000);
            delay = true;
            Invoke("Delay", 0.2f);
        }
    }

    float AngleBetweenTwoPoints(Vector3 a, Vector3 b) { return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg; }

    void Delay()
    {
        delay = false;
    }

    void EnableSprite()
    {
        bullet.GetComponent<SpriteRenderer>().enabled = true;
    }
}
