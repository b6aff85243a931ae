/// <summary>
/// Holds app-wide constants and static settings for in-app billing, analytics, rating and purchase
/// prompts, AdMob unit IDs and cross-promotion IDs. RGKBannerManager reads the banner and
/// interstitial unit IDs, the test-mode flag and the test device ID when it sets up ads.
/// </summary>
internal static class APPDEF {

    public const string INAPPKEY = "YOUR_BILLING_PUBLIC_KEY";
    public const string INAPPPRODUCTSKU = "pack_1";

    public static bool ADSTINTESTMODE = false;

    public static string ANALYTICSID = "YOUR_ANALYTICS_ID";
    public static string RATEURL = "market://details?id=com.example.racinggame";
	public static string RATETITLE="You Like it? Rate it!";
	public static string RATETEXT="You Like it? Rate it!";
	public static string PURCHASETITLE="Dont Like Ads?";
    public static string PURCHASETEXT = "Do you want bannerless version? Purchase it for $2.99!";

    public static string ADSTESTDEVICEID = "YOUR_TEST_DEVICE_ID";
    public static string ADSBANNERID = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string ADSINTBANNERID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    public static string CrossPromoAndroidID = "YOUR_CROSS_PROMO_ANDROID_ID";
    public static string CrossPromoIOsID = "YOUR_CROSS_PROMO_IOS_ID";
}
