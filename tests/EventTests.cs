/*
 * Each test builds a PlayerProgressData, mostly from Owner with race finishes and championship
 * standings added, boots the menu with it and checks what the boot or a populate command shows.
 * Progress rules run at boot: level-ups, series and car unlocks, championship trophies and the end
 * of the game each appear as a message and in the saved progress. The later tests follow the race
 * flow, from choosing an event's race button through StartRace to a return through GameLoader, and
 * read the tween lines in Output to see where each back button leads.
 */
using System.Linq;
using GameDataItems;
using UnityEngine;
using Xunit;

// Series and events, the progress rules at start, choosing and starting a race,
// coming back from it, and the back buttons.
public class EventTests : MenuTest
{
	/// <summary>
	/// These are control paths to the first race button of two event panels, and HarbourRace's
	/// panel carries 101, the same event id that Finished is given below.
	/// </summary>
	private const string HarbourRace = "EventListPanel/1-EventPanel-3-101/btnRaceButtton1";
	private const string QuarryRace = "EventListPanel/1-EventPanel-2-102/btnRaceButtton1";

	/// <summary>
	/// Three amateur races finished first, second and third against rivals on 50, 40 and 30 points,
	/// so the player's points decide the place: 20 is fourth and 45 is second.
	/// </summary>
	private static PlayerProgressData AmateurPodium(int playerPoints)
	{
		PlayerProgressData progress = Owner();
		progress.PlayerRaceHistory.AddRange(new[] { Finished(101, 1, 1), Finished(101, 2, 2), Finished(101, 3, 3) });
		progress.ChampionshipsProgress.Add(Standings(1, playerPoints, 50, 40, 30));
		return progress;
	}

	[Fact]
	public void AChampionshipListsItsRacesTrophiesPlacesAndStandings()
	{
		PlayerProgressData progress = Owner();
		// The asserts pair Finished's second argument with the race button and its third with the
		// place shown: race 1 in second place earns trophy2, race 2 in sixth shows 6, and race 3,
		// never run, hides its place label.
		progress.PlayerRaceHistory.AddRange(new[] { Finished(101, 1, 2), Finished(101, 2, 6) });
		progress.ChampionshipsProgress.Add(Standings(1, 30, 45));
		Start(progress, 1, 2);
		Run("PolutateAmateurChampionship");

		Assert.Equal("trophy2", ((dfSprite)Control(HarbourRace + "/imgTrophy")).SpriteName);
		Assert.Equal("6", Text("EventListPanel/1-EventPanel-3-101/btnRaceButtton2/lblPlace"));
		Assert.False(Control("EventListPanel/1-EventPanel-3-101/btnRaceButtton3/lblPlace").IsVisible);
		// Standings are listed highest points first, so the rival's 45 comes above the player's
		// 30.
		Assert.Equal(new[] { "1. Rival 1 (Team 1) 45", "2. Player (Team 0) 30" }, Control("pnlGrid").Controls.Select(c => ((dfLabel)c).Text));
		Assert.Equal("AMATEUR CHAMPIONSHIP STANDINGS", Text("lblEventResultsTitle"));
		Assert.True(MessageShown("Championships"));
	}

	[Fact]
	public void ANewChampionshipCanBeStartedFromItsFirstEvent()
	{
		Start(Owner(), 1, 2, 10);
		Run("PolutateAmateurChampionship");
		Assert.True(Control("pnlChampNotStarted").IsVisible);
		Assert.True(Control("btnStartNewChampionship").IsVisible);

		// The command takes the button's path, and starting moves the event list to item 1 and
		// hides the start button.
		Run("btnStartChampionship_OnClick btnStartNewChampionship");
		Assert.Equal(1, Control("EventListPanel").GetComponent<TouchSlidePanel>().activeItem);
		Assert.False(Control("btnStartNewChampionship").IsVisible);
	}

	[Fact]
	public void ALockedTrackShowsTheTrophiesItNeedsWithOrWithoutABonus()
	{
		PlayerProgressData progress = Owner();
		progress.PlayerSeries.Add(new SeriesData { ID = 2 });
		progress.PlayerSeries.Add(new SeriesData { ID = 3 });
		progress.PlayerRaceHistory.Add(Finished(201, 1, 3));
		progress.ChampionshipsProgress.Add(Standings(2, 10, 20));
		Start(progress, 1, 2, 3, 4, 8);
		Run("PolutateProAmEvents");
		// With one finish recorded in the Pro/Am series, the locked track asks for 1 more trophy
		// and offers an unlock bonus, while the Pro track below shows the same message without a
		// bonus label.
		Assert.Equal("Win 1 more trophies in this series to unlock these races", Text("1-EventPanel-1-202/pnlUnlockMessage/lblMessage"));
		Assert.Equal("Unlock bonus: FT$5000", Text("1-EventPanel-1-202/pnlUnlockMessage/lblBonus"));
		Assert.False(Control("1-EventPanel-1-202/btnRaceButtton1").IsVisible);

		Run("btnBackFromEventPanel", "PolutateProEvents");
		Assert.StartsWith("Win 1 more trophies in this series", Text("1-EventPanel-1-302/pnlUnlockMessage/lblMessage"));
		Assert.False(Control("1-EventPanel-1-302/pnlUnlockMessage/lblBonus").IsVisible);
	}

	[Fact]
	public void AnUnlockedTrackShowsItsRacesAndItsUnlockMessageOnce()
	{
		PlayerProgressData progress = Owner();
		progress.PlayerSeries.Add(new SeriesData { ID = 3 });
		progress.PlayerRaceHistory.Add(Finished(301, 1, 1));
		progress.PlayerRaceHistory.Add(Finished(302, 1, 2));
		progress.ChampionshipsProgress.Add(Standings(3, 10, 20));
		Start(progress, 1, 2, 4, 6);
		Run("PolutateProEvents");

		Assert.False(Control("1-EventPanel-1-302/pnlUnlockMessage").IsVisible);
		Assert.Equal("trophy2", ((dfSprite)Control("1-EventPanel-1-302/imgTrophy")).SpriteName);
		Assert.True(MessageShown("New Events Unlocked"));
		// After OK, populating the series again must not bring the unlock message back.
		Run("btnMessageBoxOkClick", "btnBackFromEventPanel", "PolutateProEvents");
		Assert.False(Menu.m_PanelMessageBox.IsVisible);
	}

	[Fact]
	public void LevelUpShowsItsMessageOnce()
	{
		PlayerProgressData progress = Owner();
		// An XP of 6500 gives level 2 at boot, where 3100 in CarTests gives level 1, and the
		// second boot shows no box, so the level-up is announced only once.
		progress.PlayerXP = 6500;
		Start(progress, 1, 2);
		Assert.Equal("You reached level 2.", Text("PanelMessageBox/lblMessage"));
		Assert.Equal(2, RGKGameData.PlayerProgress.PlayerLevel);

		Start();
		Assert.False(Menu.m_PanelMessageBox.IsVisible);
	}

	[Fact]
	public void OnlyATopThreeChampionshipOpensTheNextSeries()
	{
		// At 20 points the player is fourth, so series 2 stays closed and no trophy shows; at 45
		// they are second, which opens Pro/Am and shows trophy2.
		Start(AmateurPodium(20), 1, 2);
		Assert.DoesNotContain(RGKGameData.PlayerProgress.PlayerSeries, s => s.ID == 2);
		Assert.False(Control("pnlAmateur/pnlChampWon").IsVisible);

		Start(AmateurPodium(45), 1, 2);
		Assert.True(MessageShown("Pro/Am Series Unlocked"));
		Assert.Equal("trophy2", ((dfSprite)Control("pnlAmateur/imgTrophyWon")).SpriteName);
		Assert.True(Control("pnlProAmChampionship").IsVisible);
		Assert.False(Control("pnlProAm/pnlLocked").IsVisible);
	}

	[Fact]
	public void ACarUnlocksWithItsLevelAndSeries()
	{
		PlayerProgressData progress = Owner();
		progress.PlayerLevel = 2;
		progress.PlayerXP = 6000;
		// Level 2 on its own unlocks nothing: car 3 unlocks only after series 2 is added and the
		// menu is booted again.
		Start(progress, 1, 2);
		Assert.Empty(RGKGameData.PlayerProgress.PlayerUnlockedCars);

		progress.PlayerSeries.Add(new SeriesData { ID = 2 });
		Start(progress, 1, 2, 3);
		Assert.True(MessageShown("New Car Unlocked"));
		Assert.Equal(3, RGKGameData.PlayerProgress.PlayerUnlockedCars.Single().CarID);
		Start();
		// After the reboot the unlocked car's panel loses its lock image, while the next car keeps
		// it.
		Assert.False(Control("SlidePanelCarSelect/2-CarPanel-3-Corsa-Nova GT/imgLocked").IsVisible);
		Assert.True(Control("SlidePanelCarSelect/3-CarPanel-4-Falco-Veloce/imgLocked").IsVisible);
	}

	[Fact]
	public void WinningTheProSeriesFinishesTheGame()
	{
		PlayerProgressData progress = Owner();
		progress.PlayerSeries.Add(new SeriesData { ID = 3 });
		progress.PlayerRaceHistory.Add(Finished(301, 1, 1));
		// Leading the Pro championship 25 to 18 ends the game with trophy1, the Champion! message
		// and the GameOver sound.
		progress.ChampionshipsProgress.Add(Standings(3, 25, 18));
		Start(progress, 1, 2, 4);

		Assert.True(MessageShown("Champion!"));
		Assert.Equal("trophy1", ((dfSprite)Control("pnlPro/imgTrophyWon")).SpriteName);
		Assert.Contains("[sound] playing GameOver", Output);
	}

	[Fact]
	public void ARaceChosenFillsTheUpcomingRaceAndStartRaceLoadsItsScene()
	{
		Start(Owner(), 1, 2);
		Run("PolutateAmateurEvents", "btnRaceSelected " + QuarryRace);

		Assert.True(MessageShown("Time Knockout"));
		Assert.Equal(new[] { "0-CarPanel-1-Vireo-Sprint" }, Control("SlidePanelCarSelect").Controls.Select(c => c.name));
		Assert.Equal("3", Text("lblUpcomingLaps"));
		Assert.Equal("Time Knockout", Text("lblUpcomingRaceType"));
		Assert.Equal("Quarry", Text("lblUpcomingTrackName"));
		Assert.True(Control("imgUpcomingMapFull").IsVisible);
		Assert.False(Control("btnContinue").IsVisible);

		Run("StartRace");
		RunningRaceData race = RGKGameData.RuningRaceInfo;
		Assert.Equal(RacingGameKit.RaceTypeEnum.TimeKO, race.RaceTypeEnum);
		Assert.Equal("Amateur Series", race.SeriesName);
		Assert.Equal(0, race.PlayerCar);
		Assert.Equal("Quarry", Menu.RunningRaceLocation);
		// The scene cannot be loaded here, so the failed attempt in Output is what shows that the
		// scene name is Track_ followed by the track name.
		Assert.Contains("Scene 'Track_Quarry' couldn't be loaded", Output);
	}

	[Fact]
	public void BackFromARaceOpensItsEventList()
	{
		Start(Owner(), 1, 2, 10, 12);
		Run("PolutateAmateurChampionship", "btnRaceSelected " + HarbourRace);
		// Setting FromGame before reloading GameLoader acts as a return from a race, which should
		// reopen the chosen event list at item 1 with the level scenery and no starting panel.
		RGKGameData.FromGame = true;
		Run("Application.LoadLevel GameLoader");

		Assert.Equal(1, Control("EventListPanel").GetComponent<TouchSlidePanel>().activeItem);
		Assert.NotNull(Control(HarbourRace));
		Assert.True(GameObject.Find("InHouse_level") != null);
		Assert.False(Control("Panel1Starting").IsVisible);
	}

	[Fact]
	public void BackButtonsReturnToWhereThePlayerCameFrom()
	{
		Start(Owner(), 1, 2, 10, 12);
		Run("PolutateAmateurChampionship", "btnRaceSelected " + HarbourRace, "btnBackFromCarPanelClick");
		// The last tween line in Output shows which panel a back button brought up.
		Assert.EndsWith("(tween Show: panel3StageSelect)", Output.Trim());
		Run("btnBackFromEventPanel");
		Assert.EndsWith("(tween Show: Panel2LevelSelect)", Output.Trim());
		Assert.NotNull(GameObject.Find("InHouse_Main"));
		Assert.Null(GameObject.Find("InHouse_level"));
		// Coming from the first-car purchase, back leads to level select rather than to an event
		// list.
		Run("btnPurchaseFirstCarClick", "btnBackFromCarPanelClick");
		Assert.EndsWith("(tween Show: Panel2LevelSelect)", Output.Trim());
	}
}
