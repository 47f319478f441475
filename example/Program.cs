// The start. It does the engine's part and no more: it builds the scene's objects as the inspector
// would, runs frames, and passes typed button presses, fields and keys to the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Builds a fresh scene: one object of each class, a hidden GameObject or a Text for each field
	/// the scripts read, named after the field, and the sample goals.
	/// </summary>
	public static void Build (string scene)
	{
		Engine.NewScene ();
		Application.loadedLevelName = scene;
		new GameManager ();
		GUIManager gui = new GUIManager ();
		Fill (gui, "mainMenuObj", "WeaponsObj", "pauseObj", "missionObj", "howToPlayObj", "OptionsObj", "levelCompleteObj", "levelFailedObj", "quitObj", "gameHUDObj", "loadingObj", "TiltButton", "TouchButton", "AmmoFail", "zoomImageObj", "zoomImageObjInAction", "totalCurrencyObj", "totalCurrency", "currencyGainedText");
		LevelManager level = new LevelManager ();
		Fill (level, "mainTaskDone", "headShot", "hostageKilled", "killsTxt", "timerTxt");
		level.requiredMainTask = 1;
		level.requiredKills = 3;
		level.requiredheadShots = 1;
		level.timerGame = 60;
		gui.gamePlayTexts = new Text[] { level.killsTxt, level.timerTxt };
		Fill (new MissionsManager (), "ticks", "cross", "startTaskObj");
		Guns guns = new Guns ();
		Fill (guns, "gun1", "gun2", "gun3");
		WeaponManager weapons = new WeaponManager ();
		Fill (weapons, "weapons");
		weapons.guns = guns;
		new ScoreManager ();
		new SoundManager ().buttonClick = new AudioSource { name = "buttonClick" };
		new AdsManager ();
		new GunHanddle ();
		new AS_ActionCamera ();
		new GunManagaer ();
		new Health ();
	}

	static void Fill (MonoBehaviour behaviour, params string[] fields)
	{
		foreach (string name in fields) {
			FieldInfo field = behaviour.GetType ().GetField (name);
			if (field.FieldType == typeof (Text)) {
				field.SetValue (behaviour, new Text { name = name });
			} else if (field.FieldType == typeof (GameObject[])) {
				field.SetValue (behaviour, Enumerable.Range (0, 3).Select (i => Hidden (name + i)).ToArray ());
			} else {
				field.SetValue (behaviour, Hidden (name));
			}
		}
	}

	static GameObject Hidden (string name)
	{
		GameObject obj = new GameObject (name);
		obj.SetActive (false);
		return obj;
	}

	/// <summary>
	/// The state, the names of the active objects, and the texts with their values.
	/// </summary>
	public static string Describe ()
	{
		return GameManager.Instance.mainstate + " |"
			+ string.Concat (Engine.objects.OfType<GameObject> ().Where (o => o.activeSelf).Select (o => " " + o.name)) + " |"
			+ string.Concat (Engine.objects.OfType<Text> ().Where (t => t.text != "").Select (t => " " + t.name + "=\"" + t.text + "\" " + t.color));
	}

	/// <summary>
	/// Runs one typed command, then a frame, and describes the scene.
	/// </summary>
	public static string Command (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			if (words [0] == "key") {
				Engine.Press (Enum.Parse<KeyCode> (words [1]));
			} else if (words [0] == "wait") {
				Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else {
				string[] member = words [0].Split ('.');
				Type type = typeof (GameManager).Assembly.GetType (member [0], true);
				object target = Engine.objects.First (o => o.GetType () == type);
				FieldInfo field = type.GetField (member [1]);
				if (field != null) {
					field.SetValue (target, Value (words [1], field.FieldType));
				} else {
					MethodInfo method = type.GetMethod (member [1]);
					method.Invoke (target, method.GetParameters ().Select ((p, i) => Value (words [i + 1], p.ParameterType)).ToArray ());
				}
			}
		} catch (Exception e) {
			return "cannot run \"" + line + "\": " + e.GetBaseException ().Message;
		}
		Engine.Frame ();
		return Describe ();
	}

	static object Value (string word, Type type)
	{
		return type.IsEnum ? Enum.Parse (type, word) : Convert.ChangeType (word, type, CultureInfo.InvariantCulture);
	}

	static void Main (string[] args)
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		Build (args.Length > 0 ? args [0] : "main menui");
		Engine.Frame ();
		Console.WriteLine (Describe ());
		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Command (line));
		}
	}
}
