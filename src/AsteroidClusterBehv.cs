/*
 * Moves an asteroid cluster left at a random constant speed from a spawn point on the right, and
 * destroys it once x drops below -250. Start picks the speed range from GameBehv.timer before
 * setPositionAndSpeed draws the speed.
 */
using UnityEngine;

public class AsteroidClusterBehv : MonoBehaviour
{

    public float minSpeed;
    public float maxSpeed;

    float currentSpeed;

    float x;
    float y;
    float z;
    float amountToMove;

    // Use this for initialization
    void Start()
    {
        // Inspector values are replaced: speeds are 50–75 before timer 100 and 250–350 afterwards.
        if (GameBehv.timer < 100f)
        {
            minSpeed = 50f;
            maxSpeed = 75f;
        }
        else
        {
            minSpeed = 250f;
            maxSpeed = 350f;
        }
        setPositionAndSpeed();
    }

    // Update is called once per frame
    void Update()
    {
        amountToMove = currentSpeed * Time.deltaTime;
        // Translate without a Space argument moves along the object's own left axis.
        transform.Translate(Vector3.left * amountToMove);

        if (transform.position.x < -250f)
        {
            Destroy(gameObject);
        }
    }

    public void setPositionAndSpeed()
    {
        currentSpeed = Random.Range(minSpeed, maxSpeed);

        // Spawns at x 225, with y drawn from -8.82 to 62.96.
        x = 200 + 25;
        y = Random.Range(-8.82f, 62.96f);
        z = 75.0f;

        transform.position = new Vector3(x, y, z);
    }
}
