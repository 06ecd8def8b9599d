using UnityEngine;
using Xunit;

// The scene is one global, as in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// The level of example/, with a fixed layout.
	public static Level Level()
	{
		UnityEngine.Random.InitState(3);
		var level = global::Level.Build();
		Frames(1);
		return level;
	}

	// Holds the given axes (others 0) for that many frames of 1/60 s.
	public static void Frames(int frames, params (string axis, float value)[] axes)
	{
		Engine.axes.Clear();
		foreach (var a in axes) Engine.axes[a.axis] = a.value;
		for (var i = 0; i < frames; i++) Engine.Frame(1f / 60);
	}

	public static readonly Vector3 Goal1 = new Vector3(-15, 1, 0);

	// The player steps onto the box and holds the pickup axis for a frame.
	public static void PickUp(GameObject player, BoxScript box, string axis)
	{
		player.transform.position = box.transform.position;
		Frames(1, (axis, 1));
	}

	public static T Spawn<T>(GameObject prefab, Vector3 at)
	{
		return ((GameObject)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<T>();
	}

	public static bool Ticked(this HUD.Item[] items, int i)
	{
		return items[i].checkMark.gameObject.activeSelf;
	}

	public static bool Shown(this HUD.Item[] items, int i)
	{
		return items[i].swatch.gameObject.activeSelf;
	}
}
