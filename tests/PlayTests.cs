/*
 * Plays levels through the scripted Play host the way a player would: open mission select, tap a
 * row, dismiss the intro, drag to aim and release, then feed collisions with contact commands and
 * advance time with seconds or frames. Between steps it reads the scene through the Play helpers
 * and small local ones, and it checks the saved preference file for scores, medals, unlocks and
 * achievements. Positions and velocities are compared on x and y with a tolerance of 0.05. Each
 * test starts from its own freshly seeded Play, so no state carries over between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Levels played through the host from the start, as a player does, then the rules they rest on
/// (score and medals, tries, shot strength, achievements, path preview).
/// </summary>
public class PlayTests
{
	// A drag of (10, 10): clamped to the minimum strength 100, so the ball settles 0.75 s later.
	const string Miss = @"
		touch began 480 320
		touch moved 490 330
		touch ended 490 330
		seconds 1";

	/// <summary>
	/// Tapping the intro dismisses it, which starts play and the bonus countdown.
	/// </summary>
	const string Intro = "\ntap InGameInterface/LevelIntro";

	/// <summary>
	/// Registers the ball in the hoop and waits 2.1 s; the scoring test shows the results screen is
	/// not up after 1 s but is after 2.1 s.
	/// </summary>
	const string Score = "\ncontact Hoop(Clone)\nseconds 2.1";

	/// <summary>
	/// Opens mission select and taps the given row, then waits two frames for the level to load;
	/// the row only loads if its level is unlocked.
	/// </summary>
	static string Row(int row)
	{
		return Play.ToMissionSelect + "\ntap MissionSelect/List/Mover/#" + row + "/Button\nframes 2";
	}

	/// <summary>
	/// Looks for any scene object with exactly this name; tests use it to check that clones have
	/// been destroyed.
	/// </summary>
	static bool Exists(string name) { return Engine.SceneObjects().Any(go => go.name == name); }

	static Vector3 Pos(string path) { return Play.Find(path).transform.position; }

	/// <summary>
	/// Compares only x and y, each within 0.05, and ignores z.
	/// </summary>
	static void At(float x, float y, Vector3 v)
	{
		Assert.InRange(v.x, x - 0.05f, x + 0.05f);
		Assert.InRange(v.y, y - 0.05f, y + 0.05f);
	}

	/// <summary>
	/// Looked up again on every access, because a missed ball is destroyed and replaced by a new
	/// clone.
	/// </summary>
	static Rigidbody Ball { get { return Play.Get<Rigidbody>("Classic(Clone)"); } }

	static ShotController Shot { get { return Play.Get<ShotController>("ShotController"); } }

	static bool Hidden(string path) { return Play.Get<PackedSprite>(path).hidden; }

	static bool HiddenButton(string path) { return Play.Get<UIButton>(path).hidden; }

	static int Number(string path) { return int.Parse(Play.Text(path)); }

	/// <summary>
	/// Reads the red channel of a material's _Color, the one value checked for the recoloured body.
	/// </summary>
	static float Grey(Material material) { return ((Color)material.properties["_Color"]).r; }

	[Fact]
	public void LevelStartShowsIntroBallAndPlayerThenTapStartsBonus()
	{
		// Seeded choices carry into the level: skin 3 and hair 2 give body tints 0.5 and 0.4, and
		// the Fire ball is both spawned and put on the player's held ball mesh.
		using (Play play = new Play("int\\tChosenSkin\\t3\nint\\tChosenHair\\t2\nstring\\tChosenBall\\tFire\n"))
		{
			play.Run(Row(0));
			Assert.True(Play.Shown("level0(Clone)"));
			// Three stars are placed at x 200, 400 and 600, and the hoop sits under the level's
			// HoopPosition at (900, 300).
			Assert.Equal(new[] { 200f, 400f, 600f }, Engine.SceneObjects().Where(go => go.name == "Star(Clone)").Select(go => go.transform.position.x).OrderBy(x => x));
			Assert.Equal("HoopPosition", Play.Find("Hoop(Clone)").transform.parent.name);
			At(900, 300, Pos("Hoop(Clone)"));
			Assert.True(Play.Shown("InGameInterface/LevelIntro"));
			Assert.Equal("preview_1", Play.Get<UIButton>("InGameInterface/LevelIntro").texture.name);
			// The ball waits at (30, 40), kinematic and inactive, until a shot is released.
			GameObject ball = Play.Find("Fire(Clone)");
			At(30, 40, ball.transform.position);
			Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
			Assert.False(ball.activeSelf);
			At(-60, 25, Pos("Male-Idle(Clone)"));
			Material[] body = Play.Get<Renderer>("Male-Idle(Clone)/body").materials;
			Assert.Equal(0.5f, Grey(body[0]));
			Assert.Equal(0.4f, Grey(body[1]));
			Assert.Equal("Fire", Play.Get<Renderer>("Male-Idle(Clone)/ball/ballmesh").material.name);
			// While the intro is up the bonus holds at 10000, two tries are shown and the shot
			// controller stays hidden.
			play.Run("seconds 1");
			Assert.Equal("10000", Play.Text("InGameInterface/Bonus"));
			Assert.Equal("2", Play.Text("InGameInterface/Lives"));
			Assert.False(Play.Shown("ShotController"));

			// Once the intro is dismissed the bonus counts down, so one second later it has
			// dropped by between 50 and 150.
			Assert.Contains("Dismissing level intro", play.Run(Intro + "\nseconds 1"));
			Assert.False(Play.Shown("InGameInterface/LevelIntro"));
			Assert.True(Play.Shown("ShotController"));
			Assert.InRange(Number("InGameInterface/Bonus"), 9850, 9950);
			// The camera pans inside the level's limits (left -200, bottom -100).
			play.Run("touch began 100 10\ntouch moved 960 630");
			At(-200, -100, Pos("Game Camera"));
		}
	}

	[Fact]
	public void AimShowsTrailAndReleaseThrowsTheBall()
	{
		using (Play play = new Play())
		{
			// A touch away from the ball starts no aim: no aiming pose and no active trail dots.
			play.Run(Play.StartLevel0 + "\ntouch began 600 320");
			Assert.False(Exists("Male-Aim(Clone)"));
			Assert.Equal(0, Play.Find("Trails").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));

			// A drag of (200, 200) from the ball's screen point shows the aiming pose, five trail
			// dots and the two preview markers.
			play.Run("touch began 480 320\ntouch moved 680 520");
			Assert.True(Exists("Male-Aim(Clone)"));
			Assert.Equal(5, Play.Find("Trails").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
			At(30, 40, Pos("PreviewTracer(Clone)"));
			At(190, 200, Pos("PreviewX(Clone)"));

			// Release plays the launch sound, wakes the ball with physics on and a velocity equal
			// to the drag, and hides both the trail and the ball held in the shot pose.
			string log = play.Run("touch ended 680 520");
			Assert.Contains("Sound: LaunchVO", log);
			Assert.True(Ball.gameObject.activeSelf);
			Assert.False(Ball.isKinematic);
			At(200, 200, Ball.velocity);
			Assert.Equal(0, Play.Find("Trails").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
			Assert.False(Play.Find("Male-Shot(Clone)/ball/ballmesh").activeSelf);
			// The camera follows the ball to its new position.
			play.Run("move Classic(Clone) 700 500");
			At(700, 500, Pos("Game Camera"));
		}
	}

	[Fact]
	public void MissesUseTriesThenTheLevelFails()
	{
		using (Play play = new Play())
		{
			play.Run(Play.StartLevel0);
			// Keeps the thrown ball so the test can see that it is destroyed once the miss
			// settles.
			Rigidbody first = Ball;
			// After the miss the ball is replaced by a new kinematic, inactive one back at (30,
			// 40), and one try is left.
			Assert.Contains("Ball Settled, tries remaining is: 1", play.Run(Miss));
			Assert.Equal("1", Play.Text("InGameInterface/Lives"));
			Assert.True(first == null);
			Assert.True(Ball.isKinematic);
			Assert.False(Ball.gameObject.activeSelf);
			At(30, 40, Ball.transform.position);

			// The second throw is fast and never settles: it times out 10 s after release.
			play.Run(Play.Throw + "\nseconds 9.8");
			Assert.Equal("1", Play.Text("InGameInterface/Lives"));
			// Crossing the 10 s timeout uses the last try, destroys the ball and fails the level;
			// the results show only the failed label and the main menu and restart buttons.
			play.Run("seconds 0.3");
			Assert.Equal("0", Play.Text("InGameInterface/Lives"));
			Assert.False(Exists("Classic(Clone)"));
			Assert.True(Play.Shown("GameResultsScreen"));
			Assert.False(Hidden("GameResultsScreen/FailedLabel"));
			Assert.True(Hidden("GameResultsScreen/CompletedLabel"));
			Assert.True(HiddenButton("GameResultsScreen/ShareBtn"));
			Assert.True(HiddenButton("GameResultsScreen/NextBtn"));
			Assert.False(HiddenButton("GameResultsScreen/MainMenuBtn"));
			Assert.False(HiddenButton("GameResultsScreen/RestartFailBtn"));
			// Next is hidden after a fail, so the host refuses the tap and level 1 never loads.
			Assert.Contains("(NextBtn is not a shown control)", play.Run("tap GameResultsScreen/NextBtn\nframes 2"));
			Assert.False(Exists("level1(Clone)"));
		}
	}

	[Fact]
	public void ScoringOpensTrapDoorStopsBonusAndSavesProgress()
	{
		using (Play play = new Play())
		{
			play.Run(Play.StartLevel0 + "\nseconds 1" + Play.Throw);
			// Scoring plays the swish, opens the hoop's trap door and freezes the bonus; the
			// results are not up one second later.
			Assert.Contains("Sound: Swish", play.Run("contact Hoop(Clone)"));
			Assert.False(Play.Find("Hoop(Clone)/TrapDoor").activeSelf);
			string bonus = Play.Text("InGameInterface/Bonus");
			play.Run("seconds 1");
			Assert.Equal(bonus, Play.Text("InGameInterface/Bonus"));
			Assert.False(Play.Shown("GameResultsScreen"));

			play.Run("seconds 1.1");
			Assert.True(Play.Shown("GameResultsScreen"));
			int score = Number("GameResultsScreen/Score");
			// With both tries unused the score is 10000 for the hoop, 5000 per remaining try and
			// the frozen bonus; with no stars this earns one medal star, and the first high score
			// equals it.
			Assert.Equal(10000 + 2 * 5000 + int.Parse(bonus), score);
			Assert.Equal(score, Number("GameResultsScreen/HighScore"));
			Assert.False(Hidden("GameResultsScreen/Star1"));
			Assert.True(Hidden("GameResultsScreen/Star2"));
			Assert.True(Hidden("GameResultsScreen/FailedLabel"));
			// The win saves the high score and star count 1, unlocks level 1 and records
			// LEVELCOMPLETE at 100.
			string saved = play.SavedFile;
			Assert.Contains("int\tlevel0_highscore\t" + score + "\n", saved);
			Assert.Contains("int\tlevel0_star\t1\n", saved);
			Assert.Contains("int\tlevel1_unlocked\t1\n", saved);
			Assert.Contains("int\tLEVELCOMPLETE\t100\n", saved);
			Assert.True(LevelingSystem.Instance.currentPoints >= score);
		}
	}

	[Fact]
	public void StarsScoreAndTheLastPlaysAllStarsSound()
	{
		using (Play play = new Play())
		{
			play.Run(Play.StartLevel0 + Play.Throw);
			// Each star adds 5000 to the running score; the third, the last in level 0, plays
			// AllStarsSFX instead of StarSFX, and no stars are left.
			string log = play.Run("contact Star(Clone)");
			Assert.Contains("Sound: StarSFX", log);
			Assert.Equal("5000", Play.Text("InGameInterface/Score"));
			play.Run("contact Star(Clone)");
			Assert.Equal("10000", Play.Text("InGameInterface/Score"));
			log = play.Run("contact Star(Clone)");
			Assert.Contains("Sound: AllStarsSFX", log);
			Assert.DoesNotContain("Sound: StarSFX", log);
			Assert.Equal("15000", Play.Text("InGameInterface/Score"));
			Assert.False(Exists("Star(Clone)"));
		}
	}

	[Fact]
	public void ResultsShareRestartNextAndMainMenu()
	{
		using (Play play = new Play())
		{
			play.Run(Play.StartLevel0 + Play.Throw + Score);
			string score = Play.Text("GameResultsScreen/Score");
			// Sharing puts the score into the link's text, with spaces encoded as %20.
			string log = play.Run("tap GameResultsScreen/ShareBtn");
			Assert.Contains("OpenURL: https://m.facebook.com/dialog/feed?", log);
			Assert.Contains("top%20score%20of%20" + score + "%20", log);

			// Restart returns to the intro with score 0, two tries and the level's own score
			// reset.
			play.Run("tap GameResultsScreen/RestartBtn");
			Assert.True(Play.Shown("InGameInterface/LevelIntro"));
			Assert.Equal("0", Play.Text("InGameInterface/Score"));
			Assert.Equal("2", Play.Text("InGameInterface/Lives"));
			Assert.Equal(0, Play.Get<Level>("level0(Clone)").score);

			// Next destroys level 0 and loads level 1 with its own intro preview.
			play.Run(Intro + Play.Throw + Score + "\ntap GameResultsScreen/NextBtn");
			Assert.False(Exists("level0(Clone)"));
			Assert.True(Play.Shown("level1(Clone)"));
			Assert.True(Play.Shown("InGameInterface"));
			Assert.Equal("preview_2", Play.Get<UIButton>("InGameInterface/LevelIntro").texture.name);

			// Two misses fail level 1; the results' main menu button clears the level and the ball
			// and brings back the menu background.
			play.Run(Intro + Miss + Miss + "\ntap GameResultsScreen/MainMenuBtn");
			Assert.True(Play.Shown("MainMenuScreen"));
			Assert.True(Play.Shown("MenuBackground"));
			Assert.False(Exists("level1(Clone)"));
			Assert.False(Exists("Classic(Clone)"));
		}
	}

	[Fact]
	public void AfterTheLastLevelGameCompleteCountsGoldLevels()
	{
		using (Play play = new Play("int\\tlevel1_unlocked\\t1\nint\\tlevel2_unlocked\\t1\nint\\tlevel0_star\\t3\nint\\tlevel1_star\\t3\n"))
		{
			// A quick shot scores exactly 30000: silver, so two of the three levels are gold.
			string level2 = Intro + Play.Throw + "\ncontact Hoop+Reverse(Clone)\nseconds 2.1\ntap GameResultsScreen/NextBtn";
			// Next after the last level opens Game Complete, whose GoldDigits frame shows the gold
			// count of 2.
			play.Run(Row(2) + level2);
			Assert.Contains("int\tlevel2_star\t2\n", play.SavedFile);
			Assert.True(Play.Shown("Game Complete"));
			Assert.Equal("Digits", Play.Get<PackedSprite>("Game Complete/GoldDigits").animName);
			Assert.Equal(2, Play.Get<PackedSprite>("Game Complete/GoldDigits").frame);
			// The host path writes the space in an object's name as +; sharing reports level 3 as
			// reached and returns to the main menu with the level cleared.
			string log = play.Run("tap Game+Complete/ShareBtn");
			Assert.Contains("OpenURL: https://m.facebook.com/dialog/feed?", log);
			Assert.Contains("reached%20level%203%20", log);
			Assert.True(Play.Shown("MainMenuScreen"));
			Assert.False(Exists("level2(Clone)"));

			// Replays level 2 from the main menu so that Game Complete's other two buttons can
			// each be tried.
			string again = "\ntap MainMenuScreen/PlayBtn\ntap MissionSelect/List/Mover/#2/Button\nframes 2" + level2;
			Assert.Contains("OpenURL: http://itunes.apple.com/", play.Run(again + "\ntap Game+Complete/UpgradeBtn"));
			Assert.True(Play.Shown("MainMenuScreen"));
			play.Run(again + "\ntap Game+Complete/MenuBtn");
			Assert.True(Play.Shown("MainMenuScreen"));
			Assert.True(Play.Shown("MenuBackground"));
			Assert.False(Exists("level2(Clone)"));
		}
	}

	[Fact]
	public void PauseDuringAShotThenResumeRestartAndMainMenu()
	{
		using (Play play = new Play())
		{
			// Before the intro is dismissed the pause button does nothing.
			play.Run(Row(0) + "\ntap InGameInterface/PauseBtn");
			Assert.False(Play.Shown("PauseMenu"));

			// Pausing mid-flight stops time with timeScale 0; resuming restores 1 and the shot
			// stays Released.
			play.Run(Intro + Play.Throw + "\ntap InGameInterface/PauseBtn");
			Assert.True(Play.Shown("PauseMenu"));
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0, Play.Get<PackedSprite>("PauseMenu/Digits").frame);
			play.Run("tap PauseMenu/ResumeBtn");
			Assert.True(Play.Shown("InGameInterface"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(ShotController.ShotState.Released, Shot.shotState);

			// Back during play opens the pause menu.
			play.Run("back");
			Assert.True(Play.Shown("PauseMenu"));
			Level before = Play.Get<Level>("level0(Clone)");
			// Restart replaces the level object, restores time and starts again from the intro.
			play.Run("tap PauseMenu/RestartBtn\nseconds 1");
			Assert.True(Play.Shown("InGameInterface/LevelIntro"));
			Assert.True(before == null);
			Assert.Equal(1f, Time.timeScale);
			// Restarted with the ball in flight: a fresh start, the bonus held and the new ball aimed.
			Assert.Equal("10000", Play.Text("InGameInterface/Bonus"));
			play.Run(Intro + "\ntouch began 480 320\ntouch moved 680 520");
			Assert.Equal(ShotController.ShotState.Dragged, Shot.shotState);
			Assert.Equal("2", Play.Text("InGameInterface/Lives"));

			// The pause menu's main menu button leads to mission select, not the main menu, and
			// clears the level with time back at 1.
			play.Run("touch ended 680 520\nback\ntap PauseMenu/MainMenuBtn");
			Assert.True(Play.Shown("MissionSelect"));
			Assert.False(Exists("level0(Clone)"));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void LevelOneMechanisms()
	{
		using (Play play = new Play("int\\tlevel1_unlocked\\t1\n"))
		{
			// In level 1 the hoop rides a HoopCarrier; a text popup starts near y 200, rises, and
			// is gone after 2.1 s.
			play.Run(Row(1));
			Assert.Equal("HoopCarrier", Play.Find("Hoop(Clone)").transform.parent.name);
			At(900, 300, Pos("Hoop(Clone)"));
			float text = Pos("TextPopup/Text").y;
			Assert.InRange(text, 200f, 201f);
			play.Run("seconds 1");
			Assert.True(Pos("TextPopup/Text").y > text);
			play.Run("seconds 1.1");
			Assert.False(Exists("TextPopup"));

			play.Run(Intro + Play.Throw);
			// The trigger point reacts to the first contact only.
			Assert.Contains("Trigger Point!", play.Run("contact TriggerPoint"));
			Assert.DoesNotContain("Trigger Point!", play.Run("contact TriggerPoint"));
			float camera = Pos("Game Camera").x, layer = Pos("ParallaxLayer").x, near = Pos("ParallaxBackground/Near").x, backdrop = Pos("Backdrop").x;
			// Moving the ball to (500, 300) pans the camera by 470; the parallax layers move by
			// fixed fractions of that: ParallaxLayer by -0.5, Near by +0.5 and Backdrop by -0.25.
			play.Run("move Classic(Clone) 500 300\nframes 1");
			float moved = Pos("Game Camera").x - camera;
			Assert.Equal(470f, moved);
			Assert.Equal(layer - moved * 0.5f, Pos("ParallaxLayer").x);
			Assert.Equal(near + moved * 0.5f, Pos("ParallaxBackground/Near").x);
			Assert.Equal(backdrop - moved * 0.25f, Pos("Backdrop").x);

			// A gear tooth sets the velocity to (100, 100) and removes the physic material;
			// leaving it puts Bouncy back.
			play.Run("contact GearTooth");
			At(100, 100, Ball.velocity);
			Assert.Null(Play.Get<SphereCollider>("Classic(Clone)").material);
			play.Run("contact GearTooth exit");
			Assert.Equal("Bouncy", Play.Get<SphereCollider>("Classic(Clone)").material.name);
			// Water costs a try, dropping lives to 1.
			string log = play.Run("contact Water");
			Assert.Contains("Sound: Splosh", log);
			Assert.Equal("1", Play.Text("InGameInterface/Lives"));

			// The cannon takes the ball into its barrel, kinematic and with settle checks off; it
			// fires between 2.3 and 2.6 s later, leaving the ball free at (800, 400) with zero
			// velocity and settle checks back on.
			play.Run(Play.Throw + "\ncontact Cannon");
			Assert.Equal("CannonBarrel", Ball.transform.parent.name);
			Assert.True(Ball.isKinematic);
			Assert.False(Shot.EnableBallSettled);
			play.Run("seconds 2.3");
			Assert.True(Ball.isKinematic);
			play.Run("seconds 0.3");
			Assert.False(Ball.isKinematic);
			At(0, 0, Ball.velocity);
			At(800, 400, Ball.transform.position);
			Assert.True(Shot.EnableBallSettled);

			// The Calmer holds the ball under itself while it stays in the trigger, carrying it
			// along with settle checks off.
			play.Run("contact Calmer\nmove Calmer 700 100\ncontact Calmer stay");
			Assert.Equal("Calmer", Ball.transform.parent.name);
			At(700, 100, Ball.transform.position);
			Assert.False(Shot.EnableBallSettled);
			// Another collider in the trigger neither takes the ball's place nor lets it go.
			Play.Get<Calmer>("Calmer").OnTriggerStay(Play.Get<Collider>("Water"));
			Assert.Equal("Calmer", Ball.transform.parent.name);
			Assert.False(Shot.EnableBallSettled);
			// Once the Calmer has moved to 550, the stay reports EXIT, unparents the ball and
			// turns settle checks back on.
			Assert.Contains("EXIT", play.Run("move Calmer 550 100\ncontact Calmer stay"));
			Assert.Null(Ball.transform.parent);
			Assert.True(Shot.EnableBallSettled);

			// Scoring stops the carrier's Animation, so the hoop holds still.
			play.Run("contact Hoop(Clone)");
			Assert.False(Play.Get<Animation>("HoopCarrier").enabled);
			// The lever plays its animation, and the door's plunger, settled at first, activates
			// 1.3 s later and rises above y 100.
			Assert.Contains("Animation: LeverArm plays", play.Run("contact Lever"));
			Assert.Equal(ePlungerStates.PS_SETTLED, Play.Get<Plunger_JH>("Door").m_State);
			Assert.Contains("***** DOOR ACTIVATED *****", play.Run("seconds 1.3"));
			Assert.True(Pos("Door").y > 100);
		}
	}

	[Fact]
	public void LevelTwoTurnsHoopAndPlayerAndIsDark()
	{
		using (Play play = new Play("int\\tlevel2_unlocked\\t1\n"))
		{
			// Level 2 uses the reversed hoop at (-900, 300) and puts the player at (60, 25),
			// mirroring level 0, with the ball's light on.
			play.Run(Row(2) + Intro);
			Assert.False(Exists("Hoop(Clone)"));
			Assert.Equal("HoopPosition", Play.Find("Hoop Reverse(Clone)").transform.parent.name);
			At(-900, 300, Pos("Hoop Reverse(Clone)"));
			At(60, 25, Pos("Male-Idle(Clone)"));
			Assert.True(Play.Find("Classic(Clone)/Light").activeSelf);
			// The standard throw leaves toward the reversed hoop, with x at -0.1 and y at 200.
			play.Run(Play.Throw);
			At(-0.1f, 200, Ball.velocity);
			Assert.True(Play.Shown("Classic(Clone)/Light"));
		}
	}

	[Fact]
	public void ShotStrengthIsClampedAndKeptOnTheFacingSide()
	{
		using (Play play = new Play())
		{
			// Pan the camera 100 to the right, so the ball sits at screen (380, 320) and a long drag fits.
			play.Run(Play.StartLevel0 + "\ntouch began 100 320\ntouch moved 0 320\ntouch began 380 320\ntouch moved 960 640");
			Assert.Equal(600f, Shot.shotForce.magnitude, 2);
			// The drag of (580, 320) is longer than allowed and is clamped to 600; this drag of
			// (10, 10) is raised to the minimum of 100.
			play.Run("touch moved 390 330");
			Assert.Equal(100f, Shot.shotForce.magnitude, 2);
			// A drag of (-200, 200) points away from the facing side, so x is held at 0.1 while y
			// stays 200.
			play.Run("touch moved 180 520");
			At(0.1f, 200, Shot.shotForce);
		}
	}

	[Fact]
	public void ScoreAddsHoopTriesStarsAndBonusAndKeepsTheBest()
	{
		using (Play play = new Play("int\\tlevel0_highscore\\t40000\n"))
		{
			// A miss, then a star and the hoop with one try left; the HUD shows the score without the bonus.
			play.Run(Play.StartLevel0 + Miss + Play.Throw + "\ncontact Star(Clone)\ncontact Hoop(Clone)");
			// The bonus stops on scoring and is read here, before the results, to build the
			// expected total.
			int bonus = Number("InGameInterface/Bonus");
			Assert.InRange(bonus, 9800, 9990);
			play.Run("seconds 2.1");
			Assert.Equal("20000", Play.Text("InGameInterface/Score"));
			// The results add the frozen bonus to the HUD's 20000: 10000 for the hoop, 5000 for
			// the star and 5000 for the one try left.
			Assert.Equal(10000 + 5000 + 5000 + bonus, Number("GameResultsScreen/Score"));
			Assert.False(Hidden("GameResultsScreen/Star1"));
			Assert.True(Hidden("GameResultsScreen/Star2"));
			// A weaker run keeps the saved best score and its medal.
			Assert.Equal("40000", Play.Text("GameResultsScreen/HighScore"));
			Assert.Contains("int\tlevel0_highscore\t40000\n", play.SavedFile);
			Assert.Contains("int\tlevel0_star\t2\n", play.SavedFile);
		}
	}

	[Fact]
	public void AchievementsCountOnlyTheShownLevels()
	{
		// Levels 1 to 4 are seeded as unlocked gold and level 0 has a high score, so a gold win on
		// level 0 completes every shown level.
		string fiveGold = "int\\tlevel0_highscore\\t50000\n";
		for (int i = 1; i < 5; i++)
			fiveGold += "int\\tlevel" + i + "_unlocked\\t1\nint\\tlevel" + i + "_star\\t3\n";
		using (Play play = new Play(fiveGold))
		{
			play.Run(Play.StartLevel0 + Play.Throw + Score);
			string saved = play.SavedFile;
			Assert.Contains("int\tlevel0_star\t3\n", saved);
			// The all-levels achievements are saved at 100, while the ids in the second list are
			// never written at all, not even as 0.
			foreach (string id in new[] { "LEVELCOMPLETE", "COMPLETEDALL", "BRONZEALL", "SILVERALL", "GOLDALL" })
				Assert.Contains("int\t" + id + "\t100\n", saved);
			foreach (string id in new[] { "REACHED05", "BRONZE05", "SILVER05", "GOLD05", "CANNONSHOT" })
				Assert.DoesNotContain(id, saved);
		}
	}

	[Fact]
	public void PathPreviewRunsFastOnLayer31UntilPastMaxDistance()
	{
		using (Play play = new Play("int\\tlevel1_unlocked\\t1\n"))
		{
			// Nothing in the game calls SetPath: the test starts the preview itself.
			play.Run(Row(1));
			GameObject preview = Play.Find("PathPreview");
			// SetPath launches the preview with velocity (0, 100) and a distance of 50, speeding
			// time to 5 and moving the preview to layer 31.
			preview.GetComponent<PathPreview>().SetPath(new Vector3(0, 100, 0), 50);
			Assert.Equal(5f, Time.timeScale);
			Assert.Equal(31, preview.layer);
			At(0, 100, preview.GetComponent<Rigidbody>().velocity);
			// At y 95 the preview is still flying at speed 5 with physics on.
			play.Run("frames 1\nmove PathPreview 0 95");
			Assert.Equal(5f, Time.timeScale);
			Assert.False(preview.GetComponent<Rigidbody>().isKinematic);
			// Moved to y 101 it stops: time returns to 1, the body turns kinematic and the layer
			// goes back to 0.
			play.Run("move PathPreview 0 101");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(preview.GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(0, preview.layer);
		}
	}
}
