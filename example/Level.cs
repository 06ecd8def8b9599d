/*
 * Builds a whole level in code on a cleared global scene and returns a Level holding the objects
 * that the host and the tests read back. Objects are created first, then the scripts are wired to
 * each other by assigning their public fields, with MainLevel last. Objects made as prefabs stay
 * out of the scene, so the scripts on them run only in instantiated copies. Build calls no script
 * method itself; with the stub engine, Awake and Start first run on the next Engine.Frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the level in code, as the engine would load it from a scene, on a
/// fresh scene.
/// </summary>
public class Level
{
	public MainLevel main;
	public HUD hud;
	public GameObject player1;
	public GameObject player2;
	public GameObject floor;
	public GameObject camera;
	public EchoLocateableObject[] pillars;

	public static Level Build()
	{
		// This must come first. Each non-prefab GameObject joins the global object list when it is
		// constructed, so clearing later would drop this level, and not clearing would leave an
		// earlier scene running beside it.
		Engine.NewScene();
		var level = new Level();
		level.floor = Make("Floor", Vector3.zero);
		// The floor is 40 by 40 and centred on the origin, so it spans -20 to 20 on x and z.
		level.floor.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(40, 0, 40));
		var floorEcho = level.floor.AddComponent<FloorEchoVisualizer>();
		var spawn1 = Make("Spawn1", new Vector3(-5, 1, 0));
		var spawn2 = Make("Spawn2", new Vector3(5, 1, 0));
		var itemLocations = Make("ItemLocations", new Vector3(0, 1, 0));
		// The item locations are children of one parent, made in the order (-10, -10), (-10, 10),
		// (10, -10), (10, 10) on x and z.
		foreach (var x in new[] { -10, 10 })
		{
			foreach (var z in new[] { -10, 10 }) Make("ItemLocation", new Vector3(x, 1, z), itemLocations);
		}
		// The goals are triggers of radius 2. The stub engine reports a touch when two centres are
		// closer than their summed radii, so a player of radius 0.5 reaches a goal within 2.5 of
		// its centre.
		AddCollider(Make("Goal1", new Vector3(-15, 1, 0)), 2, true);
		AddCollider(Make("Goal2", new Vector3(15, 1, 0)), 2, true);
		var left = Footprint("LeftFootprint");
		var right = Footprint("RightFootprint");
		level.player1 = Player("Player1", "1", spawn1, left, right);
		level.player2 = Player("Player2", "2", spawn2, left, right);

		var speed = Item<SpeedScript>("SpeedPickup");
		speed.GetComponent<SpeedScript>().speed = 20;
		var box = Item<BoxScript>("Box");
		box.AddComponent<Renderer>();

		var hud = Make("HUD", Vector3.zero);
		level.hud = hud.AddComponent<HUD>();
		level.hud.playerOneItems = new[] { Slot(hud), Slot(hud) };
		level.hud.playerTwoItems = new[] { Slot(hud), Slot(hud) };
		level.hud.playerOneScore = Make("PlayerOneScore", Vector3.zero, hud).AddComponent<Text>();
		level.hud.playerTwoScore = Make("PlayerTwoScore", Vector3.zero, hud).AddComponent<Text>();
		level.hud.roundNumber = Make("RoundNumber", Vector3.zero, hud).AddComponent<Text>();

		// The camera test builds its expected heights on these values: half of fov 60 is 30°, and
		// tan 30° × 16/9 ≈ 1.026.
		level.camera = Make("Camera", new Vector3(0, 10, 0));
		var camera = level.camera.AddComponent<Camera>();
		camera.fov = 60;
		camera.aspect = 16f / 9;
		var tracker = level.camera.AddComponent<MultiTrackerCamera>();
		tracker.playerOneTransform = level.player1.transform;
		tracker.playerTwoTransform = level.player2.transform;

		var echo = Make("Echo", Vector3.zero);
		var objectEcho = echo.AddComponent<ObjectEchoVisualizer>();
		objectEcho.waveDistance = 10;
		objectEcho.waveWidth = 1;
		// The stub curve is linear from 1 down to 0, so it gives 0.5 at 0.5.
		objectEcho.distanceDropoff = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		level.pillars = new EchoLocateableObject[4];
		for (var i = 0; i < 4; i++)
		{
			// Indices 0 to 3 give (-8, -8), (8, -8), (-8, 8) and (8, 8) on x and z; the pillar
			// test relies on this order.
			var pillar = Make("Pillar", new Vector3(i % 2 == 0 ? -8 : 8, 1, i < 2 ? -8 : 8), echo);
			pillar.AddComponent<Renderer>();
			level.pillars[i] = pillar.AddComponent<EchoLocateableObject>();
		}
		var echoVisualizer = echo.AddComponent<EchoVisualizer>();
		echoVisualizer.playerOneTransform = level.player1.transform;
		echoVisualizer.playerTwoTransform = level.player2.transform;
		echoVisualizer.floorEchoVisualizer = floorEcho;
		echoVisualizer.objectEchoVisualizer = objectEcho;
		echoVisualizer.waveTime = 1;
		echoVisualizer.minPlayerDelta = 1;

		level.main = Make("MainLevel", Vector3.zero).AddComponent<MainLevel>();
		level.main.spawn1 = spawn1.transform;
		level.main.spawn2 = spawn2.transform;
		level.main.player1 = level.player1;
		level.main.player2 = level.player2;
		level.main.items = new[] { speed, Item<TrapScript>("Trap"), Item<CompletionScript>("Marker") };
		level.main.transformPar = itemLocations;
		level.main.objectivePrefab = box;
		level.main.boxMaterials = new[] { Paint(1, 0, 0), Paint(0, 1, 0), Paint(0, 0, 1), Paint(1, 1, 0) };
		level.main.hud = level.hud;
		return level;
	}

	static GameObject Make(string name, Vector3 position, GameObject parent = null, bool prefab = false)
	{
		// A prefab is kept out of the scene list, so its scripts never run and FindObjectsOfType
		// skips it.
		var g = new GameObject(name, prefab);
		g.transform.position = position;
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static void AddCollider(GameObject g, float radius, bool trigger)
	{
		var c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	// A loose-item or objective prefab.
	static GameObject Item<T>(string name) where T : Component
	{
		var item = Make(name, Vector3.zero, prefab: true);
		item.AddComponent<T>();
		AddCollider(item, 0.5f, false);
		return item;
	}

	static GameObject Player(string name, string n, GameObject spawn, GameObject left, GameObject right)
	{
		// The player is placed at the spawn but not parented to it. The suffix n goes on the axis
		// names, so player one reads Horizontal1, Vertical1, Pickup1 and Drop1.
		var player = Make(name, spawn.transform.position);
		var script = player.AddComponent<PlayerScript>();
		script.horizontalAxis = "Horizontal" + n;
		script.verticalAxis = "Vertical" + n;
		script.pickupAxis = "Pickup" + n;
		script.dropAxis = "Drop" + n;
		script.maxSpeed = 10;
		script.acceleration = 1;
		script.decceleration = 0.9f;
		script.timeUp = 3;
		player.AddComponent<Rigidbody>();
		AddCollider(player, 0.5f, false);
		var printer = player.AddComponent<FootPrinter>();
		printer.leftPrefab = left;
		printer.rightPrefab = right;
		printer.downOffset = 1;
		printer.lifespan = 2;
		return player;
	}

	// A prefab whose child holds a blank sprite.
	static GameObject Footprint(string name)
	{
		var foot = Make(name, Vector3.zero, prefab: true);
		// The child is a prefab too; otherwise FindObjectsOfType would return it as if it were a
		// printed footprint.
		Make("Sprite", Vector3.zero, foot, true).AddComponent<SpriteRenderer>();
		return foot;
	}

	static HUD.Item Slot(GameObject hud)
	{
		var item = new HUD.Item();
		item.swatch = Make("Swatch", Vector3.zero, hud).AddComponent<Image>();
		item.checkMark = Make("CheckMark", Vector3.zero, hud).AddComponent<Image>();
		return item;
	}

	static Material Paint(float r, float g, float b)
	{
		var material = new Material();
		material.color = new Color(r, g, b);
		return material;
	}
}
