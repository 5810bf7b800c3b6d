/*
 * Floats this object upward at 15 units per second while its alpha drops by deltaTime each frame,
 * then destroys it after one second measured on its own timer. The fade and the lifetime therefore
 * both last about one second, starting from Start.
 */
using UnityEngine;

public class PowerupBehv : MonoBehaviour
{

    float amountToMove;
    float personalTimer;

    private Transform myTransform;
    private Color myColor;

    float floatSpeed = 15.0f;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        // The material's alpha is forced to 1 at start, so the fade always begins from fully
        // opaque.
        myColor = renderer.material.color;
        myColor.a = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        personalTimer += Time.deltaTime;

        amountToMove = floatSpeed * Time.deltaTime;
        myTransform.Translate(Vector3.up * amountToMove);
        myColor.a -= Time.deltaTime;

        renderer.material.color = myColor;

        // The object relies on personalTimer instead of GameBehv.timer, so its one-second life
        // starts whenever it is created.
        if (personalTimer >= 1.0f)
        {
            Destroy(gameObject);
        }
    }


}
