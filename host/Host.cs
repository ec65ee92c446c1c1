// The start: does the engine's part for the scripts. It builds each scene (Scenes.cs), runs frames of
// 1/60 s and turns typed commands into taps, key presses, waits and trigger contacts (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from typed lines. Begin loads scene 0 and runs one frame, then Main passes each
/// input line to Run until input ends or a script quits. Run turns each command into engine input:
/// a tap calls a method on an active object within one frame, a key is held for one frame, a wait
/// runs whole frames, and enter, leave and hit send contact messages to the active Player-tagged
/// object. Show lists the active object tree with each component's state, then fog, the last opened
/// URL and the saved integer prefs.
/// </summary>
public static class Host
{
	/// <summary>
	/// Engine.Frame multiplies this by Time.timeScale, so while timeScale is 0 frames still run but
	/// no game time passes.
	/// </summary>
	const float Step = 1f / 60;
	const string Usage = "commands: tap OBJECT METHOD [ARG] | key KEY | wait SECONDS | enter OBJECT | leave OBJECT | hit OBJECT | show\n";

	public static void Main()
	{
		Begin();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Console.Write(Run(line));
	}

	/// <summary>Loads scene 0 and runs its first frame.</summary>
	public static void Begin()
	{
		Engine.scenes = Scenes.All;
		Engine.quit = false;
		ConsoliAds.Instance.rateUsURL = "market://details?id=com.example.truckgame";
		ConsoliAds.Instance.moreFunURL = "market://search?q=pub:Example";
		Engine.Load(0);
		Frames(1);
	}

	static void Frames(int count)
	{
		// Stops early once a script calls Application.Quit, so a long wait ends on the quitting
		// frame.
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(Step);
	}

	public static string Run(string line)
	{
		// Splits into at most four parts, so the fourth part keeps its inner spaces; runs of
		// spaces between words are dropped.
		var w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length > 0 ? w[0] : "")
			{
				case "tap" when w.Length >= 3:
					var button = GameObject.Find(w[1]);
					// Uses the first component with a method of that name, public or not; an
					// inactive or unknown object gives null and the reply below.
					var method = button?.components.Select(c => Engine.Method(c.GetType(), w[2])).FirstOrDefault(m => m != null);
					if (method == null) return "no active " + w[1] + " with " + w[2] + "\n";
					var p = method.GetParameters();
					// Only the first parameter gets a value; with no argument text, Arg receives
					// an empty string, which becomes a lookup, the empty text or a conversion.
					var arg = p.Length == 0 ? null : Arg(p[0].ParameterType, w.Length > 3 ? w[3] : "");
					// SendMessage calls the method on every component of the object, not only the
					// one found above, after Start and before Update of that frame.
					Engine.Frame(Step, () => button.SendMessage(w[2], arg));
					return "";
				case "key" when w.Length == 2:
					if (!Enum.TryParse(w[1], out KeyCode key)) return "unknown key " + w[1] + "\n";
					Engine.keys.Add(key);
					Frames(1);
					Engine.keys.Clear();
					return "";
				case "wait" when w.Length == 2:
					// Seconds are rounded to whole frames: wait 0.5 runs 30 frames, and wait 0.02
					// is 1.2, so it runs 1.
					Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Step));
					return "";
				case "enter" or "leave" or "hit" when w.Length == 2:
					var player = GameObject.FindGameObjectWithTag("Player");
					var other = GameObject.Find(w[1])?.GetComponent<Collider>();
					if (player == null || other == null) return "no player truck, or no active " + w[1] + " with a collider\n";
					// hit passes a Collision that names the other object; enter and leave pass the
					// Collider itself.
					object contact = w[0] == "hit" ? new Collision { gameObject = other.gameObject } : other;
					Engine.Frame(Step, () => player.SendMessage(w[0] == "hit" ? "OnCollisionEnter" : w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", contact));
					return "";
				case "show":
					return Show();
				default:
					return Usage;
			}
		}
		catch (FormatException e) { return e.Message + "\n"; }
	}

	static object Arg(Type type, string text) =>
		type == typeof(GameObject) ? GameObject.Find(text) : type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

	static string Show()
	{
		var s = new StringBuilder($"scene {Application.loadedLevel}  timeScale {Time.timeScale}\n");
		foreach (var o in Engine.objects.Where(o => o.transform.parent == null)) Tree(s, o, "");
		s.Append($"fog {RenderSettings.fog}\nurl {Engine.url}\nprefs {string.Join(" ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value))}\n");
		return s.ToString();
	}

	static void Tree(StringBuilder s, GameObject o, string indent)
	{
		if (!o.activeSelf) return;
		s.Append(indent + o.name + (o.tag == "Untagged" ? "" : " #" + o.tag) + string.Concat(o.components.Select(State)) + "\n");
		foreach (var child in o.transform.children) Tree(s, child.gameObject, indent + "  ");
	}

	/// <summary>
	/// A component prints through the first arm that its type matches. Unlisted types print
	/// nothing, and so does a Transform at the origin with zero angles.
	/// </summary>
	static string State(Component c) => c switch
	{
		Text t => $" text \"{t.text}\"",
		Image i => $" image {i.sprite?.name} fill {i.fillAmount:0.###}",
		SpriteRenderer r => " sprite " + r.sprite?.name,
		AudioSource a => " audio" + (a.paused ? " paused" : "") + (a.mute ? " muted" : "") + (a.volume != 1 ? " volume " + a.volume : "") + (a.lastClip == null ? "" : " last " + a.lastClip.name),
		Transform t => t.position.magnitude + t.rotation.eulerAngles.magnitude == 0 ? "" : $" at {t.position} angles {t.rotation.eulerAngles}",
		Rigidbody b => $" velocity {b.velocity} drag {b.drag} mass {b.mass}" + (b.isKinematic ? " kinematic" : ""),
		Animation n => n.played == null ? "" : " played " + n.played,
		CameraViews v => " view " + v.view,
		VehicleCameraController f => $" follow height {f.smoothFollowSettings.height} distance {f.smoothFollowSettings.distance}",
		DigitalRuby.RainMaker.RainScript r => $" rain {r.RainIntensity:0.##}",
		Renderer r => $" texture offset {r.material.mainTextureOffset.x:0.##}",
		_ => ""
	};
}
