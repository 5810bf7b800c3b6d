/*
 * Drives one round of play. Each frame it adds score by phase, moves the player ship, grants a
 * power-up every 25 bananas, blinks a warning light on the last life and spawns prefabs on random
 * intervals whose mix depends on elapsed time. The ship is moved from an Android controller when
 * one is connected, otherwise by dragging with the pointer. Awake and the focus callbacks create,
 * resume and pause that controller wrapper, and Start caches components, subscribes to the
 * interstitial events and rolls the first spawn intervals. Round state such as score, lives,
 * bananaCount and timer is held in static fields shared with the static Hit method. When lives
 * reach zero, Update starts DestroyShip once, and that path ends by loading the game-over scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameBehv : MonoBehaviour {
    public GameObject playerShip;
    /// <summary>
    /// Cached in Start from playerShip. Every clamp and drag move reads and writes the ship's
    /// position through it.
    /// </summary>
    private Transform playerTransform;

    /// <summary>
    /// World point under the pointer, at depth 75 from the camera, when the current press began or
    /// when the drag was last re-anchored at a screen edge.
    /// </summary>
    private Vector3 clickPosition;
    /// <summary>
    /// Press point minus the current pointer point in world space. Subtracting it from
    /// currentPosition makes the ship follow the pointer's movement.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Ship position captured at the start of the press or at the last edge re-anchor. Drag moves
    /// are always relative to it, not to the previous frame.
    /// </summary>
    private Vector3 currentPosition;

    /// <summary>
    /// Update reads this to pick the score added per 0.1 s tick. Cases exist for 1 to 11; any other
    /// value adds nothing and only logs. This class never changes it.
    /// </summary>
    public static int currentPhase = 1;

    /// <summary>
    /// Static, so the value outlives this component. Start only displays score and bananaCount; it
    /// does not reset them, nor lives, timer or the flags below.
    /// </summary>
    public static int score = 0;
    public static int bananaCount = 0;

    /// <summary>
    /// Seconds of scaled play time, advanced only while alive. timer selects the spawn window, and
    /// pointTimer paces the 0.1 s score ticks.
    /// </summary>
    public static float timer = 0f;
    public static float pointTimer = 0f;

    /// <summary>
    /// At or below zero the round ends on the next Update. A power-up adds one life while lives is
    /// under 3.
    /// </summary>
    public static int lives = 3;

    /// <summary>
    /// This class only ever sets lostInSpace and steadyNerves to true, inside Hit. isAlive is only
    /// ever set to false here, in Update.
    /// </summary>
    public static bool lostInSpace = false;
    public static bool steadyNerves = false;
    public static bool isAlive = true;

	public GameObject bananaLabel;
	private SpriteText bananaText;
	public GameObject scoreLabel;
	private SpriteText scoreText;

	public GameObject warningLight;
	/// <summary>
	/// Time since the warning light was last switched off. It drives the 0.2 s blink cycle on the
	/// last life.
	/// </summary>
	private float blinkTimer = 0;

    /// <summary>
    /// Time.time reference points for Hit. lisBananaCount is the banana count recorded at lisTimer,
    /// so Hit can tell whether any banana was gained since then.
    /// </summary>
    public static float steadyTimer;
    public static int lisBananaCount;
    public static float lisTimer;

    /// <summary>
    /// Set true when a power-up is spawned. Nothing in this class clears it.
    /// </summary>
    public static bool powerUp;

    public GameObject BananaPrefab;
    public GameObject BananaClusterPrefab;
    public GameObject AsteroidPrefab;
    public GameObject CometUpPrefab;
    public GameObject LargeAsteroidPrefab;
    public GameObject CometDownPrefab;
    public GameObject AlienPrefab;

    /// <summary>
    /// Seconds to wait before the next spawn of each prefab. Each is rerolled from a fixed range
    /// after every spawn.
    /// </summary>
    private float BananaSpawn;
    private float BananaClusterSpawn;
    private float AsteroidSpawn;
    private float LargeAsteroidSpawn;
    private float CometUpSpawn;
    private float CometDownSpawn;
    private float AlienSpawn;
    private float AlienSpawn2;

    /// <summary>
    /// Time accumulated toward each interval above. A timer only advances inside time windows that
    /// include its prefab, so leftover progress carries across windows where that prefab is idle.
    /// </summary>
    private float BananaTimer = 0;
    private float BananaClusterTimer = 0;
    private float AsteroidTimer = 0;
    private float LargeAsteroidTimer = 0;
    private float CometUpTimer = 0;
    private float CometDownTimer = 0;
    private float AlienTimer = 0;
    private float AlienTimer2 = 0;

	public GameObject PowerupPrefab;
	public GameObject PowerupSFXObject;
    public GameObject MusicObject;
	public GameObject AlienSFXObject;

	private AudioSource PowerupSFX;
	private AudioSource Music;
	private AudioSource AlienSFX;

	/// <summary>
	/// Arms the power-up: true once bananaCount is off a multiple of 25, so each multiple triggers
	/// only one power-up.
	/// </summary>
	private bool PowerupReady = false;

    private readonly Vector3 mMaxScale = new Vector3(8.0f, 8.0f, 8.0f);
    private readonly Vector3 mMinScale = new Vector3(0.1f, 0.1f, 0.1f);
    private readonly Vector3 mStepScale = new Vector3(0.1f, 0.1f, 0.1f);

    /// <summary>
    /// World x and y of the screen's top-right corner. The clamps use them as half-extents, for
    /// example x is kept within ±0.9 × screenWidth.
    /// </summary>
    private float screenWidth;
    private float screenHeight;

    public GameObject pauseLabel;
    private MeshRenderer pauseMesh;
    /// <summary>
    /// hasPaused is the controller pause toggle. shipDestroyed makes the death sequence start only
    /// once.
    /// </summary>
    private bool hasPaused = false;
    private bool shipDestroyed = false;

    /// <summary>
    /// Non-null only after Awake on Android. Update uses it to choose controller input over
    /// InEditorControls.
    /// </summary>
    private AndroidJavaObject AndroidActivity = null;
    Controller mController;

    /// <summary>
    /// Last focus state reported by OnApplicationFocus.
    /// </summary>
    bool mFocused = false;

    /// <summary>
    /// Creates and initialises the controller wrapper on Android only. mFocused is true here only
    /// if a focus callback has already run; otherwise the first OnApplicationFocus(true) resumes
    /// the controller.
    /// </summary>
    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject view = Controller.getInstance(AndroidActivity);
            mController = new Controller(view);
            mController.init();
            if (mFocused)
            {
                resumeController();
            }
        }
    }

    /// <summary>
    /// Mirrors application focus onto the controller. The helpers check for null, so this also
    /// works off Android and after OnDestroy.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        mFocused = focus;
        if (mFocused)
        {
            resumeController();
        }
        else
        {
            pauseController();
        }
    }

    /// <summary>
    /// Shuts the controller down and drops the reference, so later focus callbacks do nothing.
    /// </summary>
    void OnDestroy()
    {
        if (mController != null)
        {
            mController.exit();
            mController = null;
        }
    }

    void resumeController()
    {
        if (mController != null)
        {
            mController.onResume();
        }
    }

    void pauseController()
    {
        if (mController != null)
        {
            mController.onPause();
        }
    }

    /// <summary>
    /// The same object as playerShip. Controller movement writes through it, while the clamps read
    /// playerTransform, which is the same Transform.
    /// </summary>
    GameObject mPlayer;

    /// <summary>
    /// realtimeSinceStartup of the last accepted pause toggle. Starting at 0, the first press is
    /// accepted once 0.5 s of real time have passed since startup.
    /// </summary>
    float pauseTime = 0f;
	// Use this for initialization
	void Start () {
        //Register Callback Events.
        AdmobAdAgent.OnPresentScreenInterstitial += new AdmobAdAgent.OnPresentScreenInterstitial_Delegate(OnPresentScreenInterstitial);
        // OnDisable removes both handlers. OnDismissScreenInterstitial is what leaves the round
        // after an interstitial is shown.
        AdmobAdAgent.OnDismissScreenInterstitial += new AdmobAdAgent.OnDismissScreenInterstitial_Delegate(OnDismissScreenInterstitial);

        // Converts the top-right pixel to world space. For example, if that corner maps to (10,
        // 6), the ship's x is kept in [-9, 9] and its y in [-5.55, 3].
        Vector3 screenScaling = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.nearClipPlane));
        screenWidth = screenScaling.x;
        screenHeight = screenScaling.y;

        playerTransform = playerShip.GetComponent<Transform>();
        mPlayer = playerShip;

		bananaText = bananaLabel.GetComponent<SpriteText>();
		bananaText.Text = bananaCount.ToString ();
		scoreText = scoreLabel.GetComponent<SpriteText> ();
		// "N0" formats with the current culture's group separators and no decimals, e.g. 12345
		// becomes 12,345 under en-US.
		scoreText.Text = score.ToString ("N0");

		PowerupSFX = PowerupSFXObject.GetComponent<AudioSource> ();
		Music = MusicObject.GetComponent<AudioSource> ();
		AlienSFX = AlienSFXObject.GetComponent<AudioSource> ();
        // ScoresXML.bAudioEnabled gates every Play call in this class, including the power-up and
        // alien sounds.
        if (ScoresXML.bAudioEnabled)
        {
            Music.Play();
        }

		// First intervals. The first banana waits 1.5 to 2.5 s, but createBanana rerolls later
		// waits from 0.45 to 0.75 s. The other spawners reroll from the same ranges used here.
		BananaSpawn = Random.Range(1.5f, 2.5f);
		BananaClusterSpawn = Random.Range(4f, 7f);
        AsteroidSpawn = Random.Range(1f, 1.5f);
		LargeAsteroidSpawn = Random.Range(2f, 4f);
		CometUpSpawn = Random.Range(3f, 6f);
		CometDownSpawn = Random.Range(3f, 6f);
		AlienSpawn = Random.Range(8f, 12f);
		AlienSpawn2 = Random.Range(9f, 13f);

        BananaTimer = 0;
        BananaClusterTimer = 0;
        AsteroidTimer = 0;
        LargeAsteroidTimer = 0;
        CometUpTimer = 0;
        CometDownTimer = 0;
        AlienTimer = 0;
        AlienTimer2 = 0;

        pauseMesh = pauseLabel.GetComponent<MeshRenderer>();

        // Both Hit windows start counting from the start of this round.
        steadyTimer = Time.time;
        lisTimer = Time.time;
        lisBananaCount = 0;

        Debug.Log("Start Complete");

        //Find the game objects.
        adController = GameObject.Find("AdmobAdAgent").GetComponent<AdController>();
    }

    private AdController adController;

	// Update is called once per frame
	void Update () {
		// Checked first, so nothing in the alive block runs on the frame lives reaches zero, and
		// the death sequence below starts that same frame.
		if (lives <= 0) {
			isAlive = false;
		}
        if (isAlive)
        {
            // Time.deltaTime is scaled by Time.timeScale. While paused (timeScale 0) the score,
            // the spawn timers and timer itself therefore do not advance.
            timer += Time.deltaTime;
            pointTimer += Time.deltaTime;
			// Labels are refreshed every frame, so changes to bananaCount or score made elsewhere
			// show within a frame.
			bananaText.Text = bananaCount.ToString();
			scoreText.Text = score.ToString("N0");

			// One tick per 0.1 s, with the overshoot discarded. For example, at phase 1 a frame
			// reaching 0.12 s adds 11 and resets to 0, losing 0.02 s. At 60 fps a tick lands every
			// 6 frames (0.1 s is reached on the sixth 1/60 s frame, allowing for float rounding),
			// about 110 points per second.
			if (pointTimer >= 0.1f) {
				switch (currentPhase) {
				case 1:
					score += 11;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 2:
					score += 21;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 3:
					score += 46;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 4:
					score += 61;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 5:
					score += 81;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 6:
					score += 101;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 7:
					score += 111;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 8:
					score += 131;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 9:
					score += 151;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 10:
					score += 171;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				case 11:
					score += 181;
					pointTimer = 0;
					scoreText.Text = score.ToString("N0");
					break;
				default: 
					Debug.Log ("Error if this is reached.");
					break;
				}
			}
       
            if (AndroidActivity != null)
            {
                // Only the controller's connection state picks controller input. If it is not
                // connected, the pointer-drag fallback below runs instead.
                int state = mController.getState(Controller.STATE_CONNECTION);
                if (state == Controller.ACTION_CONNECTED)
                {
                    int info = mController.getState(Controller.STATE_CURRENT_PRODUCT_VERSION);
                    int startKey = mController.getKeyCode(108);
                    int key2 = mController.getKeyCode(KeyEvent.KEYCODE_BUTTON_A);
                    int key3 = mController.getKeyCode(97);
                    float horizontal = mController.getAxisValue(MotionEvent.AXIS_X);
                    float vertical = mController.getAxisValue(MotionEvent.AXIS_Y);
                    float horizontal2 = mController.getAxisValue(11);
                    float vertical2 = mController.getAxisValue(14);

                    // Uses real time, which is unaffected by Time.timeScale, so unpausing still
                    // works while time is frozen. For example, after a toggle at 10.0 s the next
                    // press is accepted only after 10.5 s.
                    if (startKey == KeyEvent.ACTION_DOWN && pauseTime < Time.realtimeSinceStartup - 0.5f)
                    {
                        pauseTime = Time.realtimeSinceStartup;

                        if (hasPaused == false)
                        {
                            // Freezing timeScale stops the scaled-time logic in this class, and
                            // the flag blocks controller movement.
                            Time.timeScale = 0;
                            pauseMesh.enabled = true;
                            Music.Pause();
                            hasPaused = true;
                        }
                        else
                        {
                            Time.timeScale = 1;
                            pauseMesh.enabled = false;
                            if (ScoresXML.bAudioEnabled)
                            {
                                Music.Play();
                            }
                            hasPaused = false;
                        }
                    }
                    if (!hasPaused)
                    {
                        // Both stick pairs are summed and the vertical axis is negated before
                        // scaling by 3.5. The move is applied per frame and not multiplied by
                        // deltaTime.
                        mPlayer.transform.position += new Vector3(horizontal + horizontal2, -(vertical + vertical2), 0) * 3.5f;
                    }

                    // Clamps keep x in ±0.9 × screenWidth and y between -0.925 and 0.5 ×
                    // screenHeight. Each clamp also forces z to 75.
                    if (playerTransform.position.x <= -0.9f * screenWidth)
                    {
                        playerTransform.position = new Vector3(-0.9f * screenWidth, playerTransform.position.y, 75f);
                    }
                    if (playerTransform.position.x >= 0.9f * screenWidth)
                    {
                        playerTransform.position = new Vector3(0.9f * screenWidth, playerTransform.position.y, 75f);
                    }
                    if (playerTransform.position.y <= -0.925f * screenHeight)
                    {
                        playerTransform.position = new Vector3(playerTransform.position.x, -0.925f * screenHeight, 75f);
                    }
                    if (playerTransform.position.y >= 0.5f * screenHeight)
                    {
                        playerTransform.position = new Vector3(playerTransform.position.x, 0.5f * screenHeight, 75f);
                    }
                }
                else
                {
                    // Same drag handling as InEditorControls, used on Android while no controller
                    // is connected.
                    if (Input.anyKeyDown)
                    {
                        // Depth 75 makes ScreenToWorldPoint return points on the ship's plane, so
                        // pointer deltas map one to one onto ship movement.
                        Vector3 clickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                        clickPosition = Camera.main.ScreenToWorldPoint(clickposition);

                        currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);
                    }
                    if (Input.anyKey)
                    {
                        Vector3 nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                        Vector3 nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                        offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);

                        // For example, pressing at world (2, 0) with the ship at (1, -3) and then
                        // moving to (4, 1) gives offset (-2, -1) and places the ship at (3, -2).
                        playerTransform.position = new Vector3(currentPosition.x - offset.x, currentPosition.y - offset.y, 75f);

                        // At an edge the anchor is rebuilt from the current pointer and the
                        // clamped position. Dragging back then moves the ship at once instead of
                        // first undoing the overshoot. The recomputed offset is zero because both
                        // points come from the same pointer position.
                        if (playerTransform.position.x <= -0.9f * screenWidth)
                        {
                            playerTransform.position = new Vector3(-0.9f * screenWidth, playerTransform.position.y, 75f);
                            Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                            currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                            nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                            offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
                        }
                        if (playerTransform.position.x >= 0.9f * screenWidth)
                        {
                            playerTransform.position = new Vector3(0.9f * screenWidth, playerTransform.position.y, 75f);
                            Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                            currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                            nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                            offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
                        }
                        if (playerTransform.position.y <= -0.925f * screenHeight)
                        {
                            playerTransform.position = new Vector3(playerTransform.position.x, -0.925f * screenHeight, 75f);
                            Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                            currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                            nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                            offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
                        }
                        if (playerTransform.position.y >= 0.5f * screenHeight)
                        {
                            playerTransform.position = new Vector3(playerTransform.position.x, 0.5f * screenHeight, 75f);
                            Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                            currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                            nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                            nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                            offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
                        }
                    }
                }
            }
            else
            {
                // Off Android, AndroidActivity stays null and the pointer drag is the only input.
                InEditorControls();
            }

			// Worked sequence: at 24 bananas the power-up is armed. At 25 it fires once and
			// disarms, and further frames at 25 do nothing. At 26 it is armed again. A count of 0
			// never fires.
			if (bananaCount % 25 != 0) {
				PowerupReady = true;
			}
			if (bananaCount % 25 == 0 && PowerupReady == true && bananaCount != 0) {
				PowerupReady = false;
                powerUp = true;
				// Fixed spawn point, independent of where the ship is.
				Vector3 powerupPosition = new Vector3(0,31.3f,15); 
				Instantiate (PowerupPrefab, powerupPosition, Quaternion.identity);
                if (ScoresXML.bAudioEnabled)
                {
                    PowerupSFX.Play();
                }
				// At 3 lives the power-up is worth 50,000 points instead of a life. Above 3 it
				// gives neither.
				if(lives < 3) {
					lives += 1;
				}
                else if (lives == 3)
                {
                    score += 50000;
                }
			}
			// With more than one life the light is off. With exactly one it is off for the first
			// 0.1 s of each cycle and on until 0.2 s, when it turns off and the cycle restarts.
			if (lives > 1) {
				warningLight.renderer.enabled = false;
			}
			else if (lives == 1) {
				blinkTimer += Time.deltaTime;
				if (warningLight.renderer.enabled == false && blinkTimer >= 0.1f) {
					warningLight.renderer.enabled = true;
				}
				else if (warningLight.renderer.enabled == true && blinkTimer >= 0.2f) {
					warningLight.renderer.enabled = false;
					blinkTimer = 0;
				}
			}


			// Spawn windows use an inclusive start and an exclusive end, so exactly one window
			// runs per frame once timer reaches 0.5 s, and nothing spawns before then. Timers
			// missing from a window keep their value: a CometUp timer holding 2 s at 45.9 s stays
			// at 2 s until the 81 s window resumes it.
			if (timer >= 0.5f && timer < 21f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
			    AsteroidTimer += Time.deltaTime;
			    if (AsteroidTimer >= AsteroidSpawn) {
				    createAsteroid ();
			    }
            }
			if (timer >= 21f && timer < 46f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				CometUpTimer += Time.deltaTime;
				if (CometUpTimer >= CometUpSpawn) {
					createCometUp ();
				}
				CometDownTimer += Time.deltaTime;
				if (CometDownTimer >= CometDownSpawn) {
					createCometDown ();
				}
			}
			if (timer >= 46f && timer < 61f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				LargeAsteroidTimer += Time.deltaTime;
				if (LargeAsteroidTimer >= LargeAsteroidSpawn) {
					createLargeAsteroid();
				}
			}
			if (timer >= 61f && timer < 81f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				BananaClusterTimer += Time.deltaTime;
				if (BananaClusterTimer >= BananaClusterSpawn) {
					createBananaCluster();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
			}
			if (timer >= 81f && timer < 101f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				CometUpTimer += Time.deltaTime;
				if (CometUpTimer >= CometUpSpawn) {
					createCometUp ();
				}
				CometDownTimer += Time.deltaTime;
				if (CometDownTimer >= CometDownSpawn) {
					createCometDown ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
			}
			if (timer >= 101f && timer < 116f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
			}
			if (timer >= 116f && timer < 131f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				BananaClusterTimer += Time.deltaTime;
				if (BananaClusterTimer >= BananaClusterSpawn) {
					createBananaCluster();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
				AlienTimer2 += Time.deltaTime;
				if (AlienTimer2 >= AlienSpawn2) {
					createAlien2();
				}
			}
			if (timer >= 131f && timer < 151f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				LargeAsteroidTimer += Time.deltaTime;
				if (LargeAsteroidTimer >= LargeAsteroidSpawn) {
					createLargeAsteroid();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
			}
			if (timer >= 151f && timer < 171f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				BananaClusterTimer += Time.deltaTime;
				if (BananaClusterTimer >= BananaClusterSpawn) {
					createBananaCluster();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
				CometUpTimer += Time.deltaTime;
				if (CometUpTimer >= CometUpSpawn) {
					createCometUp ();
				}
				CometDownTimer += Time.deltaTime;
				if (CometDownTimer >= CometDownSpawn) {
					createCometDown ();
				}
			}
			if (timer >= 171f && timer < 181f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				BananaClusterTimer += Time.deltaTime;
				if (BananaClusterTimer >= BananaClusterSpawn) {
					createBananaCluster();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
				AlienTimer2 += Time.deltaTime;
				if (AlienTimer2 >= AlienSpawn2) {
					createAlien2();
				}
				LargeAsteroidTimer += Time.deltaTime;
				if (LargeAsteroidTimer >= LargeAsteroidSpawn) {
					createLargeAsteroid();
				}
			}
			// From 181 s on, all seven spawners run together and this window has no end.
			if (timer >= 181f) {
				BananaTimer += Time.deltaTime;
				if (BananaTimer >= BananaSpawn) {
					createBanana ();
				}
				BananaClusterTimer += Time.deltaTime;
				if (BananaClusterTimer >= BananaClusterSpawn) {
					createBananaCluster();
				}
				AsteroidTimer += Time.deltaTime;
				if (AsteroidTimer >= AsteroidSpawn) {
					createAsteroid ();
				}
				AlienTimer += Time.deltaTime;
				if (AlienTimer >= AlienSpawn) {
					createAlien();
				}
				AlienTimer2 += Time.deltaTime;
				if (AlienTimer2 >= AlienSpawn2) {
					createAlien2();
				}
				LargeAsteroidTimer += Time.deltaTime;
				if (LargeAsteroidTimer >= LargeAsteroidSpawn) {
					createLargeAsteroid();
				}
				
				CometUpTimer += Time.deltaTime;
				if (CometUpTimer >= CometUpSpawn) {
					createCometUp ();
				}
				CometDownTimer += Time.deltaTime;
				if (CometDownTimer >= CometDownSpawn) {
					createCometDown ();
				}
			}
        }
        
        // Runs once per death, so one DestroyShip loads the game-over scene.
        if (!isAlive && !shipDestroyed)
        {
            shipDestroyed = true;
            // The light is forced on and all looping audio is stopped before the coroutine's 2 s
            // wait.
            warningLight.renderer.enabled = true;
            AlienSFX.Stop();
            Music.Stop();
            StartCoroutine(DestroyShip());
        }
	}

    /// <summary>
    /// True when reachability reports either a carrier data connection or a local network; false
    /// otherwise.
    /// </summary>
    private bool Connected() {
        bool connected = false;
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork) { //3g connection
            connected = true;
        }
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaLocalAreaNetwork) { // wifi connection
            connected = true;
        }
        return connected;
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the 2 s delay passes only while Time.timeScale is
    /// above zero.
    /// </summary>
    IEnumerator DestroyShip()
    {
		yield return new WaitForSeconds(2f);
        if (Connected() && adController.recievedIAd)
        {
            // Time is frozen while the interstitial shows. The scene change then depends on
            // OnDismissScreenInterstitial, which restores timeScale and loads the game-over scene.
            Time.timeScale = 0.0f;
            adController.ShowInterstitial();
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
		    Application.LoadLevel("Gameover Scene");
        }
    }

    /// <summary>
    /// Each call checks two 30-second conditions and resets their reference points when they are
    /// not met. For example, with lisTimer at 10 and lisBananaCount at 5, a call at 45 with 5
    /// bananas sets lostInSpace. The same call with 7 bananas re-bases lisTimer to 45 and
    /// lisBananaCount to 7.
    /// </summary>
    public static void Hit()
    {
		if (!steadyNerves)
        {
            // steadyNerves is set only if at least 30 s passed since the round began or since the
            // previous call that did not set it.
            if (Time.time >= steadyTimer + 30)
            {
                steadyNerves = true;
            }
			else {
				steadyTimer = Time.time;
			}
        }
		if (!lostInSpace)
        {
            if (Time.time >= lisTimer + 30 && lisBananaCount == bananaCount)
            {
                lostInSpace = true;
            }
			else {
				lisTimer = Time.time;
				lisBananaCount = bananaCount;
			}
        }
    }

    /// <summary>
    /// Spawns at the prefab's own stored position and rotation, then rolls the next wait. Resetting
    /// the timer to 0 discards any overshoot past the interval.
    /// </summary>
    void createBanana()
    {
        Instantiate(BananaPrefab, BananaPrefab.transform.position, BananaPrefab.transform.rotation);
        BananaSpawn = Random.Range(0.45f, 0.75f);
        BananaTimer = 0;
    }

    void createBananaCluster() {
        Instantiate(BananaClusterPrefab, BananaClusterPrefab.transform.position, BananaClusterPrefab.transform.rotation);
        BananaClusterSpawn = Random.Range(4f, 7f);
        BananaClusterTimer = 0;
    }

    /// <summary>
    /// Same pattern as createBanana. Every create method rolls its next interval from a fixed range
    /// that matches Start.
    /// </summary>
    void createAsteroid() {
        Instantiate(AsteroidPrefab, AsteroidPrefab.transform.position, AsteroidPrefab.transform.rotation);
        AsteroidSpawn = Random.Range(1f, 1.5f);
        AsteroidTimer = 0;
    }
    void createCometUp() {
        Instantiate(CometUpPrefab, CometUpPrefab.transform.position, CometUpPrefab.transform.rotation);
        CometUpSpawn = Random.Range(3f, 6f);
        CometUpTimer = 0;
    }
    void createCometDown() {
        Instantiate(CometDownPrefab, CometDownPrefab.transform.position, CometDownPrefab.transform.rotation);
        CometDownSpawn = Random.Range(3f, 6f);
        CometDownTimer = 0;
    }
    void createLargeAsteroid() {
        Instantiate(LargeAsteroidPrefab, LargeAsteroidPrefab.transform.position, LargeAsteroidPrefab.transform.rotation);
        LargeAsteroidSpawn = Random.Range(2f, 4f);
        LargeAsteroidTimer = 0;
    }
    void createAlien() {
        Instantiate(AlienPrefab, AlienPrefab.transform.position, AlienPrefab.transform.rotation);
		if(ScoresXML.bAudioEnabled)
		{
			AlienSFX.Play();
		}
        AlienSpawn = Random.Range(8f, 12f);
        AlienTimer = 0;
    }
    /// <summary>
    /// A second, independent alien spawner using the same prefab and sound, on a 9 to 13 s interval
    /// with its own timer. Update runs it only in windows from 116 s on.
    /// </summary>
    void createAlien2() {
        Instantiate(AlienPrefab, AlienPrefab.transform.position, AlienPrefab.transform.rotation);
        if (ScoresXML.bAudioEnabled)
        {
            AlienSFX.Play();
        }
        AlienSpawn2 = Random.Range(9f, 13f);
        AlienTimer2 = 0;
    }

    /// <summary>
    /// Pointer drag. A press records the pointer's world point and the ship's position, and while
    /// any key is held the ship is set to that position plus the pointer's movement since the
    /// press. Input.anyKeyDown and anyKey include mouse buttons.
    /// </summary>
    void InEditorControls()
    {
        if (Input.anyKeyDown)
        {
            Vector3 clickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
            clickPosition = Camera.main.ScreenToWorldPoint(clickposition);

            currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);
        }

        if (Input.anyKey)
        {
            Vector3 nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
            Vector3 nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

            offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);

            playerTransform.position = new Vector3(currentPosition.x - offset.x, currentPosition.y - offset.y, 75f);

            // Edge clamps re-anchor the drag at the current pointer, as in the controller-less
            // branch of Update.
            if (playerTransform.position.x <= -0.9f * screenWidth)
            {
                playerTransform.position = new Vector3(-0.9f * screenWidth, playerTransform.position.y, 75f);
                Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
            }
            if (playerTransform.position.x >= 0.9f * screenWidth)
            {
                playerTransform.position = new Vector3(0.9f * screenWidth, playerTransform.position.y, 75f);
                Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
            }
            if (playerTransform.position.y <= -0.925f * screenHeight)
            {
                playerTransform.position = new Vector3(playerTransform.position.x, -0.925f * screenHeight, 75f);
                Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
            }
            if (playerTransform.position.y >= 0.5f * screenHeight)
            {
                playerTransform.position = new Vector3(playerTransform.position.x, 0.5f * screenHeight, 75f);
                Vector3 resetclickposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                clickPosition = Camera.main.ScreenToWorldPoint(resetclickposition);

                currentPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z);

                nextorientposition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 75f);
                nextPosition = Camera.main.ScreenToWorldPoint(nextorientposition);

                offset = new Vector3(clickPosition.x - nextPosition.x, clickPosition.y - nextPosition.y, clickPosition.z - nextPosition.z);
            }
        }
    }

	/// <summary>
	/// Only logs; time stays frozen from DestroyShip until dismissal.
	/// </summary>
	void OnPresentScreenInterstitial() {
		Debug.Log(this.GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
	}
	
	/// <summary>
	/// Restores normal time before leaving, so the game-over scene does not start with timeScale 0.
	/// </summary>
	void OnDismissScreenInterstitial() {
		Time.timeScale = 1.0f;
		Debug.Log(this.GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
		Application.LoadLevel("Gameover Scene");
	}
	
	/// <summary>
	/// Removing a new delegate works because delegates with the same target and method compare
	/// equal, so this undoes the additions in Start.
	/// </summary>
	void OnDisable() {
		AdmobAdAgent.OnPresentScreenInterstitial -= new AdmobAdAgent.OnPresentScreenInterstitial_Delegate(OnPresentScreenInterstitial);
		AdmobAdAgent.OnDismissScreenInterstitial -= new AdmobAdAgent.OnDismissScreenInterstitial_Delegate(OnDismissScreenInterstitial);
	}
}
