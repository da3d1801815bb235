// The host example: it does Unity's part for the game's scripts and nothing more. It builds the scene (scene.cs),
// runs the frames, and hands clicks, button presses and typed text to the scripts, reading one command a line from
// a file or stdin:
//   wait <seconds>                  frames in real time
//   click <object>                  OnMouseDown then OnMouseUp
//   press <object> <method> [arg]   a button or animation event (SendMessage); SetActive true|false switches the object
//   type <object> <text>            text typed into the object's InputField
//   show <object>                   its state: active, text, sprite, position…
//   photon <name> [name…]           players that Photon's server lists in the room (a tournament)
// Object names may hold spaces ("row (3)"); the longest run of words that names an object is taken.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float step = 0.02f;

	public static int Main(string[] args)
	{
		string server = "http://127.0.0.1:8080";
		string file = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server" && i + 1 < args.Length)
			{
				server = args[++i];
			}
			else
			{
				file = args[i];
			}
		}
		scene.build(server);
		Engine.Step(step);
		TextReader input = file == null ? Console.In : File.OpenText(file);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (file != null)
			{
				Console.WriteLine("> " + line);
			}
			run(line.Trim());
		}
		return 0;
	}

	public static void run(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1);
		if (command == "wait")
		{
			wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
			return;
		}
		if (command == "photon")
		{
			foreach (string name in rest.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				PhotonNetwork.Join(name);
			}
			return;
		}
		GameObject g = target(ref rest);
		if (g == null)
		{
			Console.WriteLine("no object: " + rest);
			return;
		}
		if (command == "click")
		{
			send(g, "OnMouseDown", null);
			send(g, "OnMouseUp", null);
		}
		else if (command == "press")
		{
			int cut = rest.IndexOf(' ');
			string method = cut < 0 ? rest : rest.Substring(0, cut);
			string arg = cut < 0 ? null : rest.Substring(cut + 1);
			if (method == "SetActive")
			{
				g.SetActive(arg == "true");
			}
			else
			{
				send(g, method, arg);
			}
		}
		else if (command == "type")
		{
			g.GetComponent<InputField>().text = rest;
		}
		else if (command == "show")
		{
			show(g);
		}
		else
		{
			Console.WriteLine("unknown command: " + command);
		}
	}

	// frames in real time, so that the network's answers come in between them
	public static void wait(float seconds)
	{
		for (float t = 0; t < seconds; t += step)
		{
			Engine.Step(step);
			Thread.Sleep((int)(step * 1000));
		}
	}

	// the object named by the longest leading run of words; rest keeps what follows the name
	static GameObject target(ref string rest)
	{
		string[] words = rest.Split(' ');
		for (int n = words.Length; n > 0; n--)
		{
			GameObject g = Engine.FindAny(string.Join(" ", words.Take(n)));
			if (g != null)
			{
				rest = string.Join(" ", words.Skip(n));
				return g;
			}
		}
		return null;
	}

	// SendMessage to the scripts that have the method; an argument naming an object is handed as that object
	// (or its component) when the method takes one
	static void send(GameObject g, string method, string arg)
	{
		int count = arg == null ? 0 : 1;
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
			if (m == null)
			{
				continue;
			}
			Type p = count == 1 ? m.GetParameters()[0].ParameterType : null;
			if (p != null && (typeof(Component).IsAssignableFrom(p) || p == typeof(GameObject)))
			{
				GameObject o = Engine.FindAny(arg);
				g.SendMessage(method, p == typeof(GameObject) ? o : (object)o.GetComponents<Component>().First(p.IsInstanceOfType));
			}
			else
			{
				g.SendMessage(method, arg);
			}
			return;
		}
		if (method != "OnMouseDown" && method != "OnMouseUp")
		{
			Console.WriteLine("nothing on " + g.name + " answers " + method);
		}
	}

	public static void show(GameObject g)
	{
		Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : g.activeSelf ? "active, parent inactive" : "inactive") + " at " + g.transform.position);
		string text = g.GetComponent<Text>()?.text;
		string input = g.GetComponent<InputField>()?.text;
		SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
		Image image = g.GetComponent<Image>();
		Animation anim = g.GetComponent<Animation>();
		Button button = g.GetComponent<Button>();
		if (!string.IsNullOrEmpty(text)) Console.WriteLine("  text: " + text);
		if (!string.IsNullOrEmpty(input) && input != text) Console.WriteLine("  input: " + input);
		if (image != null && image.sprite != null) Console.WriteLine("  image: " + image.sprite.name + (image.enabled ? "" : " (hidden)"));
		if (sr != null && sr.sprite != null) Console.WriteLine("  sprite: " + sr.sprite.name + (sr.enabled ? "" : " (hidden)"));
		if (anim != null && anim.clip != null) Console.WriteLine("  animation: " + anim.clip + (anim.isPlaying ? " (playing)" : ""));
		if (button != null && !button.interactable) Console.WriteLine("  button disabled");
		for (int i = 0; i < g.transform.childCount; i++)
		{
			Transform child = g.transform.GetChild(i);
			string t = child.GetComponent<Text>()?.text;
			if (!string.IsNullOrEmpty(t)) Console.WriteLine("  " + child.name + ": " + t);
		}
		row r = g.GetComponent<row>();
		if (r != null) Console.WriteLine("  checkers: " + r.nownumberpawn() + " " + r.nowcolor());
	}
}
