using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PreloaderThenSplashThenMainMenuWithSavedSettings()
	{
		// Each line of the saved settings gives a type, key and value, so the game starts with
		// audio off and 45000 levelling points.
		using (Play play = new Play("string\\tAudio\\tOff\nint\\tLevellingPoints\\t45000\n"))
		{
			play.Run("frames 1");
			Assert.Equal("spin", Play.Get<PackedSprite>("Preloader/Spinner").animName);
			// Three more frames load the Game scene, and the splash and context menu both show.
			Assert.Contains("Scene loaded: Game", play.Run("frames 3"));
			Assert.True(Play.Shown("Splash/HGT Splash(Clone)"));
			Assert.True(Play.Shown("MainMenuScreen/ContextMenu"));
			// Two seconds later the splash is hidden with its clone destroyed.
			play.Run("seconds 2");
			Assert.False(Play.Shown("Splash"));
			Assert.Equal(0, Play.Find("Splash").transform.childCount);
			Assert.True(Play.Shown("MainMenuScreen"));
			Assert.False(Play.Shown("MainMenuScreen/ContextMenu"));
			// Volume zero comes from the saved Audio Off setting.
			Assert.Equal(0f, AudioListener.volume);
			foreach (string button in new[] { "MyGearBtn", "AchievementsBtn", "MoreGlobeBtn" })
				Assert.Equal(260f, Play.Find("MainMenuScreen/" + button).transform.position.x);
			Assert.Equal(0f, Play.Find("MainMenuScreen/PlayBtn").transform.position.x);
			Assert.Equal("2", Play.Text("MainMenuScreen/LevelBar/Level"));
			// Points get a thousands separator, so 45000 shows as 45,000.
			Assert.Equal("45,000", Play.Text("MainMenuScreen/LevelBar/Points"));
		}
	}
}
