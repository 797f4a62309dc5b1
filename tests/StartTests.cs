using Xunit;

public class StartTests
{
	[Fact]
	public void PreloaderSpinsThenMainMenuShows()
	{
		using (Play play = new Play())
		{
			play.Run("frames 1");
			Assert.Equal("spin", Play.Get<PackedSprite>("Preloader/Spinner").animName);
			string log = play.Run("frames 3");
			Assert.Contains("Scene loaded: Game", log);
			Assert.True(Play.Shown("MainMenuScreen"));
		}
	}
}
