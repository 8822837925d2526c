using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.games.apps.main;
using Xunit;

// One class, so the tests run one at a time: the stand-ins hold static state.
public class JobTests
{
	readonly StringWriter output = new StringWriter();
	MainPanelActivity activity => MainPanelActivity.ctx;

	public JobTests()
	{
		// PlayerPrefs reads this file on every call, so deleting it means no rate or counter key
		// survives from an earlier test or run.
		File.Delete("PlayerPrefs.txt");
		MainPanelActivity.ctx = new MainPanelActivity();
		StoreManagerScript.isRemoveAds = StoreManagerScript.isInterestialAds = false;
		gamelogic_engine.show_fulladscounter = gamelogic_engine.full_ads_counter = 0;
		Console.SetOut(output);
	}

	// Mail is sent on its own thread, which prints into the same output under the writer's lock.
	string[] Printed(string start)
	{
		// Trim drops a trailing carriage return, so lines match whatever line ending the writer
		// uses.
		lock (Console.Out) return output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(start)).ToArray();
	}

	/// <summary>
	/// With isLogin answering true, a second Build must not click sign-in again: Single still finds
	/// only the line printed by the first Build.
	/// </summary>
	class SignedIn : MainPanelActivity
	{
		public override bool isLogin() => true;
	}

	// Counts how often the object it sits on is shown.
	class Shown : MonoBehaviour
	{
		public int count;
		void OnEnable() { count++; }
	}

	[Fact]
	public void BootCallsTheActivityLoadsMainMenuAndHidesTheSplashAfterTwoSeconds()
	{
		Program p = Program.Build();
		// Build runs no frame, so these come from the boot object's Awake and OnEnable alone;
		// Substring(10) strips "activity: ".
		Assert.Equal(new[] { "hideAds(True)", "IntializeIntertital()", "setBuildForGplay(1)", "onSignOutButtonClicked()", "isLogin()", "onSignInButtonClicked()" },
			Printed("activity: ").Select(l => l.Substring(10)));
		// That is 60 frames plus the one Do always runs, about 2.03 s after Build, and the splash
		// is still up; the next 7 frames pass 2.2 s.
		p.Do("wait 2");
		Assert.Equal("YOUR_APP_ID", activity.appId);
		Assert.Equal("MainMenu", SceneManager.activeScene);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(activity.splashHidden);
		p.Do("wait 0.2");
		Assert.True(activity.splashHidden);

		MainPanelActivity.ctx = new SignedIn();
		Program.Build();
		Assert.Single(Printed("activity: onSignInButtonClicked"));
	}

	[Fact]
	public void OrientationLocksEachLandscapeSideAndKeepsItWhenPortrait()
	{
		Program p = Program.Build();
		p.Do("tilt LandscapeRight");
		p.Do("tilt Portrait");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		p.Do("tilt LandscapeLeft");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	[Fact]
	public void InterstitialsFollowTheIntervalPolledOnceASecondAndAlternate()
	{
		Program p = Program.Build();
		// That is 106 frames, about 3.53 s, and three polls, one a second. Once the interval is
		// nonzero, three more seconds add only one poll.
		p.Do("wait 3.5");
		Assert.Equal(3, Printed("activity: getInterval").Length);
		p.Do("interval 2");
		p.Do("wait 3");
		Assert.Equal(4, Printed("activity: getInterval").Length);
		// With interval 2, four counts load two interstitials, first False then True, and leave
		// the counter at 0.
		for (int i = 0; i < 4; i++) p.Do("count");
		Assert.Equal(new[] { "activity: loadInterstital(False)", "activity: loadInterstital(True)" }, Printed("activity: loadInterstital"));
		Assert.Equal(0, gamelogic_engine.show_fulladscounter);

		// With only isInterestialAds set, the counter still resets but nothing loads. With
		// isRemoveAds also set, it just climbs to 2.
		StoreManagerScript.isInterestialAds = true;
		p.Do("count");
		p.Do("count");
		Assert.Equal(0, gamelogic_engine.show_fulladscounter);
		StoreManagerScript.isRemoveAds = true;
		p.Do("count");
		p.Do("count");
		Assert.Equal(2, gamelogic_engine.show_fulladscounter);
		Assert.Equal(2, Printed("activity: loadInterstital").Length);
	}

	[Fact]
	public void BannerShowsAndHidesUnlessAdsAreRemoved()
	{
		Program p = Program.Build();
		p.Do("showad");
		Assert.False(activity.bannerHidden);
		p.Do("hidead");
		Assert.True(activity.bannerHidden);
		StoreManagerScript.isRemoveAds = true;
		p.Do("showad");
		Assert.True(activity.bannerHidden);
	}

	[Fact]
	public void RateUsOpensOnTheFifthCheckThenEveryEighthUntilRated()
	{
		Program p = Program.Build();
		// The prompt opens on check 5 and then 13, eight later, and "later" closes it each time.
		// Once rated with five stars, sixteen checks open nothing.
		for (int i = 1; i <= 13; i++)
		{
			p.Do("check");
			Assert.Equal(i == 5 || i == 13, p.prompt.activeSelf);
			p.Do("later");
		}
		p.Do("rate");
		p.Do("star 5");
		p.Do("yes");
		for (int i = 0; i < 16; i++) p.Do("check");
		Assert.False(p.prompt.activeSelf);
	}

	[Fact]
	public void StarsLightUpToTheTapAndTheRateButtonActsOnThem()
	{
		Program p = Program.Build();
		// Added while hidden, Shown counts only later enables: each "yes" with no star chosen
		// shows the hint again.
		Shown hint = p.rateButton.transform.Find("Label2").gameObject.AddComponent<Shown>();
		p.Do("rate");
		p.Do("yes");
		p.Do("yes");
		Assert.Equal(2, hint.count);
		// The trailing space proves star 5 is unlit.
		Assert.Contains("stars=1234 ", p.Do("star 4"));
		Assert.Contains("stars=123 ", p.Do("star 3"));
		// Three stars store rate_check and open the feedback panel; a later star tap leaves the
		// lit stars as they were.
		p.Do("yes");
		Assert.True(PlayerPrefsX.GetBool("rate_check"));
		Assert.True(p.panel.activeSelf);
		Assert.Contains("stars=123 ", p.Do("star 5"));

		// Four stars open the store page once and close both panels.
		p = Program.Build();
		p.Do("rate");
		p.Do("star 4");
		p.Do("yes");
		Assert.Single(Printed("OpenURL "));
		Assert.False(p.prompt.activeSelf);
		Assert.False(p.panel.activeSelf);
	}

	[Fact]
	public void FeedbackIsMailedAndAnEmptyFieldReplaysTheHint()
	{
		Program p = Program.Build();
		Shown hint = p.panel.transform.Find("Panel/rate_submit/feedBackText").gameObject.AddComponent<Shown>();
		p.Do("rate");
		p.Do("star 1");
		p.Do("yes");
		// Both an empty field and the placeholder text replay the hint and mail nothing.
		p.Do("send");
		p.Do("type Press here to Write");
		p.Do("send");
		Assert.Equal(2, hint.count);
		Assert.Empty(Printed("success"));
		p.Do("type Great game");
		p.Do("send");
		Assert.False(p.panel.activeSelf);
		Assert.False(p.prompt.activeSelf);
		// The mail thread prints "success"; this waits up to 10 s for it.
		Assert.True(SpinWait.SpinUntil(() => Printed("success").Length == 1, 10000));

		// A server that never answers, as on a slow network, doesn't hold the game.
		TcpListener silent = new TcpListener(IPAddress.Parse("127.0.0.2"), 3535);
		silent.Start();
		p = Program.Build();
		p.feedBack.smtp_host = "127.0.0.2";
		p.Do("rate");
		p.Do("star 1");
		p.Do("yes");
		p.Do("type Great game");
		Assert.True(Task.Run(() => p.Do("send")).Wait(5000));
		Assert.False(p.panel.activeSelf);
		silent.Stop();
	}

	[Fact]
	public void ModelSpinsTwoDegreesASecondAndTurnsOnADrag()
	{
		Program p = Program.Build();
		p.Do("wait 1");
		// 31 frames of 1/30 s at 2° a second turn back 62/30°, about 357.933. The drag of 10 then
		// costs one more degree.
		Assert.Equal(360 - 2 * 31 / 30f, p.model.transform.eulerAngles.y, 3);
		p.Do("drag 10");
		Assert.Equal(359 - 2 * 32 / 30f, p.model.transform.eulerAngles.y, 3);
	}
}
