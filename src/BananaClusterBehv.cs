/*
 * Moves a banana cluster left at a speed drawn once from the Inspector's minSpeed and maxSpeed,
 * starting from x 200 at a random height. The cluster is destroyed past x = -250.
 */
using UnityEngine;

public class BananaClusterBehv : MonoBehaviour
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

    public void setPositionAndSpeed()
    {
        currentSpeed = Random.Range(minSpeed, maxSpeed);

        x = 200;
        // The cluster's height is drawn from -62 to 58.4.
        y = Random.Range(-62f, 58.4f);
        z = 75.0f;

        transform.position = new Vector3(x, y, z);
    }


}
