/*
 * Builds every scene in code and registers each builder with Engine under its GameScenes number,
 * so loading a scene runs its builder, with the shared managers created first when no
 * FullGameManager exists yet. Objects are made with Make, Add and Set, which write serialized
 * fields by name through reflection and convert values with As, so each name must match a field or
 * writable property the game declares. Each builder also stores the objects Play reads and taps in
 * the public static fields. The scene built last wins, and a field that a scene does not set keeps
 * the earlier scene's object unless the scene clears it.
 */
using System;
using System.Linq;
using System.Reflection;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.UI;
using wellevio.ui;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes as the scene files would hold them: each builder makes the scene's objects with their
/// components and sets their serialized fields by name, as Unity's loader does. The parts the
/// player looks at or taps are kept in the static fields below, from the scene built last.
/// </summary>
public static class Scenes
{
	#region WHAT THE PLAYER SEES
	/// <summary>
	/// Set by GameManager for each mini-game. Play waits until it exists and is active before a
	/// game's script runs.
	/// </summary>
	public static GamesManagerBase Manager;
	public static TimeManager Timer;
	/// <summary>
	/// The one tappable button of the current mini-game; each game builder replaces it.
	/// </summary>
	public static GameObject GameButton;
	public static Animation[] TutorialPages;
	public static Image[] TutorialDots;
	public static TutorialPageButton[] PageButtons;
	public static CanvasGroup[] Logos;
	public static RectTransform SecondHand;
	public static GameObject[] RedLights;
	public static GameObject Arrows;
	public static GameObject[] GearLights;
	public static SpriteRenderer[] PreLights;
	public static GameObject[] GearsOn;
	/// <summary>
	/// Per-gear seconds, 1.6 + 0.2 × index: gear 1 lasts 1.6 s and gear 8 lasts 3.0 s.
	/// Play.GearChange uses them to time taps that come before the blue light.
	/// </summary>
	public static float[] GearSeconds;
	public static FollowSpline BrakingCar;
	/// <summary>
	/// The braking scene's five curves, all built hidden.
	/// </summary>
	public static RoadLevel[] Roads;
	public static Image Gauge;
	public static GameObject GaugeShown;
	public static Transform PhotoCar;
	public static Transform PhotoLine;
	public static GameObject[] MiniMapCars;
	/// <summary>
	/// Cleared by each intro, then filled only by the starting grid's results and the race day's
	/// rows.
	/// </summary>
	public static Text[] RowLabels;
	public static Text[] RowTimes;
	public static Image[] Bars;
	public static Text[] Subtotals;
	public static Text Total;
	public static GameObject TwitterPopup;
	public static GameObject CompetitionButton;
	public static UIScreenHandlerMainMenu MenuHandler;
	public static MainMenuController MenuController;
	public static FollowSplineAndLookAt MenuCamera;
	public static UIBaseScreen[] MenuScreens;
	public static Button RaceDayButton;
	public static GameObject RaceDayPopup;
	public static Text[] StatsTexts;
	public static GameObject[] StatsMarkers;
	public static Text SoundText;
	public static CanvasGroup WhiteFade;
	public static DeleteProgressPopup DeletePopup;

	/// <summary>
	/// One text per feedback band, from earliest to latest. Bands pairs entry i with the band
	/// between EDGES[i-1] and EDGES[i].
	/// </summary>
	private static readonly string[] FEEDBACK = { "TOO EARLY", "EARLY", "GOOD", "PERFECT", "GOOD", "LATE", "TOO LATE" };
	/// <summary>
	/// Six band boundaries, in seconds from the target. Every game uses them except the starting
	/// grid, which passes its own.
	/// </summary>
	private static readonly float[] EDGES = { -0.3f, -0.1f, -0.03f, 0.03f, 0.1f, 0.3f };
	/// <summary>
	/// Named sprites for the tutorial dots, so a dot's current sprite can be printed by its name.
	/// </summary>
	private static readonly Sprite _dotOn = new Sprite { name = "DotOn" }, _dotOff = new Sprite { name = "DotOff" };
	#endregion

	#region HELPERS
	/// <summary>
	/// An object under a parent with a component whose fields (or properties) are set by name.
	/// </summary>
	public static T Make<T>(string name, Component parent, params object[] fields) where T : Component, new()
	{
		// The new object goes under the parent's transform when a parent is given, else at the
		// root.
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// Reuses a component of type T that the new object already carries instead of adding a
		// second one, then writes the fields.
		return Set(go.GetComponent<T>() ?? go.AddComponent<T>(), fields);
	}

	public static T Add<T>(Component to, params object[] fields) where T : Component, new()
	{
		return Set(to.gameObject.AddComponent<T>(), fields);
	}

	public static T Set<T>(T target, params object[] fields)
	{
		// Fields come in name-value pairs: an even index holds the name and the next index its
		// value. An odd count fails on the missing value with IndexOutOfRangeException.
		for (int i = 0; i < fields.Length; i += 2)
		{
			string name = (string)fields[i];
			const BindingFlags DECLARED = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// Searches the target's own type, then each base type in turn, so private fields
			// declared in a base class are found. Past the last base type it throws
			// MissingFieldException with the target's type name and the field name.
			for (Type type = target.GetType(); ; type = type.BaseType ?? throw new MissingFieldException(target.GetType().Name, name))
			{
				FieldInfo field = type.GetField(name, DECLARED);
				PropertyInfo property = type.GetProperty(name, DECLARED);
				// On one type, a field wins over a property of the same name. A read-only property
				// is passed over and the search goes on to the base type.
				if (field != null)
				{
					field.SetValue(target, As(fields[i + 1], field.FieldType));
					break;
				}
				if (property != null && property.CanWrite)
				{
					property.SetValue(target, As(fields[i + 1], property.PropertyType));
					break;
				}
			}
		}
		return target;
	}

	/// <summary>
	/// A value as the field's type: arrays element by element, a component for its object.
	/// </summary>
	private static object As(object value, Type type)
	{
		// An array whose type the field can't take is rebuilt element by element. For example, a
		// Text[] given for a GameObject[] field becomes the texts' GameObjects.
		if (value is Array array && type.IsArray && !type.IsInstanceOfType(value))
		{
			Array typed = Array.CreateInstance(type.GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++)
			{
				typed.SetValue(As(array.GetValue(i), type.GetElementType()), i);
			}
			return typed;
		}
		// A component given for a GameObject field stands for its object, so builders can pass a
		// CanvasGroup or a Transform where the game stores a GameObject.
		if (value is Component component && type == typeof(GameObject))
		{
			return component.gameObject;
		}
		// Only primitive targets are converted, so an int literal given for a float field becomes
		// a float. Enums, structs and strings pass unchanged and must already have the field's
		// type.
		return value is IConvertible && type.IsPrimitive ? Convert.ChangeType(value, type) : value;
	}

	/// <summary>
	/// Deactivates the object and returns the component, so it can be hidden inline where it is
	/// created.
	/// </summary>
	private static T Hidden<T>(T component) where T : Component
	{
		component.gameObject.SetActive(false);
		return component;
	}

	/// <summary>
	/// A named point at a local position, used for spline points, look targets and start and end
	/// positions.
	/// </summary>
	private static Transform At(string name, Component parent, float x, float y, float z)
	{
		return Make<Transform>(name, parent, "localPosition", new Vector3(x, y, z));
	}

	/// <summary>
	/// A clip of the given length. With eventAtEnd it calls that method at its last moment, so the
	/// animation's owner learns it finished; position is set on the clip as given.
	/// </summary>
	private static AnimationClip Clip(float length, string eventAtEnd = null, Vector3? position = null)
	{
		return new AnimationClip
		{
			length = length,
			position = position,
			events = eventAtEnd == null ? new AnimationEvent[0] : new[] { new AnimationEvent { time = length, functionName = eventAtEnd } }
		};
	}

	/// <summary>
	/// Numbers the objects from 1, so five "Time" objects are Time1 to Time5, and gives each the
	/// same fields.
	/// </summary>
	private static T[] Many<T>(string name, Component parent, int count, params object[] fields) where T : Component, new()
	{
		return Enumerable.Range(1, count).Select(i => Make<T>(name + i, parent, fields)).ToArray();
	}

	/// <summary>
	/// The seven feedback bands between six edges; the middle one is perfect, the ends poor.
	/// </summary>
	private static PerformanceResultsMinigames[] Bands(float[] edges)
	{
		// With EDGES, band 3 spans -0.03 to 0.03 s and is Perfect, bands 0 and 6 run out to the
		// float limits and are Poor, and the rest are Good. An offset of 0.05 s lands in band 4,
		// GOOD.
		return Enumerable.Range(0, 7).Select(i => new PerformanceResultsMinigames
		{
			_performanceMinigames = i == 3 ? PerformanceMinigames.Perfect : i == 0 || i == 6 ? PerformanceMinigames.Poor : PerformanceMinigames.Good,
			_textToShow = FEEDBACK[i],
			_minTime = i == 0 ? float.MinValue : edges[i - 1],
			_maxTime = i == 6 ? float.MaxValue : edges[i]
		}).ToArray();
	}

	private static CanvasGroup Button(string name, Component parent, bool shown)
	{
		// A hidden button starts with alpha 0 and blocksRaycasts false, so Play.Tap reports a miss
		// until the game shows it.
		CanvasGroup button = Make<CanvasGroup>(name, parent, "alpha", shown ? 1f : 0f, "blocksRaycasts", shown);
		Add<Button>(button);
		return button;
	}

	private static CanvasGroup Screen(string name, Component parent)
	{
		// A menu or results screen, built hidden.
		return Hidden(Make<CanvasGroup>(name, parent));
	}

	private static ShowTimesAndFeedback TimeText(string name, Component parent)
	{
		// The number text is shown, the feedback text starts hidden, and the target sits 100 above
		// the holder.
		Transform holder = Make<Transform>(name, parent);
		return Add<ShowTimesAndFeedback>(holder, "_numberText", Make<Text>("Number", holder), "_feedbackText", Hidden(Make<Text>("Feedback", holder)),
			"_timeToShow", 0.5f, "_timeToFadeOut", 0.3f, "_targetFinalPosition", At("Target", holder, 0, 100, 0));
	}

	private static ContextualTextController Contextual(Component parent)
	{
		// Both clips last 0.25 s and call the controller's finish method at their end, so entering
		// and leaving text can complete.
		Text text = Make<Text>("ContextualText", parent);
		Animation animation = Add<Animation>(text);
		animation.AddClip(Clip(0.25f, "FinishEnterAnimation"), "EnterText");
		animation.AddClip(Clip(0.25f, "FinishExitAnimation"), "ExitText");
		return Add<ContextualTextController>(text, "_text", text);
	}

	/// <summary>
	/// The results controller with its common parts; the rows are the game's.
	/// </summary>
	private static T Results<T>(Component screen, params object[] fields) where T : ResultsControllerBase, new()
	{
		// Total is the text Play waits on: a results screen counts as shown once this text is
		// active and holds text. The game's own fields are set after the common ones, so a game's
		// _minTimeAchievement replaces the 0.05 default.
		Total = Make<Text>("FinalTime", screen);
		return Set(Add<T>(screen, "_finaltext", Total, "_grayBackground", Make<RectTransform>("GrayBackground", screen, "sizeDelta", new Vector2(600, 900)),
			"_title", Make<Transform>("Title", screen), "_imageBackground", Make<Transform>("Picture", screen), "_minTimeAchievement", 0.05f), fields);
	}

	private static object[] Rows(Component screen, int count)
	{
		// Also stores the rows in RowTimes and Bars, and returns the pairs that wire them into the
		// results controller.
		RowTimes = Many<Text>("Time", screen, count);
		Bars = Many<Image>("Bar", screen, count, "fillAmount", 0f);
		return new object[] { "_time", RowTimes, "_timeBar", Bars };
	}

	private static SoundAsset Sound(Sounds sound)
	{
		// Each sound listed here gets its parameters and every other sound gets none. Each
		// parameter is named by its lower-cased enum name, and the event path is event:/ followed
		// by the sound's name.
		ParametersEnum[] parameters =
			sound == Sounds.Background ? new[] { ParametersEnum.Track, ParametersEnum.Volume }
			: sound == Sounds.StartingGrid || sound == Sounds.StartingGridOpponent ? new[] { ParametersEnum.Start }
			: sound == Sounds.Pitstop ? new[] { ParametersEnum.CarArrive, ParametersEnum.Gun, ParametersEnum.AirgunPressure }
			: sound == Sounds.PhotoFinish || sound == Sounds.BrakingZone ? new[] { ParametersEnum.CarNumber }
			: sound == Sounds.GearChange ? new[] { ParametersEnum.Change }
			: new ParametersEnum[0];
		return new SoundAsset
		{
			Sound = sound,
			Asset = new FMODAsset { path = "event:/" + sound },
			Parameters = parameters.Select(p => new Parameters { ParameterEnum = p, ParametersName = p.ToString().ToLowerInvariant() }).ToArray()
		};
	}

	private static AchievementInfo Achievement(AchievementsNames name, int occurrences)
	{
		// For ZoneRanger the id is achievement_zoneranger and the key ACHIEVEMENT_ZONERANGER; the
		// same id is also set as identifierAndroid.
		string id = "achievement_" + name.ToString().ToLowerInvariant();
		return new AchievementInfo(id, name.ToString(), name, occurrences, "ACHIEVEMENT_" + name.ToString().ToUpperInvariant()) { identifierAndroid = id };
	}
	#endregion

	#region SCENES
	/// <summary>
	/// Must run before any scene is loaded. The five intros share Intro and differ only in their
	/// manager, the game scene loaded behind them, and their results rows.
	/// </summary>
	public static void Register()
	{
		Scene(GameScenes.LogoSplash, LogoSplash);
		Scene(GameScenes.MainMenu, MainMenu);
		Scene(GameScenes.Loading, Loading);
		// Starting grid results: five times and bars, five start labels, and a 0.12 s
		// _minTimeAchievement. The manager's _maxNumberOfRaces is 5.
		Scene(GameScenes.StartingGrid_Intro, () => Intro<IntroStartingGridGameManager>("IntroGameManagerStartingGrid", GameScenes.StartingGrid_Game, "Starting Grid",
			screen => Results<StartingGridResultsController>(screen, Rows(screen, 5).Concat(new object[] { "_text", RowLabels = Many<Text>("Start", screen, 5), "_minTimeAchievement", 0.12f }).ToArray()), "_maxNumberOfRaces", 5));
		Scene(GameScenes.GearChange_Intro, () => Intro<IntroGearChangeGameManager>("IntroGameManagerGearChange", GameScenes.GearChange_Game, "Gear Change",
			screen => Results<GearChangeResultsController>(screen, Rows(screen, 7).Concat(new object[] { "_minTimeAchievement", 0.35f }).ToArray())));
		// Braking results don't use Rows: they get ten times, five error bars and a bar whose
		// width is set here.
		Scene(GameScenes.BrakingChallenge_Intro, () => Intro<IntroBrakingZoneGameManager>("IntroBrakingZoneGameManager", GameScenes.BrakingChallenge_Game, "Braking Challenge",
			screen => Results<BrakingChallangeResultsController>(screen, new object[] { "_time", RowTimes = Many<Text>("Time", screen, 10), "_errorBars", Bars = Many<Image>("Bar", screen, 5, "fillAmount", 0f),
				"_breakingBar", Make<RectTransform>("BarWidth", screen, "sizeDelta", new Vector2(250, 20)) })));
		// Pit stop results: six times, plus three subtotals and three bars named for wheels. The
		// manager's _maxNumberOfRaces is 3.
		Scene(GameScenes.TyresChange_Intro, () => Intro<IntroTyreChangeGameManager>("IntroTyreChangeGameManager", GameScenes.TyresChange_Game, "Pit Stop",
			screen => Results<TyresChangeGridResultsController>(screen, "_time", RowTimes = Many<Text>("Time", screen, 6), "_preFinalTime", Subtotals = Many<Text>("Wheel", screen, 3),
				"_timeBar", Bars = Many<Image>("WheelBar", screen, 3, "fillAmount", 0f)),
			"_maxNumberOfRaces", 3));
		Scene(GameScenes.PhotoFinish_Intro, () => Intro<IntroPhotoFinishGameManager>("IntroGameManagerPhotoFinish", GameScenes.PhotoFinish_Game, "Photo Finish",
			screen => Results<PhotoFinishGridResultsController>(screen, Rows(screen, 5))));
		Scene(GameScenes.StartingGrid_Game, StartingGrid);
		Scene(GameScenes.GearChange_Game, GearChange);
		Scene(GameScenes.BrakingChallenge_Game, Braking, true);
		Scene(GameScenes.TyresChange_Game, PitStop);
		Scene(GameScenes.PhotoFinish_Game, PhotoFinish);
		Scene(GameScenes.RaceDay, RaceDay);
		// The sprite set and sprite names that the starting grid's lights controller is given by
		// name.
		Engine.AddSprites("StartingGridLights", "LedOff", "LedRed");
		// Launch looks for an EnterCompetitionPopup in the scene and taps Enter on it when one
		// exists.
		Engine.AddPrefab("EnterCompetitionPopup", popup =>
		{
			Add<EnterCompetitionPopup>(popup.transform);
			Make<Text>("PopupText", popup.transform, "text", "A competition is open: enter it from the Race Day results");
		});
		Engine.AddPrefab("GhostCar", ghost => Add<Renderer>(ghost.transform));
	}

	/// <summary>
	/// A run may open any scene first; the persistent managers of the first scene come with it then.
	/// </summary>
	private static void Scene(GameScenes scene, Action build, bool realTime = false)
	{
		// The managers are built only when no FullGameManager is found, so whichever scene a run
		// opens first supplies them once. realTime is passed on to Engine and is true only for the
		// braking game.
		Engine.AddScene((int)scene, scene.ToString(), () =>
		{
			if (!Object.FindObjectOfType(typeof(FullGameManager)))
			{
				Managers();
			}
			build();
		}, realTime);
	}

	private static void Managers()
	{
		Make<FullGameManager>("FullGameManager", null);
		// One sound asset per Sounds value, ten achievements with their occurrence counts, and one
		// leaderboard id per LeaderBoardEvents value.
		Make<SoundManager>("SoundManager", null, "_sounds", Enum.GetValues<Sounds>().Select(Sound).ToArray());
		Make<SocialManager>("SocialManager", null,
			"achievements", new[]
			{
				Achievement(AchievementsNames.ZoneRanger, 3), Achievement(AchievementsNames.MaxTorque, 1), Achievement(AchievementsNames.EagleEyes, 3),
				Achievement(AchievementsNames.TestDriver, 1), Achievement(AchievementsNames.Perfectionist, 1), Achievement(AchievementsNames.RaceDriver, 1),
				Achievement(AchievementsNames.ProDriver, 10), Achievement(AchievementsNames.GridMaster, 3), Achievement(AchievementsNames.TriggerHappy, 3),
				Achievement(AchievementsNames.PaddockPower, 3)
			},
			"leaderBoardsIDS", Enum.GetValues<LeaderBoardEvents>().Select(e => new LeaderBoardIDS { name = e, androidID = "leaderboard_" + e.ToString().ToLowerInvariant() }).ToArray());
	}

	private static void LogoSplash()
	{
		Transform canvas = Make<Transform>("SplashCanvas", null);
		// The first group keeps its default alpha and the other two start at 0. The preloader is
		// given 2 s to wait on a logo and 0.5 s fades, then loads the main menu.
		Logos = new[] { Make<CanvasGroup>("Splash", canvas), Make<CanvasGroup>("DorvotroZalranoLogo", canvas, "alpha", 0f), Make<CanvasGroup>("JalsaLioLogo", canvas, "alpha", 0f) };
		Make<LogoSplashPreloader>("Preloader", null, "_splashScreen", Logos[0], "_dorvotroZalranoLogo", Logos[1], "_jalsaLioLogo", Logos[2],
			"_timeToWaitLogo", 2f, "_timeFadeInOut", 0.5f, "loadLevel", GameScenes.MainMenu);
	}

	private static void MainMenu()
	{
		Transform canvas = Make<Transform>("MainMenuCanvas", null);
		// Launch reads this raycaster's enabled flag to show whether the menu takes taps while the
		// competition popup is up.
		Add<GraphicRaycaster>(canvas);
		CanvasGroup mainMenu = Screen("MainMenu", canvas);
		Add<UILevelSelect>(mainMenu, "_gameScene", GameScenes.Loading);
		// Built hidden. Play.RaceDay prints its text and stops if it is active right after the
		// Race Day tap.
		RaceDayPopup = Hidden(Make<Text>("PopupText", mainMenu, "text", "Play every mini-game once to unlock the Race Day")).gameObject;
		CanvasGroup raceDay = Button("RaceDayButton", mainMenu, true);
		Add<RaceDayPlayable>(raceDay, "_mainMenuGameObject", mainMenu, "_popup", RaceDayPopup);
		RaceDayButton = raceDay.GetComponent<Button>();
		CanvasGroup practice = Screen("Practice", canvas);
		Add<UIPracticeScreen>(practice, "_gameScene", GameScenes.Loading);
		CanvasGroup stats = Screen("Stats", canvas);
		RectTransform box = Make<RectTransform>("Box", stats, "sizeDelta", new Vector2(500, 300));
		Text[] markerTexts = Many<Text>("Time", box, 5);
		for (int i = 0; i < 5; i++)
		{
			// Spreads the five times along x from -200 to 200, 100 apart.
			markerTexts[i].transform.localPosition = new Vector3(-200 + 100 * i, 0, 0);
		}
		RectTransform[] lines = Many<RectTransform>("RedLine", box, 5, "sizeDelta", new Vector2(100, 4));
		StatsMarkers = new[] { Make<Transform>("Best", box).gameObject, Make<Transform>("Average", box).gameObject };
		LastFiveTimesController lastFive = Add<LastFiveTimesController>(box, "_boxToShowTimes", box, "_timesGameObject", markerTexts, "_timesText", markerTexts,
			"_redLines", lines, "_personalBest", StatsMarkers[0], "_personalAverage", StatsMarkers[1]);
		// Title, best and average come first, then the five times: eight texts in all.
		StatsTexts = new[] { Make<Text>("Title", stats), Make<Text>("Best", stats), Make<Text>("Average", stats) }.Concat(markerTexts).ToArray();
		Add<UIStatsScreen>(stats, "_titleText", StatsTexts[0], "_personalBestText", StatsTexts[1], "_personalAverageText", StatsTexts[2], "_lastFiveTimesController", lastFive);
		CanvasGroup settings = Screen("Settings", canvas);
		SoundText = Make<Text>("SoundText", settings);
		Button("SoundButton", settings, true);
		DeletePopup = Hidden(Make<DeleteProgressPopup>("DeleteProgressPopup", settings));
		Add<UISettingsScreen>(settings, "_soundText", SoundText, "_deleteDataPopup", DeletePopup);
		CanvasGroup highScores = Screen("HighScores", canvas);
		Add<UIHighScoresScreen>(highScores);
		// This order fixes the indexes Play uses: 1 is Practice, 2 is Stats and 3 is Settings.
		MenuScreens = new UIBaseScreen[] { mainMenu.GetComponent<UILevelSelect>(), practice.GetComponent<UIPracticeScreen>(), stats.GetComponent<UIStatsScreen>(),
			settings.GetComponent<UISettingsScreen>(), highScores.GetComponent<UIHighScoresScreen>() };
		MenuCamera = Make<FollowSplineAndLookAt>("MenuCamera", null);
		Add<Camera>(MenuCamera);
		// One two-point spline per MainMenuAnimations value, each shifted 10 back along z per
		// value. Value 2 runs from z -20 to z -30, with its target at x 20, z -20.
		SplineAnimation[] animations = Enum.GetValues<MainMenuAnimations>().Select(screen =>
		{
			CurvySpline spline = Make<CurvySpline>(screen + "Spline", null);
			At("Point1", spline, 0, 5, -10 * (int)screen);
			At("Point2", spline, 10, 5, -10 * (int)screen - 10);
			return new SplineAnimation { Animation = screen, Speed = 4f, Spline = spline, Target = At(screen + "Target", null, 20, 0, -10 * (int)screen) };
		}).ToArray();
		// The camera starts on the first screen's spline, target and speed.
		Set(MenuCamera, "Spline", animations[0].Spline, "LookAtTarget", animations[0].Target, "Speed", animations[0].Speed);
		MenuController = Make<MainMenuController>("MainMenuController", null, "_animations", animations, "_followSpline", MenuCamera);
		// The white fade is built hidden and kept in WhiteFade for OpenMenu to watch.
		// textureMaintanance names the sprite set registered in Register.
		MenuHandler = Make<UIScreenHandlerMainMenu>("ScreenHandler", canvas, "_screens", MenuScreens, "textureMaintanance", new[] { "StartingGridLights" },
			"_timeFadeOut", 1f, "_FadeInOutWhite", WhiteFade = Hidden(Make<CanvasGroup>("WhiteFade", canvas)), "_maninMenuScreen", canvas);
	}

	private static void Loading()
	{
		// Play.Load prints this hand's angle rounded to 90 degrees. The preloader is given 2 s to
		// wait before loading the next level.
		SecondHand = Make<RectTransform>("SecondHand", Make<Transform>("Watch", null));
		Make<WatchLoadingPreloader>("Preloader", null, "_timeToWaitToLoadNextLevel", 2f, "_secondHand", SecondHand);
	}

	private static UIBaseScreen Tutorial(Component canvas)
	{
		// Three 0.5 s clips named Tutorial0 to Tutorial2, and three dots whose page buttons carry
		// pages 0 to 2. In a tutorial run, Play.Intro presses buttons 1 and 2.
		UIBaseScreen screen = Make<UIBaseScreen>("Tutorial", canvas);
		Add<CanvasGroup>(screen);
		RectTransform pages = Make<RectTransform>("Pages", screen);
		Animation animation = Add<Animation>(pages);
		for (int i = 0; i < 3; i++)
		{
			animation.AddClip(Clip(0.5f), "Tutorial" + i);
		}
		TutorialDots = Many<Image>("Dot", screen, 3);
		PageButtons = TutorialDots.Select((dot, i) => Add<TutorialPageButton>(dot, "_page", i)).ToArray();
		TutorialsScrollingButtons dots = Make<TutorialsScrollingButtons>("Dots", screen, "_button1", TutorialDots[0], "_button2", TutorialDots[1], "_button3", TutorialDots[2],
			"_spriteOn", _dotOn, "_spriteOff", _dotOff);
		Make<TutorialController>("TutorialController", screen, "_tutorialGameObject", pages, "_tutorialAnimation", animation, "_nameAnimation", "Tutorial",
			"_tutorialScorllingButtons", dots);
		// The single page animation that Play reads the current page from.
		TutorialPages = new[] { animation };
		return screen;
	}

	/// <summary>
	/// A game's intro: the tutorial with the Start button, the game loaded behind it, the results.
	/// </summary>
	private static void Intro<T>(string managerName, GameScenes game, string gameName, Func<Component, ResultsControllerBase> results, params object[] managerFields)
		where T : IntroGameManagerBase, new()
	{
		Transform canvas = Make<Transform>("IntroCanvas", null);
		UIBaseScreen tutorial = Tutorial(canvas);
		Text tutorialText = Make<Text>("TutorialText", tutorial, "fontSize", 36);
		CanvasGroup resultsScreen = Screen("Results", canvas);
		TwitterPopup = Hidden(Make<PostTwitterPopup>("TwitterPopup", resultsScreen)).gameObject;
		UIResultsScreenPractice screen = Add<UIResultsScreenPractice>(resultsScreen, "_gameScene", GameScenes.MainMenu, "_gameName", gameName, "_twitterPopup", TwitterPopup);
		RowLabels = Subtotals = null;
		ResultsControllerBase controller = results(resultsScreen);
		UIScreenHandlerInitGames handler = Make<UIScreenHandlerInitGames>("ScreenHandler", canvas, "_screens", new[] { tutorial }, "_resultsScreen", screen, "_textTutorial", tutorialText.rectTransform);
		IntroGamePreloader preloader = Make<IntroGamePreloader>("GamePreloader", null, "loadLevel", game, "_gameScene", GameScenes.Loading);
		Set(Make<T>(managerName, null, "_preloaderGame", preloader, "_introGameObject", tutorial, "_screenHandler", handler, "_resultsController", controller,
			"_maxTimeInResults", 0.5f), managerFields);
	}

	/// <summary>
	/// The parts every mini-game has: its root, HUD, contextual texts and time text.
	/// </summary>
	private static Transform Game(string name, out Transform hud, out ContextualTextController contextual, out ShowTimesAndFeedback time)
	{
		// The root is also handed to the manager as _objectToDestroyGame.
		Transform root = Make<Transform>(name, null);
		hud = Make<Transform>("Hud", root);
		contextual = Contextual(hud);
		time = TimeText("TimeText", hud);
		return root;
	}

	private static T GameManager<T>(Component on, Transform root, ContextualTextController contextual, float[] edges, params object[] fields) where T : GamesManagerBase, new()
	{
		// The timer is read from the same object, so a game's TimeManager must already be on it
		// before this call. Timer and Manager are replaced for Play, and the feedback bands come
		// from the edges given.
		Timer = on.GetComponent<TimeManager>();
		Manager = Set(Add<T>(on, "_timeManagerBase", Timer, "_objectToDestroyGame", root, "_contextualTextController", contextual, "_contextualText", Bands(edges)), fields);
		return (T)Manager;
	}

	private static void StartingGrid()
	{
		Transform root = Game("StartingGridGame", out Transform hud, out ContextualTextController contextual, out ShowTimesAndFeedback time);
		Transform lights = Make<Transform>("Lights", root);
		// Five hidden red lights. Play.StartingGrid counts the active ones and, for a jump start,
		// waits on the fifth.
		RedLights = Many<Transform>("RedLight", lights, 5).Select(l => Hidden(l).gameObject).ToArray();
		LightsController lightsController = Add<LightsController>(lights, "_backgroundLights", Many<Transform>("LightBackground", lights, 5).Select(Hidden).ToArray(),
			"_lights", RedLights, "_ledsLights", Many<Image>("Led", lights, 5), "_nameTexture", "StartingGridLights", "_nameOfflineLedSprite", "LedOff", "_nameRedLedSprite", "LedRed");
		Transform cars = Make<Transform>("Cars", root);
		Add<Animator>(cars);
		// The player starts at x 0 with a 2 s launch; the rival starts at x 3 with a 2.5 s launch.
		StartingGridCarsController carsController = Add<StartingGridCarsController>(cars, "_player", GridCar<StartingGridPlayer>("player", cars, 0f, 2f), "_rival", GridCar<StartingGridCar>("rival", cars, 3f, 2.5f));
		Make<BoxCollider>("FinishLine", root, "size", new Vector3(10, 1, 0.2f)).transform.localPosition = new Vector3(0, 0, 10);
		// Hidden arrows: Play treats their showing as lights out.
		Arrows = Hidden(Make<Transform>("Arrows", hud)).gameObject;
		GameButton = Button("GoButton", hud, false).gameObject;
		UIStartingGrid ui = Make<UIStartingGrid>("UI", root, "_screens", new[] { Add<UIBaseScreen>(hud) }, "_arrowsToPress", Arrows, "_textTime", time, "_buttonGo", GameButton);
		TimeManagerStartingGrid timer = Make<TimeManagerStartingGrid>("GameManager", root, "_normalTimeChangeSemaphor", 1f, "_minTimeChangeSemaphor", 0.5f, "_maxTimeChangeSemaphor", 2.5f);
		// The starting grid's own edges make band 3 run from 0 to 0.15 s, so a tap 0.1 s after
		// lights out is Perfect. _numTimes is 5 and _numTimesRaceDay is 1, matching the one race
		// day input.
		GameManager<StartingGridGameManager>(timer, root, contextual, new[] { -0.2f, -0.1f, 0f, 0.15f, 0.25f, 0.4f }, "_numTimes", 5, "_numTimesRaceDay", 1, "_timeToStartGame", 1f,
			"_maxSecondsToGoRace", 2f, "_timeToWinOrLose", 0.3f, "_timeToRestartGameAfterCrossingLine", 1f, "_timeToRestartCarAndPlayAgain", 1f, "_lightsController", lightsController,
			"_carsController", carsController, "_speedOverpassRival", 1.5f, "_nameAnimations", Enum.GetNames<StartingGridAnimations>(), "_uiController", ui);
	}

	/// <summary>
	/// A car on the grid: its launch clip carries it across the line at z 10, its restart clip back.
	/// </summary>
	private static T GridCar<T>(string role, Component parent, float x, float launchSeconds) where T : StartingGridCar, new()
	{
		// The launch clip ends at z 20, past the finish line at z 10. The zero-length restart clip
		// puts the car back at z 0 in its lane.
		T car = Make<T>(role + "Car", parent);
		car.transform.localPosition = new Vector3(x, 0, 0);
		Animator animator = Add<Animator>(car);
		animator.AddClip(Clip(launchSeconds, null, new Vector3(x, 0, 20)), role);
		animator.AddClip(Clip(0f, null, new Vector3(x, 0, 0)), role + "Restart");
		Add<BoxCollider>(car, "size", new Vector3(1, 1, 2));
		Make<Renderer>("Body", car);
		return Set(car, "_trailParticles", Hidden(Make<Transform>("Trail", car)));
	}

	private static void GearChange()
	{
		Transform root = Game("GearChangeGame", out Transform hud, out ContextualTextController contextual, out ShowTimesAndFeedback time);
		Transform lights = Make<Transform>("Lights", root);
		// The lights come in green, red, blue order, and Play takes index 2 of GearLights as the
		// blue light.
		Transform[] off = new[] { "Green", "Red", "Blue" }.Select(c => Make<Transform>(c + "Off", lights)).ToArray();
		Transform[] on = new[] { "Green", "Red", "Blue" }.Select(c => Hidden(Make<Transform>(c + "On", lights))).ToArray();
		GearLights = on.Select(light => light.gameObject).ToArray();
		// Pre-lights start dark grey and light up yellow, whose green channel is 1, so Play counts
		// a pre-light as lit when its green is 1.
		GearChangeLightsController lightsController = Add<GearChangeLightsController>(lights, "_greenLightOff", off[0], "_redLightOff", off[1], "_blueLightOff", off[2],
			"_greenLightOn", on[0], "_redLightOn", on[1], "_blueLightOn", on[2], "_preLights", PreLights = Many<SpriteRenderer>("PreLight", lights, 3, "color", new Color(0.2f, 0.2f, 0.2f, 1)),
			"_colorPreOn", new Color(1, 1, 0, 1), "_colorPreOff", new Color(0.2f, 0.2f, 0.2f, 1));
		Transform gears = Make<Transform>("Gears", hud);
		// Eight gear markers with only the first active. Play takes the gear as the index of the
		// active marker.
		GearsOn = Many<Transform>("GearOn", gears, 8).Select(g => Hidden(g).gameObject).ToArray();
		Transform[] gearsOff = Many<Transform>("GearOff", gears, 8);
		GearsOn[0].SetActive(true);
		GearsChangeUIController gearsController = Add<GearsChangeUIController>(gears);
		for (int i = 0; i < 8; i++)
		{
			// Wires _gear1On to _gear8On and the matching off markers by their built names.
			Set(gearsController, "_gear" + (i + 1) + "On", GearsOn[i], "_gear" + (i + 1) + "Off", gearsOff[i]);
		}
		Transform car = Make<Transform>("Car", root);
		SpinWheels wheels = Add<SpinWheels>(car, "_speedAddEachGear", 2f, "_wheels", Many<Transform>("Wheel", car, 4), "_scrollSpeed", 1f);
		MoveRoad road = Make<MoveRoad>("Road", root, "_scrollSpeed", 0.05f, "_speedAddEachGear", 0.05f);
		Add<Renderer>(road);
		Camera camera = Make<Camera>("Camera", root);
		GearChangeSpeedMovement speedMovement = Add<GearChangeSpeedMovement>(camera);
		GearChangeParticlesEffect particles = Make<GearChangeParticlesEffect>("Particles", root);
		Add<ParticleSystem>(particles);
		// Gear i gets 1.6 + 0.2 × i seconds, and _perfectTimeInSound runs from 2000 for gear 1 to
		// 5500 for gear 8. A tap of -0.1 in gear 1 makes Play wait 1.5 s.
		GearSeconds = Enumerable.Range(0, 8).Select(i => 1.6f + 0.2f * i).ToArray();
		TimeManagerGearChange timer = Make<TimeManagerGearChange>("GameManager", root, "_gearsTimes", GearSeconds.Select((seconds, i) => new Gear
		{
			_name = "Gear" + (i + 1), _totalTime = seconds, _percentageTimeChangingGear = 40, _perfectTimeInSound = 2000 + 500 * i
		}).ToArray());
		GameButton = Button("ShiftButton", hud, false).gameObject;
		// Seven shifts, matching the seven gear-change inputs.
		GameManager<GearChangeGameManager>(timer, root, contextual, EDGES, "_numTimes", 7, "_timeToStartGame", 1f, "_maxSeconds", 0.5f, "_finishTimeSeconds", 1f,
			"_lightsController", lightsController, "_moveRoad", road, "_moveWheels", wheels, "_gearsController", gearsController, "_gearChangeSpeedMovement", speedMovement,
			"_particles", particles, "_buttonToShiftUp", GameButton, "_arrowsToPress", Hidden(Make<Transform>("Arrows", hud)), "_textTime", time);
	}

	private static void Braking()
	{
		// The time text from Game becomes the enter time and is renamed below; the exit time gets
		// a text of its own.
		Transform root = Game("BrakingGame", out Transform hud, out ContextualTextController contextual, out ShowTimesAndFeedback enter);
		BrakingCar = Make<FollowSpline>("Car", root);
		Add<TriggersRoad>(BrakingCar);
		Add<BoxCollider>(BrakingCar);
		Transform roads = Make<Transform>("Roads", root);
		// Five curves built hidden. Play waits for an active one whose car spline the car is on.
		Roads = Enumerable.Range(1, 5).Select(i => Road("Road" + i, roads)).ToArray();
		Renderer fade = Make<Renderer>("FadeBackground", root);
		// The fade starts as fully transparent black.
		fade.sharedMaterial.color = new Color(0, 0, 0, 0);
		RoadsController roadsController = Add<RoadsController>(roads, "_roadsLevels", Roads, "_zalranoCar", BrakingCar, "_camera", Make<Camera>("Camera", root),
			"_timeFadeInTransition", 0.5f, "_timeFadeOutTransition", 0.5f, "_maxOrthoIpad", 12f, "_minOrthoIpad", 9f, "_maxOrthoNormal", 10f, "_minOrthoNormal", 7f,
			"_maxOrthoRoad2Ipad", 14f, "_minOrthoRoad2Ipad", 11f, "_maxOrthoRoad2Normal", 12f, "_minOrthoRoad2Normal", 9f, "_fadeInOutBackground", fade);
		GameButton = Button("BrakeButton", hud, false).gameObject;
		Timer = Make<TimeManagerBrakingZone>("GameManager", root);
		GameManager<BrakingZoneGameManager>(Timer, root, contextual, EDGES, "_numTimes", 10, "_numTimesRaceDay", 2, "_timeToStartGame", 0.5f, "_timeBetweenCurves", 1f,
			"_roadController", roadsController, "_enterTime", enter, "_exitTime", TimeText("ExitTimeText", hud), "_contextualTextController1", contextual, "_brakeButton", GameButton);
		enter.gameObject.name = "EnterTimeText";
	}

	/// <summary>
	/// A curve 30 long along z: the car's path runs past its finish line, and the braking zone's
	/// entry and exit colliders are placed by the road itself.
	/// </summary>
	private static RoadLevel Road(string name, Component parent)
	{
		// The zone's start and finish are each given as a range, 0.35 to 0.45 and 0.6 to 0.7.
		RoadLevel road = Hidden(Make<RoadLevel>(name, parent, "_speedThisTrack", 12f, "_minStartingPointBrakingZone", 0.35f, "_maxStartingPointBrakingZone", 0.45f,
			"_minFinishPointBrakingZone", 0.6f, "_maxFinishPointBrakingZone", 0.7f));
		CurvySpline roadSpline = Make<CurvySpline>("RoadSpline", road);
		At("Start", roadSpline, 0, 0, 0);
		At("End", roadSpline, 0, 0, 30);
		CurvySpline carSpline = Make<CurvySpline>("CarSpline", road);
		At("Start", carSpline, 0, 0, 0);
		// The car's spline runs 2 past the road's end at z 30.
		At("End", carSpline, 0, 0, 32);
		BoxCollider[] colliders = new[] { "Finish", "ZoneEnter", "ZoneExit" }.Select((part, i) => Make<BoxCollider>(part, road, "size", new Vector3(6, 1, 0.2f))).ToArray();
		// Only the finish line is placed here, at z 30.
		colliders[0].transform.localPosition = new Vector3(0, 0, 30);
		for (int i = 0; i < 3; i++)
		{
			// Layers 10, 11 and 12 mark the finish, the zone entry and the zone exit. Play.Braking
			// drops layer 10 and sorts by layer, which gives the entry and then the exit.
			colliders[i].gameObject.layer = 10 + i;
		}
		BoxCollider enter = colliders[1], exit = colliders[2];
		return Set(road, "_splineRoad", roadSpline, "_splineCar", carSpline, "_brakingZoneSpline", Make<SplinePathMeshBuilder>("BrakingZone", road),
			"_brakingLine", Make<SplinePathMeshBuilder>("BrakingLine", road), "_colliderEnter", enter, "_colliderExit", exit);
	}

	private static void PitStop()
	{
		Transform root = Game("PitStopGame", out Transform hud, out ContextualTextController contextual, out ShowTimesAndFeedback time);
		// Before each press, Play waits for this gauge to be hidden and then shown.
		Transform gauge = Hidden(Make<Transform>("ProgressBar", hud));
		GaugeShown = gauge.gameObject;
		// The fill that Play reads, starting empty.
		Gauge = Make<Image>("Fill", gauge, "fillAmount", 0f);
		ProgressBarController progressBar = Add<ProgressBarController>(gauge, "_progressBar", Gauge, "_progressBarBackground", Make<Transform>("Background", gauge),
			"_positionImage", Make<Transform>("Marker", gauge), "_positionPressImage", Hidden(Make<Transform>("PressMark", gauge)));
		Transform carStop = Make<Transform>("CarStop", root);
		CarController car = Make<CarController>("Car", carStop, "_camera", Make<Camera>("Camera", root), "_tyre", Make<Transform>("Tyre", carStop),
			"_timeToArriveCar", 1f, "_timeToArriveTyre", 0.5f, "_initialTransformCar", At("CarStart", root, -20, 0, 5));
		Animation clips = Add<Animation>(car);
		// Each clip calls its finish method at its end: 1 s for the car, 0.5 s for a wheel.
		clips.AddClip(Clip(1f, "FinishAnimationEnterCar"), "EnterCar");
		clips.AddClip(Clip(1f, "FinishAnimationExitCar"), "ExitCar");
		clips.AddClip(Clip(0.5f, "FinishAnimationExitWheel"), "ExitWheel");
		clips.AddClip(Clip(0.5f, "FinishAnimationEnterWheel"), "EnterWheel");
		CanvasGroup button = Button("RemoveButton", hud, false);
		Make<Text>("ButtonText", button);
		GameButton = button.gameObject;
		TimeManagerTyresChange timer = Make<TimeManagerTyresChange>("GameManager", root);
		// _timeProgressBar is 2 s, the gauge time that Play.PitStop assumes. _numTimes is 6 and
		// _numTimesRaceDay is 2.
		GameManager<TyreChangeGameManager>(timer, root, contextual, EDGES, "_numTimes", 6, "_numTimesRaceDay", 2, "_timeToStartGame", 1f,
			"_startToStop", At("StopFrom", root, -50, 0, 0), "_finishToStop", At("StopTo", root, 50, 0, 0), "_timeToRestartAndPlayAgain", 1f, "_timerManager", timer,
			"_timeProgressBar", 2f, "_startRotation", 0f, "_finishRotation", 90f, "_progressBareController", progressBar, "_carController", car, "_textTime", time,
			"_removeButton", GameButton);
	}

	private static void PhotoFinish()
	{
		Transform root = Game("PhotoFinishGame", out Transform hud, out ContextualTextController contextual, out ShowTimesAndFeedback time);
		Transform track = Make<Transform>("Track", root);
		// The line is 0.2 thick at z 20, so its near face is at z 19.9, which Play computes as the
		// line's z minus 0.1.
		PhotoLine = Make<BoxCollider>("FinishLine", track, "size", new Vector3(10, 1, 0.2f)).transform;
		PhotoLine.localPosition = new Vector3(0, 0, 20);
		PhotoCar = Make<PhotoFinishCarController>("Car", root, "_finishLine", PhotoLine, "_speedCar", 1f, "_startPos", At("StartPos", track, 0, 0, 0),
			"_finishPos", At("FinishPos", track, 0, 0, 20), "_deletePos", At("DeletePos", track, 0, 0, 30), "_initDepthCar", At("InitDepth", track, -1, 0, 0),
			"_finalDepthCar", At("FinalDepth", track, 1, 0, 0)).transform;
		// The car is 2 long, so its front is 1 ahead of its centre, as Play assumes.
		Add<BoxCollider>(PhotoCar, "size", new Vector3(1, 1, 2));
		Add<FollowSpline>(PhotoCar);
		CameraController camera = Make<CameraController>("Camera", root, "_posStartingGame", At("CameraStart", root, 0, 2, 15), "target", PhotoLine);
		Add<Camera>(camera);
		Transform miniMap = Hidden(Make<Transform>("MiniMap", hud));
		// Two minimap cars, both hidden at first. Play prints their x positions while they are
		// shown.
		MiniMapCars = Many<Transform>("MiniMapCar", miniMap, 2).Select(c => Hidden(c).gameObject).ToArray();
		Add<MiniMapController>(miniMap, "_stepMovement", 0.5f, "_car1", MiniMapCars[0], "_car2", MiniMapCars[1], "_startPos", At("MapStart", miniMap, 0, 0, 0),
			"_finishPos", At("MapFinish", miniMap, 100, 0, 0), "_deletePos", At("MapEnd", miniMap, 150, 0, 0), "_finishLine", At("MapLine", miniMap, 100, 0, 0));
		GameButton = Button("SnapButton", hud, false).gameObject;
		PhotoFinishUIController ui = Make<PhotoFinishUIController>("UI", hud, "_miniMap", miniMap.GetComponent<MiniMapController>(), "_textTime", time, "_snapButton", GameButton);
		Animation flash = Make<Animation>("Flash", hud);
		// The flash clip is also set as the default clip.
		flash.AddClip(flash.clip = Clip(0.2f), "Flash");
		TimeManagerPhotoFinish timer = Make<TimeManagerPhotoFinish>("GameManager", root, "_maxSeconds", 1.5f, "_timeMaxToPress", 0.5f);
		// Five cars, each with _minTimeCars 2 and _maxTimeCars 2.5, and 4 to 4.5 between cars.
		// _numTimesRaceDay and _numOfCarsInRaceMode are both 3.
		GameManager<PhotoFinishGameManager>(timer, root, contextual, EDGES, "_numTimes", 5, "_numTimesRaceDay", 3, "_timeToStartGame", 1f,
			"_carsPlaying", Enumerable.Range(0, 5).Select(i => new CarPhotoFinish { _minTimeCars = 2f, _maxTimeCars = 2.5f, _minTimeBetweenCars = 4f, _maxTimeBetweenCars = 4.5f }).ToArray(),
			"_car", PhotoCar.GetComponent<PhotoFinishCarController>(), "_camera", camera, "_photFinishUI", ui, "_numOfCarsInRaceMode", 3, "_flash", flash);
	}

	private static void RaceDay()
	{
		Transform canvas = Make<Transform>("RaceDayCanvas", null);
		CanvasGroup start = Make<CanvasGroup>("ChallengeStart", canvas);
		CanvasGroup resultsScreen = Screen("RaceDayResults", canvas);
		TwitterPopup = Hidden(Make<PostTwitterPopup>("TwitterPopup", resultsScreen)).gameObject;
		// Built shown and then hidden. Play.RaceDay prints whether it shows once the results
		// appear.
		CompetitionButton = Hidden(Button("EnterCompetitionButton", resultsScreen, true)).gameObject;
		UIResultsScreenRaceDay screen = Add<UIResultsScreenRaceDay>(resultsScreen, "_gameScene", GameScenes.MainMenu, "_gameName", "Race Day", "_twitterPopup", TwitterPopup);
		RowLabels = new[] { "Starting Grid", "Gear Change", "Braking Challenge", "Pit Stop", "Photo Finish" }.Select(label => Make<Text>("Label", resultsScreen, "text", label)).ToArray();
		RaceDayResultsController controller = Results<RaceDayResultsController>(resultsScreen, "_time", RowTimes = Many<Text>("Time", resultsScreen, 5), "_enterCompetitionButton", CompetitionButton);
		// Race Day has no bars or subtotals, so any left by an earlier scene are cleared.
		Bars = null;
		Subtotals = null;
		UIScreenHandlerInitGames handler = Make<UIScreenHandlerInitGames>("ScreenHandler", canvas, "_screens", new[] { Add<UIBaseScreen>(start) }, "_resultsScreen", screen);
		RaceDayPreloader preloader = Make<RaceDayPreloader>("RaceDayPreloader", null, "_gameScene", GameScenes.MainMenu);
		// This challenge order matches Play.RaceDay's list: starting grid, gear change, pit stop,
		// braking, gear change, braking, pit stop, photo finish.
		Make<IntroRaceDayGameManager>("IntroRaceDayGameManager", null, "_preloaderGame", preloader, "_introGameObject", start, "_screenHandler", handler,
			"_resultsController", controller, "_maxTimeInResults", 1f, "_challengeScenes", new[]
			{
				GameScenes.StartingGrid_Game, GameScenes.GearChange_Game, GameScenes.TyresChange_Game, GameScenes.BrakingChallenge_Game,
				GameScenes.GearChange_Game, GameScenes.BrakingChallenge_Game, GameScenes.TyresChange_Game, GameScenes.PhotoFinish_Game
			});
	}
	#endregion
}
