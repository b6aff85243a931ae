/*
 * Checks that the save and load calls give back player progress, profile, settings and dismissed
 * messages, and that resetting data leaves a new, empty player.
 */
using System.Linq;
using GameDataItems;
using Xunit;

public class SaveTests : MenuTest
{
	[Fact]
	public void ASaveAndANewLoadGiveBackTheSameData()
	{
		Start();
		RGKGameData.PlayerProgress.PlayerMoney = 1234;
		RGKGameData.PlayerProgress.PlayerRaceHistory.Add(new RaceHistoryData { SeriesID = 1, EventType = 1, Pos = 2 });
		RGKGameData.PlayerProfile.PlayerName = "Ann";
		RGKGameData.AppSettings.RateStatusEnum = eNextStatusEnum.Declined;
		// Message 7 must exist after a fresh start or First throws; the last assert also shows
		// that no other message starts dismissed.
		RGKGameData.Messages.First(m => m.ID == 7).IsDismissed = true;
		RGKGameData.SaveProgressData();
		RGKGameData.SaveProfileData();
		RGKGameData.SaveAppSettingsData();
		RGKGameData.SaveMessageData();

		RGKGameData.LoadGameData();
		RGKGameData.GetProfileAndProgressFromFile();

		Assert.Equal(1234, RGKGameData.PlayerProgress.PlayerMoney);
		Assert.Equal(2, RGKGameData.PlayerProgress.PlayerRaceHistory.Single().Pos);
		Assert.Equal("Ann", RGKGameData.PlayerProfile.PlayerName);
		Assert.Equal(eNextStatusEnum.Declined, RGKGameData.AppSettings.RateStatusEnum);
		Assert.Equal(new[] { 7 }, RGKGameData.Messages.Where(m => m.IsDismissed).Select(m => m.ID));
	}

	[Fact]
	public void ResetDataGivesANewPlayer()
	{
		Start();
		// Dismisses the opening message, then buys a car and confirms it, so the reset has
		// something to clear.
		Run("btnMessageBoxOkClick", "btnPurchaseCarClick", "btnMessageBoxYesClick");
		Assert.NotEmpty(RGKGameData.PlayerProgress.PlayerPurchasedCars);

		RGKGameData.ResetData();
		// Reading the files back checks what the reset left on disk, not only what remains in
		// memory.
		RGKGameData.GetProfileAndProgressFromFile();

		Assert.Equal(0, RGKGameData.PlayerProgress.PlayerMoney);
		Assert.Empty(RGKGameData.PlayerProgress.PlayerPurchasedCars);
		Assert.Empty(RGKGameData.PlayerProgress.PlayerSeries);
		Assert.DoesNotContain(RGKGameData.Messages, m => m.IsDismissed);
	}
}
