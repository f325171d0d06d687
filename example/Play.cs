using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using wellevio.ui;
using Object = UnityEngine.Object;

/// <summary>
/// The player's part: runs the frames, looks at the screen and taps at the times given, each
/// relative to the cue a player reacts to. A script yields once a frame; a yielded script runs
/// inside it.
/// </summary>
public static class Play
{
	#region RUNNING
	/// <summary>
	/// On a results screen: share the score on Facebook and Twitter, enter the competition, play
	/// the practice game again.
	/// </summary>
	public static bool ShareResults, EnterCompetition, PlayAgain;

	public static void Run(IEnumerator script)
	{
		Stack<IEnumerator> scripts = new Stack<IEnumerator>();
		scripts.Push(script);
		while (scripts.Count > 0)
		{
			if (!scripts.Peek().MoveNext())
			{
				scripts.Pop();
			}
			else if (scripts.Peek().Current is IEnumerator inner)
			{
				scripts.Push(inner);
			}
			else
			{
				Engine.Frame();
				Show.Frame();
			}
		}
	}

	public static IEnumerator Until(Func<bool> condition, string what, float seconds = 120f)
	{
		for (float waited = 0; !condition(); waited += Engine.Step)
		{
			if (waited > seconds)
			{
				throw new TimeoutException("waited " + seconds + " s for " + what);
			}
			yield return null;
		}
	}

	public static IEnumerator Wait(float seconds)
	{
		for (float waited = 0; waited < seconds - 1e-4f; waited += Engine.Step)
		{
			yield return null;
		}
	}

	/// <summary>
	/// A tap on a button reaches it only while it takes taps, as the UI's raycast does.
	/// </summary>
	public static void Tap(GameObject button, Action wired, string what)
	{
		CanvasGroup group = button.GetComponent<CanvasGroup>();
		if (button.activeInHierarchy && (group == null || group.blocksRaycasts))
		{
			Show.Line("tap " + what);
			Engine.Press(wired);
		}
		else
		{
			Show.Line("tap " + what + " missed: " + button.name + " takes no taps now");
		}
	}

	private static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	private static float Seconds(string input)
	{
		return float.Parse(input, CultureInfo.InvariantCulture);
	}
	#endregion

	#region LAUNCH AND MENU
	/// <summary>
	/// The first scene up to the main menu, what was saved, and the competition's popup if open.
	/// </summary>
	public static void Launch()
	{
		OpenMenu();
		Show.Line("main menu opened");
		Show.Menu();
		FullGameManager manager = SingletonGameObject<FullGameManager>.instance;
		Show.Line("competition " + (manager.IsCompetitionAvailable ? "open" : "closed"));
		Show.Line("saved id " + Show.Save().GetStringVariable(manager.NAME_UNIQUE_ID));
		Show.Progress();
		EnterCompetitionPopup popup = Find<EnterCompetitionPopup>();
		if (popup)
		{
			GraphicRaycaster menu = Scenes.MenuHandler.transform.parent.GetComponent<GraphicRaycaster>();
			Show.Line("popup: " + popup.gameObject.GetComponentInChildren<Text>().text + "; menu takes taps: " + menu.enabled);
			Tap(popup.gameObject, popup.Enter, "Enter");
			Run(Wait(0.1f));
			Show.Line("menu takes taps: " + menu.enabled);
		}
		Run(Wait(1f));
		Show.Unwatch();
	}

	/// <summary>
	/// The splash's logos faded in and out, then the main menu.
	/// </summary>
	public static void OpenMenu()
	{
		Engine.LoadScene((int)GameScenes.LogoSplash);
		CanvasGroup[] logos = Scenes.Logos;
		Show.Watch(() => string.Join(", ", logos.Select(l => l.name + (l.alpha <= 0 ? " hidden" : l.alpha >= 1 ? " shown" : " fading"))));
		Run(Until(() => Application.loadedLevel == (int)GameScenes.MainMenu, "the main menu"));
		Show.Unwatch();
		CanvasGroup white = Scenes.WhiteFade;
		Show.Watch(() => white.gameObject.activeSelf ? "white fade " + (white.alpha >= 1 ? "shown" : white.alpha <= 0 ? "gone" : "fading") : null);
		Run(Wait(0.1f));
	}

	/// <summary>
	/// A menu button: it switches the screen and moves the camera to that screen's spline.
	/// </summary>
	public static void Menu(string screen)
	{
		Show.Line("tap " + screen);
		Engine.Press(() =>
		{
			Scenes.MenuHandler.SwitchToScreen(screen);
			Scenes.MenuController.GoToMenu(screen);
		});
		Run(Wait(1f));
		Show.Menu();
	}

	public static void Stats()
	{
		Menu("Stats");
		UIStatsScreen stats = (UIStatsScreen)Scenes.MenuScreens[2];
		Show.StatsTab();
		for (int i = 0; i < 6; i++)
		{
			Show.Line("tap next");
			Engine.Press(stats.NextState);
			Show.StatsTab();
		}
		Show.Line("tap previous");
		Engine.Press(stats.LastState);
		Show.StatsTab();
	}

	public static void Settings()
	{
		Menu("Settings");
		UISettingsScreen settings = (UISettingsScreen)Scenes.MenuScreens[3];
		for (int i = 0; i < 2; i++)
		{
			Show.Line("tap sound");
			Engine.Press(settings.PauseSound);
			Show.Line("sound events paused: " + string.Join(", ", FMOD_StudioSystem.instance.events.Where(e => e.paused).Select(e => e.path).DefaultIfEmpty("none")));
		}
		Show.Line("tap delete progress");
		Engine.Press(settings.DeleteData);
		Show.Line("popup shown: " + Scenes.DeletePopup.gameObject.activeSelf);
		Tap(Scenes.DeletePopup.gameObject, Scenes.DeletePopup.Enter, "Enter");
		Show.Line("popup shown: " + Scenes.DeletePopup.gameObject.activeSelf);
		Stats();
		Menu("HighScores");
		Show.Line("tap high scores");
		Engine.Press(Scenes.MenuHandler.OpenHighScores);
	}
	#endregion

	#region PRACTICE
	private static readonly Dictionary<string, GameScenes> INTROS = new Dictionary<string, GameScenes>
	{
		{ "startinggrid", GameScenes.StartingGrid_Intro }, { "gearchange", GameScenes.GearChange_Intro }, { "braking", GameScenes.BrakingChallenge_Intro },
		{ "pitstop", GameScenes.TyresChange_Intro }, { "photofinish", GameScenes.PhotoFinish_Intro }
	};

	public static bool IsGame(string name)
	{
		return INTROS.ContainsKey(name);
	}

	/// <summary>
	/// From the menu's Practice screen through the loading scene and the game's intro into the game,
	/// and again from its results if asked, then Back to the menu.
	/// </summary>
	public static void Practice(string game, string[] inputs)
	{
		Menu("Practice");
		Show.Line("tap " + game);
		Engine.Press(() => ((UIPracticeScreen)Scenes.MenuScreens[1]).GoToGame((int)INTROS[game]));
		Load(game);
		Intro(game, inputs, true);
		if (PlayAgain)
		{
			ResultsButton("play again", () => Find<IntroGamePreloader>().GoToGame((int)INTROS[game]));
			Load(game);
			Intro(game, inputs, false);
		}
		Back();
	}

	/// <summary>
	/// The loading scene with its turning second hand, until the game's intro opens.
	/// </summary>
	private static void Load(string game)
	{
		Run(Until(() => Application.loadedLevel == (int)GameScenes.Loading, "the loading scene"));
		Show.Line("loading scene opened");
		RectTransform hand = Scenes.SecondHand;
		Show.Watch(() => "second hand at " + (Math.Round(hand.localEulerAngles.z / 90) * 90 + 0.0).ToString(CultureInfo.InvariantCulture) + " degrees");
		Run(Until(() => Application.loadedLevel == (int)INTROS[game], "the intro"));
		Show.Unwatch();
	}

	/// <summary>
	/// A results screen's button; the pit stop's buttons also stop its sound, which goes on in
	/// practice.
	/// </summary>
	private static void ResultsButton(string what, Action wired)
	{
		Show.Line("tap " + what);
		IntroTyreChangeGameManager pitStop = Find<IntroTyreChangeGameManager>();
		Engine.Press(() =>
		{
			if (pitStop)
			{
				pitStop.StopSound();
			}
			wired();
		});
	}

	/// <summary>
	/// The results screen's Back button, to the main menu.
	/// </summary>
	private static void Back()
	{
		ResultsButton("back", Find<UIResultsScreenBase>().GoToMainMenu);
		Run(Until(() => Application.loadedLevel == (int)GameScenes.MainMenu, "the main menu"));
		Run(Wait(0.5f));
		Show.Line("main menu opened");
		Show.Menu();
	}

	/// <summary>
	/// A game played from its intro scene, opened first.
	/// </summary>
	public static void Game(string game, string[] inputs)
	{
		Engine.LoadScene((int)INTROS[game]);
		Intro(game, inputs, false);
	}

	private static void Intro(string game, string[] inputs, bool tutorial)
	{
		Show.Line("intro " + game + " opened");
		Run(Wait(1f));
		for (int page = tutorial ? 1 : 3; page < 3; page++)
		{
			Show.Line("tap tutorial page " + (page + 1));
			Engine.Press(Scenes.PageButtons[page].CentreTutorial);
			Run(Wait(0.5f));
			Show.Line("tutorial: " + Scenes.TutorialPages[0].current + ", dots " + string.Join(" ", Scenes.TutorialDots.Select(d => d.sprite == null ? "?" : d.sprite.name)));
		}
		Show.Line("tap Start");
		Engine.Press(Find<IntroGameManagerBase>().StartGame);
		Run(Until(() => Scenes.Manager && Scenes.Manager.gameObject.activeInHierarchy, "the game"));
		Show.Line("game " + game + " started");
		Run(Script(game, inputs));
		Run(Until(() => Scenes.Total.gameObject.activeInHierarchy && Scenes.Total.text.Length > 0, "the results"));
		Show.Unwatch();
		Show.Results();
		Show.Saved(new Dictionary<string, string>
		{
			{ "startinggrid", "StartingGrid" }, { "gearchange", "GearChange" }, { "braking", "BrakingChallenge" }, { "pitstop", "Pitstop" }, { "photofinish", "PhotoFinish" }
		}[game]);
		Share();
	}

	/// <summary>
	/// The results screen's Facebook and Twitter buttons, then the Twitter popup's OK.
	/// </summary>
	private static void Share()
	{
		if (!ShareResults)
		{
			return;
		}
		UIResultsScreenBase screen = Find<UIResultsScreenBase>();
		Show.Line("tap Facebook");
		Engine.Press(screen.GoToFacebook);
		Show.Line("tap Twitter");
		Engine.Press(screen.GoToTwitter);
		Run(Wait(0.5f));
		Show.Line("Twitter popup " + (Scenes.TwitterPopup.activeSelf ? "shown" : "not shown"));
		if (Scenes.TwitterPopup.activeSelf)
		{
			Tap(Scenes.TwitterPopup, Scenes.TwitterPopup.GetComponent<PostTwitterPopup>().Enter, "OK");
		}
	}

	/// <summary>
	/// The Race Day button, then the eight challenges with their inputs in order, the results and
	/// Back to the main menu.
	/// </summary>
	public static void RaceDay(string[] inputs)
	{
		Menu("MainMenu");
		Show.Line("tap Race Day (button alpha " + Scenes.RaceDayButton.GetComponent<CanvasGroup>().alpha.ToString(CultureInfo.InvariantCulture) + ")");
		Engine.Press(Scenes.RaceDayButton.onClick.Invoke);
		if (Scenes.RaceDayPopup.activeSelf)
		{
			Show.Line("popup: " + Scenes.RaceDayPopup.GetComponent<Text>().text);
			return;
		}
		Run(Until(() => Application.loadedLevel == (int)GameScenes.RaceDay, "the race day"));
		string[] games = { "startinggrid", "gearchange", "pitstop", "braking", "gearchange", "braking", "pitstop", "photofinish" };
		int[] counts = { 1, 5, 2, 2, 3, 2, 2, 3 };
		for (int challenge = 0, next = 0; challenge < games.Length; next += counts[challenge++])
		{
			IntroRaceDayGameManager manager = IntroRaceDayGameManager.Instance;
			Run(Wait(1f));
			Show.Line("tap Start: " + manager.ActualGameRaceState);
			Engine.Press(manager.StartGame);
			Run(Until(() => Scenes.Manager && Scenes.Manager.gameObject.activeInHierarchy, "the challenge"));
			Run(Script(games[challenge], inputs.Skip(next).Take(counts[challenge]).ToArray()));
			bool last = challenge == games.Length - 1;
			Run(Until(() => last ? Scenes.Total.gameObject.activeInHierarchy && Scenes.Total.text.Length > 0 : IntroRaceDayGameManager.Instance != manager, "the challenge's end"));
			Show.Unwatch();
		}
		Show.Results();
		Show.Saved("RaceDay");
		Show.Line("competition button " + (Scenes.CompetitionButton.activeSelf ? "shown" : "not shown"));
		Share();
		if (EnterCompetition)
		{
			Tap(Scenes.CompetitionButton, Find<RaceDayResultsController>().EnterCompetition, "Enter competition");
		}
		Back();
	}

	private static IEnumerator Script(string game, string[] inputs)
	{
		switch (game)
		{
			case "startinggrid":
				return StartingGrid(inputs);
			case "gearchange":
				return GearChange(inputs);
			case "braking":
				return Braking(inputs);
			case "pitstop":
				return PitStop(inputs);
			default:
				return PhotoFinish(inputs);
		}
	}
	#endregion

	#region GAMES
	/// <summary>
	/// Per attempt: seconds after lights out, "jump" (a tap after the fifth red light, before lights
	/// out) or "-" (no tap).
	/// </summary>
	public static IEnumerator StartingGrid(string[] taps)
	{
		GameObject[] lights = Scenes.RedLights;
		GameObject arrows = Scenes.Arrows, button = Scenes.GameButton;
		GamesManagerBase manager = Scenes.Manager;
		TimeManager timer = Scenes.Timer;
		Show.Watch(() => lights.Count(l => l.activeSelf) > 0 ? lights.Count(l => l.activeSelf) + " red" : arrows.activeSelf ? "lights out" : null);
		foreach (string tap in taps)
		{
			yield return Until(() => timer.IsTimerStarted(), "the lights");
			if (tap == "jump")
			{
				yield return Until(() => lights[4].activeSelf, "the fifth light");
				yield return Wait(0.1f);
				Tap(button, manager.PressedRaceButton, "before lights out");
			}
			else if (tap != "-")
			{
				yield return Until(() => arrows.activeSelf, "lights out");
				yield return Wait(Seconds(tap));
				Tap(button, manager.PressedRaceButton, tap + " s after lights out");
			}
			yield return Until(() => !timer.IsTimerStarted(), "the attempt's time");
		}
	}

	private static int Gear()
	{
		return Array.FindIndex(Scenes.GearsOn, g => g.activeSelf);
	}

	/// <summary>
	/// Per shift: seconds after the blue light (negative: before it) or "-" (the game shifts by
	/// itself after its limit). The blue light comes the gear's seconds after the gear began.
	/// </summary>
	public static IEnumerator GearChange(string[] taps)
	{
		GameObject[] lights = Scenes.GearLights;
		GameObject blue = lights[2], button = Scenes.GameButton;
		GamesManagerBase manager = Scenes.Manager;
		SpriteRenderer[] preLights = Scenes.PreLights;
		Show.Watch(() => "gear " + (Gear() + 1) + " pre-lights " + preLights.Count(l => l.color.g == 1) + ", lights: "
			+ string.Join(" ", new[] { "green", "red", "blue" }.Where((light, i) => lights[i].activeSelf).DefaultIfEmpty("off")));
		yield return Until(() => Scenes.Timer.IsTimerStarted(), "the start");
		foreach (string tap in taps)
		{
			int gear = Gear();
			if (tap == "-")
			{
				yield return Until(() => Gear() != gear, "the shift by itself");
				continue;
			}
			float seconds = Seconds(tap);
			yield return seconds >= 0 ? Until(() => blue.activeSelf, "the blue light") : Wait(Scenes.GearSeconds[gear] + seconds);
			yield return Wait(Math.Max(0, seconds));
			Tap(button, manager.PressedRaceButton, tap + " s from the blue light");
		}
	}

	/// <summary>
	/// Seconds until the car's front reaches the collider (negative: since it did), at its speed.
	/// </summary>
	private static float SecondsTo(BoxCollider target)
	{
		BoxCollider car = Scenes.BrakingCar.GetComponent<BoxCollider>();
		float gap = target.transform.position.z + target.center.z - target.size.z / 2 - (car.transform.position.z + car.center.z + car.size.z / 2);
		return gap / Scenes.BrakingCar.Speed;
	}

	/// <summary>
	/// Per curve two inputs: the press relative to entering the braking zone and the release
	/// relative to leaving it (negative: before), or "-" "-" (the game presses at the finish).
	/// </summary>
	public static IEnumerator Braking(string[] inputs)
	{
		BrakingZoneGameManager manager = (BrakingZoneGameManager)Scenes.Manager;
		RoadLevel last = null;
		for (int i = 0; i + 1 < inputs.Length; i += 2)
		{
			RoadLevel road = null;
			yield return Until(() => (road = Scenes.Roads.FirstOrDefault(r => r.gameObject.activeSelf && r != last && Scenes.BrakingCar.Spline == r.SplineCar)) != null, "the next curve");
			last = road;
			if (inputs[i] == "-")
			{
				continue;
			}
			BoxCollider[] zone = road.GetComponentsInChildren<BoxCollider>().Where(c => c.gameObject.layer != 10).OrderBy(c => c.gameObject.layer).ToArray();
			float press = Seconds(inputs[i]), release = Seconds(inputs[i + 1]);
			yield return Until(() => SecondsTo(zone[0]) <= -press, "the press");
			Tap(Scenes.GameButton, manager.PressedRaceButton, "brake " + inputs[i] + " s from the zone");
			yield return Until(() => SecondsTo(zone[1]) <= -release, "the release");
			Show.Line("release brake " + inputs[i + 1] + " s from the zone's end");
			Engine.Press(manager.ReleasedRaceButton);
		}
	}

	/// <summary>
	/// Per press: seconds after the gauge reaches 75% (negative: before) or "-" (it runs out). The
	/// gauge fills from 3% to 97% along easeInQuint, so 75% comes at (0.72 / 0.94)^(1/5) of its time.
	/// </summary>
	public static IEnumerator PitStop(string[] taps)
	{
		GameObject shown = Scenes.GaugeShown, button = Scenes.GameButton;
		Image gauge = Scenes.Gauge;
		GamesManagerBase manager = Scenes.Manager;
		TimeManager timer = Scenes.Timer;
		float seconds = 2f, perfect = seconds * (float)Math.Pow(0.72 / 0.94, 0.2);
		foreach (string tap in taps)
		{
			yield return Until(() => !shown.activeSelf, "the gauge to go");
			yield return Until(() => shown.activeSelf, "the gauge");
			if (tap == "-")
			{
				continue;
			}
			float offset = Seconds(tap);
			if (offset < 0)
			{
				yield return Until(() => perfect - seconds * (float)Math.Pow(Math.Max(0, gauge.fillAmount - 0.03) / 0.94, 0.2) <= -offset, "the press");
			}
			else
			{
				yield return Until(() => timer.IsTimerStarted(), "75%");
				yield return Wait(offset);
			}
			Tap(button, manager.PressedRaceButton, tap + " s from 75%");
		}
	}

	/// <summary>
	/// Per car: seconds after it crosses the line (negative: before) or "-" (no snap).
	/// </summary>
	public static IEnumerator PhotoFinish(string[] taps)
	{
		CanvasGroup button = Scenes.GameButton.GetComponent<CanvasGroup>();
		GamesManagerBase manager = Scenes.Manager;
		Transform car = Scenes.PhotoCar, line = Scenes.PhotoLine;
		GameObject[] icons = Scenes.MiniMapCars;
		Show.Watch(() => "minimap: " + string.Join(", ", icons.Select(i => i.activeSelf ? i.name + " at " + i.transform.localPosition.x.ToString("0", CultureInfo.InvariantCulture) : i.name + " off")));
		foreach (string tap in taps)
		{
			yield return Until(() => button.blocksRaycasts, "the next car");
			if (tap == "-")
			{
				yield return Until(() => !button.blocksRaycasts, "the car to go");
				continue;
			}
			float z = car.position.z;
			yield return null;
			float speed = (car.position.z - z) / Engine.Step, snap = Seconds(tap);
			yield return Until(() => (line.position.z - 0.1f - (car.position.z + 1f)) / speed <= -snap, "the snap");
			Tap(button.gameObject, manager.PressedRaceButton, "snap " + tap + " s from the line");
		}
	}
	#endregion
}
