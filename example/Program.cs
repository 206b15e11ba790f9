using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part on the stand-in of stubs/. `dotnet run --project example -- N`
/// loads scene N, runs its first frame, then plays the player's actions from standard input, one a line.
/// </summary>
public static class Program {
	const float frame = 1f / 30;

	static void Main (string[] args) {
		Boot (int.Parse (args [0]));
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Act (line);
		}
	}

	public static void Boot (int scene) {
		Engine.Boot (scene, Scenes.Build);
		Engine.Frame (frame);
	}

	public static void Act (string line) {
		string[] a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.Length == 0 ? "" : a [0]) {
		case "":
			break;
		case "wait":
			for (int i = (int)Math.Round (float.Parse (a [1]) * 30); i > 0; i--) {
				Engine.Frame (frame);
			}
			break;
		case "key":
			Engine.Press (Enum.Parse<KeyCode> (a [1]));
			Engine.Frame (frame);
			break;
		case "click":
			Click (a [1], a.Length > 2 ? a [2] : null);
			Engine.Frame (frame);
			break;
		case "destroy":
			GameObject.Destroy (Find (a [1]));
			Engine.Frame (frame);
			break;
		case "move":
			Find (a [1]).transform.position = new Vector3 (float.Parse (a [2]), float.Parse (a [3]), float.Parse (a [4]));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("Actions: wait S, key NAME, click METHOD [ARG], destroy NAME, move NAME X Y Z, show");
			break;
		}
	}

	public static GameObject Find (string name) {
		return Engine.objects.FirstOrDefault (g => g.name == name);
	}

	/// <summary>
	/// Calls the public method on the scene's script that has it, as a UI button's onClick does.
	/// </summary>
	public static void Click (string method, string arg) {
		foreach (MonoBehaviour b in Engine.Behaviours ()) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m != null) {
				ParameterInfo[] p = m.GetParameters ();
				m.Invoke (b, p.Length == 0 ? null : new object[] { Convert.ChangeType (arg, p [0].ParameterType) });
				return;
			}
		}
		Console.WriteLine ("No script here has " + method);
	}

	/// <summary>
	/// Prints the screen as text: each active object with its position, text, slider value, clip and
	/// texture.
	/// </summary>
	static void Show () {
		foreach (GameObject g in Engine.objects.Where (g => g.activeInHierarchy)) {
			string line = g.name + " " + g.transform.position;
			Text text = g.GetComponent<Text> ();
			Slider slider = g.GetComponent<Slider> ();
			Animation anim = g.GetComponent<Animation> ();
			Renderer renderer = g.GetComponent<Renderer> ();
			if (text != null) {
				line += " text \"" + text.text.Trim () + "\"";
			}
			if (slider != null) {
				line += " value " + slider.value;
			}
			if (anim != null && anim.playing != null) {
				line += " plays \"" + anim.playing + "\"";
			}
			if (renderer != null && renderer.material.mainTexture != null) {
				line += " texture " + renderer.material.mainTexture.name;
			}
			Console.WriteLine (line);
		}
	}
}
