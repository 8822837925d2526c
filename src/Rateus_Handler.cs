/*
 * Drives a rate-us prompt. Star taps fill the star icons under a fixed panel path, the submit
 * handler acts on the chosen rating, and a counter stored in PlayerPrefs decides when
 * Rate_us_check opens the prompt.
 */
using UnityEngine;
using UnityEngine.UI;
public class Rateus_Handler : MonoBehaviour {
	private void Awake()
	{
		DontDestroyOnLoad (this); 
	}

	public GameObject rate_us_submit_prompt;
	public GameObject rate_us_Feedback_prompt;
	public GameObject rate_us_prompt;

	public int starGiven;
	/// <summary>
	/// Each star object's name must parse as an int. All five fills are cleared before stars 1 to
	/// starGiven are lit, so tapping "3" lights stars 1–3. Taps are ignored while the feedback
	/// prompt is open.
	/// </summary>
	void rateUsStarsTap(GameObject g){
		if(!rate_us_Feedback_prompt.activeSelf)
		{
			starGiven = int.Parse(g.name);
			for(int i=1;i<=5;i++)
			{
				if(GameObject.Find("rate_us_prompt_new/Panel/"+i.ToString()).transform.Find("fill")!=null)
				{
                    GameObject.Find("rate_us_prompt_new/Panel/" + i.ToString()).transform.Find("fill").gameObject.SetActive(false);
				}
			}
			for(int i=1;i<=starGiven;i++)
			{
                GameObject.Find("rate_us_prompt_new/Panel/" + i.ToString()).transform.Find("fill").gameObject.SetActive(true);
			}
		}
	}
	void rate_yes_fn(GameObject g){
		if(!rate_us_Feedback_prompt.activeSelf)
		{
			// With no star chosen, Label2 is switched off and back on so it shows again.
			if(starGiven<=0)
			{
				g.transform.Find("Label2").gameObject.SetActive(false);
                g.transform.Find("Label2").gameObject.SetActive(true);
                return;
			}else if(starGiven>=4)
			{
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bussimulator");
				PlayerPrefsX.SetBool ("rate_check",true);
				rate_us_prompt.SetActive (false);
			}else{
				PlayerPrefsX.SetBool ("rate_check",true);
				rate_us_submit_prompt.SetActive (true);
			}
		}
	}
	void feedBack_close(){
		rate_us_Feedback_prompt.transform.Find("Panel/rate_submit/feedBackText").gameObject.SetActive(false);

		rate_us_Feedback_prompt.SetActive(false);
	}
	void rate_later_fn(){
		rate_us_prompt.SetActive (false);
	}
	public void rate_us()
	{
		rate_us_prompt.SetActive (true);
	}
	public void Rate_us_check()
	{
		if (!PlayerPrefs.HasKey ("rate_check")) {
			PlayerPrefsX.SetBool ("rate_check", false);
			PlayerPrefs.SetInt ("rate_count", 1);
			PlayerPrefs.SetInt ("ratee_number", 5);
		} else {
			if (!PlayerPrefsX.GetBool ("rate_check")) {
				int c = PlayerPrefs.GetInt ("rate_count");
				c++;
				// The first call stores a count of 1 and a threshold of 5. The fourth call after
				// that reaches 5 and shows the prompt, then resets the count to 0 and the
				// threshold to 8.
				if (c == PlayerPrefs.GetInt ("ratee_number")) {
					rate_us_prompt.SetActive (true);	
					c = 0;
					PlayerPrefs.SetInt ("ratee_number",8);
				}
				Debug.Log ("get_rate_count "+c+"PlayerPrefs.GetInt (ratee_number) "+PlayerPrefs.GetInt ("ratee_number"));
				PlayerPrefs.SetInt ("rate_count",c);
			}
		}
	}
}
