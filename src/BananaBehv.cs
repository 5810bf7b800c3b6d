/*
 * Spawns a banana at x 200 with a random height and moves it left at a speed drawn once from the
 * Inspector's minSpeed and maxSpeed. It is destroyed when it passes x = -250 or when an object
 * tagged Player enters its trigger.
 */
using UnityEngine;

public class BananaBehv : MonoBehaviour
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
        setPositionAndSpeed();
    }

    // Update is called once per frame
    void Update()
    {
        amountToMove = currentSpeed * Time.deltaTime;
        transform.Translate(Vector3.left * amountToMove);

        if (transform.position.x < -250f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }

    public void setPositionAndSpeed()
    {
        // Neither bound is set in code, so the speed range comes entirely from the Inspector.
        currentSpeed = Random.Range(minSpeed, maxSpeed);

        x = 200;
        // The banana's height is drawn from -92.4 to 61.5.
        y = Random.Range(-92.4f, 61.5f);
        z = 75.0f;

        transform.position = new Vector3(x, y, z);
    }
}
