using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Easy;
using UnityEngine.UI;

public class PauseResume : MonoBehaviour 
{
	public GameObject mainPanel;
	public GameObject pausePanel;
	public GameObject mainCamera;
	public bool isPause;

    public GameObject map;

	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		isPause = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(PlayerPrefs.GetInt("Music") == 1)
        {
            mainCamera.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            mainCamera.GetComponent<AudioSource>().mute = false;
        }

		// The panels and map are set every frame from isPause, so pause and resume only need to
		// flip the flag.
		if(!isPause)
		{
			mainPanel.SetActive(true);
			pausePanel.SetActive(false);
            map.SetActive(true);
        }
		else if(isPause)
		{
			// Update only ever sets the time scale to 0, so resume and the scene loads must
			// restore it to 1 and clear isPause.
			Time.timeScale = 0;
			pausePanel.SetActive(true);
			mainPanel.SetActive(false);
            map.SetActive(false);
        }
	}
	
	public void pause () 
	{
		isPause = true;

		AdManager.Instance.ShowSequence(2);
	}
	
	public void resume ()
	{
		Time.timeScale = 1;
		isPause = false;
	}
	
	public void mainMenu ()
	{
		// The time scale carries over into the next scene, so it is reset before loading.
		Time.timeScale = 1;
		isPause = false;
		StartCoroutine("Load", "Menu" );
	}
	
	public void restart ()
	{
		Time.timeScale = 1;
		isPause = false;
		StartCoroutine("Load", Application.loadedLevelName );
	}
	
	IEnumerator Load ( string levelName )
	{
		yield return new WaitForSeconds(0.0f);
		Application.LoadLevel(levelName);
	}
}
