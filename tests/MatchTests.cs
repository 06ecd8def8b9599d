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
}
