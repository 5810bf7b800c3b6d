/*
 * Drives the game-over screen. It shows the finished run's banana count, score and phase, then
 * signs in to Google Play Games, submits the score, unlocks any achievements the run qualifies for
 * and fills in the player's leaderboard rank. Sign-in starts a chain of static GPGManager events:
 * authentication success submits the score, submit success loads the leaderboard, and load success
 * writes the rank label. Awake subscribes these handlers and OnDisable removes them. On Android a
 * gamepad read through the Controller object can move a focus highlight over the buttons and press
 * them, while a Facebook button posts the score as a feed story.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Facebook;
using Facebook.MiniJSON;
using Prime31;

public class GameOverBehv : MonoBehaviour {

	public GameObject			menuButton;
	public GameObject			bananaLabel;
	public GameObject			scoreLabel;
	public GameObject			rankLabel;
	/// <summary>
	/// Each menu target has a Normal and a Pressed renderer. ButtonHighlight enables at most one of
	/// the eight at a time to show where the gamepad focus is and whether it is being pressed.
	/// </summary>
	public MeshRenderer			MOGA_FB_Menu_Normal;
	public MeshRenderer			MOGA_FB_Menu_Pressed;
	public MeshRenderer			MOGA_Score_Menu_Normal;
	public MeshRenderer			MOGA_Score_Menu_Pressed;
	public MeshRenderer			MOGA_Trophy_Menu_Normal;
	public MeshRenderer			MOGA_Trophy_Menu_Pressed;
	public MeshRenderer			MOGA_Main_Menu_Normal;
	public MeshRenderer			MOGA_Main_Menu_Pressed;
	public GameObject			phaseLabel;

	public GameObject			funnySFXObject;
	/// <summary>
	/// Text components fetched from the label objects in Start. rankText stays empty until
	/// loadScoresSucceededEvent finds the local player's entry.
	/// </summary>
	SpriteText					bananaText, scoreText, rankText, phaseText;
	AudioSource					funnySFX;

	public GameObject			Score1, Score2, Score3, Score4, Score5, Score6, Score7, Score8, Score9, Score10;
	SpriteText					ScoreText1, ScoreText2, ScoreText3, ScoreText4, ScoreText5, ScoreText6, ScoreText7,
								ScoreText8, ScoreText9, ScoreText10;

	public GameObject			Place1, Place2, Place3, Place4, Place5, Place6, Place7, Place8, Place9, Place10;
	SpriteText					PlaceText1, PlaceText2, PlaceText3, PlaceText4, PlaceText5, PlaceText6, PlaceText7,
								PlaceText8, PlaceText9, PlaceText10;
	
	private AndroidJavaObject	AndroidActivity = null;
	private	Controller			mController = null;
	/// <summary>
	/// Cooldown threshold for gamepad navigation. After a move, Update adds 0.05 per frame to
	/// MOGA_MenuCounter until it reaches this value, so focus moves at most about once every five
	/// frames.
	/// </summary>
	private const float			MOGA_MenuTglSpeed = 0.25f;
	private int					rankPlacement = 11;
	private	bool				mFocused = false;
	/// <summary>
	/// MOGA_MenuChanged starts true, so the first frames with a connected gamepad also wait out the
	/// cooldown. bMOGAConnected and bMOGAPro mirror the controller's connection and product state,
	/// and bMOGAInit makes MOGAinit run once.
	/// </summary>
	private bool				MOGA_MenuChanged = true,
								bPlayAgain = false,
								bMOGAConnected = false,
								bMOGAPro = false,
								bMOGAInit = false;
	/// <summary>
	/// Result text of the last Facebook login attempt, written only in LoginCallback.
	/// </summary>
	private string				lastResponse = "";
	private	float				MOGA_MenuCounter = 0.0f;
	public	SpriteText			debugLabel = null;
	AdController                adController;

	public UIButton gamecenterButton, trophyButton;

	void Awake()
	{
		// The GPGManager events are static, so every handler added here is removed again in
		// OnDisable. The sign-in started in Start fires the first of them.
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;

		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;

		GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
		
		
		// Gets the current Android activity through Unity's player class and hands it to the
		// controller library. On other platforms mController stays null, and the null checks in
		// this class skip every gamepad path.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		if (Application.platform == RuntimePlatform.Android) 
		{
			AndroidActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject mactivity = Controller.getInstance(AndroidActivity);
			mController = new Controller(mactivity);
			mController.init();
			// Resumes here only if focus has already arrived. Otherwise OnApplicationFocus(true)
			// resumes later.
			if (mFocused)
				resumeController();
		}
	}

	void OnApplicationFocus(bool focus)
	{
		// Keeps the controller's pause and resume in step with app focus. Both helpers do nothing
		// when no controller was created.
		mFocused = focus;
		if (mFocused) 
			resumeController();
		else 
			pauseController();
	}

	void OnDestroy() 
	{
		// Releases the controller and clears the reference so that the null checks in the other
		// methods stop using it.
		if (mController != null) 
		{
			mController.exit();
			mController = null;
		}
	}

	void resumeController()
	{
		if (mController != null)
			mController.onResume();
	}

	void pauseController()
	{
		if (mController != null)
			mController.onPause();
	}

	void Start () {
       // Finds the ad agent by object name. The banner is shown later from the sign-in handlers.
       adController = GameObject.Find("AdmobAdAgent").GetComponent<AdController>();

       if (mController != null)
		{
			// Reads the connection state once at startup. After that, Update watches for changes
			// every frame.
			int state = mController.getState(Controller.STATE_CONNECTION);
			if (state == Controller.ACTION_CONNECTED)
			{
				bMOGAConnected = true;
				bMOGAPro = mController.getState(Controller.STATE_CURRENT_PRODUCT_VERSION) == Controller.ACTION_VERSION_MOGAPRO;
			}
		}
		// Initial focus is column 1, row 0, which is the Facebook button.
		mogaButtonColumn = 1;
		mogaButtonRow = 0;

		bananaText = bananaLabel.GetComponent<SpriteText>();
		bananaText.Text = GameBehv.bananaCount.ToString(); 
		scoreText = scoreLabel.GetComponent<SpriteText>();
		// "N0" prints the score with digit grouping and no decimals, so 1234567 becomes 1,234,567
		// under an English culture.
		scoreText.Text = GameBehv.score.ToString("N0");
		rankText = rankLabel.GetComponent<SpriteText>();
		phaseText = phaseLabel.GetComponent<SpriteText>();
		phaseText.Text = GameBehv.currentPhase.ToString();

		// The rank is unknown until the leaderboard load returns, so the label is blanked before
		// sign-in starts.
		rankText.Text = "";
		PlayGameServices.authenticate();
		
		funnySFX = funnySFXObject.GetComponent<AudioSource>();
		if (ScoresXML.bAudioEnabled == true)
			funnySFX.Play();

		buttonDown = 0;

		// The leaderboard and trophy buttons are put in state 3 and made unclickable.
		// authenticationSucceededEvent later sets state 0 and re-enables their colliders.
		gamecenterButton.SetState(3);
		trophyButton.SetState(3);
		gamecenterButton.gameObject.collider.enabled = false;
		trophyButton.gameObject.collider.enabled = false;
	}

	/// <summary>
	/// With off set, all eight renderers are hidden. Column 0 shows the main-menu renderer, pressed
	/// or normal. Column 1 first hides everything and then shows the renderer for row 0, 1 or 2. A
	/// column 1 call with any other row leaves everything hidden, and a column other than 0 or 1
	/// with off false changes nothing.
	/// </summary>
	void ButtonHighlight(bool off, bool pressed, int buttonColumn, int buttonRow)
	{
		if (off)
		{
			MOGA_FB_Menu_Normal.enabled = false;
			MOGA_FB_Menu_Pressed.enabled = false;
			MOGA_Score_Menu_Normal.enabled = false;
			MOGA_Score_Menu_Pressed.enabled = false;
			MOGA_Trophy_Menu_Normal.enabled = false;
			MOGA_Trophy_Menu_Pressed.enabled = false;
			MOGA_Main_Menu_Normal.enabled = false;
			MOGA_Main_Menu_Pressed.enabled = false;
		}
		else if (buttonColumn == 0)
		{
			if (pressed)
			{
				MOGA_FB_Menu_Normal.enabled = false;
				MOGA_FB_Menu_Pressed.enabled = false;
				MOGA_Score_Menu_Normal.enabled = false;
				MOGA_Score_Menu_Pressed.enabled = false;
				MOGA_Trophy_Menu_Normal.enabled = false;
				MOGA_Trophy_Menu_Pressed.enabled = false;
				MOGA_Main_Menu_Normal.enabled = false;
				MOGA_Main_Menu_Pressed.enabled = true;
			}
			else
			{
				MOGA_FB_Menu_Normal.enabled = false;
				MOGA_FB_Menu_Pressed.enabled = false;
				MOGA_Score_Menu_Normal.enabled = false;
				MOGA_Score_Menu_Pressed.enabled = false;
				MOGA_Trophy_Menu_Normal.enabled = false;
				MOGA_Trophy_Menu_Pressed.enabled = false;
				MOGA_Main_Menu_Normal.enabled = true;
				MOGA_Main_Menu_Pressed.enabled = false;
			}
		}
		else if (buttonColumn == 1)
		{
			// Turn off Main Menu Buttons When Not Selected
			MOGA_FB_Menu_Normal.enabled = false;
			MOGA_FB_Menu_Pressed.enabled = false;
			MOGA_Score_Menu_Normal.enabled = false;
			MOGA_Score_Menu_Pressed.enabled = false;
			MOGA_Trophy_Menu_Normal.enabled = false;
			MOGA_Trophy_Menu_Pressed.enabled = false;
			MOGA_Main_Menu_Normal.enabled = false;
			MOGA_Main_Menu_Pressed.enabled = false;

			if (buttonRow == 0)
			{
                if (pressed)
                {
                    MOGA_FB_Menu_Pressed.enabled = true;
                }
				else
				{
					MOGA_FB_Menu_Normal.enabled = true;
				}
			}
			else if (buttonRow == 1)
			{
				if (pressed)
                {
                    MOGA_Score_Menu_Pressed.enabled = true;
                }
				else
				{
					MOGA_Score_Menu_Normal.enabled = true;
				}
			}
			else if (buttonRow == 2)
			{
				if (pressed)
                {
                    MOGA_Trophy_Menu_Pressed.enabled = true;
                }
				else
				{
					MOGA_Trophy_Menu_Normal.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Number of frames the A or SELECT button has been held continuously. It resets to 0 on
	/// release.
	/// </summary>
	int		buttonDown;
	static Dictionary<string, int> av;

	void Update () {

		// Runs only on Android with a live controller.
		if ((AndroidActivity != null) && (mController != null))
		{
			int buttonState = mController.getKeyCode(KeyEvent.KEYCODE_BUTTON_A);
			int buttonStateSelect = mController.getKeyCode(KeyEvent.KEYCODE_BUTTON_SELECT);

			float axisx = mController.getAxisValue(MotionEvent.AXIS_X);
			float axisy = mController.getAxisValue(MotionEvent.AXIS_Y);

			// Either A or SELECT activates the focused button. buttonDown counts the frames it is
			// held and goes back to 0 on release, so a held button acts once.
			if ((buttonState == KeyEvent.ACTION_DOWN) || (buttonStateSelect == KeyEvent.ACTION_DOWN))
			{
				buttonDown++;
				if (buttonDown == 1)
				{
					// Focus maps to actions as follows. Column 0 goes to the menu; in column 1,
					// row 0 is Facebook, row 1 the leaderboard and row 2 achievements.
					ButtonHighlight(false, true, mogaButtonColumn, mogaButtonRow);
				
					if (mogaButtonColumn == 0)
					{
						menuButtonClicked();
                    }
			        else
			        {
				        if (mogaButtonRow == 0)
				        {
					        facebookButtonClicked();
				        }
				        if (mogaButtonRow == 1)
				        {
                            gameCenterButtonClicked();
				        }
                        if (mogaButtonRow == 2)
				        {
                            achievementMenuButtonClicked();
                        }
                    }
				}
			}
			else
				buttonDown = 0;

			if (bMOGAConnected)
			{
				if (MOGA_MenuChanged)
				{
					// The cooldown counts frames, not seconds. At 0.05 per frame it reaches 0.25
					// in about five frames, whatever the frame rate.
					MOGA_MenuCounter+=0.05f;
					if (MOGA_MenuCounter>=MOGA_MenuTglSpeed)
					{
						MOGA_MenuChanged = false;
						MOGA_MenuCounter = 0.0f;
					}
				}
				if (!MOGA_MenuChanged )
				{
					// dPadControlled allows at most one move per cycle. A horizontal move wins over a
					// vertical one in the same frame, and the stick wins over the D-pad.
					bool	dPadControlled = false;

					// A stick deflection of 0.1 or more in either direction counts as a move. Any
					// move sets MOGA_MenuChanged even when focus is already at the edge, so
					// holding the stick restarts the cooldown each time.
					if (axisx >= 0.1f && !dPadControlled)
					{
						if (mogaButtonColumn == 0)	mogaButtonColumn = 1;
	
						MOGA_MenuChanged = true;
						dPadControlled = true;
					}
					else if (axisx <= -0.1f && !dPadControlled)
					{
						if (mogaButtonColumn == 1)	mogaButtonColumn = 0;
	
						MOGA_MenuChanged = true;
						dPadControlled = true;
					}
					else if (bMOGAPro)
					{
						if (mController.getKeyCode(KeyEvent.KEYCODE_DPAD_RIGHT) == KeyEvent.ACTION_DOWN && !dPadControlled)
						{
							if (mogaButtonColumn == 0)	mogaButtonColumn = 1;
	
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
						else if (mController.getKeyCode(KeyEvent.KEYCODE_DPAD_LEFT) == KeyEvent.ACTION_DOWN && !dPadControlled)
						{
							if (mogaButtonColumn == 1)	mogaButtonColumn = 0;

							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}

					// Positive Y raises the row index. Vertical moves apply only in column 1 and
					// clamp the row to 0 through 2; in column 0 they are ignored and no cooldown
					// starts.
					if (axisy >= 0.1f && !dPadControlled)
					{
						if (mogaButtonColumn == 1)
						{
							if (mogaButtonRow < 2)		mogaButtonRow++;
	
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}
					else if (axisy <= -0.1f && !dPadControlled)
					{
						if (mogaButtonColumn == 1)
						{
							if (mogaButtonRow > 0)		mogaButtonRow--;
	
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}
					else if (bMOGAPro)
					{
						if (mController.getKeyCode(KeyEvent.KEYCODE_DPAD_DOWN) == KeyEvent.ACTION_DOWN && 
						                            mogaButtonColumn == 1 && !dPadControlled)
						{
							if (mogaButtonRow < 2)		mogaButtonRow++;
	
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
						else if (mController.getKeyCode(KeyEvent.KEYCODE_DPAD_UP) == KeyEvent.ACTION_DOWN && 
						                                 mogaButtonColumn == 1 && !dPadControlled)
						{
							if (mogaButtonRow > 0)		mogaButtonRow--;
	
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}
					// Redraws the normal highlight on every frame where no cooldown is running.
					ButtonHighlight(false, false, mogaButtonColumn, mogaButtonRow);
				}
				// The first frame with a connected controller starts the detection message, once
				// for this object.
				if (!bMOGAInit)
					MOGAinit();
			}

			// Polled every frame, so connect and disconnect are each handled once, on the frame
			// where the state differs from bMOGAConnected.
			int state = mController.getState(Controller.STATE_CONNECTION);
			if (state == Controller.ACTION_DISCONNECTED && bMOGAConnected)
			{
				bMOGAConnected = false;
				bMOGAPro = false;

				// Hides every highlight, since no gamepad now drives focus, and then flashes the
				// lost-connection message.
				ButtonHighlight(true, false, mogaButtonColumn, mogaButtonRow);
				StartCoroutine(ControllerDisconnected());
			}
			else if (state == Controller.ACTION_CONNECTED && !bMOGAConnected)
			{
				bMOGAConnected = true;
				StartCoroutine(ControllerConnected());
        	}
		}
	}
	
	/// <summary>
	/// True when the device reports reachability over carrier data or a local network. The sign-in
	/// handlers skip their work when it is false.
	/// </summary>
	private bool Connected()
    {
        bool result = false;
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork ||
            iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaLocalAreaNetwork)
        {
            result = true;
        }
        
        return result;
    }

	private void menuButtonClicked()
	{
		// Resets the run's static state before the menu scene loads, so the next game starts from
		// fresh values.
		revertSettings();
		Application.LoadLevel("Menu Scene");
	}

	void revertSettings()
	{
		// Start-of-run values: score and bananas 0, phase 1, three lives, both timers 0, and the
		// player alive.
		GameBehv.score = 0;
		GameBehv.bananaCount = 0;
		GameBehv.currentPhase = 1;
		GameBehv.lives = 3;
		GameBehv.timer = 0.0f;
		GameBehv.pointTimer = 0.0f;
		GameBehv.isAlive = true;
	}

	private void gameCenterButtonClicked()
	{
		// Sets the time scale to 1, undoing the 0 that OnHideUnity sets while a Facebook dialog
		// hides the game, before the leaderboard UI opens.
		Time.timeScale = 1;
		Debug.Log("Google Play Button Clicked");

		// Same leaderboard ID that the sign-in handler submits to and the rank load reads from.
		PlayGameServices.showLeaderboard("CgkIrYDw_oALEAIQCg", GPGLeaderboardTimeScope.AllTime);
	}	

	private void achievementMenuButtonClicked()
	{
		Time.timeScale = 1;
		Debug.Log("Achievment Button Clicked");
		PlayGameServices.showAchievements();
	}	

	private void facebookButtonClicked()
	{
		CallFBInit();
	}

	private void googlePlayButtonClicked()
	{
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spaceape&hl=en");
	}

	/// <summary>
	/// The first press initializes the SDK, and OnInitComplete then goes on to login or posting.
	/// isInit is set there, so later presses go straight to login.
	/// </summary>
	private void CallFBInit()
	{
		Debug.Log("Call FB Init");
        if (!isInit)
        {
            FB.Init(OnInitComplete, OnHideUnity, null);
        }
        else
		{
			CallFBLogin();
		}
	}

	private void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        isInit = true;
        if (FB.IsLoggedIn)
        {
            // dialogOpen is raised for the span of this block and lowered at its end. The log line
            // runs only when no other such block is in progress, but the feed is posted either
            // way.
            dialogOpen++;
            if (dialogOpen == 1)
            {
                Debug.Log("FB Feed");
            }
            // The caption carries the final score. The link adds the app ID and the user ID, or
            // "guest" when no one is logged in.
            string feedMessage = "I just got " + GameBehv.score.ToString() + " points in Space Ape! Come play and support vocational education for people on the autistic spectrum.";
	    FB.Feed (
                    toId: string.Empty,
                    link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
                    linkName: "Checkout my Space Ape Score!",
                    linkCaption: feedMessage,
                    linkDescription: string.Empty,
                    picture: "http://www.spaceape-studio.example/apps/images/SpaceApe/SA_Icon.png",
                    mediaSource: string.Empty,
                    actionName: string.Empty,
                    actionLink: string.Empty,
                    reference: string.Empty,
                    properties: null,
                    callback: FBFeedCallback
                );
            dialogOpen--;
        }
        else
        {
            // When not logged in, this asks for login. LoginCallback posts the feed story if the
            // login succeeds.
            CallFBLogin();
        }
    }

    /// <summary>
    /// Time is stopped while the game is hidden behind a Facebook dialog, and runs while it is shown.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
	private void CallFBLogin()
    {
        Debug.Log ("CallFBLogin");
        // Requests the "publish_actions" permission so that the feed post can be made for the
        // user.
        FB.Login("publish_actions", LoginCallback);
    }

    private void LoginCallback(FBResult result)
    {
        Debug.Log ("LoginCallback");
        // On error the message is kept in lastResponse and nothing is posted.
        if (result.Error != null)
            lastResponse = "Error Response:\n" + result.Error;
        else
        {
            dialogOpen++;
            lastResponse = "Login was successful!";
            // The feed is posted only when dialogOpen reads 1, meaning no other post block is in
            // progress.
            if (dialogOpen == 1)
            {
                Debug.Log("FB Feed Login");
                string feedMessage = "I just got " + GameBehv.score.ToString() + " points in Space Ape! Come play and support vocational education for people on the autistic spectrum.";
		FB.Feed (
                        toId: string.Empty,
                        link: "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
                        linkName: "Check Out my Space Ape Score!",
                        linkCaption: feedMessage,
                        linkDescription: string.Empty,
                        picture: "http://www.spaceape-studio.example/apps/images/SpaceApe/SA_Icon.png",
                        mediaSource: string.Empty,
                        actionName: string.Empty,
                        actionLink: string.Empty,
                        reference: string.Empty,
                        properties: null,
                        callback: FBFeedCallback
                    );
	    }
            dialogOpen--;
        }
    }


	private void FBFeedCallback(FBResult result)
	{
        Debug.Log("FBFeed Callback");
		// Failures are only logged; a successful post needs no further handling.
		if (result.Error != null)
		{
            Debug.Log(result.Error + " " + result.Text);
		}
	}

	private int dialogOpen;
	/// <summary>
	/// Checks every achievement whose state is not 2 against this run's results. Entries in state 2
	/// are skipped.
	/// </summary>
	private void AchievementListCompare(List<GPGAchievementMetadata> info)
	{
		foreach (GPGAchievementMetadata achievement in info)
		{
			if (achievement.state != 2)
			{
				AchievementCheck(achievement.achievementId);
			}
		}
	}

	private bool achievementEarned = false;
	/// <summary>
	/// Unlocks the achievement with the given ID if this run meets its condition: a banana count, a
	/// score threshold or a flag from GameBehv. For example, 100 bananas unlocks the 75 and 50
	/// banana achievements but not the 150 or 10000 ones. IDs that match no case do nothing.
	/// </summary>
	private void AchievementCheck(string achievementID)
	{
        switch (achievementID)
        {
            case "CgkIrYDw_oALEAIQCA":
                if (GameBehv.bananaCount >= 10000)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQCA", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQCQ":
                if (GameBehv.bananaCount >= 150)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQCQ", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQAg":
                if (GameBehv.bananaCount >= 75)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQAg", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQAA":
                if (GameBehv.bananaCount >= 50)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQAA", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQBQ":
                if (GameBehv.score >= 10000000)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQBQ", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQBA":
                if (GameBehv.score >= 1000000)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQBA", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQAw":
                if (GameBehv.score >= 500000)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQAw", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQAQ":
                if (GameBehv.steadyNerves == true)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQAQ", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQBg":
                if (GameBehv.lostInSpace == true)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQBg", true);
                    achievementEarned = true;
                }
                break;
            case "CgkIrYDw_oALEAIQBw":
                if (GameBehv.powerUp == true)
                {
                    PlayGameServices.unlockAchievement("CgkIrYDw_oALEAIQBw", true);
                    achievementEarned = true;
                }
                break;
        }
	}

	#region gpg events

	/// <summary>
	/// Works only when the network is reachable. It submits the score, checks achievements, turns
	/// on the leaderboard and trophy buttons and shows the banner. With no network, the buttons
	/// stay disabled as Start left them.
	/// </summary>
	void authenticationSucceededEvent( string param )
	{
        if (Connected() == true)
        {
            Debug.Log("Game Services is logged in " + PlayGameServices.isSignedIn());

            // A success triggers the rank load in submitScoreSucceededEvent.
            PlayGameServices.submitScore("CgkIrYDw_oALEAIQCg",
                                         GameBehv.score);

            List<GPGAchievementMetadata> info = PlayGameServices.getAllAchievementMetadata();
            AchievementListCompare(info);
            gamecenterButton.SetState(0);
            trophyButton.SetState(0);
            gamecenterButton.gameObject.collider.enabled = true;
            trophyButton.gameObject.collider.enabled = true;

            adController.CallBannerTopLeft();
        }
	}
	
	
	/// <summary>
	/// A failed sign-in leaves the leaderboard buttons disabled but still shows the banner when
	/// online.
	/// </summary>
	void authenticationFailedEvent( string error )
	{
        if (Connected() == true)
            adController.CallBannerTopLeft();
	}
	
	
	void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log( "submitScoreSucceededEvent" );

		// Loads the all-time board so that loadScoresSucceededEvent can look up the local player's
		// rank.
		PlayGameServices.loadScoresForLeaderboard("CgkIrYDw_oALEAIQCg", GPGLeaderboardTimeScope.AllTime, false, false);
	}
	
    void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}

	void loadScoresSucceededEvent( List<GPGScore> scores )
	{
		Debug.Log( "loadScoresSucceededEvent" );
		
		Utils.logObject( scores );
		
		// The label shows the signed-in player's own entry. A list without it leaves it blank.
		string localPlayerId = PlayGameServices.getLocalPlayerInfo().playerId;
		// If several entries carry the local player's ID, the last one written wins.
		foreach( GPGScore score in scores )
			if( score.playerId == localPlayerId )
				rankText.Text = score.rank.ToString();
	}
	
	
	void loadScoresFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	#endregion

	private void MOGAinit()
	{
		// Sets bMOGAInit first, so Update, which calls this only while the flag is false, does not
		// start the coroutine again.
		bMOGAInit = true;
		StartCoroutine(ControllerConnected());
	}

    /// <summary>
    /// Runs only if no connection message has been shown yet; ScoresXML's static flag keeps that
    /// state across scene loads. It reads the product version, resets focus to column 1 row 0, sets
    /// bMOGAPro and marks the message as shown. It then blinks the message four times, one second
    /// on and 0.15 seconds off, 4.6 seconds in all. An unrecognised version sets nothing and shows
    /// nothing.
    /// </summary>
    private IEnumerator ControllerConnected()
    {
        if (ScoresXML.bConnectMsgDisplayed == false)
        {
            int MOGAProCheck = mController.getState(Controller.STATE_CURRENT_PRODUCT_VERSION);
            mogaButtonColumn = 1;
            mogaButtonRow = 0;

			if (MOGAProCheck == Controller.ACTION_VERSION_MOGAPRO)
			{
                bMOGAPro = true;
				ScoresXML.bConnectMsgDisplayed = true;
				for (int i=0; i<=3; i++)
				{
                    debugLabel.Text = "MOGA Pro detected";
					yield return new WaitForSeconds(1);
                    debugLabel.Text = "";
					yield return new WaitForSeconds(0.15f);
                } 
            } 
            else if (MOGAProCheck == Controller.ACTION_VERSION_MOGA)
			{
				bMOGAPro = false;
                ScoresXML.bConnectMsgDisplayed = true;
				for (int i=0; i<=3; i++)
				{
                    debugLabel.Text = "MOGA Pocket detected";
					yield return new WaitForSeconds(1);
                    debugLabel.Text = "";
					yield return new WaitForSeconds(0.15f);
                } 
			}
        } 
    }

    /// <summary>
    /// Clears bMOGAPro and the shown flag so that the next connection shows its message again. It
    /// then blinks the lost-connection text for the same 4.6 seconds.
    /// </summary>
    private IEnumerator ControllerDisconnected()
    {
        bMOGAPro = false;
		ScoresXML.bConnectMsgDisplayed = false;
		for (int i=0; i<=3; i++)
		{
			debugLabel.Text = "Lost MOGA Connection";
			yield return new WaitForSeconds(1);
			debugLabel.Text = "";
			yield return new WaitForSeconds(0.15f);
		} 
    }

    /// <summary>
    /// Gamepad focus: column 0 is the main-menu button, and column 1 holds rows 0 to 2. Start and
    /// ControllerConnected reset it to column 1, row 0.
    /// </summary>
    private int mogaButtonColumn = 0, mogaButtonRow = 0;
    
    /// <summary>
    /// Set by OnInitComplete. CallFBInit uses it to avoid calling FB.Init a second time.
    /// </summary>
    private bool isInit;
    public GameObject appStoreButton;
    public GameObject googlePlayButton;

    void OnDisable()
	{
		// Mirrors the subscriptions in Awake. A handler left on the static events would keep being
		// called after this component is disabled.
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
		
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;

		GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
	}

}
