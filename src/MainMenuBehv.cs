using UnityEngine;
using System.Collections;

/// <summary>
/// Main menu driven by touch buttons and, on Android, by a MOGA controller. The controller cursor
/// is a column/row pair: column 0 is the sound toggle, and column 1 holds Start (row 0), Apps (row
/// 1) and Extras (row 2).
/// </summary>
public class MainMenuBehv : MonoBehaviour 
{		
	/// <summary>
	/// Cooldown threshold between cursor moves. Update adds 0.05 per frame, so 0.25 blocks the next
	/// d-pad move for about five frames. It is also the delay before the sound highlight is
	/// restored after a toggle.
	/// </summary>
	private const float MOGA_MenuTglSpeed =  0.25f;

	// Sound Toggle Button
	public UIStateToggleBtn soundButton;
	public SoundButton soundScript;
	
	public GameObject pressA;
	
	public MeshRenderer MOGA_Start_Normal;
	public MeshRenderer MOGA_Start_Pressed;
	public MeshRenderer MOGA_Sound_Normal;
	public MeshRenderer MOGA_Sound_Pressed;
	public MeshRenderer MOGA_Apps_Normal;
	public MeshRenderer MOGA_Apps_Pressed;
	public MeshRenderer MOGA_Extras_Normal;
	public MeshRenderer MOGA_Extras_Pressed;
	
	public SpriteText debugLabel;
	
    static GameObject g;
    static GameObject appExit;
	
	// Bools	
	bool bStartSelected = true;
	bool bStartGame;
	bool bSoundSelected = false;
	bool bAppsSelected = false;
	bool bExtrasSelected = false;
	bool MOGA_MenuChanged = true;
	bool bMOGAInit;
	bool bMOGAConnected;
	bool bMOGAPro = false;
	bool bButtonHeld = false;
	
	float MOGA_MenuCounter;
	
	// Vectors
	Vector3 p = new Vector3(-130.7f, -75.9f, 94f); // Position after 0sec delay 
	
	// Timers
    float blinkTimer;
    	
	// Start Button
	public GameObject startButton;
	
	// Audio Stuffs.
    public AudioSource MOGA_button;
	public AudioSource music;
	
    // Apps Button
	public GameObject appsButton;

	// Evolution Button
	public GameObject extrasButton;

	// Controller variable
	Controller mController = null;
	bool mFocused = false;
	
	// Android Activity
	AndroidJavaObject AndroidActivity;
	
	int mogaButtonColumn;
	int mogaButtonRow;

	// Ads
	AdController adController;

	/// <summary>
	/// The controller is only created on Android. Everywhere else mController stays null, and every
	/// controller path below is skipped.
	/// </summary>
	void Awake()
	{
		/* First, get the main activity for the application. */
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		/* Only do this if we are running on an Android device. */
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidActivity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
	
			/* 
			    First, we need to retrieve an instance of the Controller class. To do this, we 
			    make use of the getInstance() method in the Controller class and pass in the
			    AndroidJavaObject retrieved earlier.
			*/
			AndroidJavaObject activity = Controller.getInstance(AndroidActivity);
			
			/* Now that we've received the instance of the Controller class, we can
			   create a new Controller C# object and pass in the Java Object we
			   retrieved from getInstance() */
			mController = new Controller(activity);
			
			/* We are now ready to being using the Controller class.
			   To do this, we call the init() method. This will return a Boolean
			   to determine if the Import succeeded or failed. */		
			mController.init();
			
			// Resume here only if focus was already reported; otherwise OnApplicationFocus does
			// it.
			if (mFocused)
			{
				resumeController();
				StartCoroutine(ControllerConnected());
			}
		}
	}

	/// <summary>
	/// The controller service is paused and resumed along with app focus.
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
	/// Nulling the field after exit keeps the focus handlers, which check for null, from touching a
	/// closed controller.
	/// </summary>
	void OnDestroy()
	{
		if (mController != null)
		{
			/* Shutdown the Controller class and its connection with the Controller service. */
			mController.exit();
	
			mController = null;
		}
	}

	void resumeController()
	{
		if (mController != null)
		{
			/* Call this function when your game activity regains focus. */
			mController.onResume();
		}
	}

	void pauseController()
	{
		if (mController != null)
		{
			/* Call this function when your game activity loses focus. */
			mController.onPause();
		}
	}

	void Start () 
	{   
        // Screen never sleeps. Due to controller. 
        Screen.sleepTimeout = -1;
        
        // The cursor starts on Start (column 1, row 0).
        mogaButtonColumn = 1;
		mogaButtonRow = 0;
	
		// Default is On
		soundButton.SetState(0);
		
		if (mController != null)
		{
			// A controller already connected at scene load is marked connected without a message.
			// The message comes from MOGAinit on the first Update.
			int MOGAState = mController.getState(Controller.STATE_CONNECTION);
	        if (MOGAState == Controller.ACTION_CONNECTED)
	        {
	            bMOGAConnected = true;
				int MOGAType = mController.getState(Controller.STATE_CURRENT_PRODUCT_VERSION);
				if (MOGAType == Controller.ACTION_VERSION_MOGAPRO)
				{
				    bMOGAPro = true;
				}	
	        }
		}
		
		// Ads are requested only if the network is reachable when the scene starts. They are not
		// retried later.
		if (Connected())
		{
			StartCoroutine(DisplayAds());
		}
	}
	
	/// <summary>
	/// With off set, every highlight is hidden and the other arguments are ignored. Otherwise at
	/// most one renderer is shown: the sound one for column 0, or the row's button for column 1. A
	/// row outside 0 to 2 leaves all of them hidden.
	/// </summary>
	void ButtonHighlight(bool off, bool pressed, int buttonColumn, int buttonRow)
	{
		if (off)
		{
			MOGA_Start_Normal.enabled = false;
			MOGA_Start_Pressed.enabled = false;
			
			MOGA_Apps_Normal.enabled = false;
			MOGA_Apps_Pressed.enabled = false;
			
			MOGA_Extras_Normal.enabled = false;
			MOGA_Extras_Pressed.enabled = false;
			
			MOGA_Sound_Normal.enabled = false;
			MOGA_Sound_Pressed.enabled = false;
		}
		else
		{
			if (buttonColumn == 0)
			{
				if (pressed)
				{
					MOGA_Start_Normal.enabled = false;
					MOGA_Start_Pressed.enabled = false;
			
					MOGA_Apps_Normal.enabled = false;
					MOGA_Apps_Pressed.enabled = false;
			
					MOGA_Extras_Normal.enabled = false;
					MOGA_Extras_Pressed.enabled = false;
			
					MOGA_Sound_Normal.enabled = false;
					MOGA_Sound_Pressed.enabled = true;
				}
				else
				{
					MOGA_Start_Normal.enabled = false;
					MOGA_Start_Pressed.enabled = false;
			
					MOGA_Apps_Normal.enabled = false;
					MOGA_Apps_Pressed.enabled = false;
			
					MOGA_Extras_Normal.enabled = false;
					MOGA_Extras_Pressed.enabled = false;
			
					MOGA_Sound_Normal.enabled = true;
					MOGA_Sound_Pressed.enabled = false;					
				}
			}
			else if (buttonColumn == 1)
			{
				MOGA_Start_Normal.enabled = false;
				MOGA_Start_Pressed.enabled = false;
			
				MOGA_Apps_Normal.enabled = false;
				MOGA_Apps_Pressed.enabled = false;
			
				MOGA_Extras_Normal.enabled = false;
				MOGA_Extras_Pressed.enabled = false;
			
				MOGA_Sound_Normal.enabled = false;
				MOGA_Sound_Pressed.enabled = false;
				
				if (buttonRow == 0) // Start
				{
					if (pressed)
					{
						MOGA_Start_Pressed.enabled = true;						
					}
					else
					{
						MOGA_Start_Normal.enabled = true;					
					}
				}
				else if (buttonRow == 1) // Apps
				{
					if (pressed)
					{
						MOGA_Apps_Pressed.enabled = true;						
					}
					else
					{
						MOGA_Apps_Normal.enabled = true;					
					}	
				}
				else if (buttonRow == 2) // Extras
				{
					if (pressed)
					{
						MOGA_Extras_Pressed.enabled = true;						
					}
					else
					{
						MOGA_Extras_Normal.enabled = true;					
					}				
				}				
			}			
		}
	}

	void Update () 
	{	
		// Check to see if the Java Object has been initialized.
		if (AndroidActivity != null && mController != null) 
		{
			// Moga["A"] Button - which is really called KEYCODE_MOGA_A, but works the same as "A"	
			int mButtonPressed = mController.getKeyCode(KeyEvent.KEYCODE_BUTTON_A);
		
			int mButtonSelectPressed = mController.getKeyCode(KeyEvent.KEYCODE_BUTTON_SELECT);
		
			// Up, Down, Left, Right, Resepctively	
			float dpadUpDownValue = mController.getAxisValue(MotionEvent.AXIS_Y); 
			float dpadLeftRightValue = mController.getAxisValue(MotionEvent.AXIS_X);
			
			// Either A or SELECT triggers the selected action once per press, not again while it is
			// held.
			if ((mButtonPressed == KeyEvent.ACTION_DOWN || mButtonSelectPressed == KeyEvent.ACTION_DOWN) && !bButtonHeld)
			{
				ButtonHighlight(false, true, mogaButtonColumn, mogaButtonRow);
				
				if (mogaButtonColumn == 0)
				{
					StartCoroutine(toggleSoundButton());
					
				}
				else
				{
					if (mogaButtonRow == 0)
					{
						startButtonClicked();
					}
					
					if (mogaButtonRow == 1)
					{
						appButtonClicked();
					}
					
					if (mogaButtonRow == 2)
					{
						extrasButtonClicked();
					}
				}
			}
			bButtonHeld = (mButtonPressed == KeyEvent.ACTION_DOWN || mButtonSelectPressed == KeyEvent.ACTION_DOWN);
	
			// When Moga Controller is connect the A Button blinks on the start menu
			if (bMOGAConnected)
			{
				// The prompt blinks only while the cursor is on Start. It is hidden for about 0.1
				// s, then shown until the timer reaches 1.0 s, so it is visible for about 0.9 s of
				// each cycle.
				if (mogaButtonColumn == 1 && mogaButtonRow == 0)
				{				
		    		// blinking "A button"
				    blinkTimer += Time.deltaTime;
				    
				    if (!pressA.renderer.enabled && blinkTimer >= 0.1f) 
				    {
		    			pressA.renderer.enabled = true;				
				    }
				    else if (pressA.renderer.enabled && blinkTimer >= 1.0f) 
				    {
		    			pressA.renderer.enabled = false;
				        blinkTimer = 0f;
				    }
				}
				
				// While MOGA_MenuChanged is set, d-pad input is ignored until the counter reaches
				// MOGA_MenuTglSpeed.
				if (MOGA_MenuChanged)
				{
					MOGA_MenuCounter += 0.05f;
					if (MOGA_MenuCounter >= MOGA_MenuTglSpeed)
					{
						MOGA_MenuChanged = false;
						MOGA_MenuCounter = 0f;
					}
				}
				
				if (!MOGA_MenuChanged)
				{
					// Make sure only one to button press registers at the same time.
					bool dPadControlled = false;

					// Right Pressed
					if (dpadLeftRightValue >= 0.1f && !dPadControlled)
					{
						// Right only moves from column 0 to column 1. Pressing it in column 1
						// still restarts the cooldown.
						if (mogaButtonColumn == 0)
						{
							mogaButtonColumn = 1;
						}
						
						MOGA_MenuChanged = true;
						dPadControlled = true;
					}
					// Left Pressed
					else if (dpadLeftRightValue <= -0.1f && !dPadControlled)
					{
						if (mogaButtonColumn == 1)
						{
							mogaButtonColumn = 0;
						}
			
						MOGA_MenuChanged = true;
						dPadControlled = true;
					}

					// For Left and Right on the Pro. Actually don't even need it, but won't  
					// register the "a" button press at all without it, even if it is useless. 
					else if (bMOGAPro)
					{
						int DPadRight = mController.getKeyCode(Controller.KEYCODE_DPAD_RIGHT);
						int DPadLeft = mController.getKeyCode(Controller.KEYCODE_DPAD_LEFT);
						
						// Dpad Right
						if (DPadRight == KeyEvent.ACTION_DOWN && !dPadControlled)
						{			
							if (mogaButtonColumn == 0)
							{
								mogaButtonColumn = 1;
							}
							
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
						
						// Dpad Left
						else if (DPadLeft == KeyEvent.ACTION_DOWN && !dPadControlled)
						{
							if (mogaButtonColumn == 1)
							{
								mogaButtonColumn = 0;
							}
										
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}

					// Up
					if (dpadUpDownValue >= 0.1f && !dPadControlled)
					{
						// Up raises the row toward Extras, capped at 2; down lowers it, floored at
						// 0. In column 0 vertical input does nothing and does not start the
						// cooldown.
						if (mogaButtonColumn == 1)
						{
							if (mogaButtonRow < 2)
							{
								mogaButtonRow++;
							}					
			
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}

					// Down
					else if (dpadUpDownValue <= -0.1f && !dPadControlled)
					{
						if (mogaButtonColumn == 1)
						{
							if (mogaButtonRow > 0)
							{
								mogaButtonRow--;
							}
			
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}
					// For Down on the Pro. 
					else if (bMOGAPro)
					{
						// Dpad Down
						int DPadDown = mController.getKeyCode(Controller.KEYCODE_DPAD_DOWN);
						if (DPadDown == KeyEvent.ACTION_DOWN &&  mogaButtonColumn == 1 && !dPadControlled)
						{					
							if (mogaButtonRow < 2)
							{
								mogaButtonRow++;
							}
				
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
						
						// Dpad Up
						else if (mController.getKeyCode(Controller.KEYCODE_DPAD_UP) == KeyEvent.ACTION_DOWN &&  mogaButtonColumn == 1 && !dPadControlled)
						{
							if (mogaButtonRow > 0)
							{
								mogaButtonRow--;
							}
				
							MOGA_MenuChanged = true;
							dPadControlled = true;
						}
					}
					
					// Redrawn on every frame outside the cooldown, which replaces the pressed
					// highlight set above.
					ButtonHighlight(false, false, mogaButtonColumn, mogaButtonRow);
				}
				
				// The first connected frame runs MOGAinit once per scene instance. Later
				// reconnects go through the state check below instead.
				if (!bMOGAInit)
				{
					MOGAinit();
				}
			}
			
			// Check the connection state
			int motionControllerState = mController.getState(Controller.STATE_CONNECTION);
			
			// If controller "is not connected" and "it was connected"
			if (motionControllerState == Controller.ACTION_DISCONNECTED && bMOGAConnected)
			{
			    // Set flag controller connect to false
				bMOGAConnected = false;
				bMOGAPro = false;
				// On disconnect every highlight and the blinking prompt are hidden, so nothing
				// stays lit for a controller that is gone.
				ButtonHighlight(true, false, mogaButtonColumn, mogaButtonRow);
				pressA.renderer.enabled = false;
				StartCoroutine(ControllerDisconnected());
			}

			// If controller "is connected" and "was not connected"
			else if (motionControllerState == Controller.ACTION_CONNECTED && !bMOGAConnected)
			{
				// Set the flag to connect to true
				bMOGAConnected = true;
				StartCoroutine(ControllerConnected());
			}
			else
			{
				// Nothing changed.
				// Don't do anything
			}
		}
	}
	
	void MOGAinit()
	{
    	bStartSelected = true;
        bSoundSelected = false;
        bMOGAInit = true;
        StartCoroutine(ControllerConnected());
	}
	
	
	
	/// <summary>
	/// Waits one second, then needs an object named "AdmobAdAgent" with an AdController in the
	/// scene.
	/// </summary>
	IEnumerator DisplayAds()
	{
        yield return new WaitForSeconds(1f);
		adController = GameObject.Find ("AdmobAdAgent").GetComponent<AdController>();
		adController.CallBannerTop();
		adController.LoadInterstitial();
	}
	/// <summary>
	/// True only for local-network or carrier-data reachability; any other state counts as offline.
	/// </summary>
	bool Connected() {
        bool retVal = false;
        if ((iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaLocalAreaNetwork) ||
               (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork))
        {
            // Connection is WiFi or 3G
			retVal = true;
            return retVal;
        }

		// If it gets here there is no connection.
        return retVal;
    }
	
	#region Coroutines

	/// <summary>
	/// Waits 0.1 s so the press is visible, then syncs the toggle to the stored flag: state 0 is
	/// on, 1 is off, the same as in SoundButton. After another MOGA_MenuTglSpeed the normal sound
	/// highlight comes back.
	/// </summary>
	IEnumerator toggleSoundButton()
	{
		soundScript.buttonClicked();
		
		yield return new WaitForSeconds(0.1f);
		
	  	if (ScoresXML.bAudioEnabled)
	  	{
			soundButton.SetState(0);
	  	}
	  	else if (!ScoresXML.bAudioEnabled)
	  	{
			soundButton.SetState(1);
	  	}
		
   		yield return new WaitForSeconds(MOGA_MenuTglSpeed);	
		
        bSoundSelected = true;
		
        MOGA_Sound_Normal.enabled = true;       
		MOGA_Sound_Pressed.enabled = false;
	}
	
	// Start Button
	void startButtonClicked()
	{
		Debug.Log("StartButton");			  
		Application.LoadLevel("Game Scene");	
	}

	// App Button
	void appButtonClicked()
	{
		Debug.Log("AppButton");			  
		Application.OpenURL("http://www.store.example/store.htm");			  
	}
		
	void extrasButtonClicked()
	{
		Debug.Log("extrasButton");			  
		Application.LoadLevel("ConceptMenu");
	}

	// Message to the user
	IEnumerator ControllerConnected() 
	{
		// Show this message only once.
		if (!ScoresXML.bConnectMsgDisplayed)
		{		
			// Runs once until a disconnect clears bConnectMsgDisplayed. A state value other than 0
			// or 1 shows nothing and leaves the flag unset.
			int MOGAProCheck = mController.getState(Controller.STATE_CURRENT_PRODUCT_VERSION);
			
			// Reset cursor and Button 
			mogaButtonColumn = 1;
			mogaButtonRow = 0;
					
			// Check the type of controller that is being used.
			// MogaPro == 1 and Moga Pocket == 0
			if (MOGAProCheck == Controller.ACTION_VERSION_MOGAPRO)
			{
				bMOGAPro = true;
				
				// The message was displayed
				ScoresXML.bConnectMsgDisplayed = true;
				
				// Blinker Msg
				int i = 0;
				// i runs from 0 to 3, so the message blinks four times, about 4 × 1.15 s = 4.6 s.
				while (i <= 3) 
				{
					debugLabel.Text = "MOGA Pro detected";					
					yield return new WaitForSeconds(1f);
					
					debugLabel.Text = string.Empty;
					yield return new WaitForSeconds(0.15f);					
					i++;
				}
			}
			else if (MOGAProCheck == Controller.ACTION_VERSION_MOGA)
			{
				bMOGAPro = false;
				
				// The message was displayed
				ScoresXML.bConnectMsgDisplayed = true;
				
				// Blinker msg
				int i = 0;
				while (i <= 3) 
				{
					debugLabel.Text = "MOGA Pocket detected";					
					yield return new WaitForSeconds(1f);
					
					debugLabel.Text = string.Empty;
					yield return new WaitForSeconds(0.15f);					
					i++;
				}
			}
		}
		else
		{
			// Already showed the message once
		}
	}
	
	/// <summary>
	/// Clears the shown flag so the next connection shows its message again, using the same
	/// four-pass blink.
	/// </summary>
	IEnumerator ControllerDisconnected()
	{
		bMOGAPro = false;
		
		// Reset so message can display again if connected
		ScoresXML.bConnectMsgDisplayed = false;

		int i = 0;
		
		while (i <= 3) 
		{
			debugLabel.Text = "Lost MOGA Connection";							
			yield return new WaitForSeconds(1f);
			
			debugLabel.Text = string.Empty;
			yield return new WaitForSeconds(0.15f);					
			i++;
		}
	}
	
	#endregion	
}
