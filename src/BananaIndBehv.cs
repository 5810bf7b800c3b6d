/*
 * Destroys its own object when an object tagged Player enters its trigger.
 */
using UnityEngine;

public class BananaIndBehv : MonoBehaviour
{

    void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
