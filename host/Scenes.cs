/*
 * Builds in code the content a Unity project would keep in its scenes and prefabs. Register
 * records two scene builders with the engine and fills Resources with prefabs, materials, textures
 * and art read from the art folder. The builders run later, when a scene loads, so BuildGame can
 * Resources.Load the player prefabs and splash that Register stored. BuildGame creates the camera,
 * level handler, shot controller and a UI object holding one panel per screen, then wires each
 * screen script's public fields to the objects it made, as the inspector would. Small helpers
 * create named objects under a parent at a local offset, so the paths GameHost.Find walks follow
 * the names given here.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// What the Unity editor's scenes and prefabs would hold: the scenes "Preloader" and "Game", and the
/// prefabs and art that the scripts load from Resources. Art is a blank placeholder.
/// </summary>
static class Scenes
{
	/// <summary>
	/// The main scene's name is both given to the Preloader as its scene to load and used to
	/// register the builder, so the two cannot drift apart.
	/// </summary>
	public const string MainScene = "Game";

	/// <summary>
	/// One order serves the ball prefabs, the ball materials, the shop names and the GearShop
	/// items, whose ids are index plus one; the shop's itemsIAP list is written in the same order.
	/// </summary>
	static readonly string[] Balls = { "Classic", "Fire", "Gold" };
	static readonly string[] Poses = { "Idle", "Aim", "Shot", "Lose", "Win" };

	public static void Register(string artFolder)
	{
		// Scenes are registered as builder callbacks, not built now; the Game builder captures
		// artFolder for the promo image.
		Engine.AddScene("Preloader", BuildPreloader);
		Engine.AddScene(MainScene, () => BuildGame(artFolder));

		// One particles prefab is shared by both hoop variants.
		GameObject particles = Engine.Prefab(() => Obj("HoopStars"));
		Resources.Add("Hoop", Engine.Prefab(() => Hoop("Hoop", particles)));
		Resources.Add("Hoop Reverse", Engine.Prefab(() => Hoop("Hoop Reverse", particles)));
		Resources.Add("Star", Engine.Prefab(Star));
		Resources.Add("HGT Splash", Engine.Prefab(() => Obj("HGT Splash")));
		for (int i = 0; i < 3; i++)
		{
			// A for loop has one variable for all its passes, so each closure takes its own copy;
			// without it every level prefab would be built with index 3. Level i is stored as
			// "levels/level" + i (0 to 2), while its preview texture is numbered from 1.
			int index = i;
			Resources.Add("levels/level" + i, Engine.Prefab(() => Level(index)));
			Resources.Add("Level Intro Tex/preview_" + (i + 1), new Texture2D(960, 640));
		}
		foreach (string ball in Balls)
		{
			string name = ball;
			Resources.Add("3D Balls/" + ball, Engine.Prefab(() => Ball(name)));
			Resources.Add("3D Ball Mats/" + ball, new Material(ball));
			Resources.Add("GameShop Balls/" + ball, Engine.Prefab(() => Obj(name)));
		}
		foreach (string gender in new[] { "Male", "Female" })
			foreach (string pose in Poses)
			{
				// Each closure gets its own copies of the gender and pose; keys read like
				// "3DPlayers/Female/Female-Win", ten in all (two genders times five poses).
				string g = gender, p = pose;
				Resources.Add("3DPlayers/" + g + "/" + g + "-" + p, Engine.Prefab(() => PlayerModel(g, p)));
			}
		// These art files are read from disk here, while GameHost is being constructed, so a
		// missing file throws FileNotFoundException before any scene loads; both palette keys get
		// the same bytes.
		Resources.Add("Players/Male/bmp/Male-Idle", Art(artFolder, "Male-Idle.bmp"));
		Resources.Add("Players/Male/8bit/Male-Shot", Art(artFolder, "Male-Shot.png"));
		Resources.Add("Players/Male/Palettes/male_skin_1_hair_2", Art(artFolder, "palette.bytes"));
		Resources.Add("Players/Male/Palettes/male_skin_2_hair_2", Art(artFolder, "palette.bytes"));
	}

	static TextAsset Art(string folder, string file)
	{
		return new TextAsset(File.ReadAllBytes(Path.Combine(folder, file)));
	}

	/// <summary>
	/// The local position is set after parenting, so x and y are offsets from the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Make<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component, new()
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// Every button gets a fixed 64 by 64 size and is told, by script and method name, what to call
	/// when used.
	/// </summary>
	static UIButton Button(string name, GameObject parent, MonoBehaviour script, string method)
	{
		UIButton button = Make<UIButton>(name, parent);
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		button.width = 64;
		button.height = 64;
		return button;
	}

	/// <summary>
	/// A radio button wired to send its own index to a script's method.
	/// </summary>
	static void Radio(string name, GameObject group, MonoBehaviour script, string method, int index)
	{
		// index is a parameter, so each radio's delegate keeps its own value; the control passed
		// to the delegate is ignored.
		Make<UIRadioBtn>(name, group).AddValueChangedDelegate(control => Engine.Send(script, method, index));
	}

	/// <summary>
	/// Each screen is a UIPanel child of the manager object; only the main menu is created shown.
	/// </summary>
	static GameObject Panel(GameObject manager, string name, bool shown)
	{
		GameObject panel = Obj(name, manager);
		panel.AddComponent<UIPanel>();
		panel.SetActive(shown);
		return panel;
	}

	/// <summary>
	/// A list screen's panel, its scroll list (List/Mover) and scroll bar, wired by field name as
	/// the inspector does.
	/// </summary>
	static void ListScreen(MonoBehaviour screen, GameObject item)
	{
		// screen must sit on an object made by Panel, since the first value is that object's
		// UIPanel.
		GameObject panel = screen.gameObject;
		GameObject list = Obj("List", panel);
		Obj("Mover", list);
		// The scroll bar sits 400 to the right of the panel, with its Min end 200 above the bar
		// and its Max end 200 below it.
		GameObject bar = Obj("ScrollBar", panel, 400, 0);
		// values and fields are parallel arrays matched by position: values[1], the new
		// UIScrollList, goes into the field "list". GetField finds public fields only, and for a
		// name the screen class lacks it returns null, so the SetValue call then throws
		// NullReferenceException.
		object[] values = { panel.GetComponent<UIPanel>(), list.AddComponent<UIScrollList>(), item,
			Obj("Min", bar, 0, 200).transform, Obj("Max", bar, 0, -200).transform, Obj("Nib", bar).transform };
		string[] fields = { "panel", "list", "item", "scrollExtentMin", "scrollExtentMax", "scrollNib" };
		for (int i = 0; i < fields.Length; i++)
			screen.GetType().GetField(fields[i]).SetValue(screen, values[i]);
	}

	static void BuildPreloader()
	{
		GameObject go = Obj("Preloader");
		Preloader preloader = go.AddComponent<Preloader>();
		// The preloader shows the Spinner sprite while it loads the main scene by the shared name.
		preloader.SceneToLoad = MainScene;
		preloader.LoadingSprite = Make<PackedSprite>("Spinner", go);
	}

	static void BuildGame(string artFolder)
	{
		GameObject cameraObject = Obj("Game Camera");
		// The camera is tagged GameCamera and carries CameraTrackAndPan, which the level handler
		// receives as cameraTrack further down.
		cameraObject.tag = "GameCamera";
		cameraObject.AddComponent<Camera>();
		CameraTrackAndPan track = cameraObject.AddComponent<CameraTrackAndPan>();
		Obj("Trails");
		// The background gets a Renderer and is handed to several screens and the handler as their
		// menu background.
		GameObject background = Obj("MenuBackground");
		background.AddComponent<Renderer>();
		GameObject handlerObject = Obj("Level Handler");
		LevelHandler handler = handlerObject.AddComponent<LevelHandler>();
		GameObject shotObject = Obj("ShotController");
		ShotController shot = shotObject.AddComponent<ShotController>();

		GameObject ui = Obj("UI");
		GameObject menuPanel = Panel(ui, "MainMenuScreen", true);
		GameObject tutorialPanel = Panel(ui, "TutorialScreen", false);
		GameObject characterPanel = Panel(ui, "CreateCharacterScreen", false);
		GameObject missionPanel = Panel(ui, "MissionSelect", false);
		GameObject hudPanel = Panel(ui, "InGameInterface", false);
		GameObject pausePanel = Panel(ui, "PauseMenu", false);
		GameObject resultsPanel = Panel(ui, "GameResultsScreen", false);
		GameObject completePanel = Panel(ui, "Game Complete", false);
		GameObject shopPanel = Panel(ui, "GearShopScreen", false);
		GameObject achievementsPanel = Panel(ui, "AchievementsScreen", false);
		GameObject infoPanel = Panel(ui, "InfoScreen", false);
		GameObject morePanel = Panel(ui, "MoreGlobetrottersScreen", false);
		// The panel manager is attached only after all twelve panels exist as children of UI.
		ui.AddComponent<UIPanelManager>();

		// Main menu
		UIMainMenu menu = menuPanel.AddComponent<UIMainMenu>();
		menu.AndroidShiftLeft = 40;
		menu.background = background;
		menu.infoScreen = infoPanel;
		Button("PlayBtn", menuPanel, menu, "OnPlayButton");
		Button("MyGearBtn", menuPanel, menu, "OnGearButton").transform.localPosition = new Vector3(300, -100, 0);
		Button("AchievementsBtn", menuPanel, menu, "OnAchievementButton").transform.localPosition = new Vector3(300, -180, 0);
		Button("MoreGlobeBtn", menuPanel, menu, "OnMoreGlobeButton").transform.localPosition = new Vector3(300, -260, 0);
		// ContextBtn toggles a submenu; its mute, info and exit buttons live under the ContextMenu
		// object, which becomes menu.contextRoot.
		Button("ContextBtn", menuPanel, menu, "OnToggleContext");
		menu.contextRoot = Obj("ContextMenu", menuPanel);
		Button("MuteBtn", menu.contextRoot, menu, "OnMuteToggle");
		Button("InfoBtn", menu.contextRoot, menu, "OnInfoScreenButton");
		Button("ExitBtn", menu.contextRoot, menu, "OnExit");
		GameObject levelBarObject = Obj("LevelBar", menuPanel);
		UILevelBar levelBar = levelBarObject.AddComponent<UILevelBar>();
		levelBar.levelFillBar = Make<PackedSprite>("Fill", levelBarObject);
		levelBar.levelFillBar.SetSize(200, 20);
		levelBar.levelLabel = Make<SpriteText>("Level", levelBarObject);
		levelBar.pointsLabel = Make<SpriteText>("Points", levelBarObject);

		// Tutorial
		UITutorial tutorial = tutorialPanel.AddComponent<UITutorial>();
		// NextBtn and GoBtn are stored as GameObjects, not as buttons.
		tutorial.NextBtn = Button("NextBtn", tutorialPanel, tutorial, "OnNextBtn").gameObject;
		tutorial.GoBtn = Button("GoBtn", tutorialPanel, tutorial, "OnGoBtn").gameObject;
		tutorial.Aim = Obj("Aim", tutorialPanel);
		tutorial.Text1 = Obj("Text1", tutorialPanel);
		tutorial.Text2 = Obj("Text2", tutorialPanel);
		Button("BackBtn", tutorialPanel, tutorial, "OnBackToMainMenu");

		// Character creation: each radio button sends its index to the creator
		UICreateCharacter creator = characterPanel.AddComponent<UICreateCharacter>();
		creator.levelHandlerScript = handler;
		// These loads find the idle prefabs because Register stored them before any scene was
		// loaded.
		creator.MalePrefab = (GameObject)Resources.Load("3DPlayers/Male/Male-Idle");
		creator.FemalePrefab = (GameObject)Resources.Load("3DPlayers/Female/Female-Idle");
		creator.RenderTarget = Make<Renderer>("RenderTarget", characterPanel).gameObject;
		creator.PlayerPreviewBackground = Obj("PreviewBackground", characterPanel, -200, 0);
		creator.TimeBetweenIdleAnims = 4;
		GameObject genders = Obj("select_gender", characterPanel);
		// Gender radio indices: 0 for male, 1 for female.
		Radio("maleBtn", genders, creator, "OnGenderClicked", 0);
		Radio("femaleBtn", genders, creator, "OnGenderClicked", 1);
		GameObject skins = Obj("select_skin", characterPanel);
		GameObject hairs = Obj("selectHair", characterPanel);
		// Three skin and three hair radios send 0 to 2, one per entry of the three-entry
		// SkinColours and HairColours set on the handler below.
		for (int i = 0; i < 3; i++)
		{
			Radio("skin" + i, skins, creator, "OnSkinColourClicked", i);
			Radio("hair" + i, hairs, creator, "OnHairColourClicked", i);
		}
		Button("SaveBtn", characterPanel, creator, "OnSaveClicked");

		// Mission select
		UIMissionSelect missions = missionPanel.AddComponent<UIMissionSelect>();
		missions.CharSelectScreen = characterPanel;
		missions.SelectVOs = new[] { Make<AudioSource>("SelectVO", missionPanel) };
		// Each mission row is a ListItem prefab: "MissionItem" with a "Medal" sprite and five text
		// children under its Button.
		ListScreen(missions, Engine.Prefab(() => ListItem("MissionItem", "Medal", "CompletedLabel", "StarsLabel", "Challenge#", "control_text", "Description")));
		// LevelsToShow, levelOrder and levelDescriptions all describe the same three levels.
		missions.LevelsToShow = 3;
		missions.levelOrder = new[] { 1, 2, 3 };
		missions.levelDescriptions = new[] { "Sink it from the start", "Ride the cannon", "Shoot in the dark" };
		Button("BackBtn", missionPanel, missions, "OnBackToMainMenu");

		// In-game HUD, with the level intro that a tap dismisses
		UIInGameInterface hud = hudPanel.AddComponent<UIInGameInterface>();
		hud.lvlHandler = handler;
		hud.score = Make<SpriteText>("Score", hudPanel);
		hud.bonus = Make<SpriteText>("Bonus", hudPanel);
		hud.lives = Make<SpriteText>("Lives", hudPanel);
		// The lives label text and livesRemaining both start at 2.
		hud.lives.Text = "2";
		hud.livesRemaining = 2;
		UIButton pauseButton = Button("PauseBtn", hudPanel, hud, "OnPauseButton");
		// The level intro is a HUD button that calls the level handler, not the HUD; it starts
		// inactive and is handed to the handler as LevelIntroPanel further down.
		UIButton intro = Button("LevelIntro", hudPanel, handler, "OnLevelIntroTap");
		intro.gameObject.SetActive(false);

		// Pause menu
		UIPauseMenu pause = pausePanel.AddComponent<UIPauseMenu>();
		pause.lvlHandler = handler;
		pause.mainMenuBackground = background;
		pause.Digits = Make<PackedSprite>("Digits", pausePanel);
		UIButton resumeButton = Button("ResumeBtn", pausePanel, pause, "OnResumeButton");
		Button("RestartBtn", pausePanel, pause, "OnRestartButton");
		Button("MainMenuBtn", pausePanel, pause, "OnMainMenuButton");

		// Results
		UIChallengeComplete results = resultsPanel.AddComponent<UIChallengeComplete>();
		results.lvlHandler = handler;
		results.mainMenuBackground = background;
		results.highScoreText = Make<SpriteText>("HighScore", resultsPanel);
		results.scoreText = Make<SpriteText>("Score", resultsPanel);
		results.levelFailedLabel = Make<PackedSprite>("FailedLabel", resultsPanel);
		results.levelCompletedLabel = Make<PackedSprite>("CompletedLabel", resultsPanel);
		results.shareBtn = Button("ShareBtn", resultsPanel, results, "OnShareButton");
		results.restartBtn = Button("RestartBtn", resultsPanel, results, "OnRestartButton");
		results.nextBtn = Button("NextBtn", resultsPanel, results, "OnNextButton");
		// nextLevelButton and nextBtn are the same button object.
		results.nextLevelButton = results.nextBtn;
		results.mainMenuBtn = Button("MainMenuBtn", resultsPanel, results, "OnMainMenuButton");
		// Two restart buttons, one per outcome, call the same OnRestartButton method.
		results.restartFailBtn = Button("RestartFailBtn", resultsPanel, results, "OnRestartButton");
		results.star1Spr = Make<PackedSprite>("Star1", resultsPanel);
		results.star2Spr = Make<PackedSprite>("Star2", resultsPanel);
		results.star3Spr = Make<PackedSprite>("Star3", resultsPanel);
		results.star1noSpr = Make<PackedSprite>("Star1Empty", resultsPanel);
		results.star2noSpr = Make<PackedSprite>("Star2Empty", resultsPanel);
		results.star3noSpr = Make<PackedSprite>("Star3Empty", resultsPanel);

		// Game complete
		handler.GameCompletePanel = completePanel;
		handler.goldDigits = Make<PackedSprite>("GoldDigits", completePanel);
		Button("ShareBtn", completePanel, handler, "onShareTap");
		Button("UpgradeBtn", completePanel, handler, "onUpgradeTap");
		Button("MenuBtn", completePanel, handler, "onGameCompleteTap");

		// Gear shop: shop/List/Mover/GearItem/Button
		UIGearShop shop = shopPanel.AddComponent<UIGearShop>();
		shop.levelHandlerScript = handler;
		ListScreen(shop, Engine.Prefab(GearItem));
		// itemsIAP, itemsName and itemsBought are parallel: index 1 pairs "ball_fire" with "Fire",
		// and every bought flag starts false.
		shop.itemsIAP = new List<string> { "ball_classic", "ball_fire", "ball_gold" };
		shop.itemsName = Balls;
		shop.itemsBought = new bool[Balls.Length];
		shop.BillingPublicKey = "none";
		Button("BackBtn", shopPanel, shop, "OnBackToMainMenu");

		// Achievements
		UIAchievementScreen achievements = achievementsPanel.AddComponent<UIAchievementScreen>();
		// The four achievement arrays are parallel; index 2 pairs "BRONZE05" with its title and
		// both descriptions.
		achievements.achID = new[] { "LEVELCOMPLETE", "REACHED05", "BRONZE05", "GOLDALL" };
		achievements.achTitle = new[] { "Level Complete", "Reached 5", "Bronze 5", "All Gold" };
		achievements.achPreDesc = new[] { "Complete a level", "Reach level 5", "Earn 5 bronze medals", "Earn gold in every level" };
		achievements.achPostDesc = new[] { "You completed a level", "You reached level 5", "You earned 5 bronze medals", "Gold in every level" };
		ListScreen(achievements, Engine.Prefab(() => ListItem("AchievementItem", "Medal", "CompletedLabel", "Name", "Description")));
		Button("BackBtn", achievementsPanel, achievements, "OnBackToMainMenu");

		// Info
		UIGameInfo info = infoPanel.AddComponent<UIGameInfo>();
		// Info rows have no button: an InfoItem container with one Paragraph text.
		ListScreen(info, Engine.Prefab(() =>
		{
			GameObject item = Obj("InfoItem");
			item.AddComponent<UIListItemContainer>();
			Make<SpriteText>("Paragraph", item);
			return item;
		}));
		info.paragraphs = new[] { "Drag from the ball to aim, let go to shoot.", "Collect the stars on the way for a bonus." };
		Button("BackBtn", infoPanel, info, "OnBackToMainMenu");

		// More links, with the promo image read from a local file
		UIMoreGlobetrotters more = morePanel.AddComponent<UIMoreGlobetrotters>();
		Button("NewsBtn", morePanel, more, "OnNewsClick");
		Button("TicketsBtn", morePanel, more, "OnGetTicketsClick");
		Button("LinkBtn", morePanel, more, "OnLinkClick");
		Button("BackBtn", morePanel, more, "OnBackToMainMenu");
		GameObject promo = Obj("Promo", morePanel);
		promo.AddComponent<Renderer>().material = new Material("promo");
		// The promo path is made absolute and turned into a file URI for TestLoadMaterial's url.
		promo.AddComponent<TestLoadMaterial>().url = new System.Uri(Path.GetFullPath(Path.Combine(artFolder, "promo.png"))).AbsoluteUri;

		// The level handler and the shot controller
		handler.PlayerRenderTarget = Obj("PlayerRenderTarget");
		handler.LevelIntroPanel = intro.gameObject;
		handler.mainMenuBackground = background;
		handler.cameraTrack = track;
		handler.shotControl = shot;
		handler.PlayerAnimOffsetMale = new Vector3(-60, 200, 0);
		handler.PlayerAnimOffsetFemale = new Vector3(-55, 195, 0);
		handler.BallLaunchOffsetMale = new Vector3(30, 40, 0);
		handler.BallLaunchOffsetFemale = new Vector3(28, 36, 0);
		handler.ShotFailVOProbability = 2;
		handler.ShotPassVOProbability = 2;
		handler.SuccessVOs = new[] { Make<AudioSource>("SuccessVO", handlerObject) };
		handler.FailVOs = new[] { Make<AudioSource>("FailVO", handlerObject) };
		handler.SkinColours = new[] { 1f, 0.75f, 0.5f };
		handler.HairColours = new[] { 0.1f, 0.4f, 0.8f };
		handler.CharGender = "Male";
		// The default gender and ball match names used in the resource keys, "Male" and "Classic".
		handler.CharBallDefault = "Classic";
		handler.missionSelectScript = missions;
		handler.IngameInterfaceScript = hud;
		handler.pauseMenuScript = pause;

		// The shot controller and the handler reference each other, through
		// shot.levelHandlerScript and handler.shotControl.
		shot.levelHandlerScript = handler;
		shot.TrailElements = 5;
		shot.FingerWiggle = 2;
		shot.LaunchVOProbability = 2;
		shot.PreviewTracerPrefab = Engine.Prefab(() => Obj("PreviewTracer"));
		shot.PreviewXPrefab = Engine.Prefab(() => Obj("PreviewX"));
		shot.PreviousTracerPrefab = Engine.Prefab(() => Obj("PreviousTracer"));
		shot.PreviousXPrefab = Engine.Prefab(() => Obj("PreviousX"));
		// The shot controller holds the HUD's pause button and the pause menu's resume button as
		// GameObjects.
		shot.PauseBtn = pauseButton.gameObject;
		shot.ResumeBtn = resumeButton.gameObject;
		shot.LaunchVOs = new[] { Make<AudioSource>("LaunchVO", shotObject) };
		shot.SploshSFX = Make<AudioSource>("Splosh", shotObject);

		GameHandler game = Obj("GameHandler").AddComponent<GameHandler>();
		game.MissionSelect = missions;
		game.LvlHandler = handler;
		game.menuBackground = background;

		Splash splash = Obj("Splash").AddComponent<Splash>();
		// Loads the splash prefab that Register stored under "HGT Splash".
		splash.SplashPrefab = (GameObject)Resources.Load("HGT Splash");

		GearShop gear = Obj("GearShop").AddComponent<GearShop>();
		for (int i = 0; i < Balls.Length; i++)
			gear.gearItems.Add(new GearShop.GearItem { name = Balls[i], id = i + 1 });

		GameObject bmp = Obj("PlayerTexBMP");
		bmp.AddComponent<Renderer>().material = new Material("player bmp");
		bmp.AddComponent<PlayerTexBMP>();
		GameObject png = Obj("PlayerTexPNG");
		png.AddComponent<Renderer>().material = new Material("player png");
		png.AddComponent<PlayerTexPNG>();
	}

	/// <summary>
	/// A list row: the named container holds a "Button" child with a UIButton, and the sprite and
	/// every text object sit under that Button.
	/// </summary>
	static GameObject ListItem(string name, string sprite, params string[] texts)
	{
		GameObject item = Obj(name);
		item.AddComponent<UIListItemContainer>();
		GameObject button = Obj("Button", item);
		button.AddComponent<UIButton>();
		Make<PackedSprite>(sprite, button);
		foreach (string text in texts)
			Make<SpriteText>(text, button);
		return item;
	}

	/// <summary>
	/// A shop row: the Button child carries a state toggle and a gear selector, with the ball, its
	/// name label and a buy button beneath it.
	/// </summary>
	static GameObject GearItem()
	{
		GameObject item = Obj("GearItem");
		item.AddComponent<UIListItemContainer>();
		GameObject button = Obj("Button", item);
		button.AddComponent<UIStateToggleBtn>();
		button.AddComponent<GearItemSelectButton>();
		Obj("ball", button);
		Make<SpriteText>("name", button);
		Make<UIButton>("buy_item_Btn", button);
		return item;
	}

	/// <summary>
	/// Named like the last part of its resource key, such as "Male-Aim"; the body's three materials
	/// come in the order skin, hair, kit, and the held ball sits at (20, 40) under the model.
	/// </summary>
	static GameObject PlayerModel(string gender, string pose)
	{
		GameObject model = Obj(gender + "-" + pose);
		model.AddComponent<Animation>();
		Make<Renderer>("body", model).materials = new[] { new Material("skin"), new Material("hair"), new Material("kit") };
		Make<Renderer>("ballmesh", Obj("ball", model, 20, 40)).material = new Material("ball");
		return model;
	}

	static GameObject Ball(string name)
	{
		GameObject ball = Obj(name);
		// The "Ball" tag is what GameHost.Contact looks up to find the ball in play; the glow
		// child starts inactive and is handed to Basketball as darknessLight.
		ball.tag = "Ball";
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().material = new PhysicMaterial("Bouncy");
		ball.AddComponent<Renderer>().material = new Material(name);
		GameObject glow = Obj("Light", ball);
		glow.SetActive(false);
		ball.AddComponent<Basketball>().darknessLight = glow;
		return ball;
	}

	static GameObject Hoop(string name, GameObject particles)
	{
		GameObject go = Obj(name);
		// The hoop's own box is a trigger lowered by 10; the trap door below it has a solid box,
		// and the rim to its left is a second trigger.
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0, -10, 0);
		GameObject door = Obj("TrapDoor", go, 0, -30);
		door.AddComponent<BoxCollider>();
		door.AddComponent<HoopTrapdoor>();
		GameObject rim = Obj("Rim", go, -20, 0);
		rim.AddComponent<BoxCollider>().isTrigger = true;
		rim.AddComponent<HoopRim>();
		Hoop hoop = go.AddComponent<Hoop>();
		hoop.TrapDoor = door;
		hoop.Particles = particles;
		hoop.sfxSwish = Make<AudioSource>("Swish", go);
		return go;
	}

	static GameObject Star()
	{
		GameObject star = Obj("Star");
		star.AddComponent<SphereCollider>().isTrigger = true;
		star.AddComponent<Star>();
		return star;
	}

	static GameObject Level(int index)
	{
		// Only level 2 is reversed, and side turns every x offset negative. Level 0: hoop at x
		// 900, stars at 200, 400 and 600, camera bounds from -200 to 1400. Level 2: hoop at -900,
		// stars at -200, -400 and -600, bounds from -1400 to 200.
		bool reversed = index == 2;
		float side = reversed ? -1 : 1;
		GameObject root = Obj("level" + index);
		Level level = root.AddComponent<Level>();
		level.levelIndex = index;
		level.sfxStarCollected = Make<AudioSource>("StarSFX", root);
		level.sfxAllStarsCollected = Make<AudioSource>("AllStarsSFX", root);
		level.leftCameraBoundry = Obj("LeftBoundry", root, reversed ? -1400 : -200, 0).transform;
		level.rightCameraBoundry = Obj("RightBoundry", root, reversed ? 200 : 1400, 0).transform;
		level.topCameraBoundry = Obj("TopBoundry", root, 0, 700).transform;
		level.bottomCameraBoundry = Obj("BottomBoundry", root, 0, -100).transform;
		level.ballStartPosition = Obj("BallStart", root).transform;
		GameObject hoopPosition = Obj("HoopPosition", root, 900 * side, 300);
		hoopPosition.AddComponent<HoopPosition>().faceRight = reversed;
		if (reversed)
			hoopPosition.transform.localEulerAngles = new Vector3(0, 180, 0);
		level.ParallaxLayers = new[] { new Level.ParallaxLayer { Layer = Obj("Backdrop", root), Scale = 0.5f } };
		// Darkness and the reversed player come with the reversed level only.
		level.isInDarkness = reversed;
		level.hasReversedPlayer = reversed;
		for (int i = 0; i < 3; i++)
			Make<StarStartPosition>("StarStart" + i, root, (200 + 200 * i) * side, 250);
		// Only level 1 gets the mechanisms.
		if (index == 1)
			Mechanisms(root);
		return root;
	}

	/// <summary>
	/// Level 1 holds one of each level mechanism.
	/// </summary>
	static void Mechanisms(GameObject root)
	{
		Make<BoxCollider>("Calmer", root, 300, 100).isTrigger = true;
		// Make returns the collider, so the object is looked up again by name under root to add
		// Calmer; TriggerPoint is handled the same way below.
		root.transform.Find("Calmer").gameObject.AddComponent<Calmer>();
		Obj("DropTrigger", root, 600, 0);

		GameObject cannon = Obj("Cannon", root, 100, 100);
		cannon.AddComponent<BoxCollider>().isTrigger = true;
		CannonFire fire = Make<CannonFire>("CannonBarrel", cannon);
		// The barrel's three spots sit at local offsets (0, 0), (300, 400) and (700, 300) from the
		// cannon.
		fire.spots = new[] { Obj("Spot0", cannon).transform, Obj("Spot1", cannon, 300, 400).transform, Obj("Spot2", cannon, 700, 300).transform };
		// The cannon holds balls under the barrel's transform.
		cannon.AddComponent<Cannon>().ballParent = fire.transform;

		Make<BoxCollider>("GearTooth", root, 500, 200).gameObject.AddComponent<GearTooth>();

		Plunger_JH door = Make<Plunger_JH>("Door", root, 800, 100);
		// The door starts settled and moves between y 100 and 250, lifting with positive velocity
		// and acceleration and dropping with their negatives; the lever below drives it through
		// DoorScript.
		door.m_State = ePlungerStates.PS_SETTLED;
		door.m_InitTransition = ePlungerStates.PS_SETTLED;
		door.m_YBottom = 100;
		door.m_YTop = 250;
		door.m_PauseTop = 100;
		door.m_PauseBottom = 100;
		door.m_LiftYVel = 2;
		door.m_LiftYAccel = 0.1f;
		door.m_DropYVel = -2;
		door.m_DropYAccel = -0.1f;
		GameObject leverObject = Obj("Lever", root, 700, 0);
		leverObject.AddComponent<BoxCollider>();
		Lever lever = leverObject.AddComponent<Lever>();
		lever.DoorScript = door;
		lever.lever = Make<Animation>("LeverArm", leverObject).gameObject;

		Make<BoxCollider>("Water", root, 500, -80).gameObject.AddComponent<Water>();
		Make<BoxCollider>("TriggerPoint", root, 400, 300).isTrigger = true;
		root.transform.Find("TriggerPoint").gameObject.AddComponent<TriggerPoint>();
		Make<Parallax>("ParallaxLayer", root, 0, 400).ParallaxScale = 0.5f;

		ParallaxBackground background = Make<ParallaxBackground>("ParallaxBackground", root);
		// The far layer keeps the default scale; the near one gets 0.5.
		background.layers.Add(new ParallaxBackground.ParallaxLayer { layer = Obj("Far", background.gameObject) });
		background.layers.Add(new ParallaxBackground.ParallaxLayer { layer = Obj("Near", background.gameObject), scale = 0.5f });

		TextPopup popup = Make<TextPopup>("TextPopup", root, 0, 200);
		popup.text = Make<SpriteText>("Text", popup.gameObject);
		popup.text.Text = "Use the cannon!";

		Make<Rigidbody>("PathPreview", root, 0, 50).gameObject.AddComponent<PathPreview>();

		// The hoop's carrier: the hoop is moved under it at load, and a score stops its Animation.
		root.GetComponent<Level>().hoopParent = Make<Animation>("HoopCarrier", root, 900, 300).transform;
	}
}
