/*
 * Starts the Appodeal SDK on scene start and shows an ad only if one has loaded; Control calls
 * AdShow when the game is lost.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {
	void Start () 
	{
		string APP_KEY = "YOUR_APPODEAL_APP_KEY";
		AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck ();
		AppodealAds.Unity.Api.Appodeal.initialize(APP_KEY, 1);
	}

	public void AdShow()
	{
		if (AppodealAds.Unity.Api.Appodeal.isLoaded (1))
		{
			AppodealAds.Unity.Api.Appodeal.show (1);
		}
	}
}
