/*
 * These xUnit tests build the example scenes and drive them frame by frame through the stub
 * engine. They press buttons with Program.Command and then read which objects are shown,
 * PlayerPrefs, the loaded scene name and the captured console output. Engine, PlayerPrefs and Time
 * hold static state, so the assembly runs the tests one at a time, and each test's Load resets the
 * prefs and the time scale. Most steps pair a command with one frame, because scene loads, Start,
 * Update and coroutines happen only inside Engine.Frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start's own scenes and drives them with the stand-in engine's frames.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Console output is sent to this test's writer, so each test sees only its own prints. The
	/// first frame runs every active script's Start.
	/// </summary>
	void Load(string scene)
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.scenes = Scenes.All;
		Engine.Load(scene);
		Engine.Frame();
	}

	/// <summary>
	/// LoadLevel only takes effect at the end of a frame, so a command needs this frame before its
	/// results can be checked.
	/// </summary>
	static void Do(string command)
	{
		Program.Command(command);
		Engine.Frame();
	}

	/// <summary>
	/// Find returns null for a missing object, so asking about a name that is not in the scene
	/// throws.
	/// </summary>
	static bool Shown(string name) => Program.Find(name).activeSelf;

	static AttackScript Animal(string name) => Program.Find(name).GetComponent<AttackScript>();

	static string Playing(string name) => Program.Find(name).GetComponent<Animation>().playing;

	static int HealthBar => Program.Find("HealthBar").GetComponent<UISprite>().width;

	static bool Muted => Program.Find("Main Camera").GetComponent<AudioSource>().mute;

	[Fact]
	public void SplashLoadsTheStore()
	{
		Load("Splash");
		Assert.Equal("UnityIAPNew", Application.loadedLevelName);
	}

	[Fact]
	public void PlayShowsLoadingThenLoadsAnimalSelectionAfterOneSecond()
	{
		Load("Menu");
		Assert.Contains("Ad: banner", output.ToString());
		Do("Play");
		Assert.True(Shown("LoadingPanel") && !Shown("MainMenuPanel") && !Shown("ExitMenuPanel"));
		// Run(0.9f) is 45 frames of 0.02 s, still short of one second. Run(0.2f) adds 10 more
		// frames and passes it.
		Engine.Run(0.9f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("AnimalSelection", Application.loadedLevelName);
		Assert.Contains("Ad: sequence 1", output.ToString());
	}

	[Fact]
	public void SoundButtonsSwapAndStoreTheSetting()
	{
		Load("Menu");
		Assert.True(Shown("sound") && !Shown("soundOff"));
		Do("Sound");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(!Shown("sound") && Shown("soundOff"));
		Do("SoundOff");
		Assert.True(Shown("sound") && !Shown("soundOff"));
	}

	[Fact]
	public void MusicMutesTheMenuAndTheLevel()
	{
		Load("Menu");
		// Muting sets the flag on this scene's Main Camera.
		Do("Music");
		Assert.True(Muted && !Shown("music") && Shown("musicOff"));
		Do("MusicOff");
		Assert.True(!Muted && Shown("music") && !Shown("musicOff"));
		Do("Music");
		// Engine.Load is used instead of the test's Load, so PlayerPrefs keeps the stored setting
		// when the level is built.
		Engine.Load("Forest");
		Engine.Frame();
		Assert.True(Muted);
	}

	[Fact]
	public void ExitPromptShowsAloneAndQuits()
	{
		Load("Menu");
		Do("Exit");
		Assert.True(Shown("ExitMenuPanel") && !Shown("MainMenuPanel") && !Shown("LoadingPanel"));
		Assert.Contains("Ad: sequence 2", output.ToString());
		Do("ExitNo");
		Assert.True(Shown("MainMenuPanel") && !Shown("ExitMenuPanel"));
		Do("Play");
		Do("Exit");
		Assert.True(Shown("ExitMenuPanel") && !Shown("LoadingPanel"));
		Do("ExitYes");
		Assert.Contains("The game quits.", output.ToString());
	}

	[Fact]
	public void MoreGamesAndRateOpenTheirAddresses()
	{
		Load("Menu");
		Do("MoreGames");
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=", output.ToString());
		Do("Rate");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", output.ToString());
	}

	[Fact]
	public void NightLevelLocksFollowTheChosenAnimal()
	{
		// Setting 0 first shows that the scene itself set the NeverSleep value.
		Screen.sleepTimeout = 0;
		Load("NightLevelSelection");
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		PlayerPrefs.SetInt("index", 1);
		PlayerPrefs.SetInt("Animal1NightL1", 1);
		PlayerPrefs.SetInt("Animal1NightL3", 1);
		PlayerPrefs.SetInt("Animal0NightL2", 1);
		// The new prefs are set after the scene has started, so the test needs a frame for the
		// scripts to read them.
		Engine.Frame();
		Assert.Equal(new[] { false, true, false, true, true }, new[] { Shown("Upper2"), Shown("Upper3"), Shown("Upper4"), Shown("Upper5"), Shown("Upper6") });
		PlayerPrefs.SetInt("index", 0);
		Engine.Frame();
		Assert.True(Shown("Upper2") && !Shown("Upper3") && Shown("Upper4"));
		PlayerPrefs.SetInt("index", 4);
		PlayerPrefs.SetInt("Animal0NightL2", 0);
		Engine.Frame();
		Assert.True(Shown("Upper2") && !Shown("Upper3") && Shown("Upper4"));
	}

	[Fact]
	public void NightLevelStartsTheForestAndBackLeaves()
	{
		Load("NightLevelSelection");
		// This is a bare Command with no frame, so the loading panel can be checked before the
		// end-of-frame load replaces the scene.
		Program.Command("Night2");
		Assert.Equal(8, PlayerPrefs.GetInt("Level"));
		Assert.True(!Shown("levelselection") && Shown("loading"));
		Engine.Frame();
		Assert.Equal("Forest", Application.loadedLevelName);
		// The scene is rebuilt without a frame. Do's frame then runs Start, but only after Back
		// has already been invoked.
		Engine.Load("NightLevelSelection");
		Do("Back");
		Assert.Equal("EnvoirnmentSelection", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTheLevelAndResumeGoesOn()
	{
		Load("Forest");
		Do("pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("pausePanel") && !Shown("mainPanel") && !Shown("map"));
		Assert.Contains("Ad: sequence 2", output.ToString());
		var position = Program.Find("Animal1").transform.position;
		// With timeScale 0 every frame's deltaTime is 0, so engine time stands still and the
		// animal is expected to stay in place.
		Engine.Run(1);
		Assert.Equal(position, Program.Find("Animal1").transform.position);
		Do("resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(!Shown("pausePanel") && Shown("mainPanel") && Shown("map"));
		Engine.Run(1);
		Assert.NotEqual(position, Program.Find("Animal1").transform.position);
	}

	[Fact]
	public void MainMenuAndRestartLeaveTheLevel()
	{
		Load("Forest");
		Engine.Run(1);
		Do("pause");
		// This is a bare command, so the time scale is checked before the load. The test expects
		// it to be back at 1 straight away.
		Program.Command("restart");
		Assert.Equal(1, Time.timeScale);
		Engine.Frame();
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.Equal(new Vector3(30, 0, 0), Program.Find("Animal1").transform.position);
		Engine.Frame();
		Do("pause");
		Program.Command("mainMenu");
		Assert.Equal(1, Time.timeScale);
		Engine.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AnimalRoamsChasesBitesAndDies()
	{
		Load("Forest");
		Assert.Equal(2, Program.Find("Animal1").GetComponent<NJGMapItem>().type);
		var start = Program.Find("Animal1").transform.position;
		Engine.Run(1);
		Assert.Equal("Walk", Playing("Animal1"));
		Assert.NotEqual(start, Program.Find("Animal1").transform.position);
		// This puts the player at a known point, so the chase can be checked against it.
		Program.Find("Player").transform.position = new Vector3(-40, 0, 0);
		Do("shoot Animal1");
		Assert.Equal("Run", Playing("Animal1"));
		Engine.Run(2.5f);
		Assert.Equal("Run", Playing("Animal1"));
		Assert.Equal(300, HealthBar);
		Engine.Run(5);
		Assert.Equal("Attack", Playing("Animal1"));
		// A distance of 8 is the widest gap the test accepts once the animal attacks.
		Assert.True(Vector3.Distance(Program.Find("Animal1").transform.position, new Vector3(-40, 0, 0)) <= 8);
		var width = HealthBar;
		Engine.Frame();
		// The test expects exactly one unit of width lost for each frame of attack.
		Assert.Equal(width - 1, HealthBar);
		Do("pause");
		width = HealthBar;
		Engine.Run(1);
		Assert.Equal(width, HealthBar);
		Do("resume");
		Assert.Equal("Walk", Playing("Animal2"));
		Do("shoot Animal1");
		Assert.Equal("Death", Playing("Animal1"));
		// Objects leave Engine.objects only after a scene load or when the time set by a delayed
		// Destroy arrives. The test places that removal between 2.9 s and 3.1 s after the fatal
		// shot.
		Engine.Run(2.9f);
		Assert.NotNull(Program.Find("Animal1"));
		Engine.Run(0.2f);
		Assert.Null(Program.Find("Animal1"));
	}

	[Fact]
	public void BulletHitCountsOnlyOnAnimals()
	{
		Load("Forest");
		var animal = Program.Find("Animal1");
		var point = animal.transform.position;
		Do("shoot Animal1");
		Assert.Equal(1, Animal("Animal1").isDead);
		// Program builds the hit at the object's own position, so the sound is expected at that
		// point.
		Assert.Contains("Hit sound at " + point, output.ToString());
		// Head keeps the default "Untagged" tag. Its Hit_Body points at Animal1, so the hit should
		// find Animal1's DamageManager but must not raise the hit count.
		var head = new GameObject("Head");
		head.AddComponent<Collider>();
		var body = head.AddComponent<Hit_Body>();
		body.RootObject = animal;
		Do("shoot Head");
		Assert.Same(animal.GetComponent<DamageManager>(), body.damageManage);
		Assert.Equal(1, Animal("Animal1").isDead);
	}
}
