/*
 * Shows a splash scene that signs in to Play Game Services, cycles dots on a loading label every
 * 0.3 seconds, and loads the menu scene after four seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SplashScreenBehv : MonoBehaviour 
{	
	public TextMesh text;
	
	IEnumerator Start()
	{
		PlayGameServices.enableDebugLog(true); // enable logging mostly for debugging needs. <Optional>
		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true); // init plugin
		PlayGameServices.authenticate(); // sign in
	    PlayGameServices.setAchievementToastSettings(GPGToastPlacement.TOP, 50);
	
		StartCoroutine(Loading());
		
        // Splash Screen
		yield return new WaitForSeconds(4);
        Application.LoadLevel("Menu Scene");
	}

	void Update () 
	{

	}
	
	/// <summary>
	/// Starts itself again after each step, so the dots keep cycling until the scene unloads; any
	/// label text outside the four cases stays unchanged, but the loop continues.
	/// </summary>
	IEnumerator Loading() 
	{
		yield return new WaitForSeconds(0.3f);
		
		switch (text.text)
		{
		case "Loading":
				text.text = "Loading .";
				break;
		case "Loading .":
				text.text = "Loading . .";
				break;
		case "Loading . .":
				text.text = "Loading . . .";
				break;
		case "Loading . . .":
				text.text = "Loading";
				break;
		}
		
		StartCoroutine(Loading());
	}
}
