// Stand-in for the Android native plugin (Google Play billing, AdMob banners, native dialogs,
// Google Analytics, immersive mode), the sound library (SoundManager) and the cube map loader.
// Nothing here reaches a device or a server: the store answers unpaid (only a test's own call may
// mark a product paid), ads, dialogs, analytics and sounds are reported on the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	// The one T, made on a new kept object when there is none.
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}
}

public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED,
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public GooglePurchaseState state;
}

public class BillingResult
{
	public const int OK = 0;
	public const int ITEM_UNAVAILABLE = 4;
	public const int ITEM_NOT_OWNED = 8;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public int response { get; private set; }
	public string message { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }

	public bool isSuccess
	{
		get { return response == OK; }
	}
}

public class AndroidInventory
{
	internal readonly Dictionary<string, GooglePurchaseTemplate> purchases = new Dictionary<string, GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU)
	{
		return purchases.ContainsKey(SKU);
	}

	public GooglePurchaseTemplate GetPurchaseDetails(string SKU)
	{
		return purchases[SKU];
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	private readonly List<string> products = new List<string>();
	private readonly List<string> approved = new List<string>();

	public AndroidInventory inventory = new AndroidInventory();

	public void addProduct(string SKU)
	{
		if (!products.Contains(SKU))
		{
			products.Add(SKU);
		}
	}

	public void loadStore(string base64EncodedPublicKey)
	{
		// The key is not used, and the success event fires before loadStore returns; Google Play
		// billing setup connects to the store service and reports back asynchronously.
		Raise(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful."));
	}

	public void retrieveProducDetails()
	{
		// Reports success without filling the inventory; here only MarkOwned and a paid purchase
		// add to it, whereas a store refresh reads the account's owned purchases.
		Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Inventory refresh done."));
	}

	public void purchase(string SKU)
	{
		if (!products.Contains(SKU) || !approved.Remove(SKU))
		{
			Raise(ActionProductPurchased, new BillingResult(BillingResult.ITEM_UNAVAILABLE, "Payment declined."));
			return;
		}
		MarkOwned(SKU, GooglePurchaseState.PURCHASED);
		Raise(ActionProductPurchased, new BillingResult(BillingResult.OK, "Purchase successful.", inventory.purchases[SKU]));
	}

	public void consume(string SKU)
	{
		GooglePurchaseTemplate owned;
		if (!inventory.purchases.TryGetValue(SKU, out owned))
		{
			Raise(ActionProductConsumed, new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned."));
			return;
		}
		inventory.purchases.Remove(SKU);
		Raise(ActionProductConsumed, new BillingResult(BillingResult.OK, "Consume successful.", owned));
	}

	// For a test's own call only: the next purchase of this product is paid.
	internal void MarkPaid(string SKU)
	{
		approved.Add(SKU);
	}

	// For a test's own call only: the inventory holds this product in that state.
	internal void MarkOwned(string SKU, GooglePurchaseState state)
	{
		inventory.purchases[SKU] = new GooglePurchaseTemplate { SKU = SKU, state = state };
	}

	// A new start of the program: nothing listens to the store any more.
	internal static void ClearListeners()
	{
		ActionBillingSetupFinished = null;
		ActionRetrieveProducsFinished = null;
		ActionProductPurchased = null;
		ActionProductConsumed = null;
	}

	private static void Raise(Action<BillingResult> action, BillingResult result)
	{
		Debug.Log("[billing] " + result.response + " " + result.message);
		if (action != null)
		{
			action(result);
		}
	}
}

public enum GADBannerSize
{
	BANNER,
}

public class GoogleMobileAdBanner
{
	private readonly TextAnchor anchor;

	public GoogleMobileAdBanner(TextAnchor anchor)
	{
		this.anchor = anchor;
	}

	public bool ShowOnLoad = true;

	public bool IsLoaded
	{
		// A banner counts as loaded from the moment it is made in this stub; an AdMob banner loads
		// only after its ad request returns.
		get { return true; }
	}

	public bool IsOnScreen { get; private set; }

	public void Show()
	{
		IsOnScreen = true;
		Debug.Log("[ads] banner shown at " + anchor);
	}

	public void Hide()
	{
		IsOnScreen = false;
		Debug.Log("[ads] banner hidden at " + anchor);
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public bool IsInited { get; private set; }
	public string BannersUunitId { get; private set; }
	public string InterstisialUnitId { get; private set; }

	public void Init(string bannersUnitId, string interstisialUnitId)
	{
		IsInited = true;
		BannersUunitId = bannersUnitId;
		InterstisialUnitId = interstisialUnitId;
		Debug.Log("[ads] AdMob ready");
	}

	public void SetBannersUnitID(string id)
	{
		BannersUunitId = id;
	}

	public void SetInterstisialsUnitID(string id)
	{
		InterstisialUnitId = id;
	}

	public void AddTestDevice(string deviceId)
	{
		Debug.Log("[ads] test device " + deviceId);
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		// The size argument is ignored in this stub.
		return new GoogleMobileAdBanner(anchor);
	}

	public void StartInterstitialAd()
	{
		Debug.Log("[ads] interstitial shown");
	}
}

public enum AndroidDialogResult
{
	RATED,
	REMIND,
	DECLINED,
}

// A device dialog: it stays open until the player presses one of its buttons.
public class AndroidRateUsPopUp : MonoBehaviour
{
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		return Create(title, message, url, "Rate", "Later", "No, thanks");
	}

	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
	{
		Debug.Log("[dialog] " + title + ": " + message + " [RATED: " + yes + "] [REMIND: " + later + "] [DECLINED: " + no + "]");
		return new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
	}

	public void Press(AndroidDialogResult result)
	{
		Debug.Log("[dialog] pressed " + result);
		if (ActionComplete != null)
		{
			ActionComplete(result);
		}
		Destroy(gameObject);
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("[dialog] " + title + ": " + message + " [OK]");
		return new AndroidMessage();
	}
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void SendEvent(string category, string action, string label)
	{
		Debug.Log("[analytics] " + category + " / " + action + " / " + label);
	}
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode()
	{
		Debug.Log("[device] immersive mode on");
	}
}

public static class SoundManager
{
	public static void StopMusicImmediately()
	{
		Debug.Log("[sound] music stopped");
	}

	public static void PlayConnection(string name)
	{
		Debug.Log("[sound] playing " + name);
	}

	public static void PlaySFX(string name)
	{
		Debug.Log("[sound] sfx " + name);
	}
}

public class CubeMapLoader : MonoBehaviour
{
	private void Start()
	{
		Debug.Log("[render] reflections on " + name);
	}
}
