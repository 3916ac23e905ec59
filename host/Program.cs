// The host: it plays the engine's part for the game's three scenes. The scenes aren't in this
// project, so each level's objects are built here in code, with blank placeholders for the art;
// typed commands, one a line, stand for the player's taps. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using Exploder;
using Exploder.Demo;

public class Host
{
	public string level;
	public bool quit;
	StringBuilder output = new StringBuilder();

	public static void Main()
	{
		Host host = new Host();
		Console.Write(host.TakeOutput());
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
			Console.Write(host.Run(line));
	}

	public Host()
	{
		Engine.Reset();
		GameObject sparks = new GameObject("sparks");
		for (int i = 1; i <= 12; i++)
			Car("car" + i + "RccPrefab", sparks);
		foreach (string duel in new string[] { "car4Prefab", "car8Prefab", "car12Prefab" })
			Car(duel, sparks);
		Engine.Register("sparks", sparks);
		Load("mainMenu");
	}

	string TakeOutput()
	{
		string text = output.ToString();
		output.Clear();
		return text;
	}

	// Runs one command and returns what it printed.
	public string Run(string line)
	{
		string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return "";
		switch (w[0])
		{
			case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
			case "pref":
				if (w[2].Contains("."))
					PlayerPrefs.SetFloat(w[1], Number(w[2]));
				else
					PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
				break;
			case "load": Load(w[1]); break;
			case "tap": Frames(0.02f, new Vector2(Number(w[1]), Number(w[2])), Points(w, 1)); break;
			case "hold": Frames(Number(w[1]), null, Points(w, 2)); break;
			case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
			case "wait": Frames(Number(w[1]), null, new List<Vector2>()); break;
			case "send":
				GameObject target = GameObject.Find(w[1]);
				if (target)
					target.SendMessage(w[2]);
				else
					output.AppendLine("no object " + w[1]);
				break;
			case "show": Show(); break;
			default: output.AppendLine("unknown command: " + w[0]); break;
		}
		return TakeOutput();
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Touches from the top-left, turned into Unity's screen points, y from the bottom.
	static List<Vector2> Points(string[] w, int from)
	{
		List<Vector2> points = new List<Vector2>();
		for (int i = from; i + 1 < w.Length; i += 2)
			points.Add(new Vector2(Number(w[i]), Screen.height - Number(w[i + 1])));
		return points;
	}

	void Frames(float seconds, Vector2? tap, List<Vector2> touches)
	{
		int count = Math.Max(1, (int)Math.Round(seconds / Time.fixedDeltaTime));
		for (int i = 0; i < count && !quit; i++)
		{
			Input.touches = touches;
			Engine.tap = tap;
			Engine.Frame();
			Engine.tap = null;
			Input.touches = new List<Vector2>();
			if (Engine.quitRequested)
			{
				output.AppendLine("quit");
				quit = true;
			}
			else if (Engine.requestedLevel != null)
				Load(Engine.requestedLevel);
		}
	}

	public void Load(string name)
	{
		Engine.NewLevel();
		level = name;
		output.AppendLine("level " + name);
		if (name == "mainMenu")
			MainMenu();
		else if (name == "garage")
			Garage();
		else if (name == "loading")
			Race();
		else
			output.AppendLine("no scene for " + name + ": the scene is empty");
		// The level's first frame runs its scripts' Start.
		Frames(0.02f, null, new List<Vector2>());
	}

	static GameObject Make(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Child(GameObject parent, string name, float y, bool active)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, y, 0);
		go.SetActive(active);
		return go;
	}

	// GUI pictures and texts sit at the middle of the viewport; their insets place them.
	static T Gui<T>(string name) where T : Component, new()
	{
		return Make(name, 0.5f, 0.5f, 0).AddComponent<T>();
	}

	static void Car(string name, GameObject sparks)
	{
		GameObject car = new GameObject(name);
		car.tag = "Car";
		car.AddComponent<Rigidbody>().mass = 1000;
		car.AddComponent<Collider>().radius = 2;
		CarControl control = car.AddComponent<CarControl>();
		car.AddComponent<GetMobileInput>();
		car.AddComponent<CarControllerV2>();
		control.sparks = sparks;
		control.marker = Child(car, "marker", 2, true);
		control.marker.AddComponent<Renderer>();
		control.smoke = Child(car, "smoke", 1, false);
		control.compas = Child(car, "compas", 3, false);
		control.wrongWayText = Child(car, "wrongWayText", 0, false);
		control.wrongWayText.AddComponent<GUIText>().text = "WRONG WAY";
		control.rocketLauncher = Child(car, "rocketLauncher", 1, true);
		control.rocketLauncher.AddComponent<launcherScript>();
		Engine.Register("Cars/" + name, car);
	}

	void MainMenu()
	{
		mainMenuScript menu = new GameObject("mainMenuScript").AddComponent<mainMenuScript>();
		menu.mainTexture = Gui<GUITexture>("mainTexture");
		menu.loadingEffect = new GameObject("loadingEffect");
	}

	void Garage()
	{
		changeCarScript garage = new GameObject("changeCarScript").AddComponent<changeCarScript>();
		garage.cars = new GameObject[12];
		for (int i = 0; i < garage.cars.Length; i++)
			garage.cars[i] = (GameObject)Engine.resources["Cars/car" + (i + 1) + "RccPrefab"];
		garage.carPrices = new int[12];
		// Cars 2, 3 and 4 stay locked until tracks 5, 10 and 15 are solved.
		garage.carLocked = new int[] { 0, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0 };
		garage.mainTexture = Gui<GUITexture>("mainTexture");
		garage.circle = new GameObject("circle");
	}

	// The loading screen isn't in this project: the race scene stands in its place.
	void Race()
	{
		GameObject scene = new GameObject("mainSceneScript");
		mainSceneScript race = scene.AddComponent<mainSceneScript>();
		foreach (FieldInfo f in typeof(mainSceneScript).GetFields())
		{
			string name = f.Name == "fivePoints" ? "5points" : f.Name;
			if (f.FieldType == typeof(GUITexture))
				f.SetValue(race, Gui<GUITexture>(name));
			if (f.FieldType == typeof(GUIText))
				f.SetValue(race, Gui<GUIText>(name));
		}
		foreach (GUITexture hidden in new GUITexture[] { race.pausedMenu, race.playerLoose, race.playerWin, race.secondPlace, race.thirdPlace })
			hidden.gameObject.SetActive(false);

		race.camera = new GameObject("mainCamera");
		race.camera.AddComponent<Camera>();
		race.camera.AddComponent<CarCameras>();
		race.minimapCamera = new GameObject("minimapCamera");
		race.minimapCamera.AddComponent<Camera>();
		race.playerResps = new GameObject[5];
		// The bots' spawn points lie behind resp0, two abreast.
		race.playerResps[0] = Make("resp0", 0, 0, 0);
		for (int i = 1; i < race.playerResps.Length; i++)
			race.playerResps[i] = Make("resp" + i, i % 2 == 1 ? -6 : 6, 0, -10 * ((i + 1) / 2));
		for (int i = 1; i <= 4; i++)
			Make("bot" + i + "health", 0, 0, 0).AddComponent<Renderer>();
		Make("Exploder", 0, 0, 0).AddComponent<ExploderObject>();

		// Ahead of resp0, on a straight line.
		wayPointScript[] checkpoints = new wayPointScript[3];
		for (int i = 0; i < checkpoints.Length; i++)
			checkpoints[i] = Prop("0" + i, "checkpoint", 20 + 20 * i, 3, true).AddComponent<wayPointScript>();
		for (int i = 0; i < checkpoints.Length; i++)
			checkpoints[i].nextTargets = new GameObject[] { checkpoints[(i + 1) % checkpoints.Length].gameObject };
		race.start = checkpoints[0].gameObject;
		race.finish = checkpoints[0].gameObject;
		Prop("healthBonus", "bonus", 80, 2, true).AddComponent<bonusScript>().bonusType = bonusScript.BonusType.health;
		Prop("rocketBonus", "bonus", 100, 2, true).AddComponent<bonusScript>().bonusType = bonusScript.BonusType.rocket;
		Prop("zombie", "Zombie", 120, 1, false);
		Prop("explosion", "explosion", 140, 1, false);
		GameObject gun = Prop("gunTrap", "Untagged", 160, 2, true);
		gun.AddComponent<Animation>();
		gun.AddComponent<AudioSource>();
		gunScript trap = gun.AddComponent<gunScript>();
		trap.animateObject = gun;
		trap.sound = new AudioClip();
		trap.sound.name = "push";
		trap.pushVector = new Vector3(250000, 0, 0);
		Prop("sign", "Exploder", 180, 2, true).AddComponent<billboardDestroyScript>();
		Prop("failCollider", "failCollider", 200, 3, true);
	}

	static GameObject Prop(string name, string tag, float z, float radius, bool trigger)
	{
		GameObject go = Make(name, 0, 0, z);
		go.tag = tag;
		Collider c = go.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return go;
	}

	static string N(float f)
	{
		return f.ToString("0.#", CultureInfo.InvariantCulture);
	}

	void Show()
	{
		output.AppendLine("level " + level);
		foreach (Engine.Control c in Engine.drawn)
			output.AppendLine(c.kind + " \"" + c.text + "\" " + N(c.rect.x) + " " + N(c.rect.y) + " " + N(c.rect.width) + " " + N(c.rect.height));
		foreach (GameObject go in Engine.objects)
		{
			if (!go.activeInHierarchy)
				continue;
			Vector3 p = go.transform.position;
			CarControl car = go.GetComponent<CarControl>();
			GUITexture texture = go.GetComponent<GUITexture>();
			GUIText text = go.GetComponent<GUIText>();
			if (car != null)
				output.AppendLine("car " + go.name + " pos " + N(p.x) + " " + N(p.y) + " " + N(p.z) + " speed " + N(go.GetComponent<Rigidbody>().velocity.magnitude)
					+ " hp " + N(car.hitPoints) + " alive " + (car.isAlife ? "true" : "false") + " money " + car.roundMoney + " lap " + car.lap
					+ " rockets " + car.rocketLauncher.GetComponent<launcherScript>().rocketsCount);
			else if (texture != null)
			{
				Rect r = texture.screenRect;
				output.AppendLine("texture " + go.name + " " + N(r.x) + " " + N(Screen.height - r.y - r.height) + " " + N(r.width) + " " + N(r.height));
			}
			else if (text != null)
				output.AppendLine("text " + go.name + " \"" + text.text + "\"");
			else
				output.AppendLine("object " + go.name + " " + N(p.x) + " " + N(p.y) + " " + N(p.z));
		}
		foreach (KeyValuePair<string, object> pref in PlayerPrefs.values)
			output.AppendLine("pref " + pref.Key + " " + (pref.Value is float ? N((float)pref.Value) : pref.Value.ToString()));
	}
}
