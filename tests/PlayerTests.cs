using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void TwoThumbsOnTheEndsPushTheBoardAlongItsRightAxis ()
	{
		Player player = Scene.Board ();
		Scene.Run (1, Scene.At (player.north.position), Scene.At (player.south.position));
		float pushedForward = player.transform.position.x;
		Scene.Run (1, Scene.At (player.south.position), Scene.At (player.north.position));

		Assert.True (pushedForward > 1);
		Assert.True (player.transform.position.x < pushedForward - 1);
		Assert.Equal (0.1f, player.transform.position.y, 3);
		Assert.Equal (0, player.transform.position.z, 3);
	}
}
