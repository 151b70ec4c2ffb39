// The start: does Unity's part for the game's scripts. It builds the two scenes on the Unity
// stand-in, loads the menu, then reads typed lines, each an input that Unity would hand in, and
// prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// One frame at 30 frames a second; wait turns seconds into a frame count with it (wait 1 gives
	/// Math.Round(1 / (1/30)) = 30 frames), and tap always runs exactly one frame.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	/// <summary>
	/// Each button of the two scenes, with the handler that its scene wires it to.
	/// </summary>
	static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>
	{
		{ "btnPlay", () => Object.FindObjectOfType<global::Main>().OnClick() },
		{ "Pause", () => Object.FindObjectOfType<GameManager>().PauseGame() },
		{ "play", () => Object.FindObjectOfType<GameManager>().PauseGame() },
		{ "btnDino1", () => Object.FindObjectOfType<GameManager>().switchPlayer("Dino1") },
		{ "btnDino2", () => Object.FindObjectOfType<GameManager>().switchPlayer("Dino2") },
		{ "btnDino3", () => Object.FindObjectOfType<GameManager>().switchPlayer("Dino3") },
		{ "btnDino4", () => Object.FindObjectOfType<GameManager>().switchPlayer("Dino4") },
	};

	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		// The menu screen is printed once before any input; the loop ends when input runs out and
		// ReadLine gives null.
		string line;
		while ((line = Console.ReadLine()) != null) Console.WriteLine(Handle(line));
	}

	public static void Start()
	{
		// The builders are given in build-index order: Menu is index 0 and is loaded now, and Game
		// is index 1, the scene that SceneManager.LoadScene(1) builds at the end of a frame.
		Engine.Start(Menu, Game);
	}

	/// <summary>
	/// Runs one typed input: press NAME, tap X Y or wait SECONDS. Answers with the screen.
	/// </summary>
	public static string Handle(string line)
	{
		// RemoveEmptyEntries lets extra spaces through, so "  press  btnPlay " still gives two
		// words; an empty line gives none and falls through to the usage answer.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (words.Length == 2 && words[0] == "press")
		{
			// GameObject.Find sees only active objects, so a button that is hidden or not in the
			// loaded scene is refused, and no frame runs.
			if (!buttons.ContainsKey(words[1]) || GameObject.Find(words[1]) == null) return words[1] + " is not on screen";
			// The handler runs at once, outside any frame, so no Start or Update follows the
			// press; a scene load it requests happens only at the end of the next tap or wait.
			buttons[words[1]]();
		}
		else if (words.Length == 3 && words[0] == "tap" && Number(words[1], out x) && Number(words[2], out y))
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			// Frame clears buttonUp at its end, so the release of "Fire1" is seen during this one
			// frame only; with this camera, screen point (x, y) lies over floor point (x, 0, y).
			Input.buttonUp = "Fire1";
			Engine.Frame(FrameTime);
		}
		else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x))
		{
			// The count is rounded: wait 0.5 gives 15 frames, while wait 0.01 rounds 0.3 down to 0
			// frames, and a negative wait also runs none; the screen is printed either way.
			for (int frame = (int)Math.Round(x / FrameTime); frame > 0; frame--) Engine.Frame(FrameTime);
		}
		else return "usage: press NAME | tap X Y | wait SECONDS";
		return Screen();
	}

	static bool Number(string word, out float value)
	{
		// The invariant culture makes "1.5" parse the same on every machine; NumberStyles.Float
		// also takes a sign, an exponent and surrounding spaces.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static string Screen()
	{
		var lines = Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + t.text).ToList();
		lines.Add("buttons: " + string.Join(" ", buttons.Keys.Where(b => GameObject.Find(b) != null)));
		lines.Add("images: " + string.Join(" ", Object.FindObjectsOfType<Image>().Select(i => i.name + " (alpha " + i.color.a + ")")));
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Whatever active object is first tagged "Player" must carry a dino_cs; Game gives that
		// tag to a dime_cs.
		if (player != null) lines.Add("player: " + player.GetComponent<dino_cs>().GetType().Name + " at " + player.transform.position);
		return string.Join(Environment.NewLine, lines);
	}

	static void Menu()
	{
		new GameObject("AdManager").AddComponent<AdManager>();
		GameObject canvas = new GameObject("Canvas");
		// Engine.Load awakes the scene only after Menu returns, so logText is already set when
		// Main's Awake runs.
		canvas.AddComponent<global::Main>().logText = Child(canvas.transform, "Log").AddComponent<Text>();
		Child(canvas.transform, "btnPlay");
		new GameObject("Loading").AddComponent<Image>().gameObject.AddComponent<LoadingController>();
		new GameObject("TapjoyUnity").AddComponent<TapjoyUnityInit>();
	}

	static void Game()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<cam_cs>();

		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.timeLeftOb = Ui("TimeLeft");
		manager.textTimeLeft = manager.timeLeftOb.gameObject.AddComponent<Text>();
		manager.scoreOb = Ui("Score");
		manager.textScore = manager.scoreOb.gameObject.AddComponent<Text>();
		manager.pauseOb = Ui("Pause");
		manager.playOb = Ui("play");
		manager.bgDinoOb = Picture("bgDino", "Untagged");
		manager.dino1Ob = Ui("btnDino1");
		manager.dino2Ob = Ui("btnDino2");
		manager.dino3Ob = Ui("btnDino3");
		manager.dino4Ob = Ui("btnDino4");
		manager.dino1SOb = Picture("btnDino1Sel", "DinoBtnSel");
		manager.dino2SOb = Picture("btnDino2Sel", "DinoBtnSel");
		manager.dino3SOb = Picture("btnDino3Sel", "DinoBtnSel");
		manager.dino4SOb = Picture("btnDino4Sel", "DinoBtnSel");

		// Here the player is the dime_cs at the origin, with AI off; the other three are live AI
		// dinosaurs.
		Dino<dime_cs>("Player", false, new Vector3(0f, 0f, 0f));
		Dino<brach_cs>("Dino2", true, new Vector3(0f, 0f, 40f));
		Dino<rex_cs>("Dino3", true, new Vector3(-300f, 0f, 0f));
		Dino<steg_cs>("Dino4", true, new Vector3(40f, 0f, 0f));

		EnemyManager enemyManager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
		// Each prefab is built like a live dinosaur and then taken out of the scene, so Load never
		// awakes it and tag searches never find it; only the copies that Instantiate makes are
		// awoken and run.
		enemyManager.enemies = new[] {
			Engine.Prefab(Dino<dime_cs>("Dino1", true, Vector3.zero).gameObject),
			Engine.Prefab(Dino<brach_cs>("Dino2", true, Vector3.zero).gameObject),
			Engine.Prefab(Dino<rex_cs>("Dino3", true, Vector3.zero).gameObject),
			Engine.Prefab(Dino<steg_cs>("Dino4", true, Vector3.zero).gameObject) };
		// The four spawn points sit at the corners of an 800 by 800 square centred on the origin.
		enemyManager.spawnPoints = new[] { Spot(-400f, -400f), Spot(-400f, 400f), Spot(400f, -400f), Spot(400f, 400f) };

		GameObject water = new GameObject("Water");
		water.transform.position = new Vector3(-30f, 0f, -30f);
		// Triggers fire when the distance between centres is less than the sum of the radii, so a
		// dinosaur of radius 2.5 touches the water within 12.5 of (-30, 0, -30).
		water.AddComponent<Collider>().radius = 10f;
		new GameObject("EventSystem").AddComponent<EventSystem>();
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		// The parent setter also adds the child to the parent's children list, which Find, Awake,
		// Remove and Copy all walk.
		child.transform.parent = parent;
		return child;
	}

	/// <summary>
	/// A UI object at the top of the screen.
	/// </summary>
	static Transform Ui(string name)
	{
		Transform ui = new GameObject(name).transform;
		// y = Screen.height puts the object on the top edge of the screen.
		ui.position = new Vector3(0f, UnityEngine.Screen.height, 0f);
		return ui;
	}

	static Transform Picture(string name, string tag)
	{
		Transform picture = Ui(name);
		picture.gameObject.AddComponent<Image>();
		picture.tag = tag;
		return picture;
	}

	static Transform Spot(float x, float z)
	{
		Transform spot = new GameObject("SpawnPoint").transform;
		spot.position = new Vector3(x, 0f, z);
		return spot;
	}

	static T Dino<T>(string tag, bool ai, Vector3 position) where T : dino_cs, new()
	{
		// The object is named after the script type, such as "rex_cs"; the tag, not the name,
		// tells the dinosaurs apart.
		GameObject dino = new GameObject(typeof(T).Name);
		dino.tag = tag;
		dino.transform.position = position;
		dino.AddComponent<Animator>();
		dino.AddComponent<Rigidbody>();
		dino.AddComponent<AudioSource>();
		dino.AddComponent<Collider>().radius = 2.5f;
		// Only rex_cs gets bones: two chains under one shared Rex/root.
		if (typeof(T) == typeof(rex_cs))
		{
			Bones(dino.transform, "Rex/root/tail0/tail1/tail2/tail3/tail4/tail5/tail6");
			Bones(dino.transform, "Rex/root/spine0/spine1/spine2/spine3/neck0/neck1/neck2/head");
		}
		T script = dino.AddComponent<T>();
		// AI is set before the script's Awake, which runs only after the scene or copy is
		// complete.
		script.AI = ai;
		// GetFields returns public fields, inherited ones too, so each public AudioClip field gets
		// a clip named after that field, and PlayOneShot logs that name.
		foreach (FieldInfo clip in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(script, new AudioClip { name = clip.Name });
		return script;
	}

	/// <summary>
	/// Makes the chain of bones along the path, reusing the ones that exist.
	/// </summary>
	static void Bones(Transform parent, string path)
	{
		// For the spine path after the tail path, Find reuses Rex and root, and new objects start
		// at spine0; Find with a single name looks only at direct children.
		foreach (string name in path.Split('/'))
			parent = parent.Find(name) ?? Child(parent, name).transform;
	}
}
