// Stand-in for the game's Android activity (ads, sign-in, splash): each call prints one line and keeps its state.
using System;

namespace com.games.apps.main
{
	public class MainPanelActivity
	{
		public static MainPanelActivity ctx = new MainPanelActivity();
		public bool bannerHidden, signedIn, splashHidden;
		public string appId;
		// The ad network's interstitial interval: 0 until the host sets it.
		public int interval;

		static void Say(string call) { Console.WriteLine("activity: " + call); }
		public void hideAds(bool hide) { bannerHidden = hide; Say("hideAds(" + hide + ")"); }
		public void IntializeIntertital() { Say("IntializeIntertital()"); }
		public void setBuildForGplay(string build) { Say("setBuildForGplay(" + build + ")"); }
		public void onSignOutButtonClicked() { signedIn = false; Say("onSignOutButtonClicked()"); }
		public virtual bool isLogin() { Say("isLogin()"); return signedIn; }
		public void onSignInButtonClicked() { signedIn = true; Say("onSignInButtonClicked()"); }
		public void set_AppId(string id) { appId = id; Say("set_AppId(" + id + ")"); }
		public void hideSplashView() { splashHidden = true; Say("hideSplashView()"); }
		public int getInterval() { Say("getInterval()"); return interval; }
		public void loadInterstital(bool alternate) { Say("loadInterstital(" + alternate + ")"); }
	}
}
