/*
 * Runs the main menu. Each frame, Update copies the stored Sound and Music preferences into the
 * toggle buttons and the camera's audio mute. It also shows exactly one of the main, exit and
 * loading panels, chosen from isExit and isLoading. The button handlers only write those
 * preferences or flags, so their effect appears on the next Update.
 */
using UnityEngine;
using System.Collections;
using Easy; 

public class FunctionScript : MonoBehaviour 
{
	public GameObject sound;
	public GameObject soundOff;
	public GameObject music;
	public GameObject musicOff;
	public GameObject mainCamera;
	public GameObject MainMenuPanel;
	public GameObject ExitMenuPanel;
	public GameObject LoadingPanel;
	public bool isExit;
	public bool isLoading;

	void Start () 
	{
		AdManager.Instance.ShowBanner();
	}


	void Update () 
	{
		// GetInt returns 0 for an absent key, so sound starts on; a stored 1 hides the sound
		// button and shows its off counterpart.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			sound.SetActive(false);
			soundOff.SetActive(true);
		}
		else 
		{
			sound.SetActive(true);
			soundOff.SetActive(false);
		}
	
	
	
	// A stored 1 mutes the camera's AudioSource, so music plays by default.
	if(PlayerPrefs.GetInt("Music") == 1)
	{
		mainCamera.GetComponent<AudioSource>().mute = true;
		music.SetActive(false);
		musicOff.SetActive(true);
	}
	else 
	{
		mainCamera.GetComponent<AudioSource>().mute = false;
		music.SetActive(true);
		musicOff.SetActive(false);
	}

		// isExit is checked before isLoading, so the exit panel wins if both are set.
		if(!isExit&&!isLoading)
		{
			MainMenuPanel.SetActive(true);
			ExitMenuPanel.SetActive(false);
			LoadingPanel.SetActive(false);
		}
		else if(isExit)
		{
			MainMenuPanel.SetActive(false);
			ExitMenuPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
		else if(isLoading)
		{
			MainMenuPanel.SetActive(false);
			ExitMenuPanel.SetActive(false);
			LoadingPanel.SetActive(true);
		}
	}
	
public void Play()
{
   // The coroutine is started by name, so the string must match the Load method; setting the flag
   // shows the loading panel during the wait.
   StartCoroutine("Load", "AnimalSelection" );
   isLoading = true;
}

public void Sound()
{
   PlayerPrefs.SetInt("Sound", 1);
}

public void SoundOff()
{
   PlayerPrefs.SetInt("Sound", 0);
}

public void Music()
{
   PlayerPrefs.SetInt("Music", 1);
}

public void MusicOff()
{
   PlayerPrefs.SetInt("Music", 0);
}

public void MoreGames()
{
   Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
}

public void Rate ()
{
   Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.animal.hunting.sniper.shooter");
}

public void Exit()
{

	isExit = true;
	AdManager.Instance.ShowSequence(2);
}

public void ExitYes()
{
   Application.Quit();
}

public void ExitNo()
{
	isExit = false;
}

 /// <summary>
 /// Waits one second, so the loading panel can show, before loading the named scene and requesting
 /// ad sequence 1.
 /// </summary>
 IEnumerator Load ( string levelName )
 {
     yield return new WaitForSeconds(1f);
     Application.LoadLevel(levelName);
     AdManager.Instance.ShowSequence(1);
 }
}
