/*
 * Plays whole matches through MainLevel and the HUD. It checks the first frame's round text,
 * scores and slots, winning a round by bringing a box to goal one, the second round's boxes and
 * ticks, a finish by both sides within one frame, and hiding HUD slots for missing colours. Boxes
 * are carried with Play.PickUp, and players are moved onto Play.Goal1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	[Fact]
	public void FirstFrameShowsRoundOneAndPlayersOnSpawns()
	{
		var level = Play.Level();
		Assert.Equal("Round 1", level.hud.roundNumber.text);
		Assert.Equal(("0", "0"), (level.hud.playerOneScore.text, level.hud.playerTwoScore.text));
		Assert.True(level.hud.playerOneItems.Shown(0) && level.hud.playerTwoItems.Shown(0));
		Assert.False(level.hud.playerOneItems.Shown(1) || level.hud.playerTwoItems.Shown(1));
		Assert.Equal(level.main.spawn1.position, level.player1.transform.position);
		Assert.Equal(level.main.spawn2.position, level.player2.transform.position);
	}

	static string Score(Level level)
	{
		return level.hud.roundNumber.text + " " + level.hud.playerOneScore.text + ":" + level.hud.playerTwoScore.text;
	}

	[Fact]
	public void MatchPlaysTwoRoundsToAFinalScore()
	{
		var level = Play.Level();
		// The colliders are collected before the round ends, to see which of them survive it.
		var round1 = Object.FindObjectsOfType<Collider>();
		Play.PickUp(level.player1, Object.FindObjectsOfType<BoxScript>()[0], "Pickup1");
		level.player1.transform.position = Play.Goal1;
		Play.Frames(3);
		Assert.Equal("Round 2 1:0", Score(level));
		// Of round 1's colliders only the players' and the goals' are left.
		Assert.Equal(4, round1.Intersect(Object.FindObjectsOfType<Collider>()).Count());
		var boxes = Object.FindObjectsOfType<BoxScript>();
		Assert.Equal(4, boxes.Length);
		Assert.Equal(level.main.spawn1.position, level.player1.transform.position);

		// Player two's boxes are the second and fourth spawned; a retrieved one is ticked on its own side.
		Play.PickUp(level.player2, boxes[1], "Pickup2");
		level.player2.transform.position = Play.Goal1;
		Play.Frames(2);
		Assert.True(level.hud.playerTwoItems.Ticked(0));
		Assert.False(level.hud.playerTwoItems.Ticked(1) || level.hud.playerOneItems.Ticked(0) || level.hud.playerOneItems.Ticked(1));
		Play.PickUp(level.player2, boxes[3], "Pickup2");
		level.player2.transform.position = Play.Goal1;
		Play.Frames(30);
		Assert.Equal("Round 2 1:1", Score(level));
		Assert.Empty(Object.FindObjectsOfType<BoxScript>());
	}

	[Fact]
	public void BothSidesDoneInOneFrameGoesToPlayerOne()
	{
		var level = Play.Level();
		var boxes = Object.FindObjectsOfType<BoxScript>();
		Play.PickUp(level.player1, boxes[0], "Pickup1");
		Play.PickUp(level.player2, boxes[1], "Pickup2");
		// Both carriers reach goal one in the same frames. The expected result is one point for
		// player one and the start of the next round.
		level.player1.transform.position = level.player2.transform.position = Play.Goal1;
		Play.Frames(3);
		Assert.Equal("Round 2 1:0", Score(level));
	}

	[Fact]
	public void HudHidesSlotsBeyondTheGivenColours()
	{
		var hud = Play.Level().hud;
		// Each side has two slots. Three colours leave both of player one's slots shown, one
		// colour hides player two's second slot, and an empty array hides even the first.
		hud.InitItems(new[] { Color.white, Color.black, Color.white }, new[] { Color.black });
		Assert.True(hud.playerOneItems.Shown(1) && !hud.playerTwoItems.Shown(1));
		hud.InitItems(new[] { Color.white }, new Color[0]);
		Assert.False(hud.playerOneItems.Shown(1) || hud.playerTwoItems.Shown(0));
	}
}
