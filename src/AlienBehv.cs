/*
 * Spawns an enemy at the right edge with a random height and speed, then moves it left along a
 * repeating wave until it passes x = -200, where it is destroyed. Start picks the speed range from
 * GameBehv.timer, calls setPositionAndSpeed and fills the ten step vectors. Update plays the
 * sprite animation and chooses one step vector per frame from a 2.05-second cycle clock.
 */
using UnityEngine;

public class AlienBehv : MonoBehaviour
{

    public float minSpeed;
    public float maxSpeed;

    float currentSpeed;

    float x;
    float y;
    float z;
    float amountToMove;

    Vector3 cometMovement;

    Vector3 alienMove1;
    Vector3 alienMove2;
    Vector3 alienMove3;
    Vector3 alienMove4;
    Vector3 alienMove5;
    Vector3 alienMove6;
    Vector3 alienMove7;
    Vector3 alienMove8;
    Vector3 alienMove9;
    Vector3 alienMove10;

    aniSprite a;
    float moveTimer;

    // Use this for initialization
    void Start()
    {
        a = gameObject.GetComponent<aniSprite>();

        // The Inspector values for minSpeed and maxSpeed are replaced here: speeds are 110–115
        // before timer 115 and 200–250 from then on.
        if (GameBehv.timer < 115)
        {
            minSpeed = 110.0f;
            maxSpeed = 115.0f;
        }
        else
        {
            minSpeed = 200.0f;
            maxSpeed = 250.0f;
        }

        // This must run after the speed range is set, because it draws currentSpeed from minSpeed
        // and maxSpeed.
        setPositionAndSpeed();

        // The y parts climb and then fall by the same amounts, so over one cycle the vertical
        // movement cancels. With the window lengths used in Update, x adds up to -1.05 per unit of
        // speed: at speed 110 that is about 115 units left per cycle, about 3.4 cycles from x 191
        // to -200.
        alienMove1 = new Vector3(0.0f, 0.0f, 0.0f);
        alienMove2 = new Vector3(-0.2f, 0.33f, 0.0f);
        alienMove3 = new Vector3(-0.4f, 0.4f, 0.0f);
        alienMove4 = new Vector3(-0.6f, 0.4f, 0.0f);
        alienMove5 = new Vector3(-0.8f, 0.33f, 0.0f);
        alienMove6 = new Vector3(-1.0f, 0.0f, 0.0f);
        alienMove7 = new Vector3(-0.8f, -0.33f, 0.0f);
        alienMove8 = new Vector3(-0.6f, -0.4f, 0.0f);
        alienMove9 = new Vector3(-0.4f, -0.4f, 0.0f);
        alienMove10 = new Vector3(-0.2f, -0.33f, 0.0f);



    }

    // Update is called once per frame
    void Update()
    {


        a.animateSprite(2, 1, 0, 0, 2, 1);

        // Per-frame distance scale. Example: speed 112 at a 0.02 s frame gives 2.24, so a frame in
        // the 0.2–0.45 window moves by (-0.448, 0.739).
        amountToMove = currentSpeed * Time.deltaTime;

        moveTimer += Time.deltaTime;

        // The first window uses the zero vector, so the alien pauses for 0.2 seconds at the start
        // of each cycle.
        if (moveTimer >= 0.0f && moveTimer < 0.2f)
        {
            transform.Translate(alienMove1 * amountToMove, Space.World);
        }

        if (moveTimer >= 0.2f && moveTimer < 0.45f)
        {
            transform.Translate(alienMove2 * amountToMove, Space.World);
        }

        if (moveTimer >= 0.45f && moveTimer < 0.6f)
        {
            transform.Translate(alienMove3 * amountToMove, Space.World);
        }

        if (moveTimer >= 0.6f && moveTimer < 0.75f)
        {
            transform.Translate(alienMove4 * amountToMove, Space.World);
        }

        if (moveTimer >= 0.75f && moveTimer < 1.0f)
        {
            transform.Translate(alienMove5 * amountToMove, Space.World);
        }

        if (moveTimer >= 1.0f && moveTimer < 1.25f)
        {
            transform.Translate(alienMove6 * amountToMove, Space.World);
        }

        if (moveTimer >= 1.25f && moveTimer < 1.5f)
        {
            transform.Translate(alienMove7 * amountToMove, Space.World);
        }

        if (moveTimer >= 1.5f && moveTimer < 1.65f)
        {
            transform.Translate(alienMove8 * amountToMove, Space.World);
        }

        if (moveTimer >= 1.65f && moveTimer < 1.8f)
        {
            transform.Translate(alienMove9 * amountToMove, Space.World);
        }

        if (moveTimer >= 1.8f && moveTimer < 2.05f)
        {
            transform.Translate(alienMove10 * amountToMove, Space.World);
        }

        // The clock restarts only after it has passed 2.05, and the cycle then repeats from the
        // pause.
        if (moveTimer > 2.05f)
        {
            moveTimer = 0.0f;
        }

        if (transform.position.x < -200.0f)
        {
            Destroy(gameObject);
        }
    }


    public void setPositionAndSpeed()
    {
        currentSpeed = Random.Range(minSpeed, maxSpeed);

        // Spawns at x 191, near the right edge. z stays fixed at 75, and y is drawn from -25 to
        // -13.
        x = 200 - 9;
        y = Random.Range(-25.0f, -13.0f);
        z = 75.0f;

        transform.position = new Vector3(x, y, z);
    }


}
