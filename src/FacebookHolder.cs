/*
 * Initializes the Facebook SDK in Awake. LogInCheck requests the "email" permission; once the user
 * is logged in, it opens a feed share and requests the user's 128×128 profile picture. The init,
 * hide and result callbacks do no further work.
 */
using UnityEngine;

public class FacebookHolder : MonoBehaviour
{

	void Awake ()
	{
		FB.Init (SetInit, onHideUnity);
	}

	public void SetInit ()
	{
		Debug.Log ("Facebook SDK Initalization Done");


	}

	public void onHideUnity (bool isGameShow)
	{
	

	}

	public void LogInCheck ()
	{
		FB.Login ("email", CheckLoginSystem);
	}

	public void CheckLoginSystem (FBResult result)
	{
		// The result argument is ignored. Only FB.IsLoggedIn decides, so a cancelled or failed
		// login does nothing.
		if (FB.IsLoggedIn) {
			Share ();

			FB.API (Util.GetPictureURL ("me", 128, 128), Facebook.HttpMethod.GET, DealWithImage);


		}
	}

	public void DealWithImage (FBResult result)
	{
		if (result.Error != null) {
			return;
		}
	}

	public void Share ()
	{
		
			
			
		string feedUrl = "https://play.google.com/store/apps/details?id=com.beltanor.urban.commando.tank.war&hl=en";
		
		// Opens the feed dialog through named arguments; LogCallback takes the response and does
		// nothing with it.
		FB.Feed (
				linkCaption: "Check Out Guys!!!",
				linkName: "Play it", 
				picture: "https://share.example/picture.png",
				link: feedUrl,
				callback: LogCallback);
	}
    
	void LogCallback (FBResult response)
	{
        
	}


}
