/*
 * Checks that Toby walking right into an exit zone loads the level named on its NextLevelCollider
 * and logs "nextLevel", while a falling box and sixty idle frames load nothing.
 */
using UnityEngine;
using Xunit;

public class LeavingLevelTests : EngineTest
{
	[Fact]
	public void TobyWalksRightIntoTheExitAndTheNextLevelLoads()
	{
		EngineHost.Build(() =>
		{
			Scene.Level();
			Scene.Zone(Scene.Make("exit", 3, 0)).AddComponent<NextLevelCollider>().LevelToLoad = "Level02";
			Scene.Zone(Scene.Make("box", 3, 5)).AddComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
		});
		EngineHost.Step(60);
		Assert.Equal("", Application.loadedLevelName);
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.Run(3);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.Contains("nextLevel", EngineHost.Log);
	}
}
