// The start: plays Unity's part, and no more. It builds the level scene in code, as Unity would load it,
// and runs it from commands read one a line on standard input; a frame is 1/30 s.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// All commands act on the one static scene that the engine keeps. Frames run only inside level,
/// click, tap and wait, one fixed frame at a time.
/// </summary>
public static class Program
{
	const float frame = 1f / 30;

	public static void Main()
	{
		Engine.BuildScene = Build;
		Engine.levels = new[] { "MainMenu", "MapSelection", "Level" };
		PlayerPrefs.SetInt("TOTAL_MAP_LEVEL", 7); // as the map screen would
		// Reads until standard input ends, so Main returns once the commands run out.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// Blank lines give no words and do nothing. Any exception ends only its own line,
			// which is printed with its message, e.g. click nobody: unknown name nobody.
			try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine(line + ": " + e.Message); }
		}
	}

	static void Run(string[] words)
	{
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "level":
				// The level number is set before the load so the new scene's scripts can read it;
				// one frame then runs at once.
				LevelControlScript.levelNumber = int.Parse(words[1]);
				Engine.Load("Level");
				Engine.Frame(frame);
				break;
			case "screen":
				Screen.width = int.Parse(words[1]);
				Screen.height = int.Parse(words[2]);
				break;
			case "click":
			case "tap":
				Press(Find(words[1]), words[0] == "tap");
				break;
			case "wait":
				// Seconds are rounded to whole frames: wait 5.1 runs 153, wait 0.1 runs 3, and
				// anything up to 1/60 s runs none.
				for (int n = (int)Math.Round(Number(words[1]) * 30); n > 0; n--) Engine.Frame(frame);
				break;
			case "set":
				string[] names = words[1].Split('.');
				// The type name comes before the dot and a public field after it, e.g.
				// Hit_Body.enemyHitCount. The field is set with no target, so it must be static,
				// and a name with no dot fails on names[1].
				var field = typeof(GameManeger).Assembly.GetType(names[0])?.GetField(names[1]) ?? throw new ArgumentException("unknown field");
				// The text becomes the field's own type, so 1 gives an int and false a bool.
				field.SetValue(null, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "send":
				// A fourth word goes as a bool when it reads true or false, and as text otherwise;
				// without one the message carries null.
				Find(words[1]).SendMessage(words[2], words.Length < 4 ? null : bool.TryParse(words[3], out bool value) ? value : words[3]);
				break;
			case "tilt":
				Input.gyro.attitude = new Quaternion(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("unknown name " + name);

	// press over the object and release, a frame each: with the mouse, or with a touch as an iPhone
	static void Press(GameObject target, bool touch)
	{
		// Example: a button at (450, 320), with the HUD camera at (0, 0, -10) and a 1024x768
		// screen, gives a press at (962, 704).
		Vector3 point = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>().WorldToScreenPoint(target.transform.position);
		// A touch poses as an iPhone for its two frames; at the end the Linux player is set back
		// either way.
		Application.platform = touch ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;
		Input.mousePosition = point;
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			// The mouse is held only on the Began frame. The touch list is cleared each frame so
			// only the current phase's touch is seen.
			Input.mouseHeld = !touch && phase == TouchPhase.Began;
			Input.touches.Clear();
			if (touch) Input.touches.Add(new Touch { position = new Vector2(point.x, point.y), phase = phase });
			Engine.Frame(frame);
		}
		Input.touches.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	// the screen as text, then what the gizmos draw
	static void Show()
	{
		Console.WriteLine("scene " + Engine.sceneName + ", time scale " + Time.timeScale + ", saved level " + PlayerPrefs.GetInt("USER_TOTAL_LEVEL"));
		// The list is taken once and reused for the gizmo pass. The stub lists only active
		// objects, so hidden dialogs are left out.
		var shown = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().ToList();
		foreach (var go in shown)
		{
			Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite;
			string playing = go.animation?.playing;
			Console.WriteLine("  " + go.name + " at " + go.transform.position + " rotation " + go.transform.rotation + " scale " + go.transform.localScale
				+ (sprite != null ? " sprite " + sprite.name : "") + (playing != null ? " playing " + playing : ""));
		}
		foreach (var go in shown) go.SendMessage("OnDrawGizmos");
	}

	static void Build(string scene)
	{
		// Only Level is built; the other scenes print a line that still begins with scene and its
		// name.
		if (scene != "Level")
		{
			Console.WriteLine("scene " + scene + ": not in this project, type level N");
			return;
		}
		Console.WriteLine("scene " + scene);
		// Press finds this camera by its tag, and the camera's place makes world (0, 0) the
		// screen's centre.
		GameObject hud = Make("HUDCamera", 0, 0, -10);
		hud.tag = "HUDCamera";
		hud.AddComponent<Camera>();
		var manager = Make("GameManager").AddComponent<GameManeger>();
		manager.gameObject.AddComponent<AudioSource>();
		manager.deadSound = Clip("deadSound");
		manager.levelCompSound = Clip("levelCompSound");
		manager.levelFailSound = Clip("levelFailSound");
		manager.buttonTapSound = Clip("buttonTapSound");
		manager.gunCam = Make("gunCam").AddComponent<Camera>();
		manager.levelComp = Make("levelComp");
		manager.gameOver = Make("gameOver");
		manager.loadingDialog = Make("loadingDialog");
		manager.pauseDialog = Make("pauseDialog");
		// The pause dialog and its buttons start hidden; levelComp and gameOver are left active
		// here.
		manager.pauseDialog.SetActive(false);
		manager.gODialogDescription = Make("gODialogDescription", 0, 100, 0, manager.gameOver);
		manager.gODialogDescription.AddComponent<SpriteRenderer>();
		manager.pauseButtn = Button("pauseButtn", 450, 320);
		manager.pauseResumeButton = Button("pauseResumeButton", 0, 60);
		manager.pauseResumeButton.SetActive(false);
		manager.pauseHomeButton = Button("pauseHomeButton", 0, -60);
		manager.pauseHomeButton.SetActive(false);
		// Dialog buttons are children of their dialogs, so hiding a dialog hides them too.
		manager.gORetryBtn = Button("gORetryBtn", -120, -150, manager.gameOver);
		manager.gOHomeBtn = Button("gOHomeBtn", 120, -150, manager.gameOver);
		manager.nLnextLevelBtn = Button("nLnextLevelBtn", 120, -150, manager.levelComp);
		manager.nLRetryBtn = Button("nLRetryBtn", -120, -150, manager.levelComp);
		manager.runningBulletsound = Make("runningBulletsound");
		Make("UnityAds").AddComponent<UnityAds>();
		GameObject level = Make("doDestroy");
		level.tag = "doDestroy";
		Make("Level props", 0, 0, 0, level);

		// The path starts at the enemy's own spot: (-300, 200), (0, 300), (300, 200) in x and z,
		// two legs of 316.2 each, 632.5 in all.
		GameObject enemy = Make("Enemy", -300, 0, 200);
		enemy.AddComponent<EnemyWalkingAndDisappear>().path = Path("Enemy", -300, 200, 0, 300, 300, 200);
		var firing = enemy.AddComponent<EnemyFiring>();
		firing.Myself = enemy.transform;
		firing.Nosel = Make("Nosel", -290, 10, 200, enemy).transform;
		firing.prefabMuzzle = Make("MuzzleFlash");
		firing.prefabMuzzle.SetActive(false);
		enemy.AddComponent<Animation>();
		GameObject commander = Make("Commander", 100, 0, 400);
		commander.AddComponent<Level4CommanderRunning>().path = Path("Commander", 100, 400, 400, 500, 600, 400);
		commander.AddComponent<Animation>();
		Make("Gyro").AddComponent<GyroScopeScript>();
		Make("Gizmo", 0, -50, 100).AddComponent<Gizmo>();
		StaticVariables.lastTransformPosition = Make("EnemyHideout", -100, 0, 300);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent?.transform;
		return go;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	// the points of a path, given as x, z pairs
	static Transform[] Path(string owner, params float[] xz) =>
		Enumerable.Range(0, xz.Length / 2).Select(i => Make(owner + " path " + (i + 1), xz[2 * i], 0, xz[2 * i + 1]).transform).ToArray();

	static GameObject Button(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = Make(name, x, y, 0, parent);
		var button = go.AddComponent<DialogButton>();
		button.hasTexture = true;
		// The sprites load by path, UI/ plus the name and the -pressed variant; the tests read
		// these paths back as the sprite names.
		button.texture1 = Resources.Load("UI/" + name, typeof(Sprite)) as Sprite;
		button.texture2 = Resources.Load("UI/" + name + "-pressed", typeof(Sprite)) as Sprite;
		button.buttonSound = Clip(name + "Sound");
		go.AddComponent<SpriteRenderer>().sprite = button.texture1;
		// A 100 by 100 box round the button, so a release at (100, 100) misses the pause button.
		go.AddComponent<Collider>().size = new Vector3(100, 100, 1);
		go.AddComponent<AudioSource>();
		return go;
	}
}
