/*
 * Parses the command line into a job, its inputs and the --share, --compete and --again flags. It
 * then either serves the competition server until the process ends, or registers the scenes and
 * drives Play through the job, returning 1 when Engine recorded errors.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game headless, as the Unity player would, and plays the job named on the command
/// line. The save goes to PERSISTENT_DATA_PATH; HTTP_PROXY points the game at a competition server.
/// </summary>
public static class Program
{
	private const string USAGE = @"usage: dotnet run --project example -- <job> [inputs]
  launch                        the splash, the main menu and the saved defaults
  menu <screen>...              switch menu screens: MainMenu, Practice, Stats, Settings, HighScores
  practice <game> <inputs>...   from the Practice screen into a game and back; --again: once more from its results
  startinggrid <x5>             seconds after lights out, jump, or - (no tap)
  gearchange <x7>               seconds from the blue light (negative: early), or -
  braking <x10>                 per curve: press from the zone's entry, release from its exit, or - -
  pitstop <x6>                  per REMOVE and ATTACH: seconds from 75% (negative: early), or -
  photofinish <x5>              seconds from the car crossing the line (negative: before), or -
  raceday <x20>                 the eight challenges' inputs in order: 1, 5, 2, 2, 3, 2, 2, 3
  stats                         the stats tabs
  settings                      sound off and on, delete progress, high scores
  server <answer file> <port>   the competition server stand-in
Options after the inputs of a game: --share (Facebook and Twitter), --compete (race day).";

	public static int Main(string[] args)
	{
		// Numbers are printed and parsed with a point as the decimal separator whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string job = args.Length > 0 ? args[0] : string.Empty;
		// Options may stand anywhere after the job. Only arguments that start with two dashes are
		// dropped, so a negative time such as -0.1 or a lone - stays an input.
		string[] inputs = args.Skip(1).Where(a => !a.StartsWith("--")).ToArray();
		if (job == "server")
		{
			// The answer file and the port are the first two inputs. The sleep never returns, so
			// this job serves until the process is stopped and never reaches the game code below.
			using (CompetitionServer server = new CompetitionServer(inputs[0], int.Parse(inputs[1])))
			{
				Console.WriteLine("competition server on port " + server.Port + " answering " + inputs[0]);
				System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			}
		}
		// Scenes must be registered before Play loads any scene by its number.
		Scenes.Register();
		Show.Hook();
		// The flags are read from every argument, so their position among the inputs does not
		// matter.
		Play.ShareResults = args.Contains("--share");
		Play.EnterCompetition = args.Contains("--compete");
		Play.PlayAgain = args.Contains("--again");
		// Every menu job launches first, because Launch is what brings the run from the splash to
		// the main menu.
		switch (job)
		{
			case "launch":
				Play.Launch();
				break;
			case "menu":
				Play.Launch();
				foreach (string screen in inputs)
				{
					Play.Menu(screen);
				}
				break;
			case "practice":
				Play.Launch();
				Play.Practice(inputs[0], inputs.Skip(1).ToArray());
				break;
			case "stats":
				Play.Launch();
				Play.Stats();
				break;
			case "raceday":
				Play.Launch();
				Play.RaceDay(inputs);
				break;
			case "settings":
				Play.Launch();
				Play.Settings();
				break;
			default:
				if (!Play.IsGame(job))
				{
					Console.WriteLine(USAGE);
					// An empty job prints the usage and exits 0; an unknown job exits 2.
					return job.Length == 0 ? 0 : 2;
				}
				Play.Game(job, inputs);
				break;
		}
		Engine.Quit();
		return Engine.Errors.Count == 0 ? 0 : 1;
	}
}
