/*
 * Each test boots the menu from a PlayerProgressData, or with none for a new player, then passes
 * named commands to Run, which issues them in the order given. It then checks controls, label
 * texts, the message box, the saved progress and the captured Output. Calling Start again with no
 * arguments boots a second time, so the checks after it read the progress that the reboot still
 * holds rather than the live menu. The money figures link the tests: a FT$25000 welcome bonus, a
 * first car at FT$20,000 and a second at FT$45,000.
 */
using System;
using System.IO;
using System.Linq;
using GameDataItems;
using UnityEngine;
using Xunit;

// Boot, a new player's start, the message box, the first car, browsing, buying,
// repairing and painting cars.
public class CarTests : MenuTest
{
	[Fact]
	public void BootTurnsOnImmersiveModeAndLoadsTheMenu()
	{
		Start();

		Assert.Contains("immersive mode on", Output);
		Assert.NotNull(Menu);
		Assert.Null(EngineHost.Find<RGKAndroidDataLoader>());
	}

	[Fact]
	public void ANewPlayerGetsTheWelcomeBonusHelpButtonSettingsAndHiddenBanners()
	{
		Start();

		Assert.True(MessageShown("Welcome!"));
		// The bonus label shows the amount without a thousands separator, unlike the car prices on
		// the purchase button.
		Assert.Equal("FT$25000", Text("PanelMessageBox/lblBonus"));
		Assert.True(Control("btnHelp").IsVisible);
		Assert.True(File.Exists(Path.Combine(SaveFolder, "AppSettings.xml")));
		Assert.False(RGKGameData.AppSettings.NoAdsPurchased);
		// Two banners are registered at boot, and the predicate checks that none of them is on
		// screen.
		Assert.Equal(2, RGKBannerManager.registerdBanners.Count);
		Assert.DoesNotContain(RGKBannerManager.registerdBanners.Values, b => b.IsOnScreen);
	}

	[Fact]
	public void OkOnWelcomePaysTheBonusAndOpensTheCarListToPurchase()
	{
		Start();
		Run("btnMessageBoxOkClick");

		Assert.False(Menu.m_PanelMessageBox.IsVisible);
		Assert.Equal(25000, Menu.PlayerMoney);
		Assert.Equal("Purchase Car", Text("Panel4CarSelect/_lblMainTitle"));
		Assert.True(Control("btnContinue").IsVisible);
		Assert.False(Control("btnRace").IsVisible);
		Assert.False(Control("pnlUpcoming").IsVisible);
		// The second boot checks what the save kept: the welcome is not offered again and the paid
		// bonus is still in the player's progress.
		Start();
		Assert.False(MessageShown("Welcome!"));
		Assert.Equal(25000, RGKGameData.PlayerProgress.PlayerMoney);
	}

	[Fact]
	public void SystemMessagesQueueAndShowOneAtATime()
	{
		PlayerProgressData progress = Owner();
		progress.PlayerXP = 3100;
		progress.PlayerRaceHistory.AddRange(new[] { Finished(101, 1, 1), Finished(101, 2, 1), Finished(101, 3, 1) });
		progress.ChampionshipsProgress.Add(Standings(1, 75, 20));
		Start(progress, 1, 2);

		// An XP of 3100 is expected to reach level 1, and the level-up message comes before the
		// series unlock, each waiting for the OK on the one before.
		Assert.True(MessageShown("Level Up!"));
		Assert.Equal("You reached level 1.", Text("PanelMessageBox/lblMessage"));
		Run("btnMessageBoxOkClick");
		Assert.True(MessageShown("Pro/Am Series Unlocked"));
		Run("btnMessageBoxOkClick");
		Assert.False(Menu.m_PanelMessageBox.IsVisible);
		Assert.Equal(110000, Menu.PlayerMoney);
	}

	[Fact]
	public void NoClosesAConfirmBoxWithoutItsAction()
	{
		Start();
		// OK dismisses the welcome first, so the purchase command that follows is what opens the
		// confirmation.
		Run("btnMessageBoxOkClick", "btnPurchaseCarClick");
		Assert.Equal("Are you sure?", Text("PanelMessageBox/lblTitle"));
		Run("btnMessageBoxNoClick");

		Assert.False(Menu.m_PanelMessageBox.IsVisible);
		Assert.Empty(RGKGameData.PlayerProgress.PlayerPurchasedCars);
	}

	[Fact]
	public void BrowsingChangesTheCarItsPriceAndTheShowcase()
	{
		Start();
		// Next moves from the first car (FT$20,000) to the second (FT$45,000), and the first car's
		// showcase clone must no longer be among the host's components.
		Run("btnMessageBoxOkClick", "OnNexCarButtonClicked");

		Assert.Equal("FT$45,000", Text("btnPurchaseCar"));
		Assert.NotNull(ShowcaseBody("Car2"));
		Assert.DoesNotContain(EngineHost.AllComponents(), c => c.name == "Car1(Clone)");
		Run("OnPrevCarButtonClicked");
		Assert.Equal("FT$20,000", Text("btnPurchaseCar"));
	}

	[Fact]
	public void AnOwnedDamagedCarShowsItsOptionsDamageAndRepairCost()
	{
		Start(Owner(damage: 0.25f), 1, 2);

		Assert.False(Control("pnlCarPurchase").IsVisible);
		Assert.True(Control("pnlCarOwnedOptions").IsVisible);
		// A damage of 0.25 is shown as a percentage with one decimal after a leading %, so it
		// reads %25.0, and the same fraction goes unchanged into the showcase material's _Damage.
		Assert.Equal("Damage %25.0", Text("lblDamageStatus"));
		Assert.Equal("Repair - FT$500", Text("btnRepair"));
		Assert.Equal(0.25f, ShowcaseBody("Car1").GetFloat("_Damage"));
	}

	[Fact]
	public void PurchaseAsksForEnoughMoneyAndTheCarsLevel()
	{
		Start(new PlayerProgressData { PlayerMoney = 10000 }, 1);
		// With 10000 against the first car's FT$20,000, the purchase is refused for lack of money.
		Run("btnPurchaseFirstCarClick", "btnPurchaseCarClick");
		Assert.True(MessageShown("Not Enough FT$!"));
		// The second car costs FT$45,000, also more than 10000, yet the level message is expected,
		// so the level requirement is what gets reported.
		Run("btnMessageBoxOkClick", "OnNexCarButtonClicked", "btnPurchaseCarClick");
		Assert.Equal("You need to reach level 1 to buy this car.", Text("PanelMessageBox/lblMessage"));
		Assert.Empty(RGKGameData.PlayerProgress.PlayerPurchasedCars);
	}

	[Fact]
	public void PurchaseBuysTheCarOpensTheFirstSeriesAndSaves()
	{
		Start();
		Run("btnMessageBoxOkClick", "btnPurchaseCarClick", "btnMessageBoxYesClick");

		// The FT$25000 bonus less the first car's FT$20,000 leaves 5000.
		Assert.Equal(5000, Menu.PlayerMoney);
		Assert.True(Control("pnlCarOwnedOptions").IsVisible);
		Assert.True(MessageShown("Amateur Series Unlocked"));
		Assert.Contains("[analytics] InGame / Car Purchase / 1", Output);
		Start();
		Assert.Equal(1, RGKGameData.PlayerProgress.PlayerPurchasedCars.Single().CarID);
		Assert.Equal(1, RGKGameData.PlayerProgress.PlayerSeries.Single().ID);
		Assert.True(Control("pnlAmChampionship").IsVisible);
	}

	[Fact]
	public void RepairPaysTheCostAndClearsTheDamage()
	{
		Start(Owner(damage: 0.5f), 1, 2);
		Run("OnRepairButtonClick", "btnMessageBoxYesClick");

		Assert.Equal(99000, Menu.PlayerMoney);
		Assert.False(Control("pnlCarDamage").IsVisible);
		// Repair also resets the showcase material's _Damage, not only the CarDamage that is
		// checked after the reboot.
		Assert.Equal(0, ShowcaseBody("Car1").GetFloat("_Damage"));
		Start();
		Assert.Equal(0, RGKGameData.PlayerProgress.PlayerPurchasedCars.Single().CarDamage);
		Assert.Equal(99000, RGKGameData.PlayerProgress.PlayerMoney);
	}

	[Fact]
	public void PaintShowsTheChosenColourAndApplySavesIt()
	{
		Start(Owner(), 1, 2);
		Run("OnShowPainOptionClick");
		Assert.Equal(new[] { "0-Color-Red", "1-Color-Blue", "2-Color-White" }, Control("pnlTouchSlide-Colors").Controls.Select(c => c.name));

		Run("click pnlTouchSlide-Colors/1-Color-Blue");
		// Picking blue previews it on the showcase at once, with its 30, 60 and 200 each divided
		// by 255 to give the material colour.
		Assert.Equal(new Color(30 / 255f, 60 / 255f, 200 / 255f), ShowcaseBody("Car1").GetColor("_Color"));
		Run("ApplyPaintToCar");
		Assert.True(Control("pnlCarOwnedOptions").IsVisible);
		Start();
		// Apply saves the colour as its three 0 to 255 components joined by commas, both on the
		// car and as the player's current colour.
		Assert.Equal("30,60,200", RGKGameData.PlayerProgress.PlayerPurchasedCars.Single().CarColor);
		Assert.Equal("30,60,200", RGKGameData.PlayerProgress.PlayerCarColor);
	}

	[Fact]
	public void StepsPastTheLastColourKeepItAndApplySavesIt()
	{
		Start(Owner(), 1, 2);
		// End jumps to the last swatch (index 2, White), and RightArrow past it must neither fail
		// nor wrap, so index 2 stays active and its 240,240,240 is what gets saved.
		Run("OnShowPainOptionClick", "key pnlTouchSlide-Colors End", "key pnlTouchSlide-Colors RightArrow");

		Assert.DoesNotContain("error:", Output);
		Assert.Equal(2, Control("pnlTouchSlide-Colors").GetComponent<TouchSlidePanel>().activeItem);
		Run("ApplyPaintToCar");
		Start();
		Assert.Equal("240,240,240", RGKGameData.PlayerProgress.PlayerCarColor);
	}

	[Fact]
	public void AScriptErrorDuringACommandIsShownAndTheFramesStillRun()
	{
		Start(Owner(), 1, 2);
		float time = Time.time;
		// This command is expected to throw an out-of-range error, which the host writes to Output
		// while the clock still moves on by one command's worth of time.
		Run("OnSelectedPaintChaned - 3");

		Assert.Contains("error: Index was out of range", Output);
		// The last argument compares the two times to one decimal place, which allows for float
		// rounding.
		Assert.Equal(time + Game.SecondsPerCommand, Time.time, 1);
	}
}
