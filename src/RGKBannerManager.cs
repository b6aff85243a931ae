/*
 * Keeps one persistent banner manager that sets up the AdMob controller and owns a top and a
 * bottom banner. Ready must run before any banner exists: it initialises the controller (or
 * updates its unit IDs), then calls InitBanners, which takes banners from a static dictionary
 * keyed "topBanner" and "bottomBanner". The show and hide methods check the enable flags, null,
 * loaded state and on-screen state before acting. FixedUpdate keeps trying to show banners while
 * the ShowOnload flags are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class RGKBannerManager : MonoBehaviour {

	private static RGKBannerManager _instance = null;
	public static RGKBannerManager Instance {
		get {
			if(_instance == null) 
			{
				_instance = FindObjectOfType<RGKBannerManager> ();
				DontDestroyOnLoad (_instance.gameObject);
			}
			return _instance;
		}
	}
	
	
	
	 /// <summary>
	 /// The first instance claims _instance and survives scene loads; any later copy destroys its
	 /// own GameObject, so only one manager keeps running.
	 /// </summary>
	 void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		}
		else 
		{
			if (this != _instance) 
				Destroy (this.gameObject);
		}
	}
	
	void Start() { 
		DontDestroyOnLoad(this);
	}


	public bool ShowTopBannerOnload=false;
	public bool ShowBottomBannerOnload=false;

	public bool EnableBanners=true;
	public bool EnableIntBanners=true;

	/// <summary>
	/// Static, so created banners outlive any one manager and are reused by later InitBanners calls
	/// instead of being created again.
	/// </summary>
	private static Dictionary<string, GoogleMobileAdBanner> _refisterdBanners;
	public static Dictionary<string, GoogleMobileAdBanner> registerdBanners {
		get {
			if(_refisterdBanners == null) {
				_refisterdBanners = new Dictionary<string, GoogleMobileAdBanner> ();
			}
			return _refisterdBanners;
		}
	}

	private GoogleMobileAdBanner topBanner;
	private GoogleMobileAdBanner bottomBanner;

	private GADBannerSize size=GADBannerSize.BANNER;

	/// <summary>
	/// Each banner is created once per key with ShowOnLoad off, so it stays hidden until
	/// ShowTopBanner or ShowBottomBanner runs. A repeat call only re-reads the stored objects.
	/// </summary>
	public void InitBanners() {


		if(registerdBanners.ContainsKey("topBanner")) {   
			topBanner = registerdBanners["topBanner"];
		} else {
			topBanner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.UpperCenter, size);
			topBanner.ShowOnLoad = false;
			registerdBanners.Add("topBanner",topBanner);
		}

		if(registerdBanners.ContainsKey("bottomBanner")) {   
			bottomBanner = registerdBanners["bottomBanner"];
		} else {
			bottomBanner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerCenter, size);
			bottomBanner.ShowOnLoad = false;
			registerdBanners.Add("bottomBanner",bottomBanner);
		}
	}

	public void Ready()
	{
		// When both flags are false, nothing is initialised and topBanner and bottomBanner stay
		// null, so every show and hide call does nothing.
		if (EnableBanners || EnableIntBanners) {
			// If the controller is already set up, only a unit ID that differs from APPDEF is
			// replaced. Otherwise Init receives both IDs, and the test device is added only in
			// test mode.
			if(AndroidAdMobController.instance.IsInited) {			
				if(!AndroidAdMobController.instance.BannersUunitId.Equals(APPDEF.ADSBANNERID)) {
					AndroidAdMobController.instance.SetBannersUnitID((APPDEF.ADSBANNERID));
				}
				if(!AndroidAdMobController.instance.InterstisialUnitId.Equals(APPDEF.ADSINTBANNERID)) {
					AndroidAdMobController.instance.SetInterstisialsUnitID((APPDEF.ADSINTBANNERID));
				}
			} else {

				AndroidAdMobController.instance.Init(APPDEF.ADSBANNERID,APPDEF.ADSINTBANNERID);
				if(APPDEF.ADSTINTESTMODE) {
					AndroidAdMobController.instance.AddTestDevice(APPDEF.ADSTESTDEVICEID);
				}
			}

			InitBanners();
			Debug.Log("BANNERS READY! - "+registerdBanners.Count); 

		}
	}

	/// <summary>
	/// Runs every physics step. The IsOnScreen guard in the show methods keeps a banner that is
	/// already visible from being shown again.
	/// </summary>
	void FixedUpdate () {
		if (ShowTopBannerOnload) {
			ShowTopBanner ();
		}
		
		if (ShowBottomBannerOnload) {
			ShowBottomBanner ();
		}

	}

    public void ShowTopBanner() {
        // A banner is shown only after it has loaded, so with ShowTopBannerOnload set, FixedUpdate
        // keeps retrying until loading finishes.
        if (EnableBanners && (topBanner != null) && topBanner.IsLoaded && !topBanner.IsOnScreen){
            topBanner.Show();
            Debug.Log("Displaying Top Banner");
        }
    }

    public void ShowBottomBanner() {
        if (EnableBanners && (bottomBanner != null) && bottomBanner.IsLoaded && !bottomBanner.IsOnScreen){
            bottomBanner.Show();
            Debug.Log("Displaying Bottom Banner");
        }
			
	}

    /// <summary>
    /// Only EnableIntBanners is checked here; this method does not check whether the ad has loaded.
    /// </summary>
    public void ShowInterstitialBanner() {
        if (EnableIntBanners) {
            AndroidAdMobController.instance.StartInterstitialAd();
        }
    }

    public void HideTopBanner(){
        if ((topBanner != null) && topBanner.IsLoaded && topBanner.IsOnScreen){
            topBanner.Hide();
        }
    }

    public void HideBottomBanner(){
        if ((bottomBanner != null) && bottomBanner.IsLoaded && bottomBanner.IsOnScreen){
            bottomBanner.Hide();
        }

    }

    /// <summary>
    /// Hides nothing unless both banners exist, even if one of them is on screen.
    /// </summary>
    public void HideAllBanners(){
        if ((bottomBanner != null) && (topBanner != null)) {
            if (bottomBanner.IsLoaded && bottomBanner.IsOnScreen) {
                bottomBanner.Hide();
            }

            if (topBanner.IsLoaded && topBanner.IsOnScreen) {
                topBanner.Hide();
            }
        }
    }
    
}
