/*
 * Builds the two levels as lists of root objects and drives the engine one key at a time. Start
 * registers the builders, queues the title and runs one frame, which builds it and sends Awake,
 * OnEnable and Start. Add attaches a component and sets its fields by name through reflection,
 * private ones included. Prefabs are built but not returned as roots, so they never enter the
 * scene and FindObjectsOfType sees only their clones.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the title scene and testScene as the engine would load them: objects, prefabs and
/// serialized fields, with plain named materials and clips in place of the art.
/// </summary>
public static class Scenes {

	public const string Title = "Title";

	/// <summary>Loads the title scene.</summary>
	public static void Start() {
		Application.levels[Title] = BuildTitle;
		Application.levels["testScene"] = BuildTestScene;
		// Cleared so that a second Start, as the tests make after a quit, begins unquit.
		Application.quitRequested = false;
		Application.LoadLevel(Title);
		// LoadLevel only queues the name; this frame replaces the scene with the title.
		Application.RunFrame();
	}

	/// <summary>Presses the key, then runs frames until the camera stops.</summary>
	public static void Press(KeyCode key) {
		Input.Press(key);
		// Three frames always run: the key is down in the first, GetKeyUp reports it in the
		// second, and a level queued then loads in the third. Frames then continue while the
		// camera moves, up to 10000 frames, which at 0.02 of Time.time each is 200 seconds.
		for (int frame = 0; frame < 3 || (frame < 10000 && GameController.MainCam.GetComponent<CameraMovement>().IsMoving); frame++) {
			Application.RunFrame();
		}
	}

	static GameObject[] BuildTitle() {
		GameObject title = Button("Title", 0, 0), play = Button("Play", 0, -3), credits = Button("Credits", 3, -3), quit = Button("Quit", -3, -3);
		GameObject creditsPlane = Plane("Credits plane", new Vector3(9, -3, 0));
		// Only Title's MenuButton holds the other buttons and the line prefab; Credits holds its
		// plane and Play, and Play and Quit get no fields.
		Add<MenuButton>(title, ("playButton", play), ("creditsButton", credits), ("quitButton", quit), ("linePrefab", LinePrefab()));
		Add<MenuButton>(credits, ("creditsPlane", creditsPlane), ("playButton", play));
		play.AddComponent<MenuButton>();
		quit.AddComponent<MenuButton>();
		return new[] { MainCamera(), Controller(("IsTitle", true)), title, play, credits, quit, creditsPlane };
	}

	static GameObject[] BuildTestScene() {
		GameObject junction = new GameObject("Juncture");
		GameObject symbol = Plane("Symbol", Vector3.zero);
		symbol.transform.parent = junction.transform;
		// juncPrefab is the junction itself; Instantiate redirects references to the copied object
		// onto the copy, so each cloned junction's juncPrefab points at that clone.
		Add<Juncture>(junction, ("symbolPlane", symbol), ("juncPrefab", junction), ("linePrefab", LinePrefab()));

		GameObject particles = new GameObject("Particles");
		particles.AddComponent<ParticleEmitter>();
		particles.AddComponent<ParticleRenderer>().material = new Material { name = "particles" };
		particles.AddComponent<AmbientParticle>();
		GameObject track = new GameObject("Track");
		track.AddComponent<AudioSource>();
		GameObject composition = new GameObject("Composition");
		Add<Composition>(composition, ("particlePrefab", particles), ("audioPrefab", track), ("backgroundPrefab", Plane("Background", Vector3.zero)));

		GameObject controller = Controller(("juncPrefab", junction), ("compositionPrefab", composition));
		Add<SymbolManager>(controller, Placeholders<SymbolManager, Material>(name => new Material { name = name }));
		Add<AudioManager>(controller, Placeholders<AudioManager, AudioClip>(name => new AudioClip { name = name }));
		return new[] { MainCamera(), controller };
	}

	static GameObject MainCamera() {
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMovement>();
		return camera;
	}

	static GameObject Controller(params (string, object)[] fields) {
		GameObject controller = new GameObject("GameController") { tag = "GameController" };
		Add<GameController>(controller, fields);
		return controller;
	}

	static GameObject Button(string name, float x, float y) {
		GameObject button = new GameObject(name);
		button.transform.position = new Vector3(x, y, 0);
		// The plane becomes the button's first child, which Program and the tests read with
		// GetChild(0).
		Plane(name + " plane", button.transform.position).transform.parent = button.transform;
		return button;
	}

	static GameObject Plane(string name, Vector3 position) {
		GameObject plane = new GameObject(name);
		plane.transform.position = position;
		plane.AddComponent<Renderer>().material = new Material { name = name };
		return plane;
	}

	// The line's renderer draws with the same material that AmbientLine recolours.
	static GameObject LinePrefab() {
		GameObject line = new GameObject("Line");
		LineRenderer renderer = line.AddComponent<LineRenderer>();
		renderer.material = new Material { name = "line" };
		Add<AmbientLine>(line, ("line", renderer), ("lineMat", renderer.sharedMaterial));
		return line;
	}

	/// <summary>One placeholder asset, named after its field, for each field of that asset type.</summary>
	static (string, object)[] Placeholders<T, TAsset>(Func<string, TAsset> make) {
		// Only private instance fields whose type is exactly TAsset are filled, each with an asset
		// named after the field; public fields are skipped.
		return typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
			.Where(f => f.FieldType == typeof(TAsset)).Select(f => (f.Name, (object)make(f.Name))).ToArray();
	}

	static T Add<T>(GameObject owner, params (string name, object value)[] fields) where T : Component, new() {
		T component = owner.AddComponent<T>();
		foreach (var (name, value) in fields) {
			// A name with no matching field makes GetField return null and SetValue then throws,
			// and a value of the wrong type also throws.
			typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
		}
		return component;
	}
}
