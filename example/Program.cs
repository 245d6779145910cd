using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Plays Unity's part: starts in Splash, then takes one command a line, runs a frame and prints
// the scene.
public static class Program
{
	public static void Main()
	{
		Engine.scenes = Scenes.All;
		Engine.Load("Splash");
		Show();
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
		{
			Command(line.Trim());
			Show();
		}
	}

	public static void Command(string command)
	{
		var words = command.Split(' ', '=');
		if (Engine.scenes.ContainsKey(command))
		{
			Application.LoadLevel(command);
		}
		else if (command.Contains('='))
		{
			PlayerPrefs.SetInt(words[0], int.Parse(words[1]));
		}
		else if (words[0] == "wait")
		{
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (words[0] == "shoot" && Find(words[1])?.GetComponent<Hit_Body>() is Hit_Body body)
		{
			// As the sniper kit's bullet delivers it: a hit on the object's collider at its position.
			var hit = new RaycastHit { collider = body.GetComponent<Collider>(), point = body.transform.position };
			body.OnHit(hit, new AS_Bullet());
		}
		else
		{
			Press(command);
		}
	}

	// A button calls the public method of that name on the loaded scene's script.
	static void Press(string name)
	{
		var button = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
			.Select(s => (script: s, method: s.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
			.FirstOrDefault(b => b.method != null);
		if (button.method != null)
		{
			button.method.Invoke(button.script, null);
		}
		else
		{
			Console.WriteLine("No button, scene or object named " + name);
		}
	}

	public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	// Runs a frame, and one more where it loaded a scene so that the new scene has started, then
	// prints the scene.
	static void Show()
	{
		if (Engine.Frame())
		{
			Engine.Frame();
		}
		Console.WriteLine($"[{Application.loadedLevelName}] time scale {Time.timeScale}");
		foreach (var o in Engine.objects)
		{
			var text = $"  {o.name}: {(o.activeSelf ? "shown" : "hidden")}";
			if (o.GetComponent<AudioSource>() is AudioSource audio)
			{
				text += audio.mute ? ", muted" : ", audio on";
			}
			if (o.GetComponent<UISprite>() is UISprite sprite)
			{
				text += ", width " + sprite.width;
			}
			if (o.GetComponent<AttackScript>() is AttackScript animal)
			{
				text += $", hits {animal.isDead}, at {o.transform.position}, {o.GetComponent<Animation>().playing}";
			}
			Console.WriteLine(text);
		}
	}
}
