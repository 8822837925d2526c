/*
 * Sends the text typed into the feedback field as an email over SMTP on a background thread, then
 * hides this panel and the rate-us prompt. Empty input or the unchanged hint text instead
 * re-toggles a message object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Net;
using System.Net.Mail;
public class rateUs_feedBack : MonoBehaviour {
	public GameObject rate_us_prompt_new;
	public InputField feedback;
	public string smtp_host = "smtpout.secureserver.net";
	public static string FeedBack=string.Empty;
	void OnEnable()
	{

		// Clears the shared static text each time the panel is shown.
		FeedBack=string.Empty;

	}
	void Start () {
	
	}
	public void SendEmail(){
		FeedBack=feedback.text;
		if(FeedBack.Length>0 && FeedBack!="Press here to Write"){
		 
		MailMessage mail = new MailMessage();
		mail.From = new MailAddress("support@studio.example");
		mail.To.Add("support@studio.example");
		mail.Subject = "Trafficspeedster/Android";
		mail.Body = FeedBack;
		SmtpClient smtpServer = new SmtpClient(smtp_host);
		smtpServer.Port = 3535;
		smtpServer.Credentials = new NetworkCredential("support@studio.example","<SMTP_PASSWORD>");
		smtpServer.EnableSsl = true;
		// Timeout is in milliseconds, so 1000000 allows about 16.7 minutes before Send throws.
		smtpServer.Timeout = 1000000;
		smtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
		// The mail goes on its own thread, so a slow network doesn't hold the game.
		new System.Threading.Thread(() => {
		using(mail) using(smtpServer) try{
			smtpServer.Send(mail);
			Debug.Log("success");
		}catch(System.Exception e){
			Debug.Log("Error"+e);
		}
		}).Start();
		// Both panels close at once, whether sending will succeed or throw.
		gameObject.SetActive(false);
		rate_us_prompt_new.SetActive(false);
		}
		else{
			transform.Find("Panel/rate_submit/feedBackText").gameObject.SetActive(false);
			// Off then on again re-runs its disable and enable, so it reappears on each empty
			// press.
			transform.Find("Panel/rate_submit/feedBackText").gameObject.SetActive(true);
		}
	}
}
