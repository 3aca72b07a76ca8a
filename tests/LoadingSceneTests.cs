/*
 * Checks that the loading scene starts both ad stubs within 70 frames of 0.02 s, and that it loads
 * MainMenu only between 1.4 s and 1.6 s.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LoadingSceneTests {
	[Fact]
	public void StartsTheAdsThenLoadsMainMenuAfterOneAndAHalfSeconds() {
		Scene.Build();
		AdNetwork.loaded = false;
		Advertisement.gameId = null;
		Scene.Run(70);
		Assert.True(AdNetwork.loaded);
		Assert.Equal(("YOUR_GAME_ID", false), (Advertisement.gameId, Advertisement.testMode));
		Assert.Null(Application.loadedLevelName);
		Scene.Run(10);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
