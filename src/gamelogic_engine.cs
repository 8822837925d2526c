/*
 * Connects a persistent Unity object to a native Android activity for banner ads, interstitial
 * ads, sign-in and the splash screen. Awake keeps the object across scenes, hides the banner,
 * prepares interstitials, signs in if needed, and starts polling for the interstitial interval.
 * Start passes the app id, schedules the splash to hide, and loads the main menu. Each frame,
 * Update checks the shared counter against that interval and, unless ads are removed, requests an
 * interstitial.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class gamelogic_engine : MonoBehaviour {
	/// <summary>
	/// Interstitial interval read from the native side; 0 means not yet known and blocks any
	/// interstitial in Update.
	/// </summary>
	public static int full_ads_counter;
	public static GUISkin ads_skin;
	public static string AppID;
	/// <summary>
	/// Public counter compared with full_ads_counter in Update; this class only ever resets it to
	/// 0.
	/// </summary>
	public static int show_fulladscounter = 0;
	public static bool isShare;
	public static bool is_menu;
	public static bool is_menu_close;
	public static int _CheckSound;
	private bool is_login;
	public GameObject loadingScreen;
	public static gamelogic_engine _instance;
	public static int fullAds_counter;
	public static int sticky_counter;
	private bool static_sticky;
	public static bool is_active_menu;
	public static bool is_show_prompt;
	public static int is_show_sticky;
	/// <summary>
	/// Passed to loadInterstital and flipped after each request, so requests alternate false, true,
	/// false.
	/// </summary>
	private bool is_alternate_ads;
	private string _interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string color_code = "#00a8e6"; 
	private string gp_text ="Recommend Us"; 
	private float _size = 15f;

	void Awake () 
	{
		// Both this static reference and DontDestroyOnLoad let later scenes reach this one
		// surviving object.
		_instance = this;
		DontDestroyOnLoad (this);
		// Each native call looks up the static ctx object again inside using blocks, so the Java
		// references are released after the call.
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("hideAds", new object[]{true});
			}
		}
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("IntializeIntertital");
			}
		}
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("setBuildForGplay", "1");
			}
		}
		// Google play login/connect
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("onSignOutButtonClicked");
			}
		}
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				// Read after the sign-out call; sign-in is requested only when this reports false.
				is_login = activityObject.Call<bool>("isLogin");
			}
		}
		if (is_login == false)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			{
				using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
				{
					activityObject.Call("onSignInButtonClicked");
				}
			}
		}
		// Awake runs before Start, so polling for the interval begins before the main menu loads.
		StartCoroutine ("wait_ads_counter");
	}
	
	void Start () {
		ads_skin = Resources.Load("Engine/New GUISkin") as GUISkin;
		AppID = "YOUR_APP_ID";
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("set_AppId", AppID);
			}
		}
		StartCoroutine ("hideSplash");
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		// The object survives the scene change, so the hideSplash coroutine started above keeps
		// running.
		SceneManager.LoadScene ("MainMenu");
	}
	
	private IEnumerator hideSplash()
	{
		yield return new WaitForSeconds(2.0f);
		// With the first wait, the native splash is hidden about 2.1 seconds after Start.
		yield return new WaitForSeconds(0.1f);
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("hideSplashView");
			}
		}
		yield return new WaitForSeconds(0.1f);
	}

	void Update () {
		// The screen follows only the two landscape orientations; any other device orientation
		// leaves it unchanged.
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft){
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight){
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		if(StoreManagerScript.isRemoveAds == false)
		{
			// Example: with an interval of 3, the counter reaching 3 sets it back to 0 and, unless
			// isInterestialAds is set, requests one interstitial.
			if (show_fulladscounter == full_ads_counter && full_ads_counter != 0) {
				static_sticky = true;
				show_fulladscounter = 0;
				if(StoreManagerScript.isInterestialAds == false)
				{
					showfullAds ();
				}
			}
		}
	}

	IEnumerator wait_ads_counter(){
		yield return new WaitForSeconds (1.0f);
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				full_ads_counter = activityObject.Call<int>("getInterval");
			}
		}
		if(StoreManagerScript.isRemoveAds == false)
		{
			// While ads are not removed and the interval is still 0, the check repeats every
			// second; once ads are removed, polling stops.
			if(full_ads_counter == 0){
				StartCoroutine ("wait_ads_counter");
			}
		}
	}

	void showfullAds(){
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("loadInterstital", is_alternate_ads);
				is_alternate_ads = !is_alternate_ads;
			}
		}
	}
	
	public void ShowAd(){
		if(StoreManagerScript.isRemoveAds == false)
		{
			using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			{
				using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
				{
					// Passing false to hideAds shows the banner; this is skipped when ads are
					// removed, while hideAd always hides it.
					activityObject.Call("hideAds", new object[]{false});
				}
			}
		}
	}

	public void hideAd(){
		using (AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using (AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activityObject.Call("hideAds", new object[]{true});
			}
		}
	}
}
