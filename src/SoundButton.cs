using UnityEngine;

public class SoundButton : MonoBehaviour
{
    public bool isMute;
    public AudioSource music;

    // Sound Toggle Button (on/off audio)
    public UIStateToggleBtn soundButton;
	
	// Use this for initialization
	void Start ()
	{
		// Every load of this scene sets audio on, whatever value was stored before.
		ScoresXML.bAudioEnabled = true;
	}

    /// <summary>
    /// Muting shows state 1 and stops the music; unmuting shows state 0 and plays it.
    /// </summary>
    public void buttonClicked()
    {
		// Audio button toggled on/off
        if (ScoresXML.bAudioEnabled)
        {
            isMute = true;
            ScoresXML.bAudioEnabled = false;
            soundButton.SetState(1);
			music.Stop();
        }
        else
        {
            isMute = false;
            ScoresXML.bAudioEnabled = true;
            soundButton.SetState(0);
			music.Play();
        }
    }
}
