/*
 * Tests player behaviour in the example level by driving the engine one frame at a time. Each test
 * builds the level with Play.Level, holds input axes or moves objects directly, and advances with
 * Play.Frames. It then asserts on velocity, maxSpeed, positions, and which spawned objects are
 * still found in the scene. Prefabs at level.main.items indices 0, 1 and 2 give the speed pickup,
 * trap and completion objects.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void AxesAccelerateUpToMaxSpeedAndNoInputDecelerates()
	{
		var level = Play.Level();
		var player = level.player1.GetComponent<PlayerScript>();
		var body = level.player1.GetComponent<Rigidbody>();
		Play.Frames(3, ("Horizontal1", 1), ("Vertical1", 1));
		// Three held frames must give exactly 3 × acceleration, so each frame adds acceleration
		// once, with no scaling by the 1/60 s step, even with both axes held.
		Assert.Equal(3 * player.acceleration, body.velocity.magnitude, 4);
		Play.Frames(30, ("Horizontal1", 1));
		// By 33 held frames the speed must sit at the maxSpeed cap.
		Assert.Equal(player.maxSpeed, body.velocity.magnitude, 4);
		Play.Frames(1);
		// One frame without input scales speed by decceleration once, e.g. maxSpeed ×
		// decceleration.
		Assert.Equal(player.maxSpeed * player.decceleration, body.velocity.magnitude, 4);
	}

	[Fact]
	public void PickupJoinsBoxesInReachUntilTheSamePlayerDrops()
	{
		var level = Play.Level();
		var boxes = Object.FindObjectsOfType<BoxScript>();
		var reach = Vector3.forward * level.player1.GetComponent<PlayerScript>().pickupRadius;
		var start = level.player1.transform.position;
		// Box 0 sits at 0.8 of pickupRadius, inside reach; box 1 sits at 1.2, outside it and
		// untouched.
		boxes[0].transform.position = start + reach * 0.8f;
		boxes[1].transform.position = start - reach * 1.2f;
		Play.Frames(1, ("Pickup1", 1));
		// Drop2 is player 2's axis, so box 0 must keep its offset while player 1 moves.
		Play.Frames(20, ("Horizontal1", 1), ("Drop2", 1));
		Assert.Equal(0, (level.player1.transform.position + reach * 0.8f - boxes[0].transform.position).magnitude, 4);
		Assert.Equal(start - reach * 1.2f, boxes[1].transform.position);
		Play.Frames(1, ("Drop1", 1));
		var dropped = boxes[0].transform.position;
		Play.Frames(20, ("Horizontal1", 1));
		Assert.Equal(dropped, boxes[0].transform.position);

		// Another trigger leaves the box as it is; a goal retrieves it.
		Play.Spawn<CompletionScript>(level.main.items[2], dropped);
		Play.Frames(1);
		Assert.False(boxes[0].IsRetrieved);
		boxes[0].transform.position = Play.Goal1;
		Play.Frames(1);
		Assert.True(boxes[0].IsRetrieved);
	}

	[Fact]
	public void SpeedPickupLendsItsSpeedUntilTimeUp()
	{
		var level = Play.Level();
		var player = level.player1.GetComponent<PlayerScript>();
		var old = player.maxSpeed;
		var pickup = Play.Spawn<SpeedScript>(level.main.items[0], level.player1.transform.position);
		Play.Frames(1);
		Assert.Equal(pickup.speed, player.maxSpeed);
		Assert.DoesNotContain(pickup, Object.FindObjectsOfType<SpeedScript>());
		// The boost lasts timeUp × 60 frames; stopping 5 frames short must still show it, and 10
		// more must pass expiry.
		Play.Frames((int)(player.timeUp * 60) - 5);
		Assert.Equal(pickup.speed, player.maxSpeed);
		Play.Frames(10);
		Assert.Equal(old, player.maxSpeed);
	}

	[Fact]
	public void TrapArmsOnFirstContactAndStopsThePlayerOnTheSecond()
	{
		var level = Play.Level();
		var player = level.player1.GetComponent<PlayerScript>();
		var start = level.player1.transform.position;
		var trap = Play.Spawn<TrapScript>(level.main.items[1], start + Vector3.forward * 3);
		// A box does not arm it.
		Object.FindObjectsOfType<BoxScript>()[0].transform.position = trap.transform.position;
		Play.Frames(1);
		for (var contact = 1; contact <= 2; contact++)
		{
			level.player1.transform.position = trap.transform.position;
			Play.Frames(1);
			// The trap is still present after contact 1 and gone after contact 2, when maxSpeed
			// drops from 10 to 0.
			Assert.Equal(contact == 1, System.Array.IndexOf(Object.FindObjectsOfType<TrapScript>(), trap) >= 0);
			Assert.Equal(contact == 1 ? 10 : 0, player.maxSpeed);
			// Stepping back for a frame makes the next placement count as a fresh contact.
			level.player1.transform.position = start;
			Play.Frames(1);
		}
	}

	[Fact]
	public void MarkerGoesOnFirstContact()
	{
		var level = Play.Level();
		var marker = Play.Spawn<CompletionScript>(level.main.items[2], level.player1.transform.position);
		Play.Frames(1);
		Assert.DoesNotContain(marker, Object.FindObjectsOfType<CompletionScript>());
	}
}
