/*
 * Drives the menu screens through a Play host that takes a newline-separated script of commands
 * (frames, seconds, tap, back, send, prefs, quit) and returns the log written while they run. Each
 * test builds its own Play inside a using block, sometimes seeded with preference lines, and every
 * Run continues from the state the previous one left, so the order of steps matters. Static Play
 * helpers (Find, Get, Shown, Text) read the live scene by slash-separated paths. SavedFile exposes
 * the written preferences as type, key and value separated by tabs, which the tests search for
 * exact lines.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Gives the game three frames and two seconds to start up; the other scripts append to it, so
	/// each test begins on the main menu.
	/// </summary>
	const string Started = "frames 3\nseconds 2";
	/// <summary>
	/// Taps Play and then the tutorial's Next and Go buttons, ending on the character creation
	/// screen.
	/// </summary>
	const string ToCharacter = Started + "\ntap MainMenuScreen/PlayBtn\ntap TutorialScreen/NextBtn\ntap TutorialScreen/GoBtn";

	/// <summary>
	/// Rows of a scrolling list are children named #0, #1 and so on under its Mover; part appends a
	/// child path under the button, so Row("MissionSelect", 2, "/Medal") reads the third row's
	/// medal.
	/// </summary>
	static string Row(string screen, int i, string part = "") { return screen + "/List/Mover/#" + i + "/Button" + part; }

	/// <summary>
	/// Reads the _Color property of one material on the preview model's body, so material 0 and
	/// material 1 can be checked separately after skin and hair choices.
	/// </summary>
	static Color Tint(string model, int material)
	{
		return (Color)Play.Find("CreateCharacterScreen/PreviewBackground/" + model + "/body").GetComponent<Renderer>().materials[material].properties["_Color"];
	}

	/// <summary>
	/// Returns the texture assigned to the renderer's _MainTex, so tests can check the size the
	/// loaded image ended up with.
	/// </summary>
	static Texture2D MainTex(string path) { return (Texture2D)Play.Get<Renderer>(path).material.properties["_MainTex"]; }

	[Fact]
	public void MainMenuMutesTogglesContextOpensInfoAndQuitsSavingPrefs()
	{
		using (Play play = new Play())
		{
			// Volume starts at full and the context button only toggles the small menu; each mute
			// tap flips the listener volume and writes the Audio preference straight away.
			play.Run(Started + "\ntap MainMenuScreen/ContextBtn");
			Assert.Equal(1f, AudioListener.volume);
			Assert.True(Play.Shown("MainMenuScreen/ContextMenu"));
			play.Run("tap MainMenuScreen/ContextMenu/MuteBtn");
			Assert.Equal(0f, AudioListener.volume);
			Assert.Contains("string\tAudio\tOff", play.SavedFile);
			play.Run("tap MainMenuScreen/ContextMenu/MuteBtn");
			Assert.Equal(1f, AudioListener.volume);
			Assert.Contains("string\tAudio\tOn", play.SavedFile);
			play.Run("tap MainMenuScreen/ContextBtn");
			Assert.False(Play.Shown("MainMenuScreen/ContextMenu"));
			// Info replaces the main menu after one frame, with its paragraphs laid out as rows of
			// its own list.
			play.Run("tap MainMenuScreen/ContextBtn\ntap MainMenuScreen/ContextMenu/InfoBtn\nframes 1");
			Assert.True(Play.Shown("InfoScreen"));
			Assert.False(Play.Shown("MainMenuScreen"));
			Assert.Equal("Drag from the ball to aim, let go to shoot.", Play.Text("InfoScreen/List/Mover/#0/Paragraph"));
			Assert.Equal("Collect the stars on the way for a bonus.", Play.Text("InfoScreen/List/Mover/#1/Paragraph"));
			// Opening Info a second time must not add the paragraphs again: the list keeps exactly
			// two rows and the first paragraph sits back at x 10.
			play.Run("back\ntap MainMenuScreen/ContextBtn\ntap MainMenuScreen/ContextMenu/InfoBtn\nframes 1");
			Assert.Equal(2, Play.Find("InfoScreen/List/Mover").transform.childCount);
			Assert.Equal(10f, Play.Find("InfoScreen/List/Mover/#0/Paragraph").transform.position.x);
			// The coroutine that hides the context menu on coming back also clears its flag.
			play.Run("back\ntap MainMenuScreen/ContextBtn\ntap MainMenuScreen/MyGearBtn\nback\nframes 3\ntap MainMenuScreen/ContextBtn");
			Assert.True(Play.Shown("MainMenuScreen/ContextMenu"));
			// Exit stops the program at the end of that frame, writing what was not saved yet.
			play.Run("send GearShop Unlock 2");
			// The log shows the quit request, and the gear unlock sent just before it is now in
			// the saved file.
			Assert.Contains("Application.Quit", play.Run("tap MainMenuScreen/ContextMenu/ExitBtn"));
			Assert.Contains("int\tgear_item_2\t1", play.SavedFile);
			// After quitting, the host refuses to run further frames: Execute returns false and
			// the frame counter does not move.
			int frame = Time.frameCount;
			Assert.False(play.Host.Execute("frames 1"));
			Assert.Equal(frame, Time.frameCount);
		}
	}

	[Fact]
	public void FirstPlayShowsTutorialThenCharacterCreationLaterPlaysMissionSelect()
	{
		using (Play play = new Play())
		{
			// With nothing passed yet, Play opens the tutorial on its first page; Next swaps to
			// page two with the Go button and the aiming hint.
			play.Run(Started + "\ntap MainMenuScreen/PlayBtn");
			Assert.True(Play.Shown("TutorialScreen/Text1"));
			Assert.False(Play.Shown("TutorialScreen/Text2") || Play.Shown("TutorialScreen/GoBtn") || Play.Shown("TutorialScreen/Aim"));
			play.Run("tap TutorialScreen/NextBtn");
			Assert.True(Play.Shown("TutorialScreen/Text2") && Play.Shown("TutorialScreen/GoBtn") && Play.Shown("TutorialScreen/Aim"));
			Assert.False(Play.Shown("TutorialScreen/Text1") || Play.Shown("TutorialScreen/NextBtn"));
			// Back from the tutorial still walks the route forward, to character creation and then
			// mission select, and only the third back returns to the main menu.
			play.Run("back");
			Assert.True(Play.Shown("CreateCharacterScreen"));
			Assert.False(Play.Shown("TutorialScreen"));
			play.Run("back");
			Assert.True(Play.Shown("MissionSelect"));
			play.Run("back");
			Assert.True(Play.Shown("MainMenuScreen"));
			// Once the tutorial has been passed in this session, Play skips it and opens mission
			// select directly.
			play.Run("tap MainMenuScreen/PlayBtn");
			Assert.True(Play.Shown("MissionSelect"));
			Assert.False(Play.Shown("TutorialScreen"));
		}
	}

	[Fact]
	public void CharacterCreationRebuildsRecoloursAndSavesTheChoice()
	{
		using (Play play = new Play())
		{
			play.Run(ToCharacter);
			Assert.True(Play.Shown("CreateCharacterScreen"));
			Assert.True(Play.Shown("CreateCharacterScreen/PreviewBackground/Male-Idle(Clone)"));
			// Choosing female replaces the male preview instead of adding a second model, and the
			// skin and hair buttons recolour its body materials 0 and 1.
			play.Run("tap CreateCharacterScreen/select_gender/femaleBtn\ntap CreateCharacterScreen/select_skin/skin2\ntap CreateCharacterScreen/selectHair/hair1");
			Transform preview = Play.Find("CreateCharacterScreen/PreviewBackground").transform;
			Assert.Equal(1, preview.childCount);
			Assert.Equal("Female-Idle(Clone)", preview.GetChild(0).name);
			Assert.Equal(0.5f, Tint("Female-Idle(Clone)", 0).r);
			Assert.Equal(0.4f, Tint("Female-Idle(Clone)", 1).g);
			Assert.DoesNotContain("Error", play.Run("tap CreateCharacterScreen/SaveBtn"));
			Assert.True(Play.Shown("MissionSelect"));
			Assert.False(Play.Shown("CreateCharacterScreen"));
			// Saved values are one more than the button's index: skin2 saves 3 and hair1 saves 2.
			Assert.Contains("string\tChosenGender\tFemale", play.SavedFile);
			Assert.Contains("int\tChosenSkin\t3", play.SavedFile);
			Assert.Contains("int\tChosenHair\t2", play.SavedFile);
			// Saving destroyed the preview: the screen builds it again when it comes back.
			UIPanelManager.instance.BringIn("CreateCharacterScreen");
			Assert.True(Play.Shown("CreateCharacterScreen/PreviewBackground/Female-Idle(Clone)"));
		}
	}

	[Fact]
	public void SavedCharacterComesBackAtTheNextStart()
	{
		using (Play play = new Play("string\\tChosenGender\\tFemale\nint\\tChosenSkin\\t2\nint\\tChosenHair\\t3\n"))
		{
			play.Run(ToCharacter);
			// Seeded choices are read back with the same offset: ChosenSkin 2 selects skin1 and
			// ChosenHair 3 selects hair2, and the preview takes that pair's tints.
			Assert.True(Play.Get<UIRadioBtn>("CreateCharacterScreen/select_gender/femaleBtn").Value);
			Assert.True(Play.Get<UIRadioBtn>("CreateCharacterScreen/select_skin/skin1").Value);
			Assert.True(Play.Get<UIRadioBtn>("CreateCharacterScreen/selectHair/hair2").Value);
			Assert.Equal(0.75f, Tint("Female-Idle(Clone)", 0).r);
			Assert.Equal(0.8f, Tint("Female-Idle(Clone)", 1).r);
		}
	}

	[Fact]
	public void MissionSelectListsLevelsStartsUnlockedOnesOnlyAndGoesBack()
	{
		using (Play play = new Play())
		{
			// Three levels are listed; in a fresh game only the first is open, with an Unlocked
			// medal and an empty completed label, while locked rows end their label with LOCKED.
			play.Run(Play.ToMissionSelect);
			Assert.Equal(3, Play.Find("MissionSelect/List/Mover").transform.childCount);
			Assert.Equal("Challenge #1", Play.Text(Row("MissionSelect", 0, "/Challenge#")));
			Assert.Equal("Sink it from the start", Play.Text(Row("MissionSelect", 0, "/Description")));
			Assert.Equal("Unlocked", Play.Get<PackedSprite>(Row("MissionSelect", 0, "/Medal")).animName);
			Assert.Equal("", Play.Text(Row("MissionSelect", 0, "/CompletedLabel")));
			Assert.Equal("Challenge #3", Play.Text(Row("MissionSelect", 2, "/Challenge#")));
			Assert.Equal("Shoot in the dark", Play.Text(Row("MissionSelect", 2, "/Description")));
			Assert.Equal("Locked", Play.Get<PackedSprite>(Row("MissionSelect", 2, "/Medal")).animName);
			Assert.EndsWith("LOCKED", Play.Text(Row("MissionSelect", 2, "/CompletedLabel")));
			// Tapping a locked row logs no loading and leaves mission select up; the open first
			// row loads level 0 and shows its intro two frames later.
			Assert.DoesNotContain("Loading", play.Run("tap " + Row("MissionSelect", 1) + "\nframes 2"));
			Assert.True(Play.Shown("MissionSelect"));
			play.Run("back");
			Assert.True(Play.Shown("MainMenuScreen"));
			string log = play.Run("tap MainMenuScreen/PlayBtn\ntap " + Row("MissionSelect", 0) + "\nframes 2");
			Assert.Contains("Loading -> 0", log);
			Assert.True(Play.Shown("InGameInterface/LevelIntro"));
			Assert.False(Play.Shown("MissionSelect"));
		}
	}

	[Fact]
	public void OnlyTheFirstLevelAndLevelsSavedAsUnlockedAreOpen()
	{
		// The seeds check that level 0 is open even when saved as 0, that only an unlocked value
		// of 1 opens a level, and that star counts 1 and 3 give Bronze and Gold medals.
		using (Play play = new Play("int\\tlevel0_unlocked\\t0\nint\\tlevel0_highscore\\t5\nint\\tlevel0_star\\t1\n"
			+ "int\\tlevel1_unlocked\\t1\nint\\tlevel1_star\\t3\nint\\tlevel2_unlocked\\t2\nint\\tlevel2_star\\t2\n"))
		{
			play.Run(Play.ToMissionSelect);
			Assert.Equal("Bronze", Play.Get<PackedSprite>(Row("MissionSelect", 0, "/Medal")).animName);
			Assert.Equal("BRONZE", Play.Text(Row("MissionSelect", 0, "/StarsLabel")));
			Assert.EndsWith("COMPLETED", Play.Text(Row("MissionSelect", 0, "/CompletedLabel")));
			Assert.Equal("Gold", Play.Get<PackedSprite>(Row("MissionSelect", 1, "/Medal")).animName);
			// Row 1 has a gold medal but no saved high score, and its completed label stays empty,
			// while row 0, which has one, ends in COMPLETED.
			Assert.Equal("", Play.Text(Row("MissionSelect", 1, "/CompletedLabel")));
			Assert.Equal("Locked", Play.Get<PackedSprite>(Row("MissionSelect", 2, "/Medal")).animName);
			// Building the list rewrites level 0's saved flag to 1.
			Assert.Contains("int\tlevel0_unlocked\t1", play.SavedFile);
			Assert.DoesNotContain("Loading", play.Run("tap " + Row("MissionSelect", 2) + "\nframes 2"));
			Assert.Contains("Loading -> 1", play.Run("tap " + Row("MissionSelect", 1) + "\nframes 2"));
		}
	}

	[Fact]
	public void GearShopChoosesBoughtBallsOnlyAndRefusesPurchases()
	{
		// The classic ball needs no purchase and the gold one is seeded as bought, so only the
		// middle fire row shows its buy button; scale 1 means shown and 0 hidden.
		using (Play play = new Play("int\\tIAP-ball_gold-Bought\\t1\n"))
		{
			play.Run(Started + "\ntap MainMenuScreen/MyGearBtn\nframes 1");
			Assert.True(Play.Shown("GearShopScreen"));
			Assert.Equal("Fire", Play.Text(Row("GearShopScreen", 1, "/name")));
			float[] buyScale = new float[3];
			for (int i = 0; i < 3; i++)
				buyScale[i] = Play.Find(Row("GearShopScreen", i, "/buy_item_Btn")).transform.localScale.x;
			Assert.Equal(new[] { 0f, 1f, 0f }, buyScale);
			// StateNum 1 marks the chosen ball; with nothing chosen, the classic row is marked.
			Assert.Equal(1, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 0)).StateNum);
			// Tapping an unbought row neither marks it nor changes the choice, which is written
			// again as Classic.
			play.Run("tap " + Row("GearShopScreen", 1));
			Assert.Equal(0, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 1)).StateNum);
			Assert.Equal(1, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 0)).StateNum);
			Assert.Contains("string\tChosenBall\tClassic", play.SavedFile);
			// A bought row can be chosen: the mark moves from classic to gold and ChosenBall
			// becomes Gold.
			play.Run("tap " + Row("GearShopScreen", 2));
			Assert.Contains("string\tChosenBall\tGold", play.SavedFile);
			Assert.Equal(1, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 2)).StateNum);
			Assert.Equal(0, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 0)).StateNum);
			// An unbought row before the chosen one: the chosen row stays marked.
			play.Run("tap " + Row("GearShopScreen", 1));
			Assert.Equal(new[] { 0, 0, 1 }, new[] { 0, 1, 2 }.Select(i => Play.Get<UIStateToggleBtn>(Row("GearShopScreen", i)).StateNum));
			// The refused purchase leaves the buy button visible and stores no Bought key for the
			// fire ball.
			Assert.Contains("purchase of 'ball_fire' refused", play.Run("tap " + Row("GearShopScreen", 1, "/buy_item_Btn")));
			Assert.Equal(1f, Play.Find(Row("GearShopScreen", 1, "/buy_item_Btn")).transform.localScale.x);
			Assert.DoesNotContain("ball_fire-Bought", play.Run("prefs"));
			play.Run("back");
			Assert.True(Play.Shown("MainMenuScreen"));
			// Playing through to a level shows the choice: the gold prefab is spawned under the
			// level's BallStart.
			play.Run("tap MainMenuScreen/PlayBtn\ntap TutorialScreen/NextBtn\ntap TutorialScreen/GoBtn\ntap CreateCharacterScreen/SaveBtn\ntap " + Row("MissionSelect", 0) + "\nframes 2");
			Assert.Equal("Gold(Clone)", Play.Find("level0(Clone)/BallStart/#0").name);
		}
	}

	[Fact]
	public void BoughtItemsAreRestoredOnOpeningAndEverySixtySecondsAndKept()
	{
		// Carries the first session's written preferences into the second, to check that they
		// outlive a restart.
		string saved;
		using (Play play = new Play())
		{
			play.Run(Started);
			// A purchase recorded before the shop opens is restored when it opens, so the gold
			// row's buy button is hidden at once.
			IABAndroid.RecordPurchaseForTest("ball_gold");
			play.Run("tap MainMenuScreen/MyGearBtn\nframes 1");
			Assert.Equal(0f, Play.Find(Row("GearShopScreen", 2, "/buy_item_Btn")).transform.localScale.x);
			// A purchase recorded while the shop is open is only picked up by the periodic
			// restore: still shown after 50 s, hidden and saved once 60 s have passed.
			IABAndroid.RecordPurchaseForTest("ball_fire");
			play.Run("seconds 50");
			Assert.Equal(1f, Play.Find(Row("GearShopScreen", 1, "/buy_item_Btn")).transform.localScale.x);
			play.Run("seconds 10");
			Assert.Equal(0f, Play.Find(Row("GearShopScreen", 1, "/buy_item_Btn")).transform.localScale.x);
			Assert.Contains("int\tIAP-ball_fire-Bought\t1", play.SavedFile);
			play.Run("tap " + Row("GearShopScreen", 1));
			Assert.Contains("string\tChosenBall\tFire", play.SavedFile);
			saved = play.SavedFile;
		}
		// Starting from the first session's file, both bought balls stay hidden in the shop and
		// Fire stays chosen.
		using (Play play = new Play(saved))
		{
			play.Run(Started + "\ntap MainMenuScreen/MyGearBtn\nframes 1");
			Assert.Equal(0f, Play.Find(Row("GearShopScreen", 1, "/buy_item_Btn")).transform.localScale.x);
			Assert.Equal(0f, Play.Find(Row("GearShopScreen", 2, "/buy_item_Btn")).transform.localScale.x);
			Assert.Equal(1, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 1)).StateNum);
			Assert.Equal(0, Play.Get<UIStateToggleBtn>(Row("GearShopScreen", 0)).StateNum);
		}
	}

	[Fact]
	public void AchievementsAndMoreLinksScreensShowAndGoBack()
	{
		// A LEVELCOMPLETE value of 100 counts as achieved, giving the first row its COMPLETED
		// label and Achieved medal; the fourth row, with no saved value, stays Locked.
		using (Play play = new Play("int\\tLEVELCOMPLETE\\t100\n"))
		{
			play.Run(Started + "\ntap MainMenuScreen/AchievementsBtn");
			Assert.Equal("Level Complete", Play.Text(Row("AchievementsScreen", 0, "/Name")));
			Assert.Equal("COMPLETED", Play.Text(Row("AchievementsScreen", 0, "/CompletedLabel")));
			Assert.Equal("You completed a level", Play.Text(Row("AchievementsScreen", 0, "/Description")));
			Assert.Equal("Achieved", Play.Get<PackedSprite>(Row("AchievementsScreen", 0, "/Medal")).animName);
			Assert.Equal("", Play.Text(Row("AchievementsScreen", 3, "/CompletedLabel")));
			Assert.Equal("Earn gold in every level", Play.Text(Row("AchievementsScreen", 3, "/Description")));
			Assert.Equal("Locked", Play.Get<PackedSprite>(Row("AchievementsScreen", 3, "/Medal")).animName);
			play.Run("frames 1\nback");
			Assert.True(Play.Shown("MainMenuScreen"));
			Assert.False(Play.Shown("AchievementsScreen"));
			play.Run("tap MainMenuScreen/MoreGlobeBtn\nframes 2");
			// Read two frames after opening, by which time the promo image has been loaded at 8 by
			// 4.
			Texture2D promo = MainTex("MoreGlobetrottersScreen/Promo");
			Assert.Equal(8, promo.width);
			Assert.Equal(4, promo.height);
			// Each of the three buttons opens a web page, and the log shows one OpenURL line per
			// tap; the query strings are not checked.
			string log = play.Run("tap MoreGlobetrottersScreen/NewsBtn\ntap MoreGlobetrottersScreen/TicketsBtn\ntap MoreGlobetrottersScreen/LinkBtn");
			Assert.Contains("OpenURL: http://www.team-site.example/news?", log);
			Assert.Contains("OpenURL: http://www.team-site.example/tickets?", log);
			Assert.Contains("OpenURL: http://www.team-site.example/?", log);
			play.Run("back");
			Assert.True(Play.Shown("MainMenuScreen"));
			Assert.False(Play.Shown("MoreGlobetrottersScreen"));
		}
	}

	[Fact]
	public void PointsAddUpAcrossLevelsOnTheLevelBar()
	{
		// Throws, puts the ball in the hoop and waits 2.1 s, long enough for the results screen to
		// appear.
		const string Score = Play.Throw + "\ncontact Hoop(Clone)\nseconds 2.1";
		const string Intro = "\ntap InGameInterface/LevelIntro";
		using (Play play = new Play())
		{
			// A quick win on level 0 is worth 30000, which is also written to LevellingPoints.
			play.Run(Play.StartLevel0 + Score);
			Assert.Equal("30000", Play.Text("GameResultsScreen/Score"));
			int first = PlayerPrefs.GetInt("LevellingPoints");
			Assert.Equal(30000, first);
			// The same win on the next level doubles the saved total, so points add up instead of
			// keeping the best.
			play.Run("tap GameResultsScreen/NextBtn\nframes 2" + Intro + Score);
			Assert.Equal("30000", Play.Text("GameResultsScreen/Score"));
			int total = PlayerPrefs.GetInt("LevellingPoints");
			Assert.Equal(2 * first, total);
			// The results screen hides its menu button after a win: the next level's pause menu leads back.
			play.Run("tap GameResultsScreen/NextBtn\nframes 2" + Intro + "\nback\ntap PauseMenu/MainMenuBtn\nback\nframes 2");
			Assert.True(Play.Shown("MainMenuScreen/LevelBar"));
			// The level bar groups the total with commas in the invariant N0 format, so 60000
			// shows as 60,000.
			Assert.Equal(total.ToString("N0", CultureInfo.InvariantCulture), Play.Text("MainMenuScreen/LevelBar/Points"));
		}
	}

	[Fact]
	public void LevelBarShowsLevelFromThresholdsAndGroupedPoints()
	{
		// Each case seeds LevellingPoints and starts a fresh game: 1050 is still level 1, 30000
		// reaches 2, 80000 reaches 3, and the large totals reach 10 and 100, with commas every
		// three digits.
		foreach (var c in new[] { new { points = 0, level = "1", text = "0" }, new { points = 999, level = "1", text = "999" }, new { points = 1050, level = "1", text = "1,050" },
			new { points = 30000, level = "2", text = "30,000" }, new { points = 80000, level = "3", text = "80,000" },
			new { points = 1002003, level = "10", text = "1,002,003" }, new { points = 800000000, level = "100", text = "800,000,000" } })
			using (Play play = new Play("int\\tLevellingPoints\\t" + c.points + "\n"))
			{
				play.Run(Started);
				Assert.Equal(c.level, Play.Text("MainMenuScreen/LevelBar/Level"));
				Assert.Equal(c.text, Play.Text("MainMenuScreen/LevelBar/Points"));
				float fill = Play.Get<PackedSprite>("MainMenuScreen/LevelBar/Fill").width;
				// The fill width is pinned in two cases only: empty at zero points, and at 80000
				// points 80000/120000 of 200, about 133.333.
				if (c.points == 0)
					Assert.Equal(0f, fill);
				if (c.points == 80000)
					Assert.Equal(200f * 80000 / 120000, fill, 3);
			}
	}

	[Fact]
	public void GearShopLoadsSavedUnlocksAndUnlocksOneItemById()
	{
		// Saved unlocks are read per item from gear_item_N with N counted from 1, and only the
		// value 1 unlocks: item 3 opens, while item 1, saved as 2, does not.
		using (Play play = new Play("int\\tgear_item_3\\t1\nint\\tgear_item_1\\t2\n"))
		{
			play.Run(Started);
			GearShop gear = Play.Get<GearShop>("GearShop");
			Assert.Equal(new[] { false, false, true }, gear.gearItems.ConvertAll(g => g.unlocked).ToArray());
			// Unlock 1 opens the first item and stores gear_item_1 as 1; the unknown id 9 changes
			// nothing and adds no key.
			string prefs = play.Run("send GearShop Unlock 1\nsend GearShop Unlock 9\nprefs");
			Assert.Equal(new[] { true, false, true }, gear.gearItems.ConvertAll(g => g.unlocked).ToArray());
			Assert.Contains("gear_item_1 = 1", prefs);
			Assert.DoesNotContain("gear_item_9", prefs);
			// Quitting writes the stored preferences out to the saved file.
			play.Run("quit");
			Assert.Contains("int\tgear_item_1\t1", play.SavedFile);
		}
	}

	[Fact]
	public void PlayerTexturesTakeTheDecodedImagesSizes()
	{
		using (Play play = new Play())
		{
			// The player textures are built at startup from BMP and PNG data, and each takes the
			// decoded image's own size, 2 by 2 and 4 by 4.
			play.Run(Started);
			Assert.Equal(2, MainTex("PlayerTexBMP").width);
			Assert.Equal(2, MainTex("PlayerTexBMP").height);
			Assert.Equal(4, MainTex("PlayerTexPNG").width);
			Assert.Equal(4, MainTex("PlayerTexPNG").height);
		}
	}
}
