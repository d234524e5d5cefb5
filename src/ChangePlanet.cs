/*
 * Sets up the level for the saved planet choice and seeds default preferences on first run. Start
 * fills in missing keys, passes the saved record to the robot's Control, removes scenery tagged
 * for the planets not chosen, and swaps materials for the Moon and Mars variants. Update waits for
 * Control's shared start flag and then, once, presses the planet, sound and music buttons so the
 * menu matches the saved settings.
 */
using UnityEngine;

public class ChangePlanet : MonoBehaviour {
	public Material[] Planets;
	public Material[] BackgroundPlanets;
	public Material[] Background;
	public Material[] Sand;

	/// <summary>
	/// Saved planet index: 0 keeps the scene's own City setup, 1 selects Moon and 2 selects Mars.
	/// </summary>
	private int planetType;
	/// <summary>
	/// Makes the Update sync run only once per scene.
	/// </summary>
	private bool one = true;

	/// <summary>
	/// Writes defaults only for missing keys, so existing saved values are kept: planet 0, record
	/// 0, music and sound on (1).
	/// </summary>
	void CheckSave()
	{
		if (!PlayerPrefs.HasKey("PlanetType"))
		{
			PlayerPrefs.SetInt("PlanetType", 0);
			PlayerPrefs.Save();
		}
		if (!PlayerPrefs.HasKey("Record"))
		{
			PlayerPrefs.SetInt("Record", 0);
			PlayerPrefs.Save();
		}
		if (!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetInt("Music", 1);
			PlayerPrefs.Save();
		}
		if (!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.Save();
		}
	}

	void Update()
	{
		if (one)
		{
			// Control's flag is static and Restart clears it, so after a restart this sync never
			// runs and the menu is left as it is.
			if (GameObject.Find ("Robo").GetComponent<Control>().GetIsStart())
			{
				if (planetType == 0)
				{
					GameObject.Find ("PlanetEarth").GetComponent<PressOnSprite>().PressPlanet(false);
				}
				else if (planetType == 1)
				{
					GameObject.Find ("PlanetMoon").GetComponent<PressOnSprite>().PressPlanet(false);
				}
				else if (planetType == 2)
				{
					GameObject.Find ("PlanetMars").GetComponent<PressOnSprite>().PressPlanet(false);
				}
				int sound = PlayerPrefs.GetInt("Sound");
				// A saved 0 presses the visible "Sound" button and a saved 1 presses "UnSound";
				// the existence check skips whichever object is not in the scene.
				if(sound == 0 && GameObject.Find("Sound"))
				{
					GameObject.Find ("Sound").GetComponent<PressOnSprite>().PressSound();
				}
				else if (sound == 1 && GameObject.Find("UnSound"))
				{
					GameObject.Find ("UnSound").GetComponent<PressOnSprite>().PressSound();
				}
				Camera.main.GetComponent<AudioSource>().enabled = true;
				int music = PlayerPrefs.GetInt("Music");
				if(music == 0 && GameObject.Find("Music"))
				{
					GameObject.Find ("Music").GetComponent<PressOnSprite>().PressMusic();
				}
				else if (music == 1 && GameObject.Find("UnMusic"))
				{
					GameObject.Find ("UnMusic").GetComponent<PressOnSprite>().PressMusic();
				}
				one = false;
			}
		}
	}

	/// <summary>
	/// Pushes the saved record into Control's static Record, which Control uses for the menu score
	/// and the planet unlocks.
	/// </summary>
	void LoadSave()
	{
		GameObject.Find ("Robo").GetComponent<Control>().SetRecord(PlayerPrefs.GetInt("Record"));
		planetType = PlayerPrefs.GetInt("PlanetType");
	}

	void Start()
	{
		CheckSave();
		LoadSave();
		planetType = PlayerPrefs.GetInt("PlanetType");
		// Each tag group survives only for its own planet, so a saved value outside 0 to 2
		// destroys all three groups and leaves every material unchanged.
		if(planetType != 0)
		{
			GameObject[] scenery = GameObject.FindGameObjectsWithTag("City");
			foreach (GameObject piece in scenery) {
				Destroy(piece);
			}
		}
		if(planetType != 1)
		{
			GameObject[] scenery = GameObject.FindGameObjectsWithTag("Moon");
			foreach (GameObject piece in scenery) {
				Destroy(piece);
			}
		}
		if(planetType != 2)
		{
			GameObject[] scenery = GameObject.FindGameObjectsWithTag("Mars");
			foreach (GameObject piece in scenery) {
				Destroy(piece);
			}
		}
		// Planets and Sand are indexed by planetType, so both need at least three entries, and
		// BackgroundPlanets needs indexes 0 to 2.
		if(planetType == 1)
		{
			GameObject[] scenery = GameObject.FindGameObjectsWithTag("Moon");
			foreach (GameObject piece in scenery) {
				piece.active = true;
			}
			// The Moon variant removes the Background object entirely instead of giving it a
			// material.
			Destroy(GameObject.Find("Background"));
			GetComponent<Renderer>().material = Planets[planetType];
			GameObject.Find("Plane").GetComponent<Renderer>().material = Sand[planetType];
			GameObject.Find("OnePlanet").GetComponent<Renderer>().material = BackgroundPlanets[0];
			GameObject.Find("TwoPlanet").GetComponent<Renderer>().material = BackgroundPlanets[2];
		}
		if(planetType == 2)
		{
			GameObject[] scenery = GameObject.FindGameObjectsWithTag("Mars");
			foreach (GameObject piece in scenery) {
				piece.active = true;
			}
			// Background is indexed by planetType here, so it needs an entry at index 2.
			GameObject.Find("Background").GetComponent<Renderer>().material = Background[planetType];
			GetComponent<Renderer>().material = Planets[planetType];
			GameObject.Find("Plane").GetComponent<Renderer>().material = Sand[planetType];
			GameObject.Find("OnePlanet").GetComponent<Renderer>().material = BackgroundPlanets[1];
			GameObject.Find("TwoPlanet").GetComponent<Renderer>().material = BackgroundPlanets[0];
		}
	}
}
