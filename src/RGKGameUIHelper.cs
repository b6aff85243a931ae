/*
 * Runs the main menu of a racing game. Awake and Start load the game data, look up panels by name,
 * and restore the event and car selection when the player returns from a race. Start then checks
 * level-ups, series and car unlocks, and whether the game is finished. Button callbacks, which
 * take a dfControl and dfMouseEventArgs, fill the event, car and paint panels and copy the chosen
 * race into GameDataItems.RGKGameData.RuningRaceInfo before a scene loads. Confirmations pass
 * through one message box and are told apart by a string key, while system messages wait in
 * MessageList and are shown one at a time from Update. Update also animates money, XP and repair
 * changes by stepping the shown values toward a target captured when each animation starts.
 * Persistent state lives in RGKGameData and is written back through its Save...Data methods; the
 * class also checks or buys the no-ads product and decides when to show the rate and purchase
 * prompts.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from RGKGameUISettingsBase, which supplies the members used here but not declared here,
/// such as PlayerMoney, PlayerMoneyOnData, PlayerXpOnData, m_PlayerXP, m_PlayerLevel, InitData,
/// SearchInChild and ChangeCarDamage.
/// </summary>
public class RGKGameUIHelper : RGKGameUISettingsBase
{
	#region Definitions

	/// <summary>
	/// Each value is cast to int and matched against MessagesData.ID by GetMessage, so every number
	/// here must equal the ID of an entry in RGKGameData.Messages; GetMessage calls First(), which
	/// throws InvalidOperationException when no entry has that ID.
	/// </summary>
	private enum eSystemMessages
	{
		/// <summary>
		/// btnMessageBoxOkClick tests LastMessage.ID == 1, so dismissing the message with this ID
		/// opens the first-car purchase screen.
		/// </summary>
		Welcome = 1,
		AmateurUnlocked = 2,
		ProAmUnlocked = 3,
		ProUnlocked = 4,
		LevelUp = 5,
		GameFinished = 6,
		HelpButton = 7,
		NewCarUnlicked = 8,
		CarLevelRequirement = 9,
		ChampInfo = 10,
		Race_PointToPoint = 11,
		Race_Circuit=12,
		Race_LapKO=13,
		Race_TimeKO=14,
		Race_SpeedTrap=15,
		Race_SpeedHunter=16,
		race_TotalSpeed=17,
	}
	#endregion

	#region Constants

	/// <summary>
	/// XP needed per level in CalculatePlayerLevel; for example 7500 XP gives level 7500 / 3000 = 2
	/// with 7500 % 3000 = 1500 XP into the next level.
	/// </summary>
	private const int iLevelUpXP = 3000;
	#endregion

	#region Private Variables

	/// <summary>
	/// Returned by GameButtonText; no method here changes it.
	/// </summary>
	private string m_GameMenuText = "New Game";

	/// <summary>
	/// Index into RGKGameData.Cars, set in Start from PlayerProgress.PlayerCar and in PurchaseCar
	/// through GetCarIndex; btnRaceSelected uses it as the active slide when the race does not
	/// restrict the car.
	/// </summary>
	public int m_selectedCar = 0;
	public int m_selectedTrack = 0;

	/// <summary>
	/// Cleared in Start and on every Update as soon as the player owns at least one car.
	/// </summary>
	public bool m_ShowNoCarPanel = true;

	/// <summary>
	/// Filled from the base-class ASyncOp on each Update, scaled from 0–1 to 0–100.
	/// </summary>
	public dfProgressBar m_LoadingProgressBar;

	public dfPanel m_Panel1Starting;
	public dfPanel m_Panel2LevelSelect;
	public dfPanel m_panel3StageSelect;
	public dfPanel m_Panel4CarSelect;
	public dfPanel m_Panel5Options;
	public dfPanel m_panelLevelLoading;
	public dfPanel m_PanelMessageBox;
    public dfPanel m_PanelHelpBox;
	public dfPanel m_PanelProfile;
	public dfSprite m_panelBackground;

	/// <summary>
	/// Slide panel whose child controls are built in PopulateCarList, one per car in the order
	/// added. Its TouchSlidePanel.activeItem is therefore an index into those children, which is
	/// how PurchaseCar, CheckMoneyForPurchase and CheckLevelForPurchase find the selected car.
	/// </summary>
	public dfPanel m_SlidePanelCarSelect;
	/// <summary>
	/// Cloned once per car by PopulateCarList; each clone gets an RGKUnlockableCarProperties
	/// carrying its CarData.
	/// </summary>
	public dfPanel CarTemplate;

	public TouchSlidePanel m_SlidePanelTrackSelect;

    public dfPanel m_PanelAfterRace;
	/// <summary>
	/// Shows the selected car's price and, during the purchase animation, counts down in steps of
	/// 500 to zero.
	/// </summary>
	public dfButton m_CarPurchaseButton;

	/// <summary>
	/// Filled from async, the operation started by LoadALevel, on each Update.
	/// </summary>
	public dfProgressBar LevelLoadProgress;

	/// <summary>
	/// Looked up by name in Start before CheckUnlockedSeries runs, since that method finds its
	/// lock, trophy and event panels inside these three.
	/// </summary>
	private dfPanel m_pnlAmateurPanel;
	private dfPanel m_pnlProamPanel;
	private dfPanel m_pnlProPanel;

	/// <summary>
	/// Damage panel and label on the car screen, looked up in Awake; they are shown only for an
	/// owned car whose CarDamage is above zero.
	/// </summary>
	private dfPanel m_pnlDamage;
	private dfLabel m_lblDamage;

	/// <summary>
	/// Purchase panel and owned-car options panel are swapped in turn: CarPanelSectedIndexChanged
	/// picks one by ownership, and the purchase animation hides the first and tweens in the second.
	/// </summary>
	private dfPanel m_pnlCarPurchase;
	private dfPanel m_pnlCarOwnedOptions;
	private dfButton m_btnRepair;
	/// <summary>
	/// Upcoming-race panel: shown from btnRaceSelected, hidden on the first-car purchase screen.
	/// </summary>
	private dfPanel m_pnlUpcoming;

	/// <summary>
	/// For championships PopulateTrackList adds this panel to EventListPanel as slide 0;
	/// EnsurePanelEmpty moves it back under the stage-select panel instead of destroying it, so it
	/// can be reused.
	/// </summary>
	public dfPanel EventResultsPanel;
	public dfPanel EventListPanel;
	/// <summary>
	/// Event templates picked by how many races a track holds (1, 2 or 3); each template must have
	/// child buttons named btnRaceButtton1 up to its race count.
	/// </summary>
	public dfPanel EventTemplate1Race;
	public dfPanel EventTemplate2Races;
	public dfPanel EventTemplate3Races;
	/// <summary>
	/// Parts of the championship standings view, found inside EventResultsPanel in Start with
	/// SearchInChild.
	/// </summary>
	private  dfScrollPanel pnlGridPanel;
	private  dfPanel pnlChampNotStarted;
	private  dfLabel lblEventResultsTitle;

	/// <summary>
	/// Value of PlayerMoney when the current money animation began; drop and repair end at
	/// initialMoney - m_moneyAmount, and add ends at initialMoney + m_moneyAmount.
	/// </summary>
	public long initialMoney = 0;
	public long initialMoneyOnButton = 0;
	private int initialXP = 0;

	/// <summary>
	/// Amount shown on the purchase or repair button while its animation runs; it is clamped so it
	/// never shows below zero.
	/// </summary>
	public long m_moneyOnButton = 0;
	/// <summary>
	/// Each flag starts one branch of the animation in Update and is cleared when that branch
	/// reaches its target.
	/// </summary>
	private bool m_moneyDropAnimation=false;
	private bool m_repairAnimation = false;
    private bool m_moneyDropFromButton = false;

    private bool m_moneyAddAnimation = false;
	private bool m_xpAddAnimation = false;
	/// <summary>
	/// Amount for the running money animation; drop, repair and add all share this field and
	/// initialMoney, so starting one overwrites the values of another.
	/// </summary>
	private long m_moneyAmount=0;
	private long m_xpAmount=0;
	/// <summary>
	/// Set by PurchaseCar so that, when the drop animation ends, the purchase panel tweens out and
	/// the owned-car options tween in.
	/// </summary>
	private bool m_HidePurchaseButtonWithAnimation = false;

	/// <summary>
	/// Countdown shared by all animations. Each frame it falls by Time.deltaTime and, once below
	/// AnimationSpeed, one step is applied and it is reset to AnimationSpeed. Since any positive
	/// frame time takes it below that value again, a step happens on every frame.
	/// </summary>
	private float intTimer=0.05f;
    private float AnimationSpeed = 0.05f;

    /// <summary>
    /// Scene file of the race chosen in btnRaceSelected; StartRace, LoadALevel and WaitBeforeLoad
    /// load this name.
    /// </summary>
    private string m_LevelGoingToLoad = string.Empty;
	/// <summary>
	/// Panel the car screen's back button returns to: the level-select panel after the first-car
	/// purchase, otherwise the stage-select panel.
	/// </summary>
	private dfPanel backPanelFromCarSelect;
    /// <summary>
    /// Queued system message now on screen; it is null while a plain or confirm box is shown, and
    /// ProcessMessageList shows nothing new until it is null again.
    /// </summary>
    private GameDataItems.MessagesData LastMessage;

    private GameDataItems.CarModelData[] VehicleData;
    private AsyncOperation async;

    /// <summary>
    /// FIFO queue of system messages: ShowMessageBox(MessagesData) appends, and ProcessMessageList
    /// takes the head when the box is free. MessageBoxBusy blocks the next message until
    /// ProcessMessageBox(MessagesData) clears it, and MessageBoxKey names the action that the Yes
    /// button runs.
    /// </summary>
    private List<GameDataItems.MessagesData> MessageList;
    private bool MessageBoxBusy = false;
    private string MessageBoxKey = string.Empty;

    /// <summary>
    /// Three scene objects for the main, level and settings views; the navigation methods set
    /// exactly one of them active, and the help screen turns all three off.
    /// </summary>
    public GameObject InHouse_Main;
    public GameObject InHouse_level;
    public GameObject InHouse_Settings;

    /// <summary>
    /// The car model on display; it is replaced every time ChangeShowCaseCar runs.
    /// </summary>
    private GameObject showcaseCar;
    /// <summary>
    /// Purchase record of the selected owned car, set by CarPanelSectedIndexChanged; RepairCar and
    /// the repair animation change its CarDamage.
    /// </summary>
    private GameDataItems.PlayerPurchasedCarData selectedPayerCarPurchaseData;
    /// <summary>
    /// Repair price worked out in CarPanelSectedIndexChanged, or 0 when the car has no damage.
    /// </summary>
    private long playerCarDataRepairCost;
    /// <summary>
    /// Damage removed for every 50 money taken off during the repair animation, worked out in
    /// RepairCar.
    /// </summary>
    private float carRepairStep;

    #endregion

    #region MonoBehaviour Functions

    /// <summary>
    /// Runs before Start, so panel references and the message queue exist by the time Start queues
    /// messages and fills panels.
    /// </summary>
    private void Awake()
	{
		//FORCE ALL DATA LOADED
		InitData();

		//DONT AUTOSHOW MENU IF ITS NOT NEW GAME
		if (!GameDataItems.RGKGameData.FromGame)
		{
			// AutoShow on the starting panel is turned on only for a fresh menu; on a return from
			// a race, Start opens the stage-select panel instead.
			RGKDaikonUIPanelHelper StartingPanel = m_Panel1Starting.GetComponent(typeof(RGKDaikonUIPanelHelper)) as RGKDaikonUIPanelHelper;
			StartingPanel.AutoShow = true;
		}

		// When "@RACECONFIG" is missing, an error is logged and VehicleData is left unset.
		GameObject oRaceConfig = GameObject.Find("@RACECONFIG");
		if (oRaceConfig != null)
		{
			VehicleModels oCarDB = oRaceConfig.GetComponent<VehicleModels>();
			VehicleData = oCarDB.Cars;
		}
		else
		{
			Debug.LogError("!!!! VEHICLEDB NOT FOUND !!!!");
		}

		// Created here so that the ShowMessageBox calls made during Start and later can queue
		// messages.
		if (MessageList == null)
		{
			MessageList = new List<GameDataItems.MessagesData>();
		}

		// Lookups use control names inside the car-select panel, and the casts require those
		// children to exist with those names and types.
		m_pnlDamage = (dfPanel)m_Panel4CarSelect.Find("pnlCarDamage");
		m_lblDamage = (dfLabel)m_pnlDamage.Find("lblDamageStatus");
		m_pnlUpcoming = (dfPanel)m_Panel4CarSelect.Find("pnlUpcoming");
		m_pnlDamage.IsVisible = false;

		m_pnlCarPurchase = (dfPanel)m_Panel4CarSelect.Find("pnlCarPurchase");
		m_pnlCarOwnedOptions = (dfPanel)m_Panel4CarSelect.Find("pnlCarOwnedOptions");
		m_btnRepair = (dfButton)m_pnlCarOwnedOptions.Find("btnRepair");
        // Repair stays hidden until an owned car with damage is selected.
        m_btnRepair.IsVisible = false;
    }

	/// <summary>
	/// The order of steps matters: panel references are gathered before the car list is filled and
	/// before the unlock checks run. Series unlocks are checked before car unlocks, because a car
	/// can unlock only when its series is in PlayerSeries.
	/// </summary>
	private void Start()
	{
		InHouse_level.SetActive(false);
		InHouse_Main.SetActive(true);
		InHouse_Settings.SetActive(false);

		m_selectedCar = 0;
		m_selectedTrack = 0;

		// A player with no cars gets the Welcome message unless it was dismissed; pressing OK on
		// it (ID 1) opens the first-car purchase screen.
		if (GameDataItems.RGKGameData.PlayerProgress.PlayerPurchasedCars.Count > 0)
		{
			m_ShowNoCarPanel = false;
		}
		else
		{
			GameDataItems.MessagesData WelcomeMessage = GetMessage(eSystemMessages.Welcome);
			if (!WelcomeMessage.IsDismissed)
			{
			    ShowMessageBox(WelcomeMessage);
			}
		}

		// The help button stays visible until btnHelpShow_Click marks the HelpButton message as
		// dismissed.
		GameDataItems.MessagesData HelpMessage = GetMessage(eSystemMessages.HelpButton);
        if (!HelpMessage.IsDismissed)
        {
            dfButton btnHelpButton = (dfButton)m_Panel2LevelSelect.Find("btnHelp");
            btnHelpButton.IsVisible = true;
        }

		dfPanel m_pnlTouchSlideControls = (dfPanel)m_Panel5Options.Find("touchSlide-Controls");

		pnlGridPanel = SearchInChild(EventResultsPanel.transform, "pnlGrid").GetComponent(typeof(dfScrollPanel)) as dfScrollPanel;
		pnlChampNotStarted = SearchInChild(EventResultsPanel.transform, "pnlChampNotStarted").GetComponent(typeof (dfPanel)) as dfPanel;
		lblEventResultsTitle = SearchInChild(EventResultsPanel.transform, "lblEventResultsTitle").GetComponent(typeof (dfLabel)) as dfLabel;


		if (m_pnlTouchSlideControls != null)
		{
			TouchSlidePanel m_slidePanelControls = m_pnlTouchSlideControls.GetComponent<TouchSlidePanel>();

			if (m_slidePanelControls != null)
			{
				// Restores the saved control scheme on the options slide panel, from the
				// base-class m_selectedControl.
				m_slidePanelControls.SetSelectedItem(m_selectedControl);
			}

		}

		//Populate Car Tab
		if (GameDataItems.RGKGameData.PlayerProgress.PlayerPurchasedCars.Count > 0)
		{
			// PopulateCarList makes the saved car the active slide, then
			// CarPanelSectedIndexChanged shows its model and owned-car options.
			m_selectedCar = GameDataItems.RGKGameData.PlayerProgress.PlayerCar;
			PopulateCarList(false, 0, m_selectedCar);
			CarPanelSectedIndexChanged(this, m_selectedCar);
		}

		//Check Locked Stufs
		m_pnlAmateurPanel = (dfPanel)m_Panel2LevelSelect.Find("pnlAmateur");
		m_pnlProamPanel = (dfPanel)m_Panel2LevelSelect.Find("pnlProAm");
		m_pnlProPanel = (dfPanel)m_Panel2LevelSelect.Find("pnlPro");

		// May raise the stored level and queue a LevelUp message before the series and car checks
		// below.
		CalculatePlayerLevel();

		CheckUnlockedSeries();
		CheckUnlockedCars();

		CheckIfGameFinished();

		// Back from a race: the event list is rebuilt for the series and event type just played,
		// and the stage-select panel opens on that event.
		if (GameDataItems.RGKGameData.FromGame)
		{

			//Populate Event List
			PopulateTrackList(GameDataItems.RGKGameData.RuningRaceInfo.SeriesID, GameDataItems.RGKGameData.RuningRaceInfo.EventType);

			TouchSlidePanel m_slidePanelEvents = EventListPanel.GetComponent<TouchSlidePanel>();
			// The slide stays at 0 when no event matches. Slides without RGKRaceProperties, such
			// as the championship results panel, are skipped, and the first slide whose
			// TrackData.ID equals the played track wins.
			int index = 0;
			for (int i = 0; i < m_slidePanelEvents.Controls.Count; i++)
			{
				RGKRaceProperties oRaceChoose = m_slidePanelEvents.Controls[i].gameObject.GetComponent<RGKRaceProperties>();

				if (oRaceChoose == null) continue;
				GameDataItems.TrackData oThisData = oRaceChoose.TrackData;
				GameDataItems.TrackData oPlayedData = GameDataItems.RGKGameData.RuningRaceInfo.TrackData;
				if (oThisData.ID == oPlayedData.ID)
				{
					index = i;
					break;
				}

			}
			m_slidePanelEvents.activeItem = index;
			m_slidePanelEvents.updateSlides();

			HidePanelWithTween(m_Panel2LevelSelect);
			m_Panel2LevelSelect.ZOrder = 10;
			ShowPanelWithTween(m_panel3StageSelect);

			InHouse_level.SetActive(true);
			InHouse_Main.SetActive(false);
			InHouse_Settings.SetActive(false);
		}

		// Keeps the device screen from dimming while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Runs last in Start, so the rate and purchase prompts come after the menu state has been
		// set up.
		ApplyAppSettings();
	}

	/// <summary>
	/// Each frame moves the loading bars on, applies one step of every running animation, and may
	/// show the next queued message.
	/// </summary>
	private void Update()
	{
		if (m_LoadingProgressBar != null && ASyncOp != null)
		{
			m_LoadingProgressBar.Value = (ASyncOp.progress*100);
		}

		// Purchase animation: 500 is taken off per step until PlayerMoney drops below the target,
		// then it is set to the exact target. With initialMoney 12000 and a price of 2300 the
		// target is 9700: the money steps 11500, 11000, 10500, 10000, 9500 and is then set to
		// 9700, while the button shows 1800, 1300, 800, 300 and then 0.
		if (m_moneyDropAnimation)
		{
			if (PlayerMoney >= initialMoney - m_moneyAmount)
			{
				intTimer -= Time.deltaTime;
				if (intTimer < AnimationSpeed)
				{
					intTimer = AnimationSpeed;
					PlayerMoney -= 500;
					m_moneyOnButton -= 500;
					if (m_moneyOnButton <= 0)
					{
						m_moneyOnButton = 0;
					}

					m_CarPurchaseButton.Text = String.Format("FT${0:n0}", m_moneyOnButton);
				}
			}
			else
			{
				PlayerMoney = initialMoney - m_moneyAmount;
				m_moneyDropAnimation = false;
				// Only PurchaseCar sets this flag, so plain money drops leave the panels as they
				// are.
				if (m_HidePurchaseButtonWithAnimation)
				{
					HidePurchaseButtonWithAnimation();
					ShowOwnedCarPanelWithAnimation();
				}
			}
		}

        // Repair
		if (m_repairAnimation)
		{
			if (PlayerMoney >= (initialMoney - m_moneyAmount))
			{
				intTimer -= Time.deltaTime;
				if (intTimer < AnimationSpeed )
				{
					intTimer = AnimationSpeed;
					PlayerMoney -= 50;
					m_moneyOnButton -= 50;
					if (m_moneyOnButton <= 0)
					{
						m_moneyOnButton = 0;
					}

					m_btnRepair.Text = String.Format("Repair - FT${0:n0}", m_moneyOnButton);
					selectedPayerCarPurchaseData.CarDamage -= carRepairStep;
					if (selectedPayerCarPurchaseData.CarDamage <= 0)
					{
						selectedPayerCarPurchaseData.CarDamage = 0;
					}

					m_lblDamage.Text = "Damage %" + (selectedPayerCarPurchaseData.CarDamage * 100).ToString("0.0");
					ChangeCarDamage(showcaseCar.gameObject.transform, selectedPayerCarPurchaseData.CarDamage);
				}
			}
			else
			{
				PlayerMoney = initialMoney - m_moneyAmount;
                m_repairAnimation = false;
                m_btnRepair.IsVisible = false;
                m_pnlDamage.IsVisible = false;
				GameDataItems.RGKGameData.SaveProgressData();
			}
		}

        // Add animation: 500 is added per step until PlayerMoney goes past the target, then it is
        // set to the target. From 1000 with an amount of 1200 it shows 1500, 2000 and 2500, then
        // 2200.
        if (m_moneyAddAnimation)
		{
			if (PlayerMoney <= initialMoney + m_moneyAmount)
			{
				intTimer -= Time.deltaTime;
				if (intTimer < AnimationSpeed)
				{
					intTimer = AnimationSpeed;
					PlayerMoney += 500;
				}
			}
			else
			{
				PlayerMoney = initialMoney + m_moneyAmount;
				m_moneyAddAnimation = false;
			}
		}
		// XP climbs by 10 per step; the final value goes through Convert.ToInt16, which accepts
		// amounts only up to 32767.
		if (m_xpAddAnimation)
		{
			if ((PlayerXpOnData <= initialXP + m_xpAmount))
			{
				intTimer -= Time.deltaTime;
				if (intTimer < AnimationSpeed)
				{
					intTimer = AnimationSpeed;
					PlayerXpOnData += 10;
				}
			}
			else
			{
				PlayerXpOnData = initialXP + Convert.ToInt16(m_xpAmount);
				m_xpAddAnimation = false;
			}
		}

		// Checked every frame so that buying the first car clears the no-car flag without any
		// other call.
		if (GameDataItems.RGKGameData.PlayerProgress.PlayerPurchasedCars.Count > 0)
		{
			m_ShowNoCarPanel = false;
		}

		if (async != null && LevelLoadProgress != null)
		{
			LevelLoadProgress.Value = async.progress * 100f;
		}

		// Keeps the message box above the other panels while it is visible.
		if (m_PanelMessageBox != null)
		{
			if (m_PanelMessageBox.IsVisible)
			{
				m_PanelMessageBox.zindex = 9999;
			}
		}

		// Shows at most one queued message per frame, and only while the box is free.
		ProcessMessageList();
	}
  
	#endregion

  #region InAppPurchase Management

    /// <summary>
    /// Checks whether the no-ads product is owned, without buying anything. Setup finishing calls
    /// OnBillingConnectedForChecking, which asks for product details, and the reply reaches
    /// OnRetriveProductsForChecking. ApplyAppSettings calls it inside a try/catch.
    /// </summary>
    private void SetupStoreForChecking()
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("pack_1");
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnectedForChecking;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore("YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY");
	}

  private void OnBillingConnectedForChecking(BillingResult result)
    {
		// Unsubscribes first, so this handler runs for one setup result only.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnectedForChecking;
		if (result.isSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsForChecking;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();

			Debug.Log ("CHECKING-Billing Service is Ready " + result.response.ToString() + " " + result.message);
		} else {
			Debug.Log ("CHECKING-Billing Service Failed " + result.response.ToString() + " " + result.message);
		}
	}

    private void OnRetriveProductsForChecking(BillingResult result)
    {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsForChecking;
		if (result.isSuccess) {
			// Maps the stored purchase state onto AppSettings: PURCHASED turns both banner types
			// off, while CANCELED and REFUNDED clear NoAdsPurchased. These changes are not saved
			// by this handler.
			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased ("pack_1")) {
				GooglePurchaseTemplate m_purchase =  SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetPurchaseDetails ("pack_1");
				Debug.Log ("CHECKING-No Ads Purcahse State : " + m_purchase.state);
				switch (m_purchase.state) {
				case GooglePurchaseState.PURCHASED:
					GameDataItems.RGKGameData.AppSettings.NoAdsPurchased = true;
					GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Purchased;
					RGKBannerManager.Instance.EnableBanners = false;
					RGKBannerManager.Instance.EnableIntBanners = false;
					break;
				case GooglePurchaseState.CANCELED:
					GameDataItems.RGKGameData.AppSettings.NoAdsPurchased = false;
					GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Cancelled;
					break;
				case GooglePurchaseState.REFUNDED:
					GameDataItems.RGKGameData.AppSettings.NoAdsPurchased = false;
					GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Refunded;
					break;
				}               
			} else {
				// A product that is not owned clears the flag even when it was set before.
				GameDataItems.RGKGameData.AppSettings.NoAdsPurchased = false;
			}
		} else {
			Debug.Log ("CHECKING-Billing Server Response..." + result.response.ToString() + " " + result.message);
		}
	}
  #endregion
  #region Android Codes

	
	/// <summary>
	/// Buying path for the no-ads product. Setup finishing calls OnBillingConnected and then
	/// OnRetriveProductsFinised, which starts the purchase; the purchase result goes to
	/// OnProductPurchased and the consume result to OnProductConsumed.
	/// </summary>
	private void SetupStore()
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct ("pack_1");
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

		//Listen For Billing Setup Responses
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore("YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY");
	}

	private void OnBillingConnected(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if (result.isSuccess)
		{
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();

			Debug.Log("PURCHASE - Billing Service is Ready " + result.response.ToString() + " " + result.message);
		}
		else
		{
			Debug.Log("PURCHASE - Billing Service Failed " + result.response.ToString() + " " + result.message);
		}
	}

	/// <summary>
	/// When the product is already owned, the options button is turned off and relabelled instead
	/// of buying again.
	/// </summary>
	private void OnRetriveProductsFinised(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
		if (result.isSuccess)
		{
			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("pack_1"))
			{
				Debug.Log("PURCHASE - No Ad Mod Already Purchased..");

				dfButton btnPurchaseButton = (dfButton)m_Panel5Options.Find("btnPurchaseNoAdMod");
				btnPurchaseButton.enabled = false;
				btnPurchaseButton.Text = "Already Purchased!";
			}
			else
			{
				SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase("pack_1");
			}
		}
	}

	/// <summary>
	/// On success the purchase is handed on to be consumed; on failure an Android dialog shows the
	/// response and message.
	/// </summary>
	private void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingPurchasedProduct(result.purchase);
		}
		else
		{
			AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
        }

		Debug.Log("PURCHASE - Billing Server Response: " + result.response.ToString() + " " + result.message);
	}

	/// <summary>
	/// Each successful "pack_1" purchase is consumed at once; the no-ads setting is granted only in
	/// the consume callback.
	/// </summary>
	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		//If Purchase is Valid
		switch (purchase.SKU)    
		{
		case "pack_1":
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume("pack_1");
			break;
		}
	}

	private void OnProductConsumed(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingConsumeProduct(result.purchase);
		}
		else
		{
			AndroidMessage.Create("Product Cousume Failed", result.response.ToString() + " " + result.message);
        }
		Debug.Log("PURCHASE - Cousume Response: " + result.response.ToString() + " " + result.message);
	}

	/// <summary>
	/// Grants the no-ads setting: it is stored and saved, both banner types are turned off, and a
	/// confirmation dialog is shown.
	/// </summary>
	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		switch (purchase.SKU)
		{
		case "pack_1":
			GameDataItems.RGKGameData.AppSettings.NoAdsPurchased = true;
			GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Purchased;
			GameDataItems.RGKGameData.SaveAppSettingsData();

			RGKBannerManager.Instance.EnableBanners = false;
			RGKBannerManager.Instance.EnableIntBanners = false;

			AndroidMessage.Create("Purchase Complete", "AdFree Mod purchased and applied sucessfully! Thank you!");
            break;
		}
    }

	#endregion

	#region OnRatePopUpClose

	/// <summary>
	/// Stores the rate-prompt answer and when to ask next: RATED and REMIND set Later with two
	/// months and three days, DECLINED sets Declined with fourteen days. The time is stored as a
	/// DateTime.ToString() string and read back with Convert.ToDateTime in ApplyAppSettings.
	/// </summary>
	private void OnRatePopUpClose(AndroidDialogResult result)
	{
		switch (result)
		{
		case AndroidDialogResult.RATED:
			//USER RATED 
			GameDataItems.RGKGameData.AppSettings.RateStatusEnum = GameDataItems.eNextStatusEnum.Later;
			GameDataItems.RGKGameData.AppSettings.NextRateAsk = DateTime.Now.AddMonths(2).ToString();
			break;
		case AndroidDialogResult.REMIND:
			//LET ME 
			GameDataItems.RGKGameData.AppSettings.RateStatusEnum = GameDataItems.eNextStatusEnum.Later;
			GameDataItems.RGKGameData.AppSettings.NextRateAsk = DateTime.Now.AddDays(3).ToString();
			break;
		case AndroidDialogResult.DECLINED:
			GameDataItems.RGKGameData.AppSettings.RateStatusEnum = GameDataItems.eNextStatusEnum.Declined;
			GameDataItems.RGKGameData.AppSettings.NextRateAsk = DateTime.Now.AddDays(14).ToString();
			break;
		}
		GameDataItems.RGKGameData.SaveAppSettingsData();
	}

	#endregion

	#region OnPurchasePopUpClose

	/// <summary>
	/// The rate-style dialog is reused for the purchase prompt. RATED starts the purchase flow and
	/// asks again in two months, REMIND asks again in three days, and DECLINED in one month.
	/// </summary>
	private void OnPurchasePopUpClose(AndroidDialogResult result)
	{
		switch (result)
		{
		case AndroidDialogResult.RATED:
			GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Later;
			GameDataItems.RGKGameData.AppSettings.NextPurchaseAsk = DateTime.Now.AddMonths(2).ToString();
			//action!
			SetupStore();
			break;
		case AndroidDialogResult.REMIND:
			//LET ME 
			GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Later;
			GameDataItems.RGKGameData.AppSettings.NextPurchaseAsk = DateTime.Now.AddDays(3).ToString();
			break;
		case AndroidDialogResult.DECLINED:
			GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.Declined;
			GameDataItems.RGKGameData.AppSettings.NextPurchaseAsk = DateTime.Now.AddMonths(1).ToString();
			break;
		}
		GameDataItems.RGKGameData.SaveAppSettingsData();
	}

	#endregion

	#region ApplyAppSettings

	/// <summary>
	/// Applies the app settings.
	/// </summary>
	private void ApplyAppSettings()
	{
		if (GameDataItems.RGKGameData.AppSettings != null)
		{
			//CHECK
			try
			{
				SetupStoreForChecking();
			}
			catch
			{
				Debug.Log("Store Checking Failed");
			}

			//APP SETTINGS OPTIONS
			if (GameDataItems.RGKGameData.AppSettings.NoAdsPurchased)
			{
				RGKBannerManager.Instance.EnableBanners = false;
				RGKBannerManager.Instance.EnableIntBanners = false;
			}
			else
			{
				RGKBannerManager.Instance.EnableBanners = true;
				RGKBannerManager.Instance.EnableIntBanners = true;
				RGKBannerManager.Instance.Ready();
				RGKBannerManager.Instance.HideAllBanners();
			}

			// On the first play the rate prompt is due after one minute and the purchase prompt
			// after ten.
			if (GameDataItems.RGKGameData.AppSettings.LastPlayDate == string.Empty)
			{
				GameDataItems.RGKGameData.AppSettings.LastPlayDate = DateTime.Now.ToString();
				GameDataItems.RGKGameData.AppSettings.NextRateAsk = DateTime.Now.AddMinutes(1).ToString();
				GameDataItems.RGKGameData.AppSettings.NextPurchaseAsk = DateTime.Now.AddMinutes(10).ToString();
			}
			else
			{
				//and save last played date
				GameDataItems.RGKGameData.AppSettings.LastPlayDate = DateTime.Now.ToString();
			}

			GameDataItems.RGKGameData.SaveAppSettingsData();


			//OPEN GAME RATING POPUP
			int iTotalRacesPlayed = GetPlayedRaceCount();

			Debug.Log("Total Finished Races : " + iTotalRacesPlayed);

			//SHOW GAME RATE MESSAGE
			if (iTotalRacesPlayed >= 5)
			{
				// Stays true only when the rate prompt is opened, so the purchase prompt is tried
				// only when no rate prompt is shown and at most one popup opens per call.
				bool isShown = true;
				if (GameDataItems.RGKGameData.AppSettings.RateStatusEnum == GameDataItems.eNextStatusEnum.NotAsked ||
                    GameDataItems.RGKGameData.AppSettings.RateStatusEnum == GameDataItems.eNextStatusEnum.Later)
				{
					Debug.Log("RGKGameData.AppSettings.RateStatusEnum" + GameDataItems.RGKGameData.AppSettings.RateStatusEnum.ToString());
					// Convert.ToDateTime parses with the current culture, matching the
					// DateTime.ToString() used when the value was written.
					DateTime oThisDate = Convert.ToDateTime(GameDataItems.RGKGameData.AppSettings.NextRateAsk);
					if (oThisDate < DateTime.Now)
					{
						AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create(APPDEF.RATETITLE, APPDEF.RATETEXT, APPDEF.RATEURL);
						popup.ActionComplete += OnRatePopUpClose;
					}
					else
					{
						isShown = false;
					}
				}
				else
				{
					isShown = false;
				}

				//OPEN PURCAHSE POPUP
				if (!isShown)
				{
					if (GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum == GameDataItems.eNextStatusEnum.NotAsked ||
                        GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum == GameDataItems.eNextStatusEnum.Later)
					{
						Debug.Log("RGKGameData.AppSettings.PurchaseStatusEnum" + GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum.ToString());
						DateTime oThisDate = Convert.ToDateTime(GameDataItems.RGKGameData.AppSettings.NextPurchaseAsk);
						if (oThisDate < DateTime.Now)
						{
							AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create(APPDEF.PURCHASETITLE, APPDEF.PURCHASETEXT, string.Empty, "Purchase Now!", "Later", "No, thanks");
							popup.ActionComplete += OnPurchasePopUpClose;
						}
					}
				}
			}
		}
		else
		{
			GameDataItems.RGKGameData.AppSettings = new GameDataItems.AppSettingsData();
			GameDataItems.RGKGameData.AppSettings.LastPlayDate = DateTime.Now.ToString();
			GameDataItems.RGKGameData.AppSettings.NextRateAsk = DateTime.Now.AddMinutes(1).ToString();
			GameDataItems.RGKGameData.AppSettings.NextPurchaseAsk = DateTime.Now.AddMinutes(10).ToString();
			GameDataItems.RGKGameData.AppSettings.PurchaseStatusEnum = GameDataItems.eNextStatusEnum.NotAsked;
			GameDataItems.RGKGameData.AppSettings.RateStatusEnum = GameDataItems.eNextStatusEnum.NotAsked;
			GameDataItems.RGKGameData.SaveAppSettingsData();

			ApplyAppSettings();
		}
	}

	#endregion

	#region OnPurhcaseNoAdButtonFromSettings

	public void OnPurhcaseNoAdButtonFromSettings(dfControl control, dfMouseEventArgs mouseEvent)
	{
		SetupStore();
	}
	#endregion

	#region Player Level

	/// <summary>
	/// Level is m_PlayerXP / 3000 and the remainder goes to m_PlayerXPRaw. Only a rise over
	/// m_PlayerLevel is saved, and then a LevelUp message with "%s" replaced by the new level is
	/// queued. Zero XP changes nothing.
	/// </summary>
	private void CalculatePlayerLevel()
	{
		if (m_PlayerXP > 0)
		{
			m_PlayerXPRaw = (m_PlayerXP) % iLevelUpXP;
			int iLevel = (m_PlayerXP) / iLevelUpXP;
			if (m_PlayerLevel < iLevel)
			{
				GameDataItems.RGKGameData.PlayerProgress.PlayerLevel = iLevel;
				GameDataItems.RGKGameData.SaveProgressData();

				GameDataItems.MessagesData oMessage = GetMessage (eSystemMessages.LevelUp);
				oMessage.ReplaceString = iLevel.ToString();
				ShowMessageBox(oMessage);
			}
		}
	}

	#endregion

    #region More Games

	/// <summary>
	/// Handles the more games button clicked.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnMoreGamesButtonClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// Opens a fixed store search address through Application.OpenURL.
		Application.OpenURL("market://search?q=pub:ExampleStudio");
	}

	#endregion

	#region Quit Button
	
	/// <summary>
	/// Handles the quit button clicked.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnQuitButtonClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// The key "QuitGame" is run by ProcessMessageBox(string) when the player presses Yes.
		ShowConfirm("Confirm Quit Game", "You're about to quit game. Are you sure to continue?", "QuitGame");
	}

	#endregion

	#region Profile Settings

	/// <summary>
	/// Raises the reset profile data clicked event.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnResetProfileDataClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		ShowConfirm("Confirm Profile Data Reset", "This action deletes all race history include championships. Your unclocks, xp and money will not changed. Are you sure to continue?", "ResetProfile");
	}

	/// <summary>
	/// Raises the reset game data clicked event.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void  OnResetGameDataClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		ShowConfirm("Confirm Game Data Reset", "This action reset everything include your progress and unlocks... Are you sure to continue?", "ResetData");
	}

	/// <summary>
	/// Resets the profile.
	/// </summary>
	private void ResetProfile()
	{
		GameDataItems.RGKGameData.PlayerProgress.ChampionshipsProgress.Clear();
		GameDataItems.RGKGameData.PlayerProgress.PlayerRaceHistory.Clear();
		GameDataItems.RGKGameData.SaveProgressData();

		ShowMessageBox(string.Empty, "Profile reset succeed!", string.Empty);

		CheckUnlockedSeries();
	}

	/// <summary>
	/// Resets the data.
	/// </summary>
	private void ResetData()
	{
		GameDataItems.RGKGameData.ResetData();
		GameDataItems.RGKGameData.GetProfileAndProgressFromFile();
		loadValuesFromData();

		ShowMessageBox(string.Empty, "Data reset succeed! Game will reload now. ", string.Empty);

		Application.LoadLevel(0);
	}

	/// <summary>
	/// Handles the player name update clicked.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnPlayerNameUpdateClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		GameDataItems.RGKGameData.PlayerProfile.PlayerName = m_playerNameTemp;
		GameDataItems.RGKGameData.PlayerProfile.PlayerTeamName = m_PlayerTeamTemp;
		m_PlayerTeam = m_PlayerTeamTemp;
		m_PlayerName = m_playerNameTemp;

		var ChampionshipProgressList = from ChampionshipProgressData in GameDataItems.RGKGameData.ChampionshipsProgress
			select ChampionshipProgressData;

		foreach (var championshipProgressItem in ChampionshipProgressList)
		{

			var ChampionshipItems = from ChampionshipItemData in championshipProgressItem.ChampionshipItems
				where ChampionshipItemData.PlayerID == 0
				select ChampionshipItemData;

			GameDataItems.ChampionshipItemData FetchedChampionShipItem = ChampionshipItems.First();
			FetchedChampionShipItem.PlayerName = m_PlayerName;
			FetchedChampionShipItem.PlayerTeam = m_PlayerTeam;
		}

		GameDataItems.RGKGameData.SaveProfileData();
		GameDataItems.RGKGameData.SaveProgressData();

		ShowMessageBox(string.Empty, "Profile updated succesfuly!", string.Empty);
	}

	#endregion

	#region Championships

	/// <summary>
	/// Checks the unlocked series.
	/// </summary>
	private void CheckUnlockedSeries()
	{
		foreach (GameDataItems.SeriesData oSeries in GameDataItems.RGKGameData.Series)
		{
			// find required races count for unclock new series
			int iRacesCount = 0;
			foreach (GameDataItems.TrackData oTrack in GameDataItems.RGKGameData.Tracks)
			{
				if (oTrack.SeriesID == oSeries.ID && oTrack.EventType == 1 && oTrack != null)
				{
					iRacesCount += oTrack.Races.Count;
				}
			}

			// Get Total Championships Won
			int iTotalUnlockThrophies = GetThropyCount(oSeries.ID);

			// if player won all championships unlock new series
			if (iRacesCount > 0 && iRacesCount == iTotalUnlockThrophies)
			{
				var ChampionshipProgressSeriesList = from ChampionshipProgressData in GameDataItems.RGKGameData.ChampionshipsProgress
					where ChampionshipProgressData.SeriesID == oSeries.ID
					select ChampionshipProgressData;

				// Requires a championship progress record for the series; First() throws when
				// there is none.
				GameDataItems.ChampionshipProgressData oProgressData = ChampionshipProgressSeriesList.First();

				var SortedChampionshipItemList = from ChampionshipItemData in oProgressData.ChampionshipItems
					orderby ChampionshipItemData.Points descending
					select ChampionshipItemData;


				if (SortedChampionshipItemList.Count() > 0)
				{
					// Counts the rows above the player's row (PlayerID 0) in points order; if the
					// player has no row, the result is one past the last row and no trophy is
					// given.
					int oOrder = 1;
					foreach (GameDataItems.ChampionshipItemData oChampionshipItem in SortedChampionshipItemList)
					{
						if (oChampionshipItem.PlayerID == 0)
						{
							break;
						}
						oOrder += 1;
					}

					if (oOrder == 1 || oOrder == 2 || oOrder == 3)
					{
						// Ser was won!
						if (oSeries.ID == 1)
						{
							// The next series is added only when it is not already in
							// PlayerSeries, so running the check again adds no duplicates.
							var series = from SeriesData in GameDataItems.RGKGameData.PlayerProgress.PlayerSeries
								where SeriesData.ID == 2
								select SeriesData;

							if (series.Count() == 0)
							{
								GameDataItems.SeriesData oSeries2 = GetSeriesData(2);
								GameDataItems.RGKGameData.PlayerProgress.PlayerSeries.Add(oSeries2);
								GameDataItems.RGKGameData.SaveProgressData();
							}
							dfPanel pnlChampWon = (dfPanel)m_pnlAmateurPanel.Find("pnlChampWon");
							dfSprite imgTrophyWon = (dfSprite)pnlChampWon.Find("imgTrophyWon");
							imgTrophyWon.SpriteName = "trophy" + oOrder;
							pnlChampWon.IsVisible = true;
						}

						if (oSeries.ID == 2)
						{
							var series = from SeriesData in GameDataItems.RGKGameData.PlayerProgress.PlayerSeries
								where SeriesData.ID == 3
								select SeriesData;

							if (series.Count() == 0)
							{
								GameDataItems.SeriesData oSeries2 = GetSeriesData(3);
								GameDataItems.RGKGameData.PlayerProgress.PlayerSeries.Add(oSeries2);
								GameDataItems.RGKGameData.SaveProgressData();
							}
							dfPanel pnlChampWon = (dfPanel)m_pnlProamPanel.Find("pnlChampWon");
							dfSprite imgTrophyWon = (dfSprite)pnlChampWon.Find("imgTrophyWon");
							imgTrophyWon.SpriteName = "trophy" + oOrder;
							pnlChampWon.IsVisible = true;
						}

						// Series 3 has no next series to unlock; only its trophy is shown.
						if (oSeries.ID == 3)
						{
							dfPanel pnlChampWon = (dfPanel)m_pnlProPanel.Find("pnlChampWon");
							dfSprite imgTrophyWon = (dfSprite)pnlChampWon.Find("imgTrophyWon");
							imgTrophyWon.SpriteName = "trophy" + oOrder;
							pnlChampWon.IsVisible = true;
						}
					}
				}
			}
		}

		//Check what is unlocked or not ...
		foreach (GameDataItems.SeriesData oSeries in GameDataItems.RGKGameData.PlayerProgress.PlayerSeries)
		{
			switch (oSeries.ID)
			{
			case 1:
				//Chaek Series Have been unlocked ?
				GameDataItems.MessagesData oSeriesData1 = GetMessage(eSystemMessages.AmateurUnlocked);
				if (!oSeriesData1.IsDismissed)
				{
					ShowMessageBox(oSeriesData1);
				}

				dfPanel pnlLocked1 = (dfPanel)m_pnlAmateurPanel.Find("pnlLocked");
				pnlLocked1.IsVisible = false;
				dfPanel pnlAmChampionship = (dfPanel)m_pnlAmateurPanel.Find("pnlAmChampionship");
				dfPanel pnlAmSingle = (dfPanel)m_pnlAmateurPanel.Find("pnlAmSingle");
				pnlAmChampionship.IsVisible = true;
				pnlAmSingle.IsVisible = true;
				break;
			case 2:
				GameDataItems.MessagesData oSeriesData2 = GetMessage(eSystemMessages.ProAmUnlocked);
				if (!oSeriesData2.IsDismissed)
				{
					ShowMessageBox(oSeriesData2);
				}
				dfPanel pnlLocked2 = (dfPanel)m_pnlProamPanel.Find("pnlLocked");
				pnlLocked2.IsVisible = false;
				dfPanel pnlProAmChampionship = (dfPanel)m_pnlProamPanel.Find("pnlProAmChampionship");
				dfPanel pnlProAmSingle = (dfPanel)m_pnlProamPanel.Find("pnlProAmSingle");
				pnlProAmChampionship.IsVisible = true;
				pnlProAmSingle.IsVisible = true;
				break;
			case 3:
				GameDataItems.MessagesData oSeriesData3 = GetMessage(eSystemMessages.ProUnlocked);
				if (!oSeriesData3.IsDismissed)
				{
					ShowMessageBox(oSeriesData3);
				}
				dfPanel pnlLocked3 = (dfPanel)m_pnlProPanel.Find("pnlLocked");
				pnlLocked3.IsVisible = false;
				dfPanel pnlProChampionship = (dfPanel)m_pnlProPanel.Find("pnlProChampionship");
				dfPanel pnlProSingle = (dfPanel)m_pnlProPanel.Find("pnlProSingle");
				pnlProChampionship.IsVisible = true;
				pnlProSingle.IsVisible = true;
				break;
			}
		}
	}

	#endregion

	#region Check Game Finished

	/// <summary>
	/// Check if game is finished or not
	/// </summary>
	private void CheckIfGameFinished()
	{
		int iPossibleGameEnd = GetThropyCount(3); // pro series
		int otalPossibleGameEnd = 0;
		foreach (GameDataItems.TrackData oTrack in GameDataItems.RGKGameData.Tracks)
		{
			if (oTrack.SeriesID == 3 && oTrack.EventType == 1 && oTrack != null)
			{
				otalPossibleGameEnd += oTrack.Races.Count;
			}
		}
		if (otalPossibleGameEnd == iPossibleGameEnd)
		{
			GameDataItems.MessagesData oGameFinished = GetMessage(eSystemMessages.GameFinished);
			if (!oGameFinished.IsDismissed)
			{
				ShowMessageBox(oGameFinished);
				SoundManager.StopMusicImmediately();
				SoundManager.PlayConnection("GameOver");
			}
		}
	}

	/// <summary>
	/// Gets the series data.
	/// </summary>
	/// <returns>The series data.</returns>
	/// <param name="SeriesID">Series I.</param>
	private GameDataItems.SeriesData GetSeriesData(int SeriesID)
	{
		var series = from SeriesData in GameDataItems.RGKGameData.Series
			where SeriesData.ID == SeriesID
			select SeriesData;

		GameDataItems.SeriesData oSeries2 = series.First();
		return oSeries2;
	}

	/// <summary>
	/// Polutates the series1.
	/// </summary>
	public void PolutateAmateurChampionship()
	{
		PopulateTrackList(1,1);
		lblEventResultsTitle.Text = "AMATEUR CHAMPIONSHIP STANDINGS";
		HidePanelWithTween(m_Panel2LevelSelect);
		ShowPanelWithTween(m_panel3StageSelect);

		InHouse_level.SetActive(true);
		InHouse_Main.SetActive(false);
		InHouse_Settings.SetActive(false);

		GameDataItems.MessagesData oMessage = GetMessage(eSystemMessages.ChampInfo);
		if (!oMessage.IsDismissed)
		{
			ShowMessageBox(oMessage);
		}
	}

	/// <summary>
	/// Polutates the amateur events.
	/// </summary>
	public void PolutateAmateurEvents()
	{
		PopulateTrackList(1,0);
		HidePanelWithTween(m_Panel2LevelSelect);
		ShowPanelWithTween(m_panel3StageSelect);

		InHouse_level.SetActive(true);
		InHouse_Main.SetActive(false);
		InHouse_Settings.SetActive(false);
	}

	/// <summary>
	/// Polutates the series2.
	/// </summary>
	public void PolutateProAmChampionship()
	{
		PopulateTrackList(2,1);
		lblEventResultsTitle.Text = "PRO/AM CHAMPIONSHIP STANDINGS";
		HidePanelWithTween (m_Panel2LevelSelect);
		ShowPanelWithTween (m_panel3StageSelect);

		InHouse_level.SetActive(true);
		InHouse_Main.SetActive(false);
		InHouse_Settings.SetActive(false);
	}

	/// <summary>
	/// Polutates the pro am events.
	/// </summary>
	public void PolutateProAmEvents()
	{
		PopulateTrackList(2,0);
		HidePanelWithTween(m_Panel2LevelSelect);
		ShowPanelWithTween(m_panel3StageSelect);

		InHouse_level.SetActive(true);
		InHouse_Main.SetActive(false);
		InHouse_Settings.SetActive(false);
	}

	/// <summary>
	/// Polutates the series3.
	/// </summary>
	public void PolutateProChampionship()
	{
		PopulateTrackList(3,1);
		lblEventResultsTitle.Text = "PRO CHAMPIONSHIP STANDINGS";
		HidePanelWithTween(m_Panel2LevelSelect);
		ShowPanelWithTween(m_panel3StageSelect);

		InHouse_level.SetActive(true);
		InHouse_Main.SetActive(false);
		InHouse_Settings.SetActive(false);
	}

	/// <summary>
	/// Polutates the pro events.
	/// </summary>
	public void PolutateProEvents()
	{
		PopulateTrackList(3,0);
		HidePanelWithTween(m_Panel2LevelSelect);
		ShowPanelWithTween(m_panel3StageSelect);

		InHouse_level.SetActive(true);
		InHouse_Main.SetActive(false);
		InHouse_Settings.SetActive(false);
	}

	#endregion

	#region Panel Functions

	/// <summary>
	/// Ures the populated.
	/// </summary>
	/// <param name="Panel">Panel.</param>
	private void EnsurePanelEmpty(dfPanel Panel)
	{
		foreach (dfControl oControl in Panel.Controls)
		{
			if (oControl.name != "pnlEventResults")
			{
				Panel.RemoveControl(oControl);
				Destroy(oControl.gameObject);
			}
			else
			{
				oControl.transform.parent = m_panel3StageSelect.transform;
				oControl.IsVisible = false;
				Panel.RemoveControl(oControl);
			}
		}

		if (Panel.Controls.Count > 0)
		{
			EnsurePanelEmpty(Panel);
		}
	}

	/// <summary>
	/// Gets the count of thropy.
	/// </summary>
	/// <returns>The thropy count.</returns>
	/// <param name="SeriesID">Series I.</param>
	private int GetThropyCount(int SeriesID)
	{
		int iresult = 0;
		var ThropyList = from RaceHistoryData in GameDataItems.RGKGameData.PlayerProgress.PlayerRaceHistory
			where RaceHistoryData.SeriesID == SeriesID && RaceHistoryData.EventType == 1 && RaceHistoryData.Pos < 4
			select RaceHistoryData;

		if (ThropyList != null)
		{
			iresult = ThropyList.Count();
		}
		return iresult;
	}

	/// <summary>
	/// Gets the count of played races.
	/// </summary>
	/// <returns>The played race count.</returns>
	private int GetPlayedRaceCount()
	{
		int iresult = 0;
		var ThropyList = from RaceHistoryData in GameDataItems.RGKGameData.PlayerProgress.PlayerRaceHistory
			select RaceHistoryData;

		if (ThropyList != null)
		{
			iresult = ThropyList.Count();
		}
		return iresult;
	}

	#endregion

	#region Track Panel

	/// <summary>
	/// Populates the track list.
	/// </summary>
	/// <param name="SeriesID">Series I.</param>
	private void PopulateTrackList(int SeriesID, int TypeID)
	{
		if (EventListPanel != null)
		{
			EventListPanel.SuspendLayout();
			TouchSlidePanel m_slidePanelEvents = EventListPanel.GetComponent<TouchSlidePanel>();

			EnsurePanelEmpty(EventListPanel);

			// The slide panel is reset to its first item before new controls are added.
			m_slidePanelEvents.activeItem = 0;
			m_slidePanelEvents.UpdateControls();
			m_slidePanelEvents.updateSlides();
			//TypeID 0 = Single Race
			//TypeID 1 = Championship

			//Count Races for Events
			int iTrackCount = GameDataItems.RGKGameData.Tracks.Count;

			int iTrackIndex = 0;

			if (TypeID == 1)
			{
				EventResultsPanel.IsVisible = true;
				EventResultsPanel.zindex = iTrackIndex;
				EventResultsPanel.ZOrder = iTrackIndex;
				EventListPanel.AddControl(EventResultsPanel);

				PopulateResultsGrid(SeriesID);
			}
			else
			{
				//Disable Start New Championshio
				dfButton oButtonStartChamp = (dfButton)m_panel3StageSelect.Find("btnStartNewChampionship");
				oButtonStartChamp.IsVisible = false;
			}

			iTrackIndex += 1;

			for (int i = 0; i < iTrackCount; i++)
			{
				GameDataItems.TrackData oTrackData = GameDataItems.RGKGameData.Tracks[i];

				//ADD RACE INTO EVENT LIST
				if (oTrackData.SeriesID == SeriesID && oTrackData.EventType == TypeID)
				{
					dfPanel item = null; 
					int RaceCount = oTrackData.Races.Count;
					switch (RaceCount)
					{
					case 1:
						item = (dfPanel)Instantiate(EventTemplate1Race);
						break;
					case 2:
						item = (dfPanel)Instantiate(EventTemplate2Races);
						break;
					case 3:
						item = (dfPanel)Instantiate(EventTemplate3Races);
						break;
					}
					// The name joins slide index, race count and track ID, for example
					// "2-EventPanel-3-14".
					item.name = iTrackIndex + "-EventPanel-" + oTrackData.Races.Count + "-" + oTrackData.ID;
					item.IsVisible = true;
					item.ZOrder = iTrackIndex;
					item.zindex=iTrackIndex;
					EventListPanel.AddControl(item);

					RGKRaceProperties oTrackDetail = item.gameObject.AddComponent<RGKRaceProperties>();
					oTrackDetail.TrackData = oTrackData;
					iTrackIndex += 1;

					dfLabel lblTitle = (dfLabel)item.Find("lblTitle");
					lblTitle.Text = oTrackData.PanelTitle;

					dfLabel lblExpl = (dfLabel)item.Find("lblExpl");
					lblExpl.Text = oTrackData.ChallangeTitle;

					dfPanel pnlLocked = (dfPanel)item.Find("pnlUnlockMessage");
					dfLabel lblLocked = (dfLabel)pnlLocked.Find("lblMessage");
					dfLabel lblBonus = (dfLabel)pnlLocked.Find("lblBonus");

					// Tracks with UnlockThropy 0 are always open; otherwise the series podium
					// count must reach UnlockThropy. With UnlockThropy 4 and one trophy, "%s" in
					// the lock text becomes 3; the bonus text is shown only when UnlockBonus is
					// above 0.
					int ToUnlockTrackCount = GetThropyCount(SeriesID);
					bool UnlockRace = false;
					if (oTrackData.UnlockThropy == 0)
					{
						pnlLocked.IsVisible = false;
						UnlockRace = true;
					}
					else
					{
						if (ToUnlockTrackCount < oTrackData.UnlockThropy)
						{
							pnlLocked.IsVisible = true;
							if (oTrackData.UnlockBonus > 0 )
							{
								lblLocked.Text = lblLocked.Text.Replace("%s", (oTrackData.UnlockThropy - ToUnlockTrackCount).ToString());
								lblBonus.Text = lblBonus.Text.Replace("%s", "FT$" + oTrackData.UnlockBonus.ToString());
							}
							else
							{
								lblLocked.Text = "Win " + (oTrackData.UnlockThropy - ToUnlockTrackCount).ToString() + " more trophies in this series" +
								                 "\r\n to unlock this races";
								lblBonus.IsVisible = false;
							}
						}
						else
						{
							// When a locked track becomes open, its unlock message, looked up by
							// the data's message ID, is queued unless already dismissed.
							if (oTrackData.UnlockMessageID > 0)
							{ 
								GameDataItems.MessagesData oMessage = GetMessage(oTrackData.UnlockMessageID);
								if (!oMessage.IsDismissed)
								{
									ShowMessageBox(oMessage);
								}
							}

							pnlLocked.IsVisible = false;
							UnlockRace = true;
						}
					}

					if (UnlockRace)
					{
						//Show All Races on track
						for(int u=0;u<oTrackData.Races.Count;u++)
						{
							GameDataItems.RaceData m_raceData = oTrackData.Races[u];
							dfPanel pnlRaceButton = (dfPanel)item.Find("btnRaceButtton" + (u+1));
							pnlRaceButton.IsVisible = true;

							RGKRaceProperties oRaceDetail = pnlRaceButton.gameObject.AddComponent<RGKRaceProperties>();
							oRaceDetail.RaceData = m_raceData;
							oRaceDetail.TrackData = oTrackData;

							dfButton imgRaceButton = (dfButton)pnlRaceButton.Find("imgRaceButton");
							imgRaceButton.BackgroundSprite = m_raceData.BackgroundSprite;
							imgRaceButton.IsVisible = true;

							dfLabel lblRaceType = (dfLabel)pnlRaceButton.Find("lblRaceType");
							lblRaceType.Text = m_raceData.RaceType;

							dfLabel lblTrackName = (dfLabel)pnlRaceButton.Find("lblTrackName");
							lblTrackName.Text = m_raceData.RaceLocation;

							dfSprite imgTrophy = (dfSprite)pnlRaceButton.Find("imgTrophy");
							imgTrophy.IsVisible = false;

							dfLabel lblPlace = (dfLabel)pnlRaceButton.Find("lblPlace");
							lblPlace.IsVisible = false;

							// Badge from race history: 0 means not raced and shows nothing, 1–3
							// show trophy sprites, 4–8 show the place number, and other values
							// show nothing.
							int iRaceCount = GetRacePositionFromHistory(m_raceData.GUID);

							switch(iRaceCount)
							{ 
							case 0:
								//dnc
								imgTrophy.IsVisible=false;
								lblPlace.IsVisible=false;
							break;
							case 1:
								//1st Position
								imgTrophy.SpriteName="trophy1";
								imgTrophy.IsVisible=true;
							break;
							case 2:
								//2nd Position
								imgTrophy.SpriteName="trophy2";
								imgTrophy.IsVisible=true;
							break;
							case 3:
								//3rd Position
								imgTrophy.SpriteName="trophy3";
								imgTrophy.IsVisible=true;
							break;
							case 4:
							case 5:
							case 6:
							case 7:
							case 8:
								lblPlace.Text=iRaceCount.ToString();
								lblPlace.IsVisible=true;
							break;
							}
						}
					}

				}
			}

			// Layout resumes and the slides refresh only after all items are added, so the panel
			// lays out once.
			EventListPanel.ResumeLayout();
			m_slidePanelEvents.updateSlides();
		}
		else
		{
			Debug.Log("CarPanel Null");
		}
	}

	/// <summary>
	/// Gets the race position from history. returns number (eg.1-2-A) position... 0 = no position win
	/// </summary>
	/// <returns>The race position from history.</returns>
	/// <param name="RaceGuid">GUID.</param>
	private int GetRacePositionFromHistory(System.Guid RaceGuid)
	{
		int iresult = 0;

		if (GameDataItems.RGKGameData.PlayerProgress.PlayerRaceHistory != null)
		{
			var ThropyList = from RaceHistoryData in GameDataItems.RGKGameData.PlayerProgress.PlayerRaceHistory
				where RaceHistoryData.GUID == RaceGuid
				select RaceHistoryData;

			if (ThropyList.Count() > 0)
			{
				GameDataItems.RaceHistoryData oHistoryData = ThropyList.First();
				iresult = oHistoryData.Pos;
			}
		}
		return iresult;
	}

	/// <summary>
	/// Populates the results grid.
	/// </summary>
	/// <param name="SeriesID">Series I.</param>
	private  void  PopulateResultsGrid(int SeriesID)
	{
		RGKDaikonUIGridChampionship gridChampionship = pnlGridPanel.GetComponent<RGKDaikonUIGridChampionship>();

		gridChampionship.ClearGrid();
		if (GameDataItems.RGKGameData.ChampionshipsProgress == null)
		{
			// A null progress list leaves the grid cleared and the panels as they were.
			return;
		}

		if (GameDataItems.RGKGameData.ChampionshipsProgress.Count == 0)
		{
			pnlChampNotStarted.IsVisible = true;
			dfButton oButtonStartChamp = (dfButton)m_panel3StageSelect.Find("btnStartNewChampionship");
			oButtonStartChamp.ZOrder = 9999;
			oButtonStartChamp.IsVisible = true;
			return;
		}

		dfButton oButtonStartChamp2 = (dfButton)m_panel3StageSelect.Find("btnStartNewChampionship");
		oButtonStartChamp2.IsVisible = false;

		pnlChampNotStarted.IsVisible = false;

		var ChampionshipProgressList = from ChampionshipProgressData in GameDataItems.RGKGameData.ChampionshipsProgress
			where ChampionshipProgressData.SeriesID == SeriesID
			select ChampionshipProgressData;

		if (ChampionshipProgressList.Count() == 0)
		{
			pnlChampNotStarted.IsVisible = true;
			dfButton oButtonStartChamp = (dfButton)m_panel3StageSelect.Find("btnStartNewChampionship");
			oButtonStartChamp.ZOrder = 9999;
			oButtonStartChamp.IsVisible = true;
			return;
		}

		GameDataItems.ChampionshipProgressData oProgressData = ChampionshipProgressList.First();

		var SortedChampionshipItemList = from ChampionshipItemData in oProgressData.ChampionshipItems
			orderby ChampionshipItemData.Points descending
			select ChampionshipItemData;

		List<GridDataTemplateChampionship> Items = new List<GridDataTemplateChampionship>();
		int oOrder = 1;
		foreach (GameDataItems.ChampionshipItemData oChampionshipItem in SortedChampionshipItemList)
		{
			GridDataTemplateChampionship oGridItem = new GridDataTemplateChampionship();
			oGridItem.Pos = oOrder;
			oGridItem.PlayerName = oChampionshipItem.PlayerName;
			oGridItem.PlayerTeam = oChampionshipItem.PlayerTeam;
			oGridItem.Points = oChampionshipItem.Points;
			Items.Add(oGridItem);

			oOrder += 1;
		}

		gridChampionship.ClearGrid();
		gridChampionship.Items = Items;
		gridChampionship.PopulateGrid();
	}

	#endregion

	#region Car Selection Panel
	/// <summary>
	/// Sets the user car.
	/// </summary>
	/// <param name="Index">Index.</param>
	private void SetUserCar(int Index)
	{
		GameDataItems.RGKGameData.PlayerProgress.PlayerCar = Index;
		m_PlayerCarName = GameDataItems.RGKGameData.Cars[Index].Brand+ "\r\n" + GameDataItems.RGKGameData.Cars[Index].Model;

		ChangeShowCaseCar(Index);
	}

	/// <summary>
	/// drag pnl events
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void CarChangePanelDragEnd(dfControl control, dfMouseEventArgs mouseEvent)
	{
		Debug.Log("do nothing");
	}

	/// <summary>
	/// Changes the show case car.
	/// </summary>
	/// <param name="selectedCar">Selected car index.</param>
	private void ChangeShowCaseCar(int selectedCar)
	{
		GameObject oPlayerCarSpawnPoint = GameObject.Find("ShowCaseCarSpawnLocation");

		if (showcaseCar != null)
		{
			DestroyImmediate(showcaseCar);
		}
		
		showcaseCar = (GameObject)Instantiate(VehicleData[selectedCar].ShowcasePrefab);
		showcaseCar.transform.position = oPlayerCarSpawnPoint.transform.position;
		showcaseCar.transform.rotation = oPlayerCarSpawnPoint.transform.rotation;
        showcaseCar.AddComponent<CubeMapLoader>();
    }

	/// <summary>
	/// Move Next Car
	/// </summary>
	public void OnNexCarButtonClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		TouchSlidePanel m_slidePanelTrackSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();
		m_slidePanelTrackSelect.MoveRight();
	}

	/// <summary>
	/// Move Left Car
	/// </summary>
	public void OnPrevCarButtonClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		TouchSlidePanel m_slidePanelTrackSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();
		m_slidePanelTrackSelect.MoveLeft();
	}

	/// <summary>
	/// Gets the index of the car.
	/// </summary>
	/// <returns>The car index.</returns>
	/// <param name="CarID">Car I.</param>
	private int GetCarIndex(int CarID)
	{
		int iresult = 0;
		for (int i = 0; i < GameDataItems.RGKGameData.Cars.Count; i++)
		{
			if (GameDataItems.RGKGameData.Cars[i].ID == CarID)
			{
				iresult = i;
				break;
			}
		}			 
		return iresult;
	}

	/// <summary>
	/// Change Selected Car Index
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="value">Value.</param>
	public void CarPanelSectedIndexChanged(object sender, int value)
	{
		int iSelectedIndex = value;
		if (iSelectedIndex < 0)
		{ return; }
		if (iSelectedIndex > GameDataItems.RGKGameData.Cars.Count - 1)
		{ return; }

		TouchSlidePanel m_slidePanelCarSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();
		if (m_slidePanelCarSelect.Controls.Count == 0)
		{
			return;
		}

		RGKUnlockableCarProperties carController = m_slidePanelCarSelect.Controls[value].gameObject.GetComponent<RGKUnlockableCarProperties>();
		GameDataItems.CarData oCarData = carController.CarData;
		bool oCarAlreadyPurchased = false;
		// When the car is not owned, selectedPayerCarPurchaseData keeps its earlier value; it is
		// only read in the owned branch.
		foreach (GameDataItems.PlayerPurchasedCarData oPurchasedCarData in GameDataItems.RGKGameData.PlayerProgress.PlayerPurchasedCars)
		{
			if (oPurchasedCarData.CarID == oCarData.ID)
			{
				selectedPayerCarPurchaseData = oPurchasedCarData;
				oCarAlreadyPurchased = true;
			}
		}

        int carIndex = GetCarIndex(carController.CarData.ID);
		ChangeShowCaseCar(carIndex);
		
        if (oCarAlreadyPurchased)
		{
			//Show Option Panel
			m_pnlCarPurchase.IsVisible = false;
			m_pnlCarOwnedOptions.IsVisible = true;
			m_pnlCarOwnedOptions.Opacity = 1;

			// Only owned cars become the player's car; browsing unowned cars changes the model on
			// display only.
			SetUserCar(carIndex);

			if (selectedPayerCarPurchaseData.CarDamage > 0)
			{
				ChangeCarDamage(showcaseCar.transform, selectedPayerCarPurchaseData.CarDamage);

				m_pnlDamage.IsVisible = true;
				m_lblDamage.Text = "Damage %" + (selectedPayerCarPurchaseData.CarDamage * 100).ToString("0.0");
                m_btnRepair.IsVisible = true;
                // Repair cost is a tenth of the price times the damage fraction; a price of 25000
                // and damage 0.3 give 2500 × 0.3 = 750.
                playerCarDataRepairCost = Convert.ToInt32((oCarData.Price / (10) * selectedPayerCarPurchaseData.CarDamage));
                m_btnRepair.Text = "Repair - FT$" + playerCarDataRepairCost.ToString("0.#");
            }
			else
			{
				playerCarDataRepairCost = 0;
				m_pnlDamage.IsVisible = false;
                m_btnRepair.IsVisible = false;
            }

		}
		else
		{
			m_pnlDamage.IsVisible = false;
			//Show purchase button
			m_pnlCarPurchase.IsVisible = true;
			m_pnlCarPurchase.Opacity = 1;
			m_pnlCarOwnedOptions.IsVisible = false;
			m_pnlCarOwnedOptions.Opacity = 0;

			if (m_CarPurchaseButton != null)
			{
				long iPrice = oCarData.Price;
				// "n0" formats with thousands separators and no decimals, for example "FT$25,000"
				// under a culture using commas.
				m_CarPurchaseButton.Text = String.Format("FT${0:n0}", iPrice);
			}
		}
    }

	/// <summary>
	/// populates the car list
	/// </summary>
	/// <param name="IsRestricted">If set to <c>true</c> is restricted.</param>
	/// <param name="RestrictedID">Restricted I.</param>
	/// <param name="ActiveIndex">Active index.</param>
	private void PopulateCarList(bool IsRestricted, int RestrictedID, int ActiveIndex)
	{
		if (m_SlidePanelCarSelect != null)
		{
			EnsurePanelEmpty(m_SlidePanelCarSelect);
			m_SlidePanelCarSelect.SuspendLayout();
			TouchSlidePanel m_slidePanelCarSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();
			m_slidePanelCarSelect.activeItem = ActiveIndex;

			//CarSelect Template
			int iCarIndex = 0;

			if (IsRestricted)
			{
				dfPanel pnlShowCase = (dfPanel)m_Panel4CarSelect.Find("pnlShowCase");

				dfButton btnNextCar = (dfButton)pnlShowCase.Find("btnNextCar");
				dfButton btnPrevCar = (dfButton)pnlShowCase.Find("btnPrevCar");

				btnNextCar.IsVisible = btnPrevCar.IsVisible = false;
			}
			else
			{
				dfPanel pnlShowCase = (dfPanel)m_Panel4CarSelect.Find("pnlShowCase");

				dfButton btnNextCar = (dfButton)pnlShowCase.Find("btnNextCar");
				dfButton btnPrevCar = (dfButton)pnlShowCase.Find("btnPrevCar");

				btnNextCar.IsVisible = btnPrevCar.IsVisible = true;
			}

			for (int i = 0; i < GameDataItems.RGKGameData.Cars.Count; i++)
			{
				GameDataItems.CarData oCarData = GameDataItems.RGKGameData.Cars[i];

				if (IsRestricted && oCarData.ID != RestrictedID)
				{ continue; }

				dfPanel item = (dfPanel)Instantiate(CarTemplate);

				RGKUnlockableCarProperties oCarDetail = item.gameObject.AddComponent<RGKUnlockableCarProperties>();
				oCarDetail.CarData = oCarData;

				item.name = iCarIndex + "-CarPanel-" + oCarData.ID + "-" + oCarData.Brand + "-" + oCarData.Model;
				item.IsVisible = true;
				item.ZOrder = iCarIndex;
				item.zindex = iCarIndex;
				m_SlidePanelCarSelect.AddControl(item);
				iCarIndex += 1;

				dfLabel lblBrand = (dfLabel)item.Find("C1-Brand");
				lblBrand.Text = oCarData.Brand;

				dfLabel lblModel = (dfLabel)item.Find("C2-Model");
				lblModel.Text = oCarData.Model;

				dfLabel lblC1V1 = (dfLabel)item.Find("V1");
				lblC1V1.Text = oCarData.Speed + " KMH";

				dfLabel lblC2V2 = (dfLabel)item.Find("V2");
				// Fast is stored in tenths of a second, so 45 shows as "4.5s".
				lblC2V2.Text = ((float)oCarData.Fast / 10.0f) + "s";

				dfLabel lblC3V3 = (dfLabel)item.Find("V3");
				lblC3V3.Text = oCarData.BHP+ "Hp";

				dfLabel lblC4V4 = (dfLabel)item.Find("V4");
				lblC4V4.Text = oCarData.Handling;
			
				dfSprite imgLocked = (dfSprite)item.Find("imgLocked");
			
				if (!oCarData.Unlocked )
				{
					var carUnlocked = from PlayerUnlockedCarData in GameDataItems.RGKGameData.PlayerProgress.PlayerUnlockedCars
						where PlayerUnlockedCarData.CarID == oCarData.ID
						select PlayerUnlockedCarData;

					if (carUnlocked.Count() > 0)
					{
						imgLocked.IsVisible = false;
					}
				}
				else
				{
					imgLocked.IsVisible = false;
				}
			}

			m_slidePanelCarSelect.updateSlides();
			m_SlidePanelCarSelect.ResumeLayout();


		}
		else
		{
			Debug.Log("CarPanel Null");
		}
	}

	/// <summary>
	/// Buies the frist car.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnPurchaseFirstCarClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		//Buy First car
		PopulateCarList(false, 0, 0);
		CarPanelSectedIndexChanged(this, 0);

		ChangeMainTitleOfPanel(m_Panel4CarSelect, "Purchase Car");
		dfPanel pnlCarOwnedOptions = (dfPanel)m_Panel4CarSelect.Find("pnlCarOwnedOptions");

		dfButton btnContinue = (dfButton)pnlCarOwnedOptions.Find("btnContinue");
		btnContinue.IsVisible = true;

		m_pnlUpcoming.IsVisible = false;

		dfButton btnRace = (dfButton)pnlCarOwnedOptions.Find("btnRace");
		btnRace.IsVisible = false;

		backPanelFromCarSelect = m_Panel2LevelSelect;

		HidePanelWithTween(m_Panel2LevelSelect);
		ShowPanelWithTween(m_Panel4CarSelect);
	}

	/// <summary>
	/// Purchases the selected car.
	/// </summary>
	private void PurchaseCar()
	{
		if (m_SlidePanelCarSelect != null)
		{
			TouchSlidePanel m_slidePanelCarSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();
			if (m_slidePanelCarSelect.Controls.Count == 0)
			{
				return;
			}

			RGKUnlockableCarProperties oCarController = m_slidePanelCarSelect.Controls[m_slidePanelCarSelect.activeItem].gameObject.GetComponent<RGKUnlockableCarProperties>();
			GameDataItems.CarData oCarData = oCarController.CarData;

			int iCarIndex = GetCarIndex(oCarData.ID);

			//money animation
			DropMoneyWithAnimation(oCarData.Price);
			m_moneyOnButton = (long)oCarData.Price; 
				
			//animate purchase button panel change
			m_HidePurchaseButtonWithAnimation = true;

			//Save New Car
			GameDataItems.PlayerPurchasedCarData oPlayerPurchasedCarData = new GameDataItems.PlayerPurchasedCarData();
			oPlayerPurchasedCarData.CarID = oCarData.ID;

			m_selectedCar = iCarIndex;
			SetUserCar(iCarIndex);

			GameDataItems.RGKGameData.PlayerProgress.PlayerMoney -= oCarData.Price;
			GameDataItems.RGKGameData.PlayerProgress.PlayerPurchasedCars.Add(oPlayerPurchasedCarData);

			// The first purchase unlocks Series[0]; CheckUnlockedSeries then opens its panels and
			// queues its message.
			if (GameDataItems.RGKGameData.PlayerProgress.PlayerSeries.Count == 0)
			{
				//Ununlocking first series
				GameDataItems.RGKGameData.PlayerProgress.PlayerSeries.Add(GameDataItems.RGKGameData.Series[0]);
				CheckUnlockedSeries();
			}

			SoundManager.PlaySFX("btn_purchase");

			//Save game to player profile...
			GameDataItems.RGKGameData.SaveProgressData();

			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("InGame", "Car Purchase", oPlayerPurchasedCarData.CarID.ToString());
		}
	}

	/// <summary>
	/// Buys the car click.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnPurchaseCarClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		GameDataItems.CarData oCarData = CheckLevelForPurchase();
		long iLevelLimit = oCarData.UnlockLevel;
		if (GameDataItems.RGKGameData.PlayerProgress.PlayerLevel < iLevelLimit)
		{
			GameDataItems.MessagesData oMessage = GetMessage(eSystemMessages.CarLevelRequirement);
			oMessage.ReplaceString = iLevelLimit.ToString();
			ShowMessageBox(oMessage);
			return;
		}

		if (CheckMoneyForPurchase())
		{
			ShowConfirm("Are you sure?", "Are you sure to purchase this car?", "PurchaseCar");
		}
		else
		{
			ShowMessageBox("Not Enough FT$!", "You dont have enough FT$ to purchase this car!", string.Empty);
		}
	}

	/// <summary>
	/// Checks if player unlocked any cars..
	/// </summary>
	private void CheckUnlockedCars()
	{
		var CarsList = from CarData in GameDataItems.RGKGameData.Cars
			where CarData.Unlocked == false
			select CarData; 

		bool NewCarUnlockedMessage = false;
		foreach (GameDataItems.CarData Car in CarsList)
		{
			bool SeriesUnlocked=false;
			var unlockedSeries = from SeriesData in GameDataItems.RGKGameData.PlayerProgress.PlayerSeries
			                     where SeriesData.ID == Car.UnlockSeries
			                     select SeriesData;
			if (unlockedSeries.Count() > 0)
			{
				SeriesUnlocked=true;
			}

			//Check Level is requered at car's level
			bool LevelReached = false;
			if (m_PlayerLevel>=Car.UnlockLevel)
			{
				LevelReached=true;
			}

			if (LevelReached && SeriesUnlocked)
			{
				var carUnlocked = from PlayerUnlockedCarData in GameDataItems.RGKGameData.PlayerProgress.PlayerUnlockedCars
					where PlayerUnlockedCarData.CarID == Car.ID
					select PlayerUnlockedCarData;
				
				if (carUnlocked.Count() == 0)
				{
					NewCarUnlockedMessage = true;

					GameDataItems.PlayerUnlockedCarData FoundCar = new GameDataItems.PlayerUnlockedCarData();
					FoundCar.CarID = Car.ID;
					GameDataItems.RGKGameData.PlayerProgress.PlayerUnlockedCars.Add(FoundCar);
					GameDataItems.RGKGameData.SaveProgressData();
				}
			}
		}

		if (NewCarUnlockedMessage)
		{
			GameDataItems.MessagesData oMessage = GetMessage(eSystemMessages.NewCarUnlicked);
			ShowMessageBox(oMessage);
		}
	}

	/// <summary>
	/// convert string color data to unity color...
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="ColorData">Color data.</param>
	private UnityEngine.Color ConvertColor(string ColorData)
	{
		string[] sColorData = ColorData.Split(',');
		Color OutputColor = new Color((float.Parse(sColorData[0]) / 255), (float.Parse(sColorData[1]) / 255), (float.Parse(sColorData[2]) / 255));
		return OutputColor;
	}

	#endregion

	#region Paints Panel
	/// <summary>
	/// replace template with car control...
	/// </summary>
	/// <param name="CarIndex">Car index.</param>
	private void PopulateColorsForCar(int CarIndex)
	{
		dfPanel oCarPaintPanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarPaint");
		dfPanel pnlDinamicPaint = (dfPanel)oCarPaintPanel.Find("pnlTouchSlide-Colors");
		dfPanel ColorTemplate = (dfPanel)oCarPaintPanel.Find("ColorTemplate");

		TouchSlidePanel m_slidePanelColors = pnlDinamicPaint.GetComponent<TouchSlidePanel>();
		
		foreach(dfControl control in pnlDinamicPaint.Controls)
		{
			GameObject.Destroy(control.gameObject);
		}
		m_slidePanelColors.UpdateControls();
		m_slidePanelColors.updateSlides();

		if (pnlDinamicPaint != null)
		{
			pnlDinamicPaint.SuspendLayout();

			int iColorCounter = GameDataItems.RGKGameData.Cars[CarIndex].CarColors.Count - 1;
			for (int i = iColorCounter; i >= 0; i--)
			{
				dfPanel item = (dfPanel)Instantiate(ColorTemplate);

				GameDataItems.CarColorData oCarData = GameDataItems.RGKGameData.Cars[CarIndex].CarColors[i];

				item.name = i + "-Color-" + oCarData.Name;
				pnlDinamicPaint.AddControl(item);

				item.IsVisible = true;
				item.BackgroundColor = ConvertColor(oCarData.Color);
				item.zindex = i;
			}


			m_slidePanelColors.activeItem=0;
            
			m_slidePanelColors.UpdateControls();

			m_slidePanelColors.updateSlides();
	

			pnlDinamicPaint.ResumeLayout();
		}
		else
		{
			Debug.Log("Color Panel Null");
		}
	}

	/// <summary>
	/// Ons the show pain option click.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnShowPainOptionClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		dfPanel oCarPanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarOwnedOptions");
		dfPanel oShowCasePanel = (dfPanel)m_Panel4CarSelect.Find("pnlShowCase");
		dfPanel oCarPaintPanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarPaint");

		dfButton btnBack = (dfButton)m_Panel4CarSelect.Find("btnBack");
		dfLabel lblMainTitle = (dfLabel)m_Panel4CarSelect.Find("_lblMainTitle");

		lblMainTitle.IsVisible = false;
		btnBack.IsVisible = false;
		oCarPanel.IsVisible = false;
		oShowCasePanel.IsVisible = false;

		oCarPaintPanel.Opacity = 0;
		oCarPaintPanel.IsVisible = true;
		PopulateColorsForCar(GameDataItems.RGKGameData.PlayerProgress.PlayerCar);

		PlayAnimation(oCarPaintPanel, "Show", true);
	}

	/// <summary>
	/// Ons the paint cancel button click.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnPaintCancelButtonClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		dfPanel oCarPanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarOwnedOptions");
		dfPanel oShowCasePanel = (dfPanel)m_Panel4CarSelect.Find("pnlShowCase");
		dfPanel oCarPaintPanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarPaint");
		dfButton btnBack = (dfButton)m_Panel4CarSelect.Find("btnBack");


		btnBack.IsVisible = true;
		dfLabel lblMainTitle = (dfLabel)m_Panel4CarSelect.Find("_lblMainTitle");
		lblMainTitle.IsVisible = true;
		oCarPaintPanel.IsVisible = false;
		oShowCasePanel.IsVisible = true;

		oCarPanel.Opacity = 0;
		oCarPanel.IsVisible = true;

		PlayAnimation(oCarPanel, "Show", true);
	}

	/// <summary>
	/// Raises the selected paint chaned event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="value">Value.</param>
	public void OnSelectedPaintChaned(System.Object sender, int value)
	{
		ChangeCarColor(ConvertColor(GameDataItems.RGKGameData.Cars[GameDataItems.RGKGameData.PlayerProgress.PlayerCar].CarColors[value].Color));
	}

	/// <summary>
	/// Changes the car color.
	/// </summary>
	/// <param name="ShaderColor">Shader color.</param>
	public void ChangeCarColor(Color ShaderColor)
    {
		ChangeCarColor(showcaseCar.transform, ShaderColor);
    }

	/// <summary>
	/// Changes the color of the car.
	/// </summary>
	/// <param name="Root">Root.</param>
	/// <param name="ShaderColor">Shader color.</param>
	private void ChangeCarColor(Transform Root, Color ShaderColor)
	{
		MeshRenderer[] arrMaterials = Root.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer renderr in arrMaterials)
		{
			if (renderr != null)
			{
				Material[] materials = renderr.materials;
				foreach (Material m in materials)
				{
					if (m.shader.name.Contains("SimBrain/Vehicle/Vehicle Body"))
					{
						m.SetColor("_Color", ShaderColor);
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the paint to car.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void ApplyPaintToCar(dfControl control, dfMouseEventArgs mouseEvent)
	{

		dfPanel pnlPaintPanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarPaint");
		dfPanel pnlDinamicPaint = (dfPanel)pnlPaintPanel.Find("pnlTouchSlide-Colors");
		TouchSlidePanel m_slidePanelColors = pnlDinamicPaint.GetComponent<TouchSlidePanel>();
		int paintId = m_slidePanelColors.activeItem;

		//Change Current Car Color
		GameDataItems.RGKGameData.PlayerProgress.PlayerCarColor = GameDataItems.RGKGameData.Cars[GameDataItems.RGKGameData.PlayerProgress.PlayerCar].CarColors[paintId].Color;

		foreach (GameDataItems.PlayerPurchasedCarData oPurchasedCarData in GameDataItems.RGKGameData.PlayerProgress.PlayerPurchasedCars)
		{
			if (oPurchasedCarData.CarID == GameDataItems.RGKGameData.Cars[GameDataItems.RGKGameData.PlayerProgress.PlayerCar].ID)
			{
				oPurchasedCarData.CarColor = GameDataItems.RGKGameData.PlayerProgress.PlayerCarColor;
			}
		}

		GameDataItems.RGKGameData.SaveProgressData();

		OnPaintCancelButtonClick(control, mouseEvent);
	}


	#endregion

	#region Car Damage

	/// <summary>
	/// Ons the repair button click.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void OnRepairButtonClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		ShowConfirm("Confirm Repair", "Are you sure want to repair this car?", "RepairCar");
	}

    /// <summary>
    /// Repairs the car.
    /// </summary>
    private void RepairCar()
	{
		SoundManager.PlaySFX("btn_repair");
		carRepairStep = (selectedPayerCarPurchaseData.CarDamage / (playerCarDataRepairCost / 50f));
		m_moneyOnButton = playerCarDataRepairCost;
		GameDataItems.RGKGameData.PlayerProgress.PlayerMoney -= playerCarDataRepairCost;

		RepairWithAnimation(playerCarDataRepairCost);
	}
    #endregion

    #region Message Box

	/// <summary>
	/// Processes the message box.
	/// </summary>
	/// <param name="Key">Key.</param>
	private void ProcessMessageBox(string Key)
	{
        switch (Key)
        {
            case "PurchaseCar":
                Debug.Log("Let the car purchase");
			    PurchaseCar();
                break;
            case "RepairCar":
                RepairCar();
                break;
            case "ResetProfile":
                ResetProfile();
                break;
            case "ResetData":
                ResetData();
                break;
            case "QuitGame":
                QuitGame();
                break;
		}
	}

	/// <summary>
	/// Processes the message box.
	/// </summary>
	/// <param name="Message">Message.</param>
	private void ProcessMessageBox(GameDataItems.MessagesData Message)
	{
		Message.IsDismissed = true;

        if (Message.IsBonus)
        {
            AddMoneyWithAnimation(Message.BonusAmount);
            GameDataItems.RGKGameData.SaveProgressData();
        }

		GameDataItems.RGKGameData.SaveMessageData();
		LastMessage = null;
		MessageBoxBusy = false;
	}

	/// <summary>
	/// Shows the message box.
	/// </summary>
	/// <param name="Title">Title.</param>
	/// <param name="Message">Message.</param>
	/// <param name="Key">Key.</param>
	private void ShowMessageBox(string Title, string Message, string Key)
	{
		if (m_PanelMessageBox != null)
		{
			dfLabel lblMessageTitle = (dfLabel)m_PanelMessageBox.Find("lblTitle");
			lblMessageTitle.Text = Title;

			dfLabel lblMessageMessage = (dfLabel)m_PanelMessageBox.Find("lblMessage");
			lblMessageMessage.Text = Message;

			dfButton btnOk= (dfButton)m_PanelMessageBox.Find("btnOk");
			btnOk.IsVisible = true;

			dfButton btnYes = (dfButton)m_PanelMessageBox.Find("btnYes");
			btnYes.IsVisible = false;

			dfButton btnNo = (dfButton)m_PanelMessageBox.Find("btnNo");
			btnNo.IsVisible = false;

			dfLabel lblMessageBonus = (dfLabel)m_PanelMessageBox.Find("lblBonus");
			lblMessageBonus.IsVisible = false;

			m_PanelMessageBox.Show();
			m_PanelMessageBox.zindex = 9999;
			m_PanelMessageBox.Opacity = 1;

			m_PanelMessageBox.Focus();

			MessageBoxKey = Key;
		}
	}

	/// <summary>
	/// Processes the message list.
	/// </summary>
	private void ProcessMessageList()
	{
		if (LastMessage == null && MessageList.Count > 0 && !MessageBoxBusy)
		{
			MessageBoxBusy = true;
			GameDataItems.MessagesData oMessage = MessageList[0];
			MessageList.RemoveAt(0);
			ShowSystemMessageBox(oMessage);
		}
	}

	/// <summary>
	/// Lists the message box.
	/// </summary>
	/// <param name="MessageData">Message data.</param>
	private void ShowMessageBox(GameDataItems.MessagesData MessageData)
	{
		MessageList.Add(MessageData);
	}

	/// <summary>
	/// Shows the message box.
	/// </summary>
	/// <param name="MessageData">Message data.</param>
	private void ShowSystemMessageBox(GameDataItems.MessagesData MessageData)
	{
		if (m_PanelMessageBox != null)
		{
			dfLabel lblMessageTitle = (dfLabel)m_PanelMessageBox.Find("lblTitle");
			lblMessageTitle.Text = MessageData.MessageTitle;

			dfLabel lblMessageMessage = (dfLabel)m_PanelMessageBox.Find("lblMessage");

			lblMessageMessage.Text = MessageData.Message;
			lblMessageMessage.Text = lblMessageMessage.Text.Replace("%s", MessageData.ReplaceString);

			dfButton btnOk= (dfButton)m_PanelMessageBox.Find("btnOk");
			btnOk.IsVisible = true;

			dfButton btnYes = (dfButton)m_PanelMessageBox.Find("btnYes");
			btnYes.IsVisible = false;

			dfButton btnNo = (dfButton)m_PanelMessageBox.Find("btnNo");
			btnNo.IsVisible = false;

			dfLabel lblMessageBonus = (dfLabel)m_PanelMessageBox.Find("lblBonus");
			lblMessageBonus.IsVisible = false;

			if (MessageData.IsBonus)
			{
				lblMessageBonus.IsVisible = true;
				lblMessageBonus.Text = "FT$" + MessageData.BonusAmount;
			}

			m_PanelMessageBox.Show();
			m_PanelMessageBox.zindex = 9999;
			m_PanelMessageBox.Opacity = 1;

			m_PanelMessageBox.Focus();

			LastMessage = MessageData;
		}
	}

	/// <summary>
	/// Shows a confirmation box.
	/// </summary>
	/// <param name="Title">Title.</param>
	/// <param name="Message">Message.</param>
	/// <param name="Key">Key.</param>
	private void ShowConfirm(string Title, string Message, string Key)
	{
		if (m_PanelMessageBox != null)
		{
			dfLabel lblMessageTitle = (dfLabel)m_PanelMessageBox.Find("lblTitle");
			lblMessageTitle.Text = Title;

			dfLabel lblMessageMessage = (dfLabel)m_PanelMessageBox.Find("lblMessage");
			lblMessageMessage.Text = Message;

			dfButton btnOk= (dfButton)m_PanelMessageBox.Find("btnOk");
			btnOk.IsVisible = false;

			dfButton btnYes = (dfButton)m_PanelMessageBox.Find("btnYes");
			btnYes.IsVisible = true;

			dfButton btnNo = (dfButton)m_PanelMessageBox.Find("btnNo");
			btnNo.IsVisible = true;

			dfLabel lblMessageBonus = (dfLabel)m_PanelMessageBox.Find("lblBonus");
			lblMessageBonus.IsVisible = false;

			m_PanelMessageBox.Show();
			m_PanelMessageBox.zindex = 9999;
			m_PanelMessageBox.Opacity = 1;
			m_PanelMessageBox.Focus();

			MessageBoxKey = Key;

		}
	}

	/// <summary>
	/// message box ok click.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnMessageBoxOkClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
        HideMessageBox();
		if (LastMessage != null)
		{
			if (LastMessage.ID == 1)
			{
                btnPurchaseFirstCarClick(null, null);
            }
			ProcessMessageBox(LastMessage);
		}
	}

	/// <summary>
	/// Processes the callback.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnMessageBoxYesClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
        HideMessageBox();
		if (LastMessage == null)
		{
			ProcessMessageBox(MessageBoxKey);
		}
		else
		{
			ProcessMessageBox(LastMessage);
		}
	}

	/// <summary>
	/// message box no click
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnMessageBoxNoClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		HideMessageBox();
	}

	/// <summary>
	/// Hides the message box.
	/// </summary>
	private void HideMessageBox()
	{
		if (m_PanelMessageBox != null)
		{
			m_PanelMessageBox.Hide();
			m_PanelMessageBox.Opacity = 0;
		}
	}

	/// <summary>
	/// Gets the message.
	/// </summary>
	/// <returns>The message.</returns>
	/// <param name="SystemMessage">System message.</param>
	private GameDataItems.MessagesData GetMessage(eSystemMessages SystemMessage)
	{
		int messageID = (int)SystemMessage;
		var messageData = from MessagesData in GameDataItems.RGKGameData.Messages
			where MessagesData.ID == messageID
			select MessagesData;

		return messageData.First();
	}

	/// <summary>
	/// Gets the message.
	/// </summary>
	/// <returns>The message.</returns>
	/// <param name="MessageID">Message I.</param>
	private GameDataItems.MessagesData GetMessage(int MessageID)
	{
		var messageData = from MessagesData in GameDataItems.RGKGameData.Messages
			where MessagesData.ID == MessageID
			select MessagesData;

		return messageData.First();
	}
	#endregion

	#region Options Panel

	/// <summary>
	/// Quits the game.
	/// </summary>
	private void QuitGame()
	{
		Application.Quit();
	}

	#endregion

	#region Championships

	/// <summary>
	/// Handles the start champioship.
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnStartChampionship_OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (EventListPanel != null)
		{
			TouchSlidePanel m_slidePanelEvents = EventListPanel.GetComponent<TouchSlidePanel>();
			m_slidePanelEvents.MoveRight();
			control.IsVisible = false;
		}
	}

	#endregion

	#region Tween Functions

	/// <summary>
	/// Shows the panel with tween.
	/// </summary>
	/// <param name="Panel">Panel.</param>
	private void ShowPanelWithTween(dfPanel Panel)
	{
		dfTweenGroup[] tweenArray = Panel.GetComponents<dfTweenGroup>();
		foreach (dfTweenGroup tween in tweenArray)
		{
			if (tween.TweenName == "Show")
			{
				tween.Play();
				break;
			}
		}
	}

	/// <summary>
	/// Hides the panel with tween.
	/// </summary>
	/// <param name="Panel">Panel.</param>
	private void HidePanelWithTween(dfPanel Panel)
	{
		dfTweenGroup[] tweenArray = Panel.GetComponents<dfTweenGroup>();
		foreach (dfTweenGroup tween in tweenArray)
		{
			if (tween.TweenName == "Hide")
			{
				tween.Play();
				break;
			}
		}
	}

	/// <summary>
	/// Plaies the animation.
	/// </summary>
	/// <param name="ControlToAnimate">Control to animate.</param>
	/// <param name="AnimationName">Animation name.</param>
	/// <param name="StopIfItsPlaying">If set to <c>true</c> stop if its playing.</param>
	private void PlayAnimation(dfControl ControlToAnimate, string AnimationName, bool StopIfItsPlaying)
	{
		dfTweenGroup[] tweenArray = ControlToAnimate.GetComponents<dfTweenGroup>();
		foreach (dfTweenGroup tween in tweenArray)
		{
			if (tween.TweenName == AnimationName)
			{
				if (StopIfItsPlaying)
				{
					if (tween.IsPlaying)
					{
						tween.Stop();
					}
				}
				tween.Play();
				break;
			}
		}
	}

    #endregion

    #region OnTheFly Controllers

    /// <summary>
    /// Checks whether the player has enough money for the selected car
    /// </summary>
    /// <returns></returns>
    private bool CheckMoneyForPurchase()
	{
			bool iResult = false;

			if (m_SlidePanelCarSelect != null)
			{
				TouchSlidePanel m_slidePanelCarSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();

				int selectedCarItem_index = m_slidePanelCarSelect.activeItem;
	
				RGKUnlockableCarProperties oCarController = m_slidePanelCarSelect.Controls[selectedCarItem_index].gameObject.GetComponent<RGKUnlockableCarProperties>();
				GameDataItems.CarData m_selectedCarData = oCarController.CarData;

				long iCarPrice = m_selectedCarData.Price;
            
				if (GameDataItems.RGKGameData.PlayerProgress.PlayerMoney >= iCarPrice)
				{
					iResult = true;
				}
			}

			return iResult;
	}

   /// <summary>
   /// Returns the CarData of the car on the active slide, or null when the car slide panel is
   /// missing.
   /// </summary>
   private GameDataItems.CarData CheckLevelForPurchase()
	{
			if (m_SlidePanelCarSelect != null)
			{
				TouchSlidePanel m_slidePanelCarSelect = m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>();

				int selectedCarItem_index = m_slidePanelCarSelect.activeItem;

				RGKUnlockableCarProperties oCarController = m_slidePanelCarSelect.Controls[selectedCarItem_index].gameObject.GetComponent<RGKUnlockableCarProperties>();
				GameDataItems.CarData oCarData = oCarController.CarData;
				return oCarData;
			}

			return null;
	}

	/// <summary>
	/// Addxps with animation.
	/// </summary>
	/// <param name="Amount">Amount.</param>
	public void AddXPWithAnimation(long Amount)
	{
		initialXP = (int)PlayerXpOnData;
		m_xpAmount = Amount;
		m_xpAddAnimation=true;
	}
	
	/// <summary>
	/// Drops the money with animation.
	/// </summary>
	/// <param name="Amount">Amount.</param>
	public void DropMoneyWithAnimation(long Amount)
	{
		initialMoney = PlayerMoney;
		m_moneyAmount = Amount;
		m_moneyDropAnimation=true;
	}

	/// <summary>
	/// Same start values as the drop animation, but the repair branch in Update takes steps of 50
	/// and also reduces damage.
	/// </summary>
	public void RepairWithAnimation(long Amount)
	{
		initialMoney = PlayerMoney;
		m_moneyAmount = Amount;
		m_repairAnimation = true;
	}

    /// <summary>
    /// Adds the money with animation.
    /// </summary>
    /// <param name="Amount">Amount.</param>
    public void AddMoneyWithAnimation(long Amount)
	{
		initialMoney = PlayerMoney;
		PlayerMoneyOnData += Amount;
		m_moneyAmount = Amount;
		m_moneyAddAnimation=true;
	}

	/// <summary>
	/// Shows the owned car panel with animation.
	/// </summary>
	private void ShowOwnedCarPanelWithAnimation()
	{
		dfPanel oCarPurchasePanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarOwnedOptions");
		oCarPurchasePanel.IsVisible = true;
		ShowPanelWithTween(oCarPurchasePanel);
	}

	/// <summary>
	/// Hides the purchase button with animation.
	/// </summary>
	private void HidePurchaseButtonWithAnimation()
	{
		dfPanel oCarPurchasePanel = (dfPanel)m_Panel4CarSelect.Find("pnlCarPurchase");
		HidePanelWithTween(oCarPurchasePanel);
	}

	/// <summary>
	/// Changes the main title of panel.
	/// </summary>
	/// <param name="Panel">Panel.</param>
	/// <param name="Title">Title.</param>
	private void ChangeMainTitleOfPanel(dfPanel Panel, string Title)
	{
		dfControl titlePanel = Panel.Find("_lblMainTitle");
		if (titlePanel != null)
		{
			dfLabel lblMainTitle = (dfLabel)titlePanel;
			lblMainTitle.Text = Title;
		}
	}
	#endregion

	#region Other Panel Functions

	/// <summary>
	/// handles back button clicks from event pnl
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnBackFromEventPanel(dfControl control, dfMouseEventArgs mouseEvent)
	{
		HidePanelWithTween(m_panel3StageSelect);
		ShowPanelWithTween(m_Panel2LevelSelect);

		InHouse_level.SetActive(false);
		InHouse_Main.SetActive(true);
		InHouse_Settings.SetActive(false);
	}

	/// <summary>
	/// Handles back buttons clicks from car pnl
	/// </summary>
	/// <param name="control">Control.</param>
	/// <param name="mouseEvent">Mouse event.</param>
	public void btnBackFromCarPanelClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (backPanelFromCarSelect == m_Panel2LevelSelect)
		{
			HidePanelWithTween(m_Panel4CarSelect);
			ShowPanelWithTween(m_Panel2LevelSelect);

			InHouse_level.SetActive(false);
			InHouse_Main.SetActive(true);
			InHouse_Settings.SetActive(false);
		}
		else
		{
			HidePanelWithTween(m_Panel4CarSelect);
			ShowPanelWithTween(m_panel3StageSelect);
			backPanelFromCarSelect = m_panel3StageSelect;

			InHouse_level.SetActive(true);
			InHouse_Main.SetActive(false);
			InHouse_Settings.SetActive(false);
		}
	}
	#endregion

	#region Options Panel Functions

	/// <summary>
	/// Changes control sensitivity
	/// </summary>
	/// <param name="control"></param>
	/// <param name="value"></param>
	public void SensitivitySliderChanged(dfControl control, float value)
	{
		if (control.name == "sliderControlSense")
		{
			m_controlSensitivity = value;
			if (GameDataItems.RGKGameData.PlayerProfile != null)
			{
				GameDataItems.RGKGameData.PlayerProfile.SettingsControlSensitivity = value;
			}
		}
	}

	public string GameButtonText
	{
		get { return m_GameMenuText; }
	}

    /// <summary>
    /// Handles the help show click.
    /// </summary>
    /// <param name="control">Control.</param>
    /// <param name="mouseEvent">Mouse event.</param>
    public void btnHelpShow_Click(dfControl control, dfMouseEventArgs mouseEvent)
    {
        string sHelpContents = RGKGameDataHelper.ReadHelpContents();
        dfRichTextLabel txtHelpContents = (dfRichTextLabel)m_PanelHelpBox.Find("txtHelpContents");
        txtHelpContents.Text = sHelpContents;

        m_PanelHelpBox.Show(); 
        m_PanelHelpBox.zindex = 9999;
        m_PanelHelpBox.Opacity = 1;
        m_PanelHelpBox.Focus();

        dfButton btnHelpButton = (dfButton)m_Panel2LevelSelect.Find("btnHelp");
        btnHelpButton.IsVisible = false;

        m_Panel2LevelSelect.IsVisible = false;
        m_PanelProfile.IsVisible = false;
        m_panelBackground.IsVisible = false;

        InHouse_level.SetActive(false);
        InHouse_Main.SetActive(false);
        InHouse_Settings.SetActive(false);

		GameDataItems.MessagesData oHelpMessage = GetMessage(eSystemMessages.HelpButton);
		oHelpMessage.IsDismissed = true;
		GameDataItems.RGKGameData.SaveMessageData();
	}

    /// <summary>
    /// Handles the help panel close button click.
    /// </summary>
    /// <param name="control">Control.</param>
    /// <param name="mouseEvent">Mouse event.</param>
    public void btnHelpClose_Click(dfControl control, dfMouseEventArgs mouseEvent)
    {
        m_PanelHelpBox.Hide();
        m_PanelHelpBox.zindex = 9999;
        m_PanelHelpBox.Opacity = 0;

        m_Panel2LevelSelect.IsVisible = true;
        m_PanelProfile.IsVisible = true;
        m_panelBackground.IsVisible = true;

        InHouse_level.SetActive(false);
        InHouse_Main.SetActive(true);
        InHouse_Settings.SetActive(false);
    }
    
    #endregion

    #region Level Loader
 
	/// <summary>
	/// Stores the AsyncOperation in async so Update can drive LevelLoadProgress while the scene
	/// loads.
	/// </summary>
	System.Collections.IEnumerator LoadALevel(String levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}

    /// <summary>
    /// Needs btnRaceSelected to have run first, which sets m_LevelGoingToLoad and fills
    /// RuningRaceInfo; only the car and colour are added here before the loading screen loads the
    /// scene.
    /// </summary>
    public void StartRace()
    {
        GameDataItems.RGKGameData.RuningRaceInfo.PlayerCar = GameDataItems.RGKGameData.PlayerProgress.PlayerCar;
        GameDataItems.RGKGameData.RuningRaceInfo.PlayerCarColor = GameDataItems.RGKGameData.PlayerProgress.PlayerCarColor;
        WelbeVel.Singleton<LoadingScreen>.instance.Load(m_LevelGoingToLoad);
    }

    /// <summary>
    /// Every two seconds, for as long as the coroutine runs, it starts another LoadALevel for
    /// m_LevelGoingToLoad.
    /// </summary>
    IEnumerator WaitBeforeLoad()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            StartCoroutine(LoadALevel(m_LevelGoingToLoad));
        }
    }
	
    /// <summary>
    /// If selected race type Changed helper informs user
    /// </summary>
    /// <param name="SelectedRace"></param>
    private void ShowRaceTypeHelper(RGKRaceProperties SelectedRace)
    {
        GameDataItems.MessagesData oMessage = null;
        RacingGameKit.RaceTypeEnum SelectedType = (RacingGameKit.RaceTypeEnum)Enum.Parse(typeof(RacingGameKit.RaceTypeEnum), SelectedRace.RaceData.RaceTypeEnum, true);

        switch (SelectedType)
        {
            case RacingGameKit.RaceTypeEnum.Circuit:
                oMessage = GetMessage(eSystemMessages.Race_Circuit);
                break;
            case RacingGameKit.RaceTypeEnum.Point2Point:
                oMessage = GetMessage(eSystemMessages.Race_PointToPoint);
                break;
            case RacingGameKit.RaceTypeEnum.LapKO:
                oMessage = GetMessage(eSystemMessages.Race_LapKO);
                break;
            case RacingGameKit.RaceTypeEnum.TimeKO:
                oMessage = GetMessage(eSystemMessages.Race_TimeKO);
                break;
            case RacingGameKit.RaceTypeEnum.SpeedTrap:
                RacingGameKit.eSpeedTrapMode SelectedSpeedTrapMode = (RacingGameKit.eSpeedTrapMode)Enum.Parse(typeof(RacingGameKit.eSpeedTrapMode), SelectedRace.RaceData.RaceSpeedTrapEnum, true);
                switch (SelectedSpeedTrapMode)
                {
                    case RacingGameKit.eSpeedTrapMode.AvarageSpeed:
                        oMessage = GetMessage(eSystemMessages.Race_SpeedTrap);
                        break;
                    case RacingGameKit.eSpeedTrapMode.SpeedHunter:
                        oMessage = GetMessage(eSystemMessages.Race_SpeedHunter);
                        break;
                    case RacingGameKit.eSpeedTrapMode.TotalSpeed:
                        oMessage = GetMessage(eSystemMessages.race_TotalSpeed);
                        break;
                }
                break;
        }

        if (!oMessage.IsDismissed)
        {
            ShowMessageBox(oMessage);
        }
    }
    /// <summary>
    /// select a race
    /// </summary>
    /// <param name="control">Control.</param>
    /// <param name="mouseEvent">Mouse event.</param>
    public void btnRaceSelected(dfControl control, dfMouseEventArgs mouseEvent)
    { 
        RGKRaceProperties oRaceController = control.GetComponent<RGKRaceProperties>();

        //Show Race Type Helper
        ShowRaceTypeHelper(oRaceController);

        if (oRaceController.RaceData.CarRest)
        {
            PopulateCarList(true, oRaceController.RaceData.RestCarID, 0);
            CarPanelSectedIndexChanged(control, 0);
        }
        else
        {
            PopulateCarList(false, 0, m_selectedCar);
            CarPanelSectedIndexChanged(control, m_selectedCar);
        }

		HidePanelWithTween(m_panel3StageSelect);
        backPanelFromCarSelect = m_panel3StageSelect;
        ShowPanelWithTween(m_Panel4CarSelect);

        dfPanel pnlCarOwnedOptions = (dfPanel)m_Panel4CarSelect.Find("pnlCarOwnedOptions");
        dfButton btnContinue = (dfButton)pnlCarOwnedOptions.Find("btnContinue");
        btnContinue.IsVisible = false;

        dfButton btnRace = (dfButton)pnlCarOwnedOptions.Find("btnRace");
        btnRace.IsVisible = true;
        m_pnlUpcoming.IsVisible = true;

        // Set Track Data To "Label's / Textures
        dfLabel lblUpcomingLaps = (dfLabel)m_pnlUpcoming.Find("lblUpcomingLaps");
        dfLabel lblUpcomingRaceType = (dfLabel)m_pnlUpcoming.Find("lblUpcomingRaceType");
        dfLabel lblUpcomingTrackName = (dfLabel)m_pnlUpcoming.Find("lblUpcomingTrackName");

        dfSprite imgUpcomingMapFull = (dfSprite)m_pnlUpcoming.Find("imgUpcomingMapFull");
        dfSprite imgUpcomingMapHalf = (dfSprite)m_pnlUpcoming.Find("imgUpcomingMapHalf");

        lblUpcomingLaps.Text = (oRaceController.RaceData.RaceLaps).ToString();
        lblUpcomingTrackName.Text = oRaceController.RaceData.RaceLocation;
        lblUpcomingRaceType.Text = oRaceController.RaceData.RaceType;

        imgUpcomingMapFull.SpriteName = oRaceController.RaceData.RaceMiniMap;
        imgUpcomingMapHalf.SpriteName = oRaceController.RaceData.RaceMiniMap;

        // Race data picks either the full or the half minimap sprite; both get the same sprite
        // name, and only one is shown.
        if (oRaceController.RaceData.RaceMiniMapIsHalf)
        {
            imgUpcomingMapFull.IsVisible = false;
            imgUpcomingMapHalf.IsVisible = true;
        }
        else
        {
            imgUpcomingMapFull.IsVisible = true;
            imgUpcomingMapHalf.IsVisible = false;
        }

        m_LevelGoingToLoad = oRaceController.RaceData.SceneFile;

        if (GameDataItems.RGKGameData.RuningRaceInfo == null)
        {
            GameDataItems.RGKGameData.RuningRaceInfo = new GameDataItems.RunningRaceData();
        }

        GameDataItems.RGKGameData.RuningRaceInfo.GUID = oRaceController.RaceData.GUID;
        GameDataItems.RGKGameData.RuningRaceInfo.TrackData = oRaceController.TrackData;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceData = oRaceController.RaceData;

        GameDataItems.RGKGameData.RuningRaceInfo.EventType = oRaceController.TrackData.EventType;
        GameDataItems.RGKGameData.RuningRaceInfo.SeriesName = GetSeriesName(oRaceController.TrackData.SeriesID);

        GameDataItems.RGKGameData.RuningRaceInfo.SeriesID = oRaceController.TrackData.SeriesID;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceTypeEnum = (RacingGameKit.RaceTypeEnum)Enum.Parse(typeof(RacingGameKit.RaceTypeEnum), oRaceController.RaceData.RaceTypeEnum, true);
        // Speed trap mode is parsed only when the race data has one.
        if (oRaceController.RaceData.RaceSpeedTrapEnum != null)
        {
            GameDataItems.RGKGameData.RuningRaceInfo.SpeedTrapMode = (RacingGameKit.eSpeedTrapMode)Enum.Parse(typeof(RacingGameKit.eSpeedTrapMode), oRaceController.RaceData.RaceSpeedTrapEnum, true);
        }
        GameDataItems.RGKGameData.RuningRaceInfo.RaceLaps = oRaceController.RaceData.RaceLaps;
        GameDataItems.RGKGameData.RuningRaceInfo.AI = oRaceController.RaceData.AI;
        GameDataItems.RGKGameData.RuningRaceInfo.AICars = oRaceController.RaceData.AICar;
        GameDataItems.RGKGameData.RuningRaceInfo.TotalRacers = oRaceController.RaceData.TotalRacers;
        GameDataItems.RGKGameData.RuningRaceInfo.ScenePrefab = oRaceController.RaceData.ScenePrefab;

        GameDataItems.RGKGameData.RuningRaceInfo.RaceGoal = oRaceController.RaceData.RaceGoal;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceMiniMap = oRaceController.RaceData.RaceMiniMap;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceMiniMapIsHalf = oRaceController.RaceData.RaceMiniMapIsHalf;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceLocation = oRaceController.RaceData.RaceLocation;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceType = oRaceController.RaceData.RaceType;
        GameDataItems.RGKGameData.RuningRaceInfo.RaceChallange = oRaceController.TrackData.ChallangeTitle;

        GameDataItems.RGKGameData.RuningRaceInfo.CatchupEnabled = oRaceController.RaceData.CatchupEnabled;
        GameDataItems.RGKGameData.RuningRaceInfo.CatchupIn = oRaceController.RaceData.CatchupIn;
        GameDataItems.RGKGameData.RuningRaceInfo.CatchupOut = oRaceController.RaceData.CatchupOut;
        GameDataItems.RGKGameData.RuningRaceInfo.CatchupDrop = oRaceController.RaceData.CatchupDrop;
        GameDataItems.RGKGameData.RuningRaceInfo.Rewards = oRaceController.RaceData.Rewards;
    }

    /// <summary>
    /// Get Series Name Helper
    /// </summary>
    /// <param name="SeriesID"></param>
    /// <returns></returns>
    public string GetSeriesName(int SeriesID)
    {
        String Result = string.Empty;
        switch (SeriesID)
        {
            case 1:
                Result = "Amateur Series";
                break;
            case 2:
                Result = "Pro/Am Series";
                break;
            case 3:
                Result = "Pro Series";
                break;
        }

        return Result;
    }

    /// <summary>
    /// Get Location of race...
    /// </summary>
    public string RunningRaceLocation
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return string.Empty; }

            return GameDataItems.RGKGameData.RuningRaceInfo.RaceLocation;
        }
    }

    /// <summary>
    /// Get Type of Race
    /// </summary>
    public string RunningRaceType
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return string.Empty; }

            return GameDataItems.RGKGameData.RuningRaceInfo.RaceType;
        }
    }

    /// <summary>
    /// Race Goal messages for players
    /// </summary>
    public string RunningRaceGoal
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return string.Empty; }

            return GameDataItems.RGKGameData.RuningRaceInfo.RaceGoal;
        }
    }

    /// <summary>
    /// Track Map of running race...
    /// </summary>
    public string RunningRaceMap
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return string.Empty; }

            return GameDataItems.RGKGameData.RuningRaceInfo.RaceMiniMap;
        }
    }

    /// <summary>
    /// Is Image of race map full ?
    /// </summary>
    public bool RunningRaceMapFullVisible
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return false; }

            return (!GameDataItems.RGKGameData.RuningRaceInfo.RaceMiniMapIsHalf) ? true : false;
        }
    }

    /// <summary>
    /// Is Image of race map half ?
    /// </summary>
    public bool RunningRaceMapHalfVisible
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return false; }

            return (GameDataItems.RGKGameData.RuningRaceInfo.RaceMiniMapIsHalf) ? true : false;
        }
    }

    /// <summary>
    /// Race Challange Label
    /// </summary>
    public string RunningRaceChallangeTitle
    {
        get
        {
            if (GameDataItems.RGKGameData.RuningRaceInfo == null) { return string.Empty; }

            return GameDataItems.RGKGameData.RuningRaceInfo.RaceChallange;
        }
    }

    /// <summary>
    /// Changes game Graphics Quality
    /// </summary>
    /// <param name="control"></param>
    /// <param name="value"></param>
    public override void GraphicSettingsChanged(dfControl control, float value)
    {
		m_graphQuality = Convert.ToInt32(value);
		if (GameDataItems.RGKGameData.PlayerProfile != null)
		{
			GameDataItems.RGKGameData.PlayerProfile.SettingsGraphicsQuality = m_graphQuality;
		}
		
		QualitySettings.SetQualityLevel(m_graphQuality);
    }
    #endregion

    #region URL Addresses

	/// <summary>
	/// Opens a fixed web address through Application.OpenURL.
	/// </summary>
	public void InstagramClick()
	{
		Application.OpenURL("https://www.instagram.com/example_studio/");
	}
    #endregion

}
