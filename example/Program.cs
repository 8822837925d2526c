// Plays Unity's part for the scripts in src/: builds the boot object and the MainMenu's objects in code,
// then takes one command a line from standard input, runs a frame after each and prints the status.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.games.apps.main;

public class Program
{
	public gamelogic_engine boot;
	public Rateus_Handler handler;
	public rateUs_feedBack feedBack;
	public GameObject prompt, panel, rateButton, model;

	/// <summary>
	/// The child is parented before SetActive, because activeInHierarchy, and with it whether
	/// OnEnable fires, depends on the parent.
	/// </summary>
	static GameObject Child(string name, GameObject parent, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	// A fresh world: the boot object wakes at once, the rest is what the MainMenu's scripts look up.
	public static Program Build()
	{
		// Clearing the scene lets a test call Build twice without finding objects from the first
		// world. Time, PlayerPrefs and MainPanelActivity.ctx are not reset here.
		GameObject.scene.Clear();
		Program p = new Program();
		// Added while active, so the boot object's Awake and OnEnable run right here, before any
		// MainMenu object exists.
		p.boot = new GameObject("gamelogic_engine").AddComponent<gamelogic_engine>();
		p.prompt = new GameObject("rate_us_prompt_new");
		GameObject stars = Child("Panel", p.prompt);
		// Stars "1" to "5", each with a hidden "fill" child; "star N" finds them by path, and
		// Status lists the lit fills.
		for (int i = 1; i <= 5; i++) Child("fill", Child(i.ToString(), stars), false);
		p.rateButton = Child("rate", stars);
		Child("Label2", p.rateButton, false);
		p.prompt.SetActive(false);
		p.panel = new GameObject("rate_us_feedback");
		GameObject submit = Child("rate_submit", Child("Panel", p.panel));
		Child("feedBackText", submit, false);
		// The panel is still active, so rateUs_feedBack's Awake and OnEnable run before it is
		// hidden below.
		p.feedBack = p.panel.AddComponent<rateUs_feedBack>();
		p.feedBack.rate_us_prompt_new = p.prompt;
		p.feedBack.feedback = Child("InputField", submit).AddComponent<InputField>();
		p.feedBack.smtp_host = "localhost";
		p.panel.SetActive(false);
		p.handler = new GameObject("rate_us_handler").AddComponent<Rateus_Handler>();
		p.handler.rate_us_prompt = p.prompt;
		// The submit and feedback prompts are one panel.
		p.handler.rate_us_submit_prompt = p.handler.rate_us_Feedback_prompt = p.panel;
		p.model = new GameObject("model");
		p.model.AddComponent<TouchRotateScript>();
		return p;
	}

	static void Frames(float seconds)
	{
		// "wait 2" gives 60 frames and "wait 0.2" gives 6; Do then adds one more.
		for (int i = 0; i < Math.Round(seconds * 30); i++) MonoBehaviour.RunFrame(1 / 30f);
	}

	// A tap reaches the handler only through what is shown.
	void Tap(bool shown, string method, object value = null)
	{
		if (shown) handler.gameObject.SendMessage(method, value);
	}

	public string Do(string line)
	{
		// At most two parts, so "type Great game" keeps "Great game" whole as the argument.
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "wait": Frames(float.Parse(arg)); break;
			case "tilt": Input.deviceOrientation = Enum.Parse<DeviceOrientation>(arg, true); break;
			// The axis value stays set after the drag, since the dictionary is never cleared.
			case "drag": Input.axes["Mouse X"] = float.Parse(arg); model.SendMessage("OnMouseDrag"); break;
			case "interval": MainPanelActivity.ctx.interval = int.Parse(arg); break;
			case "count": gamelogic_engine.show_fulladscounter++; break;
			case "showad": boot.ShowAd(); break;
			case "hidead": boot.hideAd(); break;
			case "check": handler.Rate_us_check(); break;
			case "rate": handler.rate_us(); break;
			// Find gives null while the prompt is closed or the star does not exist, so the tap is
			// then dropped.
			case "star": GameObject star = GameObject.Find("rate_us_prompt_new/Panel/" + arg); Tap(star != null, "rateUsStarsTap", star); break;
			case "yes": Tap(rateButton.activeInHierarchy, "rate_yes_fn", rateButton); break;
			case "later": Tap(prompt.activeSelf, "rate_later_fn"); break;
			case "close": Tap(panel.activeSelf, "feedBack_close"); break;
			case "type": feedBack.feedback.text = arg; break;
			case "send": if (panel.activeSelf) feedBack.SendEmail(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		// Every command, even an unknown one, runs one frame before the status is printed.
		MonoBehaviour.RunFrame(1 / 30f);
		return Status();
	}

	public string Status()
	{
		// Fills 1, 2 and 3 lit give "123".
		string lit = string.Concat(Enumerable.Range(1, 5).Where(i => prompt.transform.Find("Panel/" + i + "/fill").gameObject.activeSelf));
		return $"scene={SceneManager.activeScene} orientation={Screen.orientation} turn={model.transform.eulerAngles.y:0.0}"
			+ $" prompt={(prompt.activeSelf ? "open" : "closed")} feedback={(panel.activeSelf ? "open" : "closed")} stars={lit}"
			+ $" hint={rateButton.transform.Find("Label2").gameObject.activeSelf} feedbackhint={panel.transform.Find("Panel/rate_submit/feedBackText").gameObject.activeSelf}";
	}

	public static void Main()
	{
		Program p = Build();
		// This frame lets Start run before the first status.
		MonoBehaviour.RunFrame(1 / 30f);
		Console.WriteLine(p.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A bad argument, such as "wait x", prints an error and the loop goes on.
			try { Console.WriteLine(p.Do(line)); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}
}
