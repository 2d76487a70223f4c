/*
 * Drives a test screen for the display-ad wrapper classes. Start initializes IgawDisplayAdPlugin,
 * then makeTestView builds one banner, interstitial, popup, native and one-spot ad object and
 * wires their events, plus the plugin's static ending-ad callbacks, to logging handlers in this
 * class. OnGUI draws six buttons that call those objects, Update requests the ending ad on Escape,
 * and OnApplicationPause pauses or restarts the banner. The ad fields stay null until Start has
 * run. OnDestroy unsubscribes the banner, interstitial, popup and native handlers, stops the
 * banner, destroys the native ad and then shuts down the plugin.
 */
using UnityEngine;
using UnityEngine.UI;
using IgawDisplayAd.Common;

public class IgawDASampleScene : MonoBehaviour {
	private IgawDisplayAd.Banner.Banner bannerAd;
    private IgawDisplayAd.Interstitial.Interstitial interstitialAd;
    private IgawDisplayAd.PopupAd.PopupAd popupAd;
	private IgawDisplayAd.NativeAd.NativeAd nativeAd;
	private IgawDisplayAd.OneSpot.OneSpotAd oneSpotAd;

	/// <summary>
	/// Button rectangles in GUI pixel coordinates, origin top-left: two columns at x 110 and 420
	/// and three rows at y 10, 320 and 630, each 200 by 200, which leaves a 110-pixel gap between
	/// buttons both across and down.
	/// </summary>
	private Rect rectangle_1 = new Rect (110, 10, 200, 200);
	private Rect rectangle_2 = new Rect (420, 10, 200, 200);
	private Rect rectangle_3 = new Rect (110, 320, 200, 200);
	private Rect rectangle_4 = new Rect (420, 320, 200, 200);
    private Rect rectangle_5 = new Rect(110, 630, 200, 200);
    private Rect rectangle_6 = new Rect(420, 630, 200, 200);

    /// <summary>
    /// Each key goes to the matching ad constructor, and ENDING_SPOTKEY goes to showEndingAd. The
    /// popup and one-spot wrappers send their key again on every show call.
    /// </summary>
    private string BANNER_SPOTKEY = "YOUR_BANNER_SPOTKEY";
	private string INTERSTITIAL_SPOTKEY = "YOUR_INTERSTITIAL_SPOTKEY";
	private string POPUP_SPOTKEY = "YOUR_POPUP_SPOTKEY";
	private string ENDING_SPOTKEY = "YOUR_ENDING_SPOTKEY";
	private string NATIVE_SPOTKEY = "YOUR_NATIVE_SPOTKEY";
	private string ONESPOT_SPOTKEY = "YOUR_ONESPOT_SPOTKEY";

	void Awake () {
        Debug.Log("Awake");
        // Keeps this GameObject alive across scene loads, so the ad objects and subscriptions made
        // in Start persist and are not built again for each scene.
        DontDestroyOnLoad(transform.gameObject);
    }

	// Use this for initialization
	void Start () {
		Debug.Log ("Start");

		// The plugin is initialized before makeTestView constructs the ad objects and sets the
		// plugin's static callbacks.
		IgawDisplayAd.IgawDisplayAdPlugin.init();
		makeTestView ();
	}

    void OnDisable () {
		Debug.Log ("OnDisable");
	}

	void makeTestView () {
		// Each block runs only while its field is null, so a repeated call to makeTestView neither
		// builds a second ad object nor subscribes the same handler twice.
		if (bannerAd == null) {	
			bannerAd = new IgawDisplayAd.Banner.Banner (BANNER_SPOTKEY, IgawDisplayAd.Banner.Banner.GRAVITY_BOTTOM);
			// The refresh time is set on the static plugin right after the banner is built, before
			// startBannerAd can run from the button or on resume.
			IgawDisplayAd.IgawDisplayAdPlugin.setRefreshTime (30);
			bannerAd.OnBannerAdReceiveSuccess += new System.EventHandler<System.EventArgs>(OnBannerAdReceiveSuccess);
			bannerAd.OnBannerAdReceiveFailed += new System.EventHandler<ErrorResult>(OnBannerAdReceiveFailed);

		}

		if (interstitialAd == null) {

            interstitialAd = new IgawDisplayAd.Interstitial.Interstitial (INTERSTITIAL_SPOTKEY);
            interstitialAd.OnInterstitialReceiveSuccess += new System.EventHandler<System.EventArgs>(OnInterstitialReceiveSuccess);
            interstitialAd.OnInterstitialReceiveFailed += new System.EventHandler<ErrorResult>(OnInterstitialReceiveFailed);
            interstitialAd.OnInterstitialClosed += new System.EventHandler<System.EventArgs>(OnInterstitialClosed);
		} 

		if (popupAd == null) {
            popupAd = new IgawDisplayAd.PopupAd.PopupAd (POPUP_SPOTKEY);
            popupAd.OnPopupAdReceiveSuccess += new System.EventHandler<System.EventArgs>(OnPopupAdReceiveSuccess);
            popupAd.OnPopupAdReceiveFailed += new System.EventHandler<ErrorResult>(OnPopupAdReceiveFailed);
            popupAd.OnPopupAdClosed += new System.EventHandler <System.EventArgs>(OnPopupAdClosed);
		} 

		if (nativeAd == null) {	
			// Constructing NativeAd also calls create on its Java object with this key. Loading
			// waits for the LoadNativeAd button, and a successful load ends in
			// OnNativeAdRequestSucceeded below.
			nativeAd = new IgawDisplayAd.NativeAd.NativeAd (NATIVE_SPOTKEY);
			nativeAd.OnNativeAdRequestSucceeded += new System.EventHandler<IgawDisplayAd.NativeAd.NativeAdModel>(OnNativeAdRequestSucceeded);
			nativeAd.OnNativeAdRequestFailed += new System.EventHandler<ErrorResult>(OnNativeAdRequestFailed);
		} 

		if (oneSpotAd == null) {	
			// OneSpotAd only stores the key here and sends it with each showOneSpotAd.
			// OnVideoComplete is subscribed in addition to the success, failure and close events.
			oneSpotAd = new IgawDisplayAd.OneSpot.OneSpotAd (ONESPOT_SPOTKEY);
			oneSpotAd.OnOneSpotAdReceiveSuccess += new System.EventHandler<System.EventArgs>(OnOnespotAdReceiveSuccess);
			oneSpotAd.OnOneSpotAdReceiveFailed += new System.EventHandler<ErrorResult>(OnOneSpotAdReceiveFailed);
            oneSpotAd.OnOneSpotAdClosed += new System.EventHandler<System.EventArgs>(OnOneSpotAdClosed);
            oneSpotAd.OnVideoComplete += new System.EventHandler<System.EventArgs>(OnVideoComplete);
        }

		// These static delegates are assigned with = rather than +=, so they replace any handler
		// set before. They report the outcome of showEndingAd, called from Update.
		IgawDisplayAd.IgawDisplayAdPlugin.OnBtnClickListener = new IgawDisplayAd.IgawDisplayAdPlugin.onBtnClickListener(mOnBtnClickListener);
		IgawDisplayAd.IgawDisplayAdPlugin.OnEndingAdFailedToShow = new IgawDisplayAd.IgawDisplayAdPlugin.onEndingAdFailedToShow(mOnEndingAdFailedToShow);
		IgawDisplayAd.IgawDisplayAdPlugin.OnEndingAdShowed = new IgawDisplayAd.IgawDisplayAdPlugin.onEndingAdShowed(mOnEndingAdShowed);

	}
	
	void OnGUI () {

        // GUI.Button returns true only for the event in which the click completes, so each ad call
        // runs once per click even though OnGUI runs several times per frame.
        if (GUI.Button (rectangle_1, "showBanner")) {
			// startBannerAd is also called from OnApplicationPause on resume, so the banner starts
			// then whether or not this button was pressed.
			if (bannerAd != null) bannerAd.startBannerAd ();
		}

		if (GUI.Button (rectangle_2, "showInterstitial")) {
            if (interstitialAd != null)
            {
                interstitialAd.showInterstitialAd();
            }
			bannerAd.setVisibility (true);
		}

		if (GUI.Button (rectangle_3, "showPopupAd")) {
            if (popupAd != null)
            {
                popupAd.showPopupAd();
            }
        }

        if (GUI.Button (rectangle_4, "showOneSpotAd")) {
            if (oneSpotAd != null)
            {
                oneSpotAd.showOneSpotAd();
            }
        }	

		// On success, loadAd leads to OnNativeAdRequestSucceeded, whose handler here reports an
		// impression. The next button forwards clickAction to the Java native ad object.
		if (GUI.Button (rectangle_5, "LoadNativeAd")) {
            if (nativeAd != null)
            {
                nativeAd.loadAd();
            }
        }	

		if (GUI.Button (rectangle_6, "ClickNativeAd")) {
            if (nativeAd != null)
            {
                nativeAd.clickAction();
            }
		}	
	}

	/// <summary>
	/// pauseStatus true means the app is going to the background and pauses the banner; false means
	/// it has returned and restarts the banner.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		Debug.Log ("OnApplicationPause > pauseStatus : " + pauseStatus);

		if (pauseStatus) {
			if (this.bannerAd != null) {
				bannerAd.pauseBannerAd();
			}
		} else {
			if (this.bannerAd != null) {
				bannerAd.startBannerAd();
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// On Android the back button is reported as KeyCode.Escape, so pressing back requests the
		// ending ad. Its result arrives through the static callbacks set in makeTestView.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			IgawDisplayAd.IgawDisplayAdPlugin.showEndingAd (ENDING_SPOTKEY);
		}
	}

    /// <summary>
    /// Handlers are removed before stopBannerAd and destroyAd, and the plugin-wide destroy runs
    /// last. Removing with a newly built delegate still works, because delegates compare equal when
    /// they share the same method and target instance.
    /// </summary>
    void OnDestroy () {
		if (bannerAd != null) {
			//// USAGE SAMPLE
			// IMPORTANT => [Remove BannerAdListener if Banner is no longer in use]
            bannerAd.OnBannerAdReceiveSuccess -= new System.EventHandler<System.EventArgs>(OnBannerAdReceiveSuccess);
            bannerAd.OnBannerAdReceiveFailed -= new System.EventHandler<ErrorResult>(OnBannerAdReceiveFailed);
            bannerAd.stopBannerAd();
		}

		if (interstitialAd != null) {
			//// USAGE SAMPLE
			// Remove Listener
            interstitialAd.OnInterstitialReceiveSuccess -= new System.EventHandler<System.EventArgs>(OnInterstitialReceiveSuccess);
            interstitialAd.OnInterstitialReceiveFailed -= new System.EventHandler<ErrorResult>(OnInterstitialReceiveFailed);
            interstitialAd.OnInterstitialClosed -= new System.EventHandler<System.EventArgs>(OnInterstitialClosed);
		}

		if (popupAd != null) {
			//// USAGE SAMPLE
			// Remove Listener
            popupAd.OnPopupAdReceiveSuccess -= new System.EventHandler<System.EventArgs>(OnPopupAdReceiveSuccess);
            popupAd.OnPopupAdReceiveFailed -= new System.EventHandler<ErrorResult>(OnPopupAdReceiveFailed);
            popupAd.OnPopupAdClosed -= new System.EventHandler<System.EventArgs>(OnPopupAdClosed);
		}

		if (nativeAd != null) {
			//// USAGE SAMPLE
			// Remove Listener
			nativeAd.OnNativeAdRequestSucceeded -= new System.EventHandler<IgawDisplayAd.NativeAd.NativeAdModel>(OnNativeAdRequestSucceeded);
			nativeAd.OnNativeAdRequestFailed -= new System.EventHandler<ErrorResult>(OnNativeAdRequestFailed);
			
			nativeAd.destroyAd();
		}

		IgawDisplayAd.IgawDisplayAdPlugin.destroy();
	}

    //// USAGE SAMPLE
    // [Banner]
    public void OnBannerAdReceiveSuccess(System.Object sender, System.EventArgs args){
        Debug.Log("OnBannerAdReceiveSuccess event received.");
	}

	public void OnBannerAdReceiveFailed(System.Object sender, ErrorResult errorResult){
        Debug.Log ("OnBannerAdReceiveFailed event received. > errorCode : " + errorResult.errorCode + ", erroMessage : " + errorResult.errorMessage);
	}

    // [Interstitial]
    public void OnInterstitialReceiveSuccess(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnInterstitialReceiveSuccess event received.");
    }

    public void OnInterstitialReceiveFailed(System.Object sender, ErrorResult errorResult)
    {
        Debug.Log("OnInterstitialReceiveFailed event received. > errorCode : " + errorResult.errorCode + ", erroMessage : " + errorResult.errorMessage);
    }

    public void OnInterstitialClosed(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnInterstitialClosed event received.");
    }

    // [Popup]
    public void OnPopupAdReceiveSuccess(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnPopupAdReceiveSuccess event received.");
    }

    public void OnPopupAdReceiveFailed(System.Object sender, ErrorResult errorResult)
    {
        Debug.Log("OnPopupAdReceiveFailed event received. > errorCode : " + errorResult.errorCode + ", erroMessage : " + errorResult.errorMessage);
    }

    public void OnPopupAdClosed(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnPopupAdClosed event received.");
    }

    // [Onespot]
    public void OnOnespotAdReceiveSuccess(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnOnespotAdReceiveSuccess event received.");
    }

    public void OnOneSpotAdReceiveFailed(System.Object sender, ErrorResult errorResult)
    {
        Debug.Log("OnOneSpotAdReceiveFailed event received. > errorCode : " + errorResult.errorCode + ", erroMessage : " + errorResult.errorMessage);
    }

    public void OnOneSpotAdClosed(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnOneSpotAdClosed event received.");
    }

    public void OnVideoComplete(System.Object sender, System.EventArgs args)
    {
        Debug.Log("OnVideoComplete event received.");
    }

    // [AppExit]
    public void mOnBtnClickListener(bool finish){
		Debug.Log ("mOnBtnClickListener event received : "+ finish);
	}

	public void mOnEndingAdShowed(){
		Debug.Log ("mOnEndingAdShowed");
	}

	public void mOnEndingAdFailedToShow(){
		Debug.Log ("mOnEndingAdFailedToShow");
	}


	/// <summary>
	/// nativeModel is not read here. The handler only reports an impression through
	/// impressionAction once a load has succeeded, and checks nativeAd for null first.
	/// </summary>
	public void OnNativeAdRequestSucceeded(System.Object sender, IgawDisplayAd.NativeAd.NativeAdModel nativeModel){
		if (nativeAd != null) {
			nativeAd.impressionAction ();
		}
	}

	/// <summary>
	/// errorCode and errorMessage are the two arguments of the Java load-failure callback, which
	/// NativeAd copies into this ErrorResult.
	/// </summary>
	public void OnNativeAdRequestFailed(System.Object sender, ErrorResult errorResult){
		Debug.Log ("OnNativeAdRequestFailed event received. > errorCode : " + errorResult.errorCode + ", erroMessage : " + errorResult.errorMessage);
	}

}
