/*
 * Base for the menu tests: each instance sends the console into a buffer, clears static game state
 * and starts the game against a temporary save folder of its own. Helpers build player progress,
 * race history and championship standings, write them as save files before the start, then drive
 * the menu through text commands and read controls back by path. Dispose checks that the engine
 * logged no errors, restores the console and deletes the folder. Parallel runs are disabled
 * because the console and the game data are process-wide static state.
 */
using System;
using System.IO;
using System.Linq;
using GameDataItems;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the example does, in a save folder of its own, and keeps what it prints.
public abstract class MenuTest : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own folder; the "N" format
	/// writes the GUID as 32 hex digits with no hyphens.
	/// </summary>
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid().ToString("N"));
	private readonly StringWriter console = new StringWriter();
	private readonly TextWriter standardOut = Console.Out;

	protected MenuTest()
	{
		Console.SetOut(console);
		// These static fields keep their values from the previous test, so they are reset before
		// anything starts.
		RGKGameData.FromGame = false;
		RGKGameData.RuningRaceInfo = null;
	}

	protected string Output
	{
		get { return console.ToString(); }
	}

	protected RGKGameUIHelper Menu
	{
		get { return Game.Menu; }
	}

	protected void Start()
	{
		Game.Start(SaveFolder);
	}

	// Starts with the progress a player's races would have saved, and those messages dismissed.
	protected void Start(PlayerProgressData progress, params int[] dismissed)
	{
		// Set before saving so the files written below land in this test's folder and the start
		// reads them back from there.
		Application.persistentDataPath = SaveFolder;
		RGKGameData.PlayerProgress = progress;
		RGKGameData.SaveProgressData();
		RGKGameData.Messages = dismissed.Select(id => new MessagesData { ID = id, IsDismissed = true }).ToList();
		RGKGameData.SaveMessageData();
		Start();
	}

	// A player who owns the first car and has opened the first series.
	protected static PlayerProgressData Owner(long money = 100000, float damage = 0)
	{
		PlayerProgressData progress = new PlayerProgressData { PlayerMoney = money };
		progress.PlayerPurchasedCars.Add(new PlayerPurchasedCarData { CarID = 1, CarDamage = damage });
		progress.PlayerSeries.Add(new SeriesData { ID = 1, Name = "Amateur" });
		return progress;
	}

	protected static RaceHistoryData Finished(int track, int race, int pos)
	{
		// Track 102, race 1 gives a GUID ending 000000102001, series 1 and event type 0, while
		// track 101 gives event type 1. Track and race must stay below 1000 so the last group
		// keeps its twelve digits.
		return new RaceHistoryData { GUID = new Guid(string.Format("00000000-0000-0000-0000-000000{0:000}{1:000}", track, race)), SeriesID = track / 100, EventType = track % 100 == 1 ? 1 : 0, Pos = pos };
	}

	// Standings of a series' championship: the player's points first, then the rivals'.
	protected static ChampionshipProgressData Standings(int series, params int[] points)
	{
		ChampionshipProgressData standings = new ChampionshipProgressData { SeriesID = series };
		for (int i = 0; i < points.Length; i++)
		{
			standings.ChampionshipItems.Add(new ChampionshipItemData { PlayerID = i, PlayerName = i == 0 ? "Player" : "Rival " + i, PlayerTeam = "Team " + i, Points = points[i] });
		}
		return standings;
	}

	protected Material ShowcaseBody(string car)
	{
		return EngineHost.AllComponents().OfType<MeshRenderer>().Single(r => r.transform.root.name == car + "(Clone)").materials[0];
	}

	protected bool MessageShown(string title)
	{
		return Menu.m_PanelMessageBox.IsVisible && Text("PanelMessageBox/lblTitle") == title;
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Game.Execute(line);
		}
	}

	protected dfControl Control(string path)
	{
		return Game.Path(path);
	}

	protected string Text(string path)
	{
		dfControl control = Control(path);
		return control is dfLabel ? ((dfLabel)control).Text : ((dfButton)control).Text;
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Errors);
		Console.SetOut(standardOut);
		if (Directory.Exists(SaveFolder))
		{
			Directory.Delete(SaveFolder, true);
		}
	}
}
