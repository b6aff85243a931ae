// The engine's part: the two scenes of the build, made in code because scenes are engine data.
// Scene 0 is the loader; "GameLoader" is the main menu with every object and control the
// scripts find or hold, and the two bindings of its slide panels. Nothing here is game logic.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Both builders run inside EngineHost.LoadScene, which holds back Awake and OnEnable of every
/// behaviour added until the builder returns, so all the fields set here are in place before any of
/// these scripts wake.
/// </summary>
public static class MenuScenes
{
	/// <summary>
	/// Length of VehicleModels.Cars; BuildMenu makes one placeholder showcase car per slot.
	/// </summary>
	public const int CarCount = 4;

	/// <summary>
	/// The order of the AddScene calls fixes the scene indexes: Loader becomes index 0 and
	/// GameLoader index 1, so Application.LoadLevel(0) builds the loader scene.
	/// </summary>
	public static void Register()
	{
		EngineHost.AddScene("Loader", BuildLoader);
		EngineHost.AddScene("GameLoader", BuildMenu);
	}

	public static void BuildLoader()
	{
		// The loader scene holds this one object and nothing else.
		new GameObject("DataLoader").AddComponent<RGKAndroidDataLoader>();
	}

	public static void BuildMenu()
	{
		// The showcase cars are parented to this object, so destroying it on a scene change takes
		// them with it.
		GameObject config = new GameObject("@RACECONFIG");
		VehicleModels models = config.AddComponent<VehicleModels>();
		models.Cars = new GameDataItems.CarModelData[CarCount];
		for (int i = 0; i < CarCount; i++)
		{
			// i runs from 0 to 3 and the names from 1 to 4: slot 0 gets Car1 and slot 3 gets Car4.
			models.Cars[i] = new GameDataItems.CarModelData { ShowcasePrefab = ShowcasePrefab("Car" + (i + 1), config.transform) };
		}
		// It has no parent, so this world position is also its local position.
		new GameObject("ShowCaseCarSpawnLocation").transform.position = new Vector3(0, 0, 5);
		new GameObject("BannerManager").AddComponent<RGKBannerManager>();

		// A null parent makes the UI root a scene root. Only the root is resized to 1280 by 720;
		// every other control keeps the 200 by 40 that Control sets unless it is resized later.
		dfPanel root = Control<dfPanel>(null, "UI Root");
		root.Size = new Vector2(1280, 720);
		GameObject helperObject = new GameObject("GameUIHelper");
		RGKGameUIHelper ui = helperObject.AddComponent<RGKGameUIHelper>();
		ui.InHouse_Main = new GameObject("InHouse_Main");
		ui.InHouse_level = new GameObject("InHouse_level");
		ui.InHouse_Settings = new GameObject("InHouse_Settings");

		ui.m_panelBackground = Control<dfSprite>(root, "panelBackground");
		// Made hidden. The panel helper added next keeps AutoShow false, so its Start shows
		// nothing.
		ui.m_Panel1Starting = Control<dfPanel>(root, "Panel1Starting", false);
		ui.m_Panel1Starting.gameObject.AddComponent<RGKDaikonUIPanelHelper>();

		// Tweened returns the panel it is given, so it can wrap Control inline and the result
		// still types as dfPanel.
		ui.m_Panel2LevelSelect = Tweened(Control<dfPanel>(root, "Panel2LevelSelect"));
		Control<dfButton>(ui.m_Panel2LevelSelect, "btnHelp", false);
		// Three series panels with the same children, differing only in the names passed.
		Series(ui.m_Panel2LevelSelect, "pnlAmateur", "pnlAmChampionship", "pnlAmSingle");
		Series(ui.m_Panel2LevelSelect, "pnlProAm", "pnlProAmChampionship", "pnlProAmSingle");
		Series(ui.m_Panel2LevelSelect, "pnlPro", "pnlProChampionship", "pnlProSingle");

		ui.m_panel3StageSelect = Tweened(Control<dfPanel>(root, "panel3StageSelect", false));
		Control<dfButton>(ui.m_panel3StageSelect, "btnStartNewChampionship", false);
		// SlidePanel returns the TouchSlidePanel; the helper's field takes the dfPanel on the same
		// object.
		ui.EventListPanel = SlidePanel(ui.m_panel3StageSelect, "EventListPanel", false).GetComponent<dfPanel>();
		ui.EventResultsPanel = Control<dfPanel>(ui.m_panel3StageSelect, "pnlEventResults", false);
		// The grid script goes on the scroll panel itself because it reads the dfControl of its
		// own object and adds its rows there.
		Control<dfScrollPanel>(ui.EventResultsPanel, "pnlGrid").gameObject.AddComponent<RGKDaikonUIGridChampionship>();
		Control<dfPanel>(ui.EventResultsPanel, "pnlChampNotStarted", false);
		Control<dfLabel>(ui.EventResultsPanel, "lblEventResultsTitle");
		// The last argument is how many race buttons the template gets: 1, 2 and 3 here.
		ui.EventTemplate1Race = EventTemplate(ui.m_panel3StageSelect, "EventTemplate1Race", 1);
		ui.EventTemplate2Races = EventTemplate(ui.m_panel3StageSelect, "EventTemplate2Races", 2);
		ui.EventTemplate3Races = EventTemplate(ui.m_panel3StageSelect, "EventTemplate3Races", 3);

		// The chained assignment stores the panel on the helper and keeps a short local for the
		// children built below.
		dfPanel cars = ui.m_Panel4CarSelect = Tweened(Control<dfPanel>(root, "Panel4CarSelect", false));
		Control<dfLabel>(cars, "_lblMainTitle").Text = "Select Car";
		Control<dfButton>(cars, "btnBack").Text = "Back";
		Labels(Control<dfPanel>(cars, "pnlCarDamage"), "lblDamageStatus");
		dfPanel upcoming = Control<dfPanel>(cars, "pnlUpcoming");
		Labels(upcoming, "lblUpcomingLaps", "lblUpcomingRaceType", "lblUpcomingTrackName");
		Control<dfSprite>(upcoming, "imgUpcomingMapFull");
		Control<dfSprite>(upcoming, "imgUpcomingMapHalf");
		ui.m_CarPurchaseButton = Control<dfButton>(Tweened(Control<dfPanel>(cars, "pnlCarPurchase")), "btnPurchaseCar");
		dfPanel owned = Tweened(Control<dfPanel>(cars, "pnlCarOwnedOptions"));
		Control<dfButton>(owned, "btnRepair");
		Control<dfButton>(owned, "btnContinue").Text = "Continue";
		Control<dfButton>(owned, "btnRace").Text = "Race";
		dfPanel showCase = Control<dfPanel>(cars, "pnlShowCase");
		Control<dfButton>(showCase, "btnNextCar");
		Control<dfButton>(showCase, "btnPrevCar");
		dfPanel paint = Tweened(Control<dfPanel>(cars, "pnlCarPaint", false));
		TouchSlidePanel colors = SlidePanel(paint, "pnlTouchSlide-Colors", false);
		Control<dfPanel>(paint, "ColorTemplate", false);
		ui.m_SlidePanelCarSelect = SlidePanel(cars, "SlidePanelCarSelect", false).GetComponent<dfPanel>();
		// The car template starts hidden; its labels and lock sprite follow.
		ui.CarTemplate = Control<dfPanel>(cars, "CarTemplate", false);
		Labels(ui.CarTemplate, "C1-Brand", "C2-Model", "V1", "V2", "V3", "V4");
		Control<dfSprite>(ui.CarTemplate, "imgLocked");

		ui.m_Panel5Options = Control<dfPanel>(root, "Panel5Options", false);
		// The only slide panel made with autoSelectOnStart set to true; the event list, colour and
		// car slide panels all pass false.
		TouchSlidePanel controls = SlidePanel(ui.m_Panel5Options, "touchSlide-Controls", true);
		Set(controls, "changeBackgroundOnSelect", true);
		Set(controls, "defaultBackgroundName", "slot");
		Set(controls, "selectedBackgroundName", "slot-selected");
		foreach (string choice in new[] { "Tilt", "Buttons", "Wheel" })
		{
			// The three choices are added in this order under the slide panel's own object.
			Control<dfPanel>(controls.GetComponent<dfPanel>(), choice);
		}
		Control<dfPanel>(ui.m_Panel5Options, "sliderControlSense");
		Control<dfPanel>(ui.m_Panel5Options, "sliderGraphicsQuality");
		Control<dfButton>(ui.m_Panel5Options, "btnPurchaseNoAdMod").Text = "Remove Ads";

		ui.m_PanelMessageBox = Control<dfPanel>(root, "PanelMessageBox", false);
		Labels(ui.m_PanelMessageBox, "lblTitle", "lblMessage");
		Control<dfButton>(ui.m_PanelMessageBox, "btnOk").Text = "OK";
		Control<dfButton>(ui.m_PanelMessageBox, "btnYes").Text = "Yes";
		Control<dfButton>(ui.m_PanelMessageBox, "btnNo").Text = "No";
		Labels(ui.m_PanelMessageBox, "lblBonus");
		ui.m_PanelHelpBox = Control<dfPanel>(root, "PanelHelpBox", false);
		Control<dfRichTextLabel>(ui.m_PanelHelpBox, "txtHelpContents");
		ui.m_PanelProfile = Control<dfPanel>(root, "PanelProfile");
		ui.m_LoadingProgressBar = Control<dfProgressBar>(root, "LoadingProgressBar", false);
		ui.LevelLoadProgress = Control<dfProgressBar>(root, "LevelLoadProgress", false);

		// The bindings of the slide panels.
		ui.m_SlidePanelCarSelect.GetComponent<TouchSlidePanel>().SelectedIndexChanged += ui.CarPanelSectedIndexChanged;
		// Both handlers are bound while the scene is still being built, before any script wakes,
		// since LoadScene runs Awake only after BuildMenu returns.
		colors.SelectedIndexChanged += ui.OnSelectedPaintChaned;
	}

	// A blank placeholder car: a body whose material uses the vehicle body shader.
	private static GameObject ShowcasePrefab(string name, Transform parent)
	{
		// The car root holds no renderer. Its Body child carries a MeshRenderer with two
		// materials, and the first one, with the vehicle body shader, is the one ChangeCarDamage
		// picks out by shader name.
		GameObject car = new GameObject(name);
		car.transform.parent = parent;
		GameObject body = new GameObject("Body");
		body.transform.parent = car.transform;
		body.AddComponent<MeshRenderer>().sharedMaterials = new[]
		{
			new Material(Shader.Find("SimBrain/Vehicle/Vehicle Body")),
			new Material(Shader.Find("Standard")),
		};
		return car;
	}

	/// <summary>
	/// Every control gets the 200 by 40 size and the given visibility; a null parent leaves the
	/// object at the scene root.
	/// </summary>
	private static T Control<T>(dfControl parent, string name, bool visible = true) where T : dfControl
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		T control = go.AddComponent<T>();
		control.Size = new Vector2(200, 40);
		control.IsVisible = visible;
		return control;
	}

	private static void Labels(dfControl parent, params string[] names)
	{
		foreach (string name in names)
		{
			Control<dfLabel>(parent, name);
		}
	}

	/// <summary>
	/// Adds two tween groups, named Show and Hide, to the panel's object and returns the same panel
	/// so that calls can nest.
	/// </summary>
	private static T Tweened<T>(T panel) where T : dfControl
	{
		panel.gameObject.AddComponent<dfTweenGroup>().TweenName = "Show";
		panel.gameObject.AddComponent<dfTweenGroup>().TweenName = "Hide";
		return panel;
	}

	/// <summary>
	/// The slide panel is resized to 600 by 300 after Control has set its default size, and
	/// autoSelect is written into a field by name through Set.
	/// </summary>
	private static TouchSlidePanel SlidePanel(dfControl parent, string name, bool autoSelect)
	{
		dfPanel panel = Control<dfPanel>(parent, name);
		panel.Size = new Vector2(600, 300);
		TouchSlidePanel slide = panel.gameObject.AddComponent<TouchSlidePanel>();
		Set(slide, "autoSelectOnStart", autoSelect);
		return slide;
	}

	/// <summary>
	/// Builds one series: pnlLocked is visible, pnlChampWon is hidden with its trophy sprite
	/// visible inside it, and the championship and single panels named by the caller are both
	/// hidden.
	/// </summary>
	private static void Series(dfControl parent, string name, string championship, string single)
	{
		dfPanel series = Control<dfPanel>(parent, name);
		Control<dfPanel>(series, "pnlLocked");
		Control<dfSprite>(Control<dfPanel>(series, "pnlChampWon", false), "imgTrophyWon");
		Control<dfPanel>(series, championship, false);
		Control<dfPanel>(series, single, false);
	}

	/// <summary>
	/// For races = 2 this makes btnRaceButtton1 and btnRaceButtton2, each with a race button, two
	/// labels, a hidden trophy and a hidden place label. The template and its unlock message start
	/// hidden.
	/// </summary>
	private static dfPanel EventTemplate(dfControl parent, string name, int races)
	{
		dfPanel item = Control<dfPanel>(parent, name, false);
		Labels(item, "lblTitle", "lblExpl");
		dfPanel unlock = Control<dfPanel>(item, "pnlUnlockMessage", false);
		Control<dfLabel>(unlock, "lblMessage").Text = "Win %s more trophies in this series to unlock these races";
		Control<dfLabel>(unlock, "lblBonus").Text = "Unlock bonus: %s";
		for (int i = 1; i <= races; i++)
		{
			dfPanel button = Control<dfPanel>(item, "btnRaceButtton" + i, false);
			Control<dfButton>(button, "imgRaceButton");
			Labels(button, "lblRaceType", "lblTrackName");
			Control<dfSprite>(button, "imgTrophy", false);
			Control<dfLabel>(button, "lblPlace", false);
		}
		return item;
	}

	// Sets a serialized field as the engine's scene loader does.
	private static void Set(object target, string field, object value)
	{
		// With these flags GetField finds public or private fields declared on the target's own
		// type and public ones it inherits, but not private fields of a base class. A name it
		// cannot find gives null, and SetValue then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
