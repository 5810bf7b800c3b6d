/*
 * Extends LargeAsteroidBehv and destroys its own object when it touches an object tagged Player.
 */
using UnityEngine;

public class AsteroidBehv : LargeAsteroidBehv
{

   void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
