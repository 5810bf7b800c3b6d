/*
 * Reveals this object once GameBehv.timer reaches 21, then floats it upward while fading it out
 * until the timer reaches 22, when it is destroyed. On the first frame past the threshold it plays
 * its sound if ScoresXML.bAudioEnabled is set and advances GameBehv.currentPhase.
 */
using UnityEngine;

public class Phase2Behv : MonoBehaviour
{

    float amountToMove;

    private Transform myTransform;
    private Color myColor;

    //vars for sound
    public GameObject SFXObject;
    private AudioSource SFX;
    private bool playSound = true;
    float floatSpeed = 15.0f;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        myColor = renderer.material.color;
        // Alpha starts at 1, and Update subtracts deltaTime from it each frame, so it fades over
        // about one second of frames.
        myColor.a = 1.0f;

        SFX = SFXObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameBehv.timer >= 21.0f)
        {
            renderer.enabled = true;

            // playSound limits the sound and the phase increment to a single frame; every later
            // frame skips both.
            if (playSound)
            {
                playSound = false;
                if (ScoresXML.bAudioEnabled)
                {
                    SFX.Play();
                }
                GameBehv.currentPhase++;
            }
            
            amountToMove = floatSpeed * Time.deltaTime;
            // Translate with the default local space moves the object 15 units per second up its
            // own axis.
            myTransform.Translate(Vector3.up * amountToMove);
            myColor.a -= Time.deltaTime;

            renderer.material.color = myColor;

            if (GameBehv.timer >= 22.0f)
            {
                Destroy(gameObject);
            }
        }
    }


}
