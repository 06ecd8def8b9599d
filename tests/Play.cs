using System.Linq;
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

	public static bool Shown(this HUD.Item[] items, int i)
	{
		return items[i].swatch.gameObject.activeSelf;
	}
}
