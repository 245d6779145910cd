/*
 * Drives a night level-select screen. Every frame it reads the saved "index" and that index's five
 * completion flags from PlayerPrefs, and uses them to show or hide the Upper2–Upper6 overlays. The
 * public button methods store a "Level" number, swap the selection panel for the loading panel,
 * and start the Load coroutine, which opens the named scene a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NightLevelSelection : MonoBehaviour {
	#region Public Variables

	/// <summary>
	/// Each UpperN is tied to the level N-1 flag: Upper2 follows "Animal{index}NightL1" and Upper6
	/// follows "Animal{index}NightL5".
	/// </summary>
	public GameObject Upper2;
	public GameObject Upper3;
	public GameObject Upper4;
	public GameObject Upper5;
	public GameObject Upper6;

	public GameObject mainCamera;

	public GameObject levelselection;
	public GameObject loading;

	#endregion
	
	#region Predefined Methods
	void Start () {
		// The sleep timeout setting is global, so the screen stays awake after this scene too
		// unless other code resets it.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	
	}
	void Update () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes branch 0 and
		// shows all overlays. An index outside 0–3 matches no branch and leaves the overlays as
		// they were. For example, index 2 with only Animal2NightL3 set to 1 hides Upper4 and shows
		// the rest.
		if(PlayerPrefs.GetInt("index") == 0){
			if(PlayerPrefs.GetInt("Animal0NightL1") == 1){
				Upper2.SetActive(false);
			}else{
				Upper2.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal0NightL2") == 1){
				Upper3.SetActive(false);
			}else{
				Upper3.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal0NightL3") == 1){
				Upper4.SetActive(false);
			}else{
				Upper4.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal0NightL4") == 1){
				Upper5.SetActive(false);
			}else{
				Upper5.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal0NightL5") == 1){
				Upper6.SetActive(false);
			}else{
				Upper6.SetActive(true);
			}
		}else if(PlayerPrefs.GetInt("index") == 1){
			if(PlayerPrefs.GetInt("Animal1NightL1") == 1){
				Upper2.SetActive(false);
			}else{
				Upper2.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal1NightL2") == 1){
				Upper3.SetActive(false);
			}else{
				Upper3.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal1NightL3") == 1){
				Upper4.SetActive(false);
			}else{
				Upper4.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal1NightL4") == 1){
				Upper5.SetActive(false);
			}else{
				Upper5.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal1NightL5") == 1){
				Upper6.SetActive(false);
			}else{
				Upper6.SetActive(true);
			}
		}else if(PlayerPrefs.GetInt("index") == 2){
			if(PlayerPrefs.GetInt("Animal2NightL1") == 1){
				Upper2.SetActive(false);
			}else{
				Upper2.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal2NightL2") == 1){
				Upper3.SetActive(false);
			}else{
				Upper3.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal2NightL3") == 1){
				Upper4.SetActive(false);
			}else{
				Upper4.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal2NightL4") == 1){
				Upper5.SetActive(false);
			}else{
				Upper5.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal2NightL5") == 1){
				Upper6.SetActive(false);
			}else{
				Upper6.SetActive(true);
			}
		}else if(PlayerPrefs.GetInt("index") == 3){
			if(PlayerPrefs.GetInt("Animal3NightL1") == 1){
				Upper2.SetActive(false);
			}else{
				Upper2.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal3NightL2") == 1){
				Upper3.SetActive(false);
			}else{
				Upper3.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal3NightL3") == 1){
				Upper4.SetActive(false);
			}else{
				Upper4.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal3NightL4") == 1){
				Upper5.SetActive(false);
			}else{
				Upper5.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Animal3NightL5") == 1){
				Upper6.SetActive(false);
			}else{
				Upper6.SetActive(true);
			}
		}
	}
	#endregion

	#region Method
	/// <summary>
	/// NightN stores N+6 as "Level", so Night1 stores 7 and Night6 stores 12. The value is written
	/// before the scene load is requested.
	/// </summary>
	public void Night1(){
		PlayerPrefs.SetInt("Level",7);
		StartCoroutine(Load("Forest"));
		levelselection.SetActive(false);
		loading.SetActive(true);
	}
	public void Night2(){
		PlayerPrefs.SetInt("Level",8);
		StartCoroutine(Load("Forest"));
		levelselection.SetActive(false);
		loading.SetActive(true);
	}
	public void Night3(){
		PlayerPrefs.SetInt("Level",9);
		StartCoroutine(Load("Forest"));
		levelselection.SetActive(false);
		loading.SetActive(true);
	}
	public void Night4(){
		PlayerPrefs.SetInt("Level",10);
		StartCoroutine(Load("Forest"));
		levelselection.SetActive(false);
		loading.SetActive(true);
	}
	public void Night5(){
		PlayerPrefs.SetInt("Level",11);
		StartCoroutine(Load("Forest"));
		levelselection.SetActive(false);
		loading.SetActive(true);
	}
	public void Night6(){
		PlayerPrefs.SetInt("Level",12);
		StartCoroutine(Load("Forest"));
		levelselection.SetActive(false);
		loading.SetActive(true);
	}
	/// <summary>
	/// Back leaves both panels and "Level" untouched.
	/// </summary>
	public void Back(){
        StartCoroutine(Load("EnvoirnmentSelection"));
	}
	IEnumerator Load(string levelName)
    {
        // StartCoroutine runs the body up to this yield at once. The zero-second wait still pauses
        // it until a later frame, so the panel swap in the Night methods takes effect before the
        // load call.
        yield return new WaitForSeconds(0f);
		Application.LoadLevel(levelName);
    }
	#endregion
}
