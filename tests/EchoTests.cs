/*
 * Plays fresh levels with Play.Level and Play.Frames and checks what the footprint, echo and
 * camera scripts leave behind: printed footprints, the floor material's _Echo vectors, the
 * pillars' _Lerp values and the camera position.
 */
using UnityEngine;
using Xunit;

public class EchoTests
{
	[Fact]
	public void WalkingLeavesFootprintsLeftThenRightFacingTheWayAndFading()
	{
		var level = Play.Level();
		var printer = level.player1.GetComponent<FootPrinter>();
		Play.Frames(30, ("Horizontal1", 1));
		// The scene list keeps creation order, so the prints come oldest first. Left and right
		// alternate, all face +x, and each newer print is redder than the one before.
		var feet = Object.FindObjectsOfType<SpriteRenderer>();
		Assert.True(feet.Length >= 2);
		for (var i = 0; i < feet.Length; i++)
		{
			var foot = feet[i].transform.parent;
			Assert.Equal((i % 2 == 0 ? printer.leftPrefab : printer.rightPrefab).name, foot.name);
			Assert.Equal(0, (foot.rotation * Vector3.forward - new Vector3(1, 0, 0)).magnitude, 4);
			Assert.Equal(level.player1.transform.position.y - printer.downOffset, foot.position.y);
			Assert.True(i == 0 || feet[i - 1].color.r < feet[i].color.r);
		}
		// 200 frames are about 3.3 s, which is past the 2 s lifespan set in Level.
		Play.Frames(200);
		Assert.Empty(Object.FindObjectsOfType<SpriteRenderer>());
	}

	// Moves the player 2 along x, past minPlayerDelta, and plays the frame that notices it and the echo's.
	static void Step(GameObject player, float x)
	{
		player.transform.position += new Vector3(x, 0, 0);
		Play.Frames(2);
	}

	[Fact]
	public void EchoWritesThePointUnderThePlayerIntoAlternatingFloorSlots()
	{
		var level = Play.Level();
		var floor = level.floor.GetComponent<Renderer>().material;
		Play.Frames(30);
		Assert.Equal(Vector4.one * 2, floor.GetVector("_Echo1"));
		Step(level.player1, 2);
		// The expected x values equal (20 - x) / 40. Player one stepped from -5 to -3 gives 23/40
		// and then -1 gives 21/40; player two stepped from 5 to 3 gives 17/40.
		Assert.Equal(new Vector4(23 / 40f, 0.5f, 0, 0), floor.GetVector("_Echo1"));
		Step(level.player1, 2);
		Assert.Equal(new Vector4(21 / 40f, 0.5f, 0, 0), floor.GetVector("_Echo2"));
		Step(level.player2, -2);
		Assert.Equal(new Vector4(17 / 40f, 0.5f, 0, 0), floor.GetVector("_Echo3"));
		Assert.Equal(Vector4.one * 2, floor.GetVector("_Echo4"));
		Play.Frames(70);
		for (var i = 1; i <= 3; i++) Assert.Equal(new Vector4(2, 2, 2, 0), floor.GetVector("_Echo" + i));
		// Player one's echoes use slot 1, then slot 2, then slot 1 again; player two's first echo
		// used slot 3.
		Step(level.player1, 2);
		Assert.Equal(new Vector4(19 / 40f, 0.5f, 0, 0), floor.GetVector("_Echo1"));
	}

	[Fact]
	public void EchoLightsPillarsNearItsRingAndTheStrongestWaveWins()
	{
		var level = Play.Level();
		// On the floor, pillar 2 at (-8, 8) is 5 away; the other pillars are 11, about 16.8 and
		// about 19.4 away.
		level.player1.transform.position = new Vector3(-8, 1, 3);
		Play.Frames(32);
		// Half way, the ring is 5 out: the pillar 5 away gets full strength times 1 - 0.5.
		var lerps = System.Array.ConvertAll(level.pillars, p => System.Math.Round(p.GetComponent<Renderer>().material.GetFloat("_Lerp"), 3));
		Assert.Equal(new[] { 0, 0, 0.5, 0 }, lerps);
		// When two calls come in one frame, the larger value is expected to show.
		level.pillars[0].Lerp(0.7f);
		level.pillars[0].Lerp(0.2f);
		Play.Frames(1);
		Assert.Equal(0.7f, level.pillars[0].GetComponent<Renderer>().material.GetFloat("_Lerp"));
		Play.Frames(1);
		Assert.Equal(0, level.pillars[0].GetComponent<Renderer>().material.GetFloat("_Lerp"));
	}

	[Fact]
	public void CameraEasesAboveBothPlayersHighEnoughToSeeThem()
	{
		var level = Play.Level();
		var camera = level.camera.transform;
		// Players 10 apart on x, margin 10: the horizontal field of view needs 10 / tan(hfov / 2) + 1.
		var height = 10 / (Mathf.Tan(30 * Mathf.Deg2Rad) * 16 / 9) + 1;
		// tan 30° × 16/9 ≈ 1.026 makes the needed height about 10.74. The camera is expected to be
		// a tenth of the way up from its start height of 10, at about 10.07.
		Assert.Equal(10 + 0.1f * (height - 10), camera.position.y, 4);
		level.player1.transform.position = new Vector3(-15, 1, -10);
		level.player2.transform.position = new Vector3(15, 1, 10);
		Play.Frames(300);
		Assert.Equal(0, (camera.position - new Vector3(0, 15 / Mathf.Tan(30 * Mathf.Deg2Rad) + 1, 0)).magnitude, 3);
		level.player2.transform.position = new Vector3(-14, 1, -10);
		Play.Frames(300);
		Assert.Equal(0, (camera.position - new Vector3(-14.5f, 10, -10)).magnitude, 3);
	}
}
