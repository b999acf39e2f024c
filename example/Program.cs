/*
 * The start: builds the scene, runs the engine's loop and takes typed commands from standard input,
 * one a line, for a phone's buttons, touches and contacts; after each it prints the screen.
 *   click SCRIPT.METHOD [ARG]   a button, e.g. click gameScript.seenCharacterChange 1
 *   swipe X,Y X,Y ...           a finger down at the first screen point, moved, lifted
 *   hit NAME, enter NAME        the ball touches the object NAME: a collision, a trigger
 *   wait N                      N steps
 *   pause, resume, quit         the app goes to the background, comes back, ends (prefs saved)
 * The first argument names the PlayerPrefs file (PlayerPrefs.txt).
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main(string[] args)
	{
		Scene.Build(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		Engine.Step();
		PrintScreen();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
			PrintScreen();
		}
		PlayerPrefs.Save();
	}

	/// <summary>Does one command and runs the steps it takes.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0])
		{
			case "click":
				Click(words[1], words.Skip(2).FirstOrDefault());
				break;
			case "swipe":
				Input.mouseHeld = true;
				foreach (string p in words.Skip(1))
				{
					string[] xy = p.Split(',');
					Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
					Engine.Step();
				}
				Input.mouseHeld = false;
				break;
			case "hit":
				Ball().SendMessage("OnCollisionEnter", new Collision { gameObject = Named(words[1]) });
				break;
			case "enter":
				Ball().SendMessage("OnTriggerEnter", Named(words[1]).GetComponent<Collider>());
				break;
			case "wait":
				for (int i = 1; i < int.Parse(words[1]); i++)
					Engine.Step();
				break;
			case "pause":
				Engine.Broadcast("OnApplicationPause", true);
				return;
			case "resume":
				Engine.Broadcast("OnApplicationPause", false);
				break;
			default:
				throw new ArgumentException("unknown command: " + line);
		}
		Engine.Step();
	}

	static void Click(string button, string arg)
	{
		string[] names = button.Split('.');
		Type type = typeof(gameScript).Assembly.GetType(names[0]);
		MethodInfo m = type == null ? null : type.GetMethod(names[1]);
		if (m == null)
			throw new ArgumentException("no such button: " + button);
		object[] args = m.GetParameters().Select((p, i) => i == 0 && arg != null ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
		m.Invoke(m.IsStatic ? null : Object.FindObjectOfType(type), BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	static GameObject Named(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null)
			throw new ArgumentException("nothing named " + name);
		return g;
	}

	static GameObject Ball()
	{
		ballScript ball = Object.FindObjectOfType(typeof(ballScript)) as ballScript;
		if (ball == null)
			throw new InvalidOperationException("no ball in play");
		return ball.gameObject;
	}

	/// <summary>The active panels, texts and pictures, the teams worn, the enemies on the field, the gate, and the ball while it flies.</summary>
	static void PrintScreen()
	{
		GameObject[] shown = Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).ToArray();
		Console.WriteLine("[" + string.Join(", ", shown.Select(g => g.name).Where(n => n.EndsWith("Panel") && n != "Panel")) + "]");
		foreach (Text t in Object.FindObjectsOfType(typeof(Text)))
			Console.WriteLine("  " + t.gameObject.name + ": " + t.text);
		foreach (Image i in Object.FindObjectsOfType(typeof(Image)))
			if (i.sprite != null && i.gameObject.name != "selectableImage")
				Console.WriteLine("  " + i.gameObject.name + ": " + i.sprite.name + (i.fillAmount < 1f ? " " + (int)(i.fillAmount * 100) + "%" : ""));
		Console.WriteLine("  player wears " + GameObject.Find("playerBody").GetComponent<Renderer>().materials[0].mainTexture.name
			+ ", enemies wear " + GameObject.Find("enemy1").GetComponent<Renderer>().materials[0].mainTexture.name);
		foreach (GameObject g in shown)
			if ((g.name.StartsWith("enemy") && g.transform.position.x < 500f) || g.name == "kapu")
				Console.WriteLine("  " + g.name + " at " + g.transform.position);
		ballScript ball = Object.FindObjectOfType(typeof(ballScript)) as ballScript;
		if (ball != null && !ball.GetComponent<Rigidbody>().isKinematic)
			Console.WriteLine("  ball at " + ball.transform.position);
	}
}
