/*
 * Drives the player object. Each frame it chooses a sprite animation from GameBehv.lives, a
 * pending hurt animation and the next phase time, and while invincible it blinks its own
 * MeshRenderer together with the flames' MeshRenderer. Trigger callbacks score bananas on a
 * doubling scale and take lives for obstacles, and they play sounds only when
 * ScoresXML.bAudioEnabled is set. A hit sets activateInvincible, which Update reads to blink and
 * to advance invincibleTimer, and the SafetyDelay coroutine clears it 1.75 seconds later.
 * OnTriggerStay uses the same timer to take another life if an obstacle is still touching.
 */
using UnityEngine;
using System.Collections;

public class PlayerBehv : MonoBehaviour {

    //vars for sound
    public GameObject PickupSFXObject;
    private AudioSource PickupSFX;
    public GameObject HitSFXObject;
    private AudioSource HitSFX;
    public GameObject NyetSFXObject;
    private AudioSource NyetSFX;
    public GameObject GameOverSFXObject;
    private AudioSource GameOverSFX;
    public GameObject WarnSFXObject;
    private AudioSource WarnSFX;

    /// <summary>
    /// Seconds of invincibility since the last hit. It advances only in Update, and OnTriggerStay
    /// compares it with 1.75.
    /// </summary>
    float invincibleTimer;
    /// <summary>
    /// While this is set, new obstacles cost no life in OnTriggerEnter and Update blinks the
    /// meshes.
    /// </summary>
    bool activateInvincible;
    aniSprite a;
    bool bananaHit;

    /// <summary>
    /// Parallel arrays: phaseTimes[i] is the GameBehv.timer value after which the i-th phase
    /// animation plays once, and phases[i] is cleared once that animation has finished.
    /// </summary>
    bool[] phases = new bool[10];
    float[] phaseTimes = new float[10];

    /// <summary>
    /// Set by a hit. Update then plays the one-shot hurt animation instead of the idle loop until
    /// that animation finishes.
    /// </summary>
    bool activateAnimation;
    /// <summary>
    /// Index of the next phase to wait for. It reaches 10 after the last phase has played.
    /// </summary>
    int phaseArrayCount;

    MeshRenderer dmitriMesh;
    MeshRenderer flameMesh;

    /// <summary>
    /// Timer for the on/off blink cycle while invincible.
    /// </summary>
    float hurtBlink;

    /// <summary>
    /// A separate object whose MeshRenderer is hidden and shown together with the player's.
    /// </summary>
    public GameObject flames;

	// Use this for initialization
	void Start () {
        a = gameObject.GetComponent<aniSprite>();

        PickupSFX = PickupSFXObject.GetComponent<AudioSource>();
        HitSFX = HitSFXObject.GetComponent<AudioSource>();
        NyetSFX = NyetSFXObject.GetComponent<AudioSource>();
        GameOverSFX = GameOverSFXObject.GetComponent<AudioSource>();
        WarnSFX = WarnSFXObject.GetComponent<AudioSource>();

        dmitriMesh = gameObject.GetComponent<MeshRenderer>();
        flameMesh = flames.GetComponent<MeshRenderer>();

        // The times 21 to 181 are the same values the Phase2Behv through Phase11Behv objects wait
        // for, although this code tests with > rather than >=.
        for (var i = 0; i < 10; i++)
        {
            phases[i] = true;
            switch (i)
            {
                case 0:
                    phaseTimes[i] = 21.0f;
                    break;
                case 1:
                    phaseTimes[i] = 46.0f;
                    break;
                case 2:
                    phaseTimes[i] = 61.0f;
                    break;
                case 3:
                    phaseTimes[i] = 81.0f;
                    break;
                case 4:
                    phaseTimes[i] = 101.0f;
                    break;
                case 5:
                    phaseTimes[i] = 116.0f;
                    break;
                case 6:
                    phaseTimes[i] = 131.0f;
                    break;
                case 7:
                    phaseTimes[i] = 151.0f;
                    break;
                case 8:
                    phaseTimes[i] = 171.0f;
                    break;
                case 9:
                    phaseTimes[i] = 181.0f;
                    break;
                default:
                    break;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The idle loop runs while the player is alive and no hurt animation is pending.
        if (!activateAnimation && GameBehv.lives > 0)
        {
            a.animateSprite(16, 2, 0, 0, 1, 10);
        }

        if (activateAnimation && GameBehv.lives > 0)
        {
            // When animateSpriteOnce returns false, the code returns to the idle loop call and
            // clears activateAnimation, so the next hit can start the one-shot again.
            if (!a.animateSpriteOnce(16, 2, 3, 0, 5, 8))
            {
                a.animateSprite(16, 2, 0, 0, 1, 10);
                activateAnimation = false;
            }
        }

        if (GameBehv.lives <= 0)
        {
            // At zero lives the one-shot call runs each frame. Once it returns false, the looping
            // call with starting arguments 0, 15 runs instead.
            if (!a.animateSpriteOnce(16, 2, 0, 1, 16, 6))
            {
                a.animateSprite(16, 2, 0, 15, 2, 1);
            }
        }

        // The order of these tests matters: phaseArrayCount < 10 is checked first, so the arrays
        // are never read at index 10. Example: at timer 21.5 with phaseArrayCount 0, 21.5 > 21, so
        // the phase animation plays; when it returns false the index moves to 1 and the code next
        // waits for a timer above 46.
        if (phaseArrayCount < 10 && phases[phaseArrayCount] && GameBehv.timer > phaseTimes[phaseArrayCount])
        {
            if (!a.animateSpriteOnce(16, 2, 8, 0, 9, 9))
            {
                a.animateSprite(16, 2, 0, 0, 1, 10);
                phases[phaseArrayCount] = false;
                phaseArrayCount++;
            }
        }

        //timer for invincibility blinking
        if (activateInvincible && GameBehv.lives >= 1)
        {
            invincibleTimer += Time.deltaTime;
            hurtBlink += Time.deltaTime;

            // The meshes hide once hurtBlink reaches 0.1 and show again at 0.2, when the timer
            // resets, giving a cycle of 0.1 s visible and 0.1 s hidden.
            if (dmitriMesh.renderer.enabled && hurtBlink >= 0.1f)
            {
                dmitriMesh.renderer.enabled = false;
                flameMesh.renderer.enabled = false;
            }
            else if (!dmitriMesh.renderer.enabled && hurtBlink >= 0.2f)
            {
                dmitriMesh.renderer.enabled = true;
                flameMesh.renderer.enabled = true;
                hurtBlink = 0.0f;
            }
        }
        else if (!activateInvincible)
        {
            // Outside invincibility both meshes are forced visible and invincibleTimer restarts.
            // This shows any mesh the blink left hidden once SafetyDelay clears the flag.
            dmitriMesh.renderer.enabled = true;
            flameMesh.renderer.enabled = true;
            invincibleTimer = 0.0f;
        }

	}

    //for banana/obstacle collisions
    void OnTriggerEnter(Collider otherObject)
    {
        // The first contact rewrites the collider's tag, and these early returns stop a collider
        // already counted from scoring or hurting again.
        if (otherObject.tag == "BananaHit")
        {
            return;
        }
        // Banana pickups count only while GameBehv.isAlive is true.
        if (otherObject.gameObject.tag == "Banana" && GameBehv.isAlive == true && !bananaHit)
        {
            otherObject.tag = "BananaHit";
            bananaHit = true;

            // Destroy on a Collider removes only that component, not its GameObject.
            Destroy(otherObject);

            if (ScoresXML.bAudioEnabled)
            {
                PickupSFX.Play();
            }

            // Each banana counted in GameBehv.bananaCount doubles the award: 100 for the first, up
            // to 102400 for the eleventh, and every later banana also gives 102400. Example: the
            // third banana adds 400, bringing the first three to 700.
            GameBehv.bananaCount++;
            switch (GameBehv.bananaCount)
            {
                case 1:
                    GameBehv.score += 100;
                    break;
                case 2:
                    GameBehv.score += 200;
                    break;
                case 3:
                    GameBehv.score += 400;
                    break;
                case 4:
                    GameBehv.score += 800;
                    break;
                case 5:
                    GameBehv.score += 1600;
                    break;
                case 6:
                    GameBehv.score += 3200;
                    break;
                case 7:
                    GameBehv.score += 6400;
                    break;
                case 8:
                    GameBehv.score += 12800;
                    break;
                case 9:
                    GameBehv.score += 25600;
                    break;
                case 10:
                    GameBehv.score += 51200;
                    break;
                case 11:
                    GameBehv.score += 102400;
                    break;
                default:
                    GameBehv.score += 102400;
                    break;
            }

            // With more than one life left, the warning sound is stopped. At one life it is left
            // unchanged.
            if (GameBehv.lives > 1)
            {
                WarnSFX.Stop();
            }

            bananaHit = false;
            
        }

        if (otherObject.tag == "ObstacleHit")
        {
            return;
        }

        // An obstacle costs a life only when the player is not invincible. The tag change keeps
        // the same collider from costing another life through OnTriggerEnter.
        if (otherObject.gameObject.tag == "Obstacle" && !activateInvincible)
        {
            otherObject.tag = "ObstacleHit";
            GameBehv.lives--;
            GameBehv.Hit();
            invincibleTimer = 0.0f;
            activateInvincible = true;

            // SafetyDelay clears activateInvincible 1.75 seconds later.
            StartCoroutine(SafetyDelay());

            //more animations
            if (GameBehv.lives == 1 || GameBehv.lives == 2)
            {
                activateAnimation = true;
                
                if (ScoresXML.bAudioEnabled)
                {
                    HitSFX.Play();
                    NyetSFX.Play();
                }

                if (GameBehv.lives == 1)
                {
                    if (ScoresXML.bAudioEnabled)
                    {
                        WarnSFX.Play();
                    }
                }

                
            }

            // At zero lives, with audio enabled, the warning sound is replaced by the game-over
            // sound.
            if (GameBehv.lives == 0)
            {
                if (ScoresXML.bAudioEnabled)
                {
                    WarnSFX.Stop();
                    GameOverSFX.Play();
                    activateAnimation = true;
                }
            }
        }
    }

    /// <summary>
    /// Unity calls this for every trigger overlap that lasts, and the flag is set whatever the
    /// other collider's tag is. While the overlap lasts, Update advances invincibleTimer; once it
    /// reaches 1.75 and the collider is an obstacle, another life is lost under the same sound and
    /// animation rules as OnTriggerEnter.
    /// </summary>
    void OnTriggerStay(Collider otherObject)
    {
        activateInvincible = true;

        if (invincibleTimer >= 1.75f)
        {
            if (otherObject.tag == "Obstacle" || otherObject.tag == "ObstacleHit")
            {
                otherObject.tag = "ObstacleHit";
                GameBehv.lives--;
                GameBehv.Hit();

                //more animations
                if (GameBehv.lives == 1 || GameBehv.lives == 2)
                {
                    activateAnimation = true;

                    if (ScoresXML.bAudioEnabled)
                    {
                        HitSFX.Play();
                        NyetSFX.Play();
                    }

                    if (GameBehv.lives == 1)
                    {
                        if (ScoresXML.bAudioEnabled)
                        {
                            WarnSFX.Play();
                        }
                    }
                }
                if (GameBehv.lives == 0)
                {
                    if (ScoresXML.bAudioEnabled)
                    {
                        WarnSFX.Stop();
                        GameOverSFX.Play();
                        activateAnimation = true;
                    }
                }
            }

            // The timer reset and the new SafetyDelay run whatever the tag. An obstacle kept in
            // contact therefore costs a life about every 1.75 seconds.
            invincibleTimer = 0.0f;
            StartCoroutine(SafetyDelay());
        }  
    }

    //itll take a moment to leave the collision when moving away,
    //creating colliderenter/exit/enter in a very short time-frame
    //(messes with both banana and obstacle collisions).
    //this is a workaround solution that prevents that situation. 
    IEnumerator SafetyDelay()
    {
        yield return new WaitForSeconds(1.75f);
        // Clearing the flag lets Update show the meshes and reset invincibleTimer, and it lets the
        // next new obstacle cost a life.
        activateInvincible = false;
    }
}
