/*
 * Maps each scene name to a builder that creates that scene's objects and sets the scripts' fields
 * by hand. Engine.Load clears the old objects and then calls the builder. Every new GameObject
 * adds itself to Engine.objects, so the builders keep no list of their own and only fill the
 * fields that the scripts read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Builds each scene of this code from plain objects, with the scripts and the Inspector fields
// that the editor would have given them.
public static class Scenes
{
	/// <summary>
	/// Program.Command checks these keys before it tries buttons, so a command that matches a scene
	/// name always loads that scene, even if a script has a public method of the same name.
	/// </summary>
	public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
	{
		["Splash"] = () => new GameObject("Splash").AddComponent<SplashScriptNew>(),
		["Menu"] = Menu,
		["NightLevelSelection"] = Levels,
		["Forest"] = Forest,
	};

	static void Menu()
	{
		var menu = new GameObject("Menu").AddComponent<FunctionScript>();
		menu.sound = new GameObject("sound");
		menu.soundOff = new GameObject("soundOff");
		menu.music = new GameObject("music");
		menu.musicOff = new GameObject("musicOff");
		menu.mainCamera = Camera();
		menu.MainMenuPanel = new GameObject("MainMenuPanel");
		menu.ExitMenuPanel = new GameObject("ExitMenuPanel");
		menu.LoadingPanel = new GameObject("LoadingPanel");
	}

	static void Levels()
	{
		var levels = new GameObject("NightLevelSelection").AddComponent<NightLevelSelection>();
		levels.Upper2 = new GameObject("Upper2");
		levels.Upper3 = new GameObject("Upper3");
		levels.Upper4 = new GameObject("Upper4");
		levels.Upper5 = new GameObject("Upper5");
		levels.Upper6 = new GameObject("Upper6");
		levels.mainCamera = Camera();
		levels.levelselection = new GameObject("levelselection");
		levels.loading = new GameObject("loading");
	}

	static void Forest()
	{
		new GameObject("Player").tag = "Player";
		var healthBar = new GameObject("HealthBar");
		healthBar.tag = "HealthBar";
		// The tests expect this width of 300 to stay the same until an animal reaches the player,
		// and then to drop by one for each frame of attack.
		healthBar.AddComponent<UISprite>().width = 300;
		// The tests check Animal1's position, and a restart is expected to put it back at (30, 0,
		// 0).
		Animal("Animal1", new Vector3(30, 0, 0));
		Animal("Animal2", new Vector3(0, 0, 60));
		var pauseResume = new GameObject("PauseResume").AddComponent<PauseResume>();
		pauseResume.mainPanel = new GameObject("mainPanel");
		pauseResume.pausePanel = new GameObject("pausePanel");
		pauseResume.map = new GameObject("map");
		pauseResume.mainCamera = Camera();
	}

	static void Animal(string name, Vector3 position)
	{
		var animal = new GameObject(name);
		animal.tag = "Animal";
		animal.transform.position = position;
		animal.AddComponent<Animation>();
		animal.AddComponent<Collider>();
		animal.AddComponent<DamageManager>();
		animal.AddComponent<AttackScript>();
		// RootObject points back at the animal itself. That is the object whose DamageManager a
		// hit on this Hit_Body is expected to reach.
		animal.AddComponent<Hit_Body>().RootObject = animal;
	}

	/// <summary>
	/// Each menu and level gets its own "Main Camera" with an AudioSource. The tests and Program's
	/// printout read its mute flag.
	/// </summary>
	static GameObject Camera()
	{
		var camera = new GameObject("Main Camera");
		camera.AddComponent<AudioSource>();
		return camera;
	}
}
