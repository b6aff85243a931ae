/*
 * Drives the options screen and the prompts, purchases, ads and animations behind it through menu
 * commands, then checks saved data, console output and control state. The in-app store and the
 * banner manager are reached as singletons, so a test can mark products paid or owned before a
 * command runs. Prompt tests write settings with past due dates and a race history before the
 * start, then restart the game to see what was saved; the console line "immersive mode on" is
 * treated as the mark of each start.
 */
using System;
using System.IO;
using GameDataItems;
using UnityEngine;
using Xunit;

// Options, the no-ads purchase, the rate and purchase prompts, help, profile,
// quit and links, banners, and the animations other screens call.
public class SettingsTests : MenuTest
{
	private static AndroidInAppPurchaseManager Store
	{
		get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; }
	}

	private static RGKBannerManager Banners
	{
		get { return RGKBannerManager.Instance; }
	}

	// A player with that many finished races whose prompts were due a day ago.
	private void StartWithPromptsDue(int races)
	{
		// Each race is the same finished record; only their count matters to the rate prompt.
		PlayerProgressData progress = Owner();
		for (int i = 0; i < races; i++)
		{
			progress.PlayerRaceHistory.Add(Finished(102, 1, 4));
		}
		// Written with the current culture and read back by Convert.ToDateTime in the same
		// process, so the format round-trips.
		string yesterday = DateTime.Now.AddDays(-1).ToString();
		RGKGameData.AppSettings = new AppSettingsData { LastPlayDate = yesterday, NextRateAsk = yesterday, NextPurchaseAsk = yesterday };
		// Start(progress, ...) itself saves only progress and messages, so the settings with their
		// due dates are written here first.
		Application.persistentDataPath = SaveFolder;
		RGKGameData.SaveAppSettingsData();
		Start(progress, 1, 2);
	}

	[Fact]
	public void OptionsChangeTheProfileAndQualityAndStartOnTheSavedControl()
	{
		Application.persistentDataPath = SaveFolder;
		RGKGameData.PlayerProfile = new PlayerProfileData { SettingsSelectedControl = 2 };
		RGKGameData.SaveProfileData();
		Start();
		// Saved control 2 is the Wheel slot, so it starts as the active item and is drawn as
		// selected.
		Assert.Equal(2, Control("touchSlide-Controls").GetComponent<TouchSlidePanel>().activeItem);
		Assert.Equal("slot-selected", ((dfPanel)Control("touchSlide-Controls/Wheel")).BackgroundSprite);

		Run("SensitivitySliderChanged sliderControlSense 0.5", "GraphicSettingsChanged sliderGraphicsQuality 1");
		Assert.Equal(0.5f, RGKGameData.PlayerProfile.SettingsControlSensitivity);
		Assert.Equal(1, RGKGameData.PlayerProfile.SettingsGraphicsQuality);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void NoAdsPurchaseFailsUnpaidAndTurnsAdsOffWhenPaid()
	{
		Start();
		Run("OnPurhcaseNoAdButtonFromSettings");
		Assert.Contains("[dialog] Product Purchase Failed", Output);
		Assert.False(RGKGameData.AppSettings.NoAdsPurchased);

		Store.MarkPaid("pack_1");
		Run("OnPurhcaseNoAdButtonFromSettings");
		Assert.Contains("[dialog] Purchase Complete", Output);
		// After the paid purchase the store inventory no longer reports the product, while the
		// saved settings below do record it.
		Assert.False(Store.inventory.IsProductPurchased("pack_1"));
		Assert.False(Banners.EnableBanners);
		// Reloading from file shows that the flag and the status were saved, not only set in
		// memory.
		RGKGameData.GetProfileAndProgressFromFile();
		Assert.True(RGKGameData.AppSettings.NoAdsPurchased);
		Assert.Equal(eNextStatusEnum.Purchased, RGKGameData.AppSettings.PurchaseStatusEnum);
	}

	[Fact]
	public void NoAdsAlreadyOwnedSaysSo()
	{
		Start();
		Store.MarkOwned("pack_1", GooglePurchaseState.PURCHASED);
		Run("OnPurhcaseNoAdButtonFromSettings");

		Assert.Equal("Already Purchased!", Text("btnPurchaseNoAdMod"));
		Assert.False(Control("btnPurchaseNoAdMod").enabled);
	}

	[Fact]
	public void TheStoreCheckAtStartFollowsThePurchaseState()
	{
		Start();
		foreach (GooglePurchaseState state in new[] { GooglePurchaseState.PURCHASED, GooglePurchaseState.CANCELED, GooglePurchaseState.REFUNDED })
		{
			Store.MarkOwned("pack_1", state);
			Run("Application.LoadLevel GameLoader");
			// PURCHASED maps to Purchased and turns ads off; CANCELED and REFUNDED map to their
			// own statuses and leave NoAdsPurchased false, even right after a PURCHASED pass.
			eNextStatusEnum expected = state == GooglePurchaseState.PURCHASED ? eNextStatusEnum.Purchased
				: state == GooglePurchaseState.CANCELED ? eNextStatusEnum.Cancelled : eNextStatusEnum.Refunded;
			Assert.Equal(expected, RGKGameData.AppSettings.PurchaseStatusEnum);
			Assert.Equal(state == GooglePurchaseState.PURCHASED, RGKGameData.AppSettings.NoAdsPurchased);
		}
	}

	[Fact]
	public void RemindOnTheRatePromptAsksAgainInThreeDays()
	{
		StartWithPromptsDue(5);
		Assert.Contains("[dialog] You Like it? Rate it!", Output);
		Run("AndroidRateUsPopUp.Press REMIND");

		Start();
		Assert.Equal(eNextStatusEnum.Later, RGKGameData.AppSettings.RateStatusEnum);
		TimeSpan wait = Convert.ToDateTime(RGKGameData.AppSettings.NextRateAsk) - DateTime.Now;
		// Remind puts the next ask about three days out; the one-hour window allows for the time
		// spent between the press and this check.
		Assert.InRange(wait.TotalHours, 71, 72);
		// Only output after the last start is searched, so the prompt from the first start does
		// not count.
		Assert.DoesNotContain("Rate it!", Output.Substring(Output.LastIndexOf("immersive mode on")));
	}

	[Fact]
	public void TheRatePromptWaitsForFiveRaces()
	{
		StartWithPromptsDue(4);
		// Four finished races is one short, so neither a dialog line nor the popup object appears.
		Assert.DoesNotContain("[dialog]", Output);
		Assert.Null(EngineHost.Find<AndroidRateUsPopUp>());
	}

	[Fact]
	public void ThePurchasePromptOpensOnceTheRatePromptIsDeclined()
	{
		StartWithPromptsDue(5);
		Run("AndroidRateUsPopUp.Press DECLINED");
		Assert.Equal(eNextStatusEnum.Declined, RGKGameData.AppSettings.RateStatusEnum);

		Start();
		Assert.Contains("[dialog] Dont Like Ads?", Output);
		Run("AndroidRateUsPopUp.Press REMIND");
		Start();
		Assert.Equal(eNextStatusEnum.Later, RGKGameData.AppSettings.PurchaseStatusEnum);
		// Two parts mean the purchase prompt was printed once; after Remind the third start shows
		// none.
		Assert.Equal(2, Output.Split("Dont Like Ads?").Length);
	}

	[Fact]
	public void HelpShowsTheTextAndIsDismissed()
	{
		Start();
		Run("btnHelpShow_Click");
		Assert.StartsWith("HOW TO PLAY", ((dfRichTextLabel)Control("txtHelpContents")).Text);
		Assert.True(Menu.m_PanelHelpBox.IsVisible);
		Assert.False(Menu.m_Panel2LevelSelect.IsVisible);

		Run("btnHelpClose_Click");
		Assert.False(Menu.m_PanelHelpBox.IsVisible);
		Assert.True(Menu.m_Panel2LevelSelect.IsVisible);
		// Restarting shows that the help button stays hidden once help has been read.
		Start();
		Assert.False(Control("btnHelp").IsVisible);
	}

	[Fact]
	public void ProfileUpdatesNameAndTeamAlsoInTheStandings()
	{
		PlayerProgressData progress = Owner();
		progress.ChampionshipsProgress.Add(Standings(1, 10, 20));
		Start(progress, 1, 2);
		Run("m_playerNameTemp Ann", "m_PlayerTeamTemp Aces", "OnPlayerNameUpdateClicked");

		Start();
		Assert.Equal("Ann", RGKGameData.PlayerProfile.PlayerName);
		Assert.Equal("Aces", RGKGameData.PlayerProfile.PlayerTeamName);
		// Item 0 of the standings is the player, so the new name also reaches the saved
		// championship.
		Assert.Equal("Ann", RGKGameData.ChampionshipsProgress[0].ChampionshipItems[0].PlayerName);
	}

	[Fact]
	public void ResetProfileClearsHistoryAndChampionships()
	{
		PlayerProgressData progress = Owner();
		progress.PlayerRaceHistory.Add(Finished(101, 1, 5));
		progress.ChampionshipsProgress.Add(Standings(1, 10, 20));
		Start(progress, 1, 2);
		Run("OnResetProfileDataClicked", "btnMessageBoxYesClick");
		Assert.Equal("Profile reset succeed!", Text("PanelMessageBox/lblMessage"));

		Start();
		Assert.Empty(RGKGameData.PlayerProgress.PlayerRaceHistory);
		Assert.Empty(RGKGameData.ChampionshipsProgress);
		// The reset clears history and championships but keeps the owned car.
		Assert.Single(RGKGameData.PlayerProgress.PlayerPurchasedCars);
	}

	[Fact]
	public void ResetDataReloadsTheGameForANewPlayer()
	{
		Start(Owner(), 1, 2);
		Run("OnResetGameDataClicked", "btnMessageBoxYesClick");

		// Split yields one part more than there are matches, so this counts two starts: the first
		// and the reload after the reset.
		Assert.Equal(2, Output.Split("immersive mode on").Length - 1);
		Assert.True(MessageShown("Welcome!"));
		Assert.Empty(RGKGameData.PlayerProgress.PlayerPurchasedCars);
	}

	[Fact]
	public void QuitAfterConfirmingAndLinksOpenTheirAddresses()
	{
		Start(Owner(), 1, 2);
		// Each line of the reader is one command; declining the quit lets the two link commands
		// run.
		Game.Play(new StringReader("OnQuitButtonClicked\nbtnMessageBoxNoClick\nOnMoreGamesButtonClicked\nInstagramClick"));
		Assert.DoesNotContain("Application.Quit", Output);
		Assert.False(EngineHost.QuitRequested);
		Game.Play(new StringReader("OnQuitButtonClicked\nbtnMessageBoxYesClick\nPlayerMoney"));

		Assert.Contains("Application.Quit", Output);
		Assert.True(EngineHost.QuitRequested);
		// Confirming the quit stops reading commands, so the PlayerMoney line after it prints
		// nothing.
		Assert.DoesNotContain("PlayerMoney =", Output);
		Assert.Contains("Application.OpenURL: market://search?q=pub:ExampleStudio", Output);
		Assert.Contains("Application.OpenURL: https://www.instagram.com/example_studio/", Output);
	}

	[Fact]
	public void BannersShowAndHideAndStayHiddenWhenDisabled()
	{
		Start();
		GoogleMobileAdBanner top = RGKBannerManager.registerdBanners["topBanner"];
		GoogleMobileAdBanner bottom = RGKBannerManager.registerdBanners["bottomBanner"];
		Run("RGKBannerManager.ShowTopBanner", "RGKBannerManager.ShowBottomBanner");
		Assert.True(top.IsOnScreen && bottom.IsOnScreen);
		Run("RGKBannerManager.HideAllBanners");
		Assert.False(top.IsOnScreen || bottom.IsOnScreen);

		Run("RGKBannerManager.ShowBottomBannerOnload true");
		Assert.True(bottom.IsOnScreen);
		Run("RGKBannerManager.EnableBanners false", "RGKBannerManager.HideBottomBanner", "RGKBannerManager.ShowTopBanner", "RGKBannerManager.ShowInterstitialBanner");
		// With banners disabled, the show calls leave both banners hidden, yet the interstitial is
		// still reported.
		Assert.False(top.IsOnScreen || bottom.IsOnScreen);
		Assert.Contains("[ads] interstitial shown", Output);
	}

	[Fact]
	public void AnimationsReachTheirEndValues()
	{
		Start(Owner(money: 50000, damage: 0.2f), 1, 2);
		Run("AddMoneyWithAnimation 10000");
		// 50000 plus 10000 gives 60000 both on screen and in the data; taking 3000 gives 57000,
		// and the 1000 repair of the damaged car brings it to 56000.
		Assert.Equal(60000, Menu.PlayerMoney);
		Assert.Equal(60000, Menu.PlayerMoneyOnData);
		Run("DropMoneyWithAnimation 3000");
		Assert.Equal(57000, Menu.PlayerMoney);
		Run("RepairWithAnimation 1000");
		Assert.Equal(56000, Menu.PlayerMoney);
		Run("AddXPWithAnimation 500");
		// XP starts at 0 for this player, so adding 500 gives 500.
		Assert.Equal(500, Menu.PlayerXpOnData);
	}
}
