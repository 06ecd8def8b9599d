/*
 * Seeds the stub Random from the first argument if one is given, then builds the level. For each
 * valid input line it holds the given axes for that many frames of 1/60 s each. It then prints a
 * report of the HUD texts and slots, both players, every root object, the camera, the floor's four
 * echo vectors and the pillars' _Lerp values.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: reads `<frames> [axis=value ...]`, holds those axes (others 0) for that many
// frames of 1/60 s, then prints what a screen would show.
if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
var level = Level.Build();
var frame = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	var axes = words.Skip(1).Select(w => w.Split('=')).ToArray();
	// A line is skipped whole unless the count is a non-negative integer and every later word is
	// one name=value pair with an invariant-culture float. For example, 30 Horizontal1=1 is read,
	// while 5 Horizontal1=0,5 and 5 a=b=c are not.
	if (!int.TryParse(words[0], out var frames) || frames < 0 || axes.Any(a => a.Length != 2 || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
	{
		Console.WriteLine("cannot read the line, skipped: " + line);
		continue;
	}
	// Each line replaces the held axes rather than merging them, and an axis it does not name
	// reads 0. A count of 0 prints the report without stepping.
	Engine.axes.Clear();
	foreach (var a in axes) Engine.axes[a[0]] = float.Parse(a[1], CultureInfo.InvariantCulture);
	for (var i = 0; i < frames; i++) Engine.Frame(1f / 60);
	frame += frames;
	Print();
}

void Print()
{
	var hud = level.hud;
	Console.WriteLine($"== frame {frame}");
	Console.WriteLine($"HUD: {hud.roundNumber.text}, score {hud.playerOneScore.text} to {hud.playerTwoScore.text}");
	Console.WriteLine("  player one: " + Swatches(hud.playerOneItems));
	Console.WriteLine("  player two: " + Swatches(hud.playerTwoItems));
	foreach (var player in new[] { level.player1, level.player2 })
	{
		Console.WriteLine($"{player.name}: position {player.transform.position}, velocity {player.GetComponent<Rigidbody>().velocity}, maxSpeed {player.GetComponent<PlayerScript>().maxSpeed}");
	}
	Console.WriteLine("Objects:");
	// Only scene objects without a parent are listed. Prefabs are not in the scene list, and
	// children such as the pillars are left out.
	foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
	{
		var box = t.GetComponent<BoxScript>();
		var sprite = t.gameObject.GetComponentInChildren<SpriteRenderer>();
		Console.WriteLine($"  {t.name} {t.position}"
			+ (box != null ? $" retrieved {box.IsRetrieved}, carried {t.GetComponent<FixedJoint>() != null}" : "")
			+ (sprite != null ? $" facing {t.rotation * Vector3.forward}, {sprite.color}" : ""));
	}
	Console.WriteLine($"Camera: {level.camera.transform.position}");
	var floor = level.floor.GetComponent<Renderer>().material;
	Console.WriteLine("Floor: " + string.Join(", ", Enumerable.Range(1, 4).Select(i => $"_Echo{i} {floor.GetVector("_Echo" + i)}")));
	Console.WriteLine("Pillars _Lerp: " + string.Join(", ", level.pillars.Select(p => p.GetComponent<Renderer>().material.GetFloat("_Lerp").ToString("F2", CultureInfo.InvariantCulture))));
}

static string Swatches(HUD.Item[] items)
{
	return string.Join(", ", items.Select(i => !i.swatch.gameObject.activeSelf ? "hidden" : i.swatch.color + (i.checkMark.gameObject.activeSelf ? " ticked" : "")));
}
