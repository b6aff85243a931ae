/*
 * Holds the game's data classes and the static store that loads and saves them. LoadGameData
 * deserializes the fixed series, tracks, cars and messages from XML text assets in Resources.
 * GetProfileAndProgressFromFile then reads the player's XML files under
 * Application.persistentDataPath and marks each loaded message as dismissed or not, so it must run
 * after LoadGameData. The loaded values sit in RGKGameData's static fields, shared by every
 * caller. Each Save method rewrites one whole file from the current static values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace GameDataItems
{
	/// <summary>
	/// The type of AppSettingsData.RateStatusEnum and PurchaseStatusEnum.
	/// </summary>
	public enum eNextStatusEnum
	{
		NotAsked,
		Later,
		Declined,
		Purchased,
		Cancelled,
		Refunded,
	}

	/// <summary>
	/// XmlSerializer reads and writes the public fields of these classes as child elements named
	/// after each field.
	/// </summary>
	[Serializable]
	public class SeriesData
	{
		public int ID;
		public string Name;
	}

	[Serializable]
	public class RaceData
	{
		public Guid GUID;
		public string RaceType;
		public string RaceTypeEnum;
		public string RaceSpeedTrapEnum;
		public string RaceLocation;
		public string RaceGoal;
		public string BackgroundSprite;
		public string RaceMiniMap;
		public bool RaceMiniMapIsHalf;
		public int RaceLaps;
		public string SceneFile;
		public string ScenePrefab;
		public bool CarRest;
		public int RestCarID;
		public bool AI;
		public string AICar;
		public int TotalRacers;
		public bool CatchupEnabled;
		public float CatchupIn;
		public float CatchupOut;
		public float CatchupDrop;
		public string Rewards;
	}

	[Serializable]
	public class TrackData
	{
		public int ID;
		public int SeriesID;
		public int EventType;
		public string PanelTitle;
		public string ChallangeTitle;
		public int UnlockThropy;
		public int UnlockBonus;
		public int UnlockMessageID;
		/// <summary>
		/// Initialised so that a track whose XML has no races still gives an empty list rather than
		/// null; XmlSerializer adds the races it reads to this list.
		/// </summary>
		public List<RaceData> Races = new List<RaceData>();
	}

	[Serializable]
	public class CarColorData
	{
		public string Name;
		// "r,g,b", each 0 to 255
		public string Color;
	}

	[Serializable]
	public class CarData
	{
		public int ID;
		public string Brand;
		public string Model;
		public long Price;
		public int Speed;
		public int Fast;
		public int BHP;
		public string Handling;
		public bool Unlocked;
		public int UnlockLevel;
		public int UnlockSeries;
		public List<CarColorData> CarColors = new List<CarColorData>();
	}

	[Serializable]
	public class CarModelData
	{
		/// <summary>
		/// The only member of this class, a scene object reference. MenuScenes fills it in code,
		/// and RGKGameData reads no XML into it.
		/// </summary>
		public GameObject ShowcasePrefab;
	}

	[Serializable]
	public class MessagesData
	{
		public int ID;
		public string MessageTitle;
		public string Message;
		public bool IsBonus;
		public long BonusAmount;
		/// <summary>
		/// Kept out of the Messages resource; the dismissed state is saved on its own, as a list of
		/// IDs in MessageState.
		/// </summary>
		[XmlIgnore] public bool IsDismissed;
		[XmlIgnore] public string ReplaceString = string.Empty;
	}

	[Serializable]
	public class PlayerProfileData
	{
		/// <summary>
		/// These initial values are what a new player gets when no profile file exists.
		/// </summary>
		public string PlayerName = "Player";
		public string PlayerTeamName = "Team";
		public int SettingsSelectedControl;
		public float SettingsControlSensitivity = 1f;
		public int SettingsGraphicsQuality = 2;
	}

	[Serializable]
	public class PlayerPurchasedCarData
	{
		public int CarID;
		public float CarDamage;
		public string CarColor;
	}

	[Serializable]
	public class PlayerUnlockedCarData
	{
		public int CarID;
	}

	[Serializable]
	public class RaceHistoryData
	{
		public Guid GUID;
		public int SeriesID;
		public int EventType;
		public int Pos;
	}

	[Serializable]
	public class ChampionshipItemData
	{
		public int PlayerID;
		public string PlayerName;
		public string PlayerTeam;
		public int Points;
	}

	[Serializable]
	public class ChampionshipProgressData
	{
		public int SeriesID;
		public List<ChampionshipItemData> ChampionshipItems = new List<ChampionshipItemData>();
	}

	[Serializable]
	public class PlayerProgressData
	{
		public long PlayerMoney;
		public int PlayerXP;
		public int PlayerLevel;
		public int PlayerCar;
		public string PlayerCarColor;
		public List<PlayerPurchasedCarData> PlayerPurchasedCars = new List<PlayerPurchasedCarData>();
		public List<PlayerUnlockedCarData> PlayerUnlockedCars = new List<PlayerUnlockedCarData>();
		public List<SeriesData> PlayerSeries = new List<SeriesData>();
		public List<RaceHistoryData> PlayerRaceHistory = new List<RaceHistoryData>();
		public List<ChampionshipProgressData> ChampionshipsProgress = new List<ChampionshipProgressData>();
	}

	[Serializable]
	public class AppSettingsData
	{
		public bool NoAdsPurchased;
		public eNextStatusEnum RateStatusEnum;
		public eNextStatusEnum PurchaseStatusEnum;
		public string LastPlayDate = string.Empty;
		public string NextRateAsk;
		public string NextPurchaseAsk;
	}

	// What the race scene needs of the race chosen in the menu.
	public class RunningRaceData
	{
		public Guid GUID;
		public TrackData TrackData;
		public RaceData RaceData;
		public int SeriesID;
		public string SeriesName;
		public int EventType;
		public int PlayerCar;
		public string PlayerCarColor;
		public RacingGameKit.RaceTypeEnum RaceTypeEnum;
		public RacingGameKit.eSpeedTrapMode SpeedTrapMode;
		public int RaceLaps;
		public bool AI;
		public string AICars;
		public int TotalRacers;
		public string ScenePrefab;
		public string RaceGoal;
		public string RaceMiniMap;
		public bool RaceMiniMapIsHalf;
		public string RaceLocation;
		public string RaceType;
		public string RaceChallange;
		public bool CatchupEnabled;
		public float CatchupIn;
		public float CatchupOut;
		public float CatchupDrop;
		public string Rewards;
	}

	/// <summary>
	/// The game data read from Resources and the player's data saved under persistentDataPath.
	/// </summary>
	public static class RGKGameData
	{
		public static List<SeriesData> Series;
		public static List<TrackData> Tracks;
		public static List<CarData> Cars;
		public static List<MessagesData> Messages;

		public static PlayerProfileData PlayerProfile;
		public static PlayerProgressData PlayerProgress;
		public static AppSettingsData AppSettings;

		public static RunningRaceData RuningRaceInfo;
		public static bool FromGame = false;

		/// <summary>
		/// Reads through PlayerProgress, so it throws NullReferenceException until
		/// GetProfileAndProgressFromFile has run.
		/// </summary>
		public static List<ChampionshipProgressData> ChampionshipsProgress
		{
			get { return PlayerProgress.ChampionshipsProgress; }
		}

		public static void LoadGameData()
		{
			Series = ReadResource<List<SeriesData>>("Series");
			Tracks = ReadResource<List<TrackData>>("Tracks");
			Cars = ReadResource<List<CarData>>("Cars");
			// A missing resource makes Resources.Load return null, and ReadResource then throws on
			// oAsset.text.
			Messages = ReadResource<List<MessagesData>>("Messages");
		}

		/// <summary>
		/// Reads the player's saved data; a new player gets empty progress and no app settings.
		/// </summary>
		public static void GetProfileAndProgressFromFile()
		{
			PlayerProgress = ReadFile<PlayerProgressData>("PlayerProgress") ?? new PlayerProgressData();
			PlayerProfile = ReadFile<PlayerProfileData>("PlayerProfile") ?? new PlayerProfileData();
			// No fallback here, so AppSettings stays null for a new player until the caller
			// assigns it.
			AppSettings = ReadFile<AppSettingsData>("AppSettings");

			// For example, a saved list of [3, 7] sets IsDismissed on messages 3 and 7 and clears
			// it on all others, replacing any state held in memory.
			List<int> dismissed = ReadFile<List<int>>("MessageState") ?? new List<int>();
			// Messages must already be loaded by LoadGameData, or this loop throws
			// NullReferenceException.
			foreach (MessagesData oMessage in Messages)
			{
				oMessage.IsDismissed = dismissed.Contains(oMessage.ID);
			}
		}

		public static void SaveProgressData()
		{
			WriteFile("PlayerProgress", PlayerProgress);
		}

		public static void SaveProfileData()
		{
			WriteFile("PlayerProfile", PlayerProfile);
		}

		public static void SaveAppSettingsData()
		{
			WriteFile("AppSettings", AppSettings);
		}

		public static void SaveMessageData()
		{
			// Saves a List<int> of IDs, the same type that GetProfileAndProgressFromFile reads
			// back. With messages 1, 2 and 3 and only 2 dismissed, the file holds [2].
			WriteFile("MessageState", Messages.FindAll(m => m.IsDismissed).ConvertAll(m => m.ID));
		}

		/// <summary>
		/// Deletes progress, profile and message state: the next read gives a new player.
		/// </summary>
		public static void ResetData()
		{
			// AppSettings is not in this list, so its file survives a reset. The static fields
			// keep their values until the next read, and File.Delete does nothing for a file that
			// isn't there.
			foreach (string sName in new[] { "PlayerProgress", "PlayerProfile", "MessageState" })
			{
				File.Delete(DataFile(sName));
			}
		}

		private static T ReadResource<T>(string Name)
		{
			TextAsset oAsset = Resources.Load<TextAsset>(Name);
			// With a List<T> as the root type, XmlSerializer expects a root element named ArrayOf
			// plus the item type, such as ArrayOfSeriesData for Series.
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(oAsset.text));
		}

		private static string DataFile(string Name)
		{
			return Path.Combine(Application.persistentDataPath, Name + ".xml");
		}

		private static T ReadFile<T>(string Name) where T : class
		{
			// A missing file gives null, which the class constraint allows. A file that is present
			// but malformed makes Deserialize throw InvalidOperationException.
			if (!File.Exists(DataFile(Name)))
			{
				return null;
			}
			using (StreamReader reader = new StreamReader(DataFile(Name)))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
			}
		}

		private static void WriteFile<T>(string Name, T Data)
		{
			// CreateDirectory does nothing if the folder exists. The StreamWriter then overwrites
			// any earlier file of the same name.
			Directory.CreateDirectory(Application.persistentDataPath);
			using (StreamWriter writer = new StreamWriter(DataFile(Name)))
			{
				new XmlSerializer(typeof(T)).Serialize(writer, Data);
			}
		}
	}
}
