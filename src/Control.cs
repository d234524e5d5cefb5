/*
 * Runs the tower game on the robot: it lifts, spawns a block, lowers, and on click drops the
 * block, then rises with the camera as the tower grows. Cube collisions call Recount, which finds
 * the tallest cube, settles or destroys fallen cubes, updates the height and lives displays, and
 * ends the game after six lost blocks. Update runs the movement state through moveRobo, startMove
 * and factorMoveRobo. Record and isStart are static, so they outlive the scene reload done by
 * Restart. Pausing, losing and the Escape menu all stop time and set ClickBlock to block drops.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	/// <summary>
	/// Static so the best height and the "first session" flag survive the scene reload in Restart.
	/// </summary>
	private static int Record;
	private static bool isStart = true;

	public GameObject[] Cube;
	public AudioClip OneSound;
	public AudioClip TwoSound;
	
	private Vector3 oldCameraPosition;
	private Vector3 oldRoboPosition;
	private Vector3 startCameraPosition;
	private Vector3 startRoboPosition;
	/// <summary>
	/// Tallest cube found by Recount; it drives the height score and the decision to raise the
	/// robot.
	/// </summary>
	private GameObject hightCube;
	private float speedUp = 1.5f; // скорость поднятия
	private float speedReload = 4;
	private float heightUp = 0.5f; // высота поднятия
	/// <summary>
	/// Highest top reached so far in world units, stored as the cube's y plus 0.25.
	/// </summary>
	private float maxHeight;
	private int maxFallCubes = 6;
	private bool startMove;
	private bool moveRobo;
	private float moveUp;
	private float moveUpRobo;
	/// <summary>
	/// Offset of the reload trip: up 2 units to spawn a block, then zero to return to
	/// oldRoboPosition.
	/// </summary>
	private Vector3 factorMoveRobo = Vector3.up*2;
	private int oldCountBlock;
	private int currentFallCubes;
	private int countNembersInMetr;
	private bool sound = true;
	private float time;
	private int selectBlock;
	public bool ClickBlock;
	private Transform gameGUI;
	private Transform lifeGUI;
	private Transform heightGUI;
	private float oneMetr = 4;
	private Transform menu;

	public bool GetIsStart()
	{
		return isStart;
	}

	public bool GetSound()
	{
		return sound;
	}

	public void Sound(bool s)
	{
		sound = s;
	}
	
	private Transform thisTransform;

	public void SetRecord(int r)
	{
		Record = r;
	}

	public int GetRecord()
	{
		return Record;
	}

	/// <summary>
	/// Clearing isStart makes the reloaded scene's Start hide the menu and unpause at once.
	/// </summary>
	public void Restart ()
	{
		isStart = false;
		Destroy(GameObject.Find("Main Camera"));
		Application.LoadLevel(Application.loadedLevel);
		Recount ();
	}

	public void SubLife()
	{
		currentFallCubes ++;
	}

	/// <summary>
	/// Called by cubes on collision to recompute the tower state and the displays.
	/// </summary>
	public void Recount()
	{
		GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
		// A single cube seeds hightCube; after that, only taller cubes replace it.
		if (cubes.Length == 1)
		{
			hightCube = cubes[0];
		}
		foreach (GameObject cube in cubes)
		{
			if (hightCube)
			{
				if (cube.transform.position.y > hightCube.transform.position.y)
				{
					hightCube = cube;
				}
			}
			// Cubes more than 7 units below the robot get frozen rotation, and a frozen cube later
			// hitting the Plane is destroyed by Cube.
			if (cube.transform.position.y < thisTransform.position.y - 7)
			{
				cube.GetComponent<Rigidbody>().freezeRotation = true;
				// If any Euler axis is within 15 degrees of 0 or 360 the cube is left alone;
				// otherwise it is made kinematic and snapped upright.
				if (cube.transform.rotation.eulerAngles.z < 15 || cube.transform.rotation.eulerAngles.z > 345 
				    || cube.transform.rotation.eulerAngles.y < 15 || cube.transform.rotation.eulerAngles.y > 345 
				    || cube.transform.rotation.eulerAngles.x < 15 || cube.transform.rotation.eulerAngles.x > 345)
				{
				}
				else
				{
					cube.GetComponent<Rigidbody>().isKinematic = true;
					cube.transform.rotation = Quaternion.Euler(Vector3.zero);
				}
			}
			if (cube.transform.position.y < GameObject.Find("Plane").transform.position.y)
			{
				Destroy(cube);
			}
		}
		// Регистрация высоты башни
		if (hightCube)
		{
			if (maxHeight < hightCube.transform.position.y)
			{
				maxHeight = hightCube.transform.position.y + 0.25f;
			}
		}
		// Регистрация смещения блоков
		if (hightCube && Vector3.Distance(hightCube.transform.position, oldRoboPosition) < 3)
		{
			// The Plane follows 13 units below the camera, clamped at 0, and startMove makes
			// Update raise the robot and camera by heightUp.
			float height = Camera.main.transform.position.y - 13;
			if (height < 0) height = 0;
			GameObject.Find("Plane").transform.position = new Vector3(GameObject.Find("Plane").transform.position.x, height, GameObject.Find("Plane").transform.position.z);
			startMove = true;
		}
		time = 0;
		// Отображение данных на экран
		int heightInMetres = Mathf.RoundToInt(maxHeight/(0.5f/oneMetr));
		heightGUI.Find("Number").GetComponent<Number>().CreateNumbers(heightInMetres);
		lifeGUI.Find("Number").GetComponent<Number>().CreateNumbers(maxFallCubes - currentFallCubes);
		// Log10 gives the digit count minus one; going from 9 to 10 changes it from 0 to 1 and
		// moves the "metr" label 0.1 right.
		if (countNembersInMetr != (int)Mathf.Log10(heightInMetres))
		{
			heightGUI.Find("metr").transform.localPosition += Vector3.right * 0.1f;
			countNembersInMetr = (int)Mathf.Log10(heightInMetres);
		}
		// Проигрыш
		if (currentFallCubes >= maxFallCubes)
		{
			Camera.main.GetComponent<GameGUI>().AdShow();
			Time.timeScale = 0;
			ClickBlock = true;
			menu.Find("CountScore").Find("Number").GetComponent<Number>().CreateNumbers(GetRecord());
			OpenNewPlanet();
			menu.gameObject.SetActive(true);
			menu.Find("Lose").gameObject.SetActive(true);
			PlayerPrefs.SetInt("Record", GetRecord());
			PlayerPrefs.Save();
		}
		// Record is written to PlayerPrefs here, but Save is called only in the pause and lose
		// paths.
		if (Record < heightInMetres)
		{
			Record = heightInMetres;
			PlayerPrefs.SetInt("Record", Record);
		}
	}

	/// <summary>
	/// Unlocks the Moon and Mars buttons once Record reaches the threshold shown in each button's
	/// Count number: white tint, enabled collider, hidden count.
	/// </summary>
	public void OpenNewPlanet()
	{
		Transform Moon = menu.Find("Planets").Find("PlanetMoon");
		Transform Mars = menu.Find("Planets").Find("PlanetMars");
		int countMoon = Moon.Find("Count").Find("Number").GetComponent<Number>().InputNumber;
		int countMars = Mars.Find("Count").Find("Number").GetComponent<Number>().InputNumber;
		if(Record >= countMoon)
		{
			Moon.GetComponent<SpriteRenderer>().color = Color.white;
			Moon.GetComponent<Collider>().enabled= true;
			Moon.Find("Count").gameObject.SetActive(false);
		}
		if(Record >= countMars)
		{
			Mars.GetComponent<SpriteRenderer>().color = Color.white;
			Mars.GetComponent<Collider>().enabled= true;
			Mars.Find("Count").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The game starts paused at 40 fps with vSync off, and it unpauses only after a Restart.
	/// </summary>
	void Start()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 40;
		Time.timeScale = 0;
		thisTransform = gameObject.transform;
		gameGUI = GameObject.Find ("GameGUI").transform;
		lifeGUI = gameGUI.Find ("Life");
		heightGUI = gameGUI.Find ("Height");
		// Must run after lifeGUI is found, because it toggles the block icons under it.
		SelectTypeBlock();
		heightGUI.Find("Number").GetComponent<Number>().CreateNumbers((int)(maxHeight/0.5f));
		lifeGUI.Find("Number").GetComponent<Number>().CreateNumbers(maxFallCubes);
		AnimationLapa(true);
		// Starting in the reload cycle makes the robot spawn its first block straight away.
		moveRobo = true;
		oldCameraPosition = Camera.main.transform.position;
		oldRoboPosition = thisTransform.position;
		menu = GameObject.Find("Menu").transform;
		menu.Find("CountScore").Find("Number").GetComponent<Number>().CreateNumbers(Record);
		OpenNewPlanet();
		if (!isStart)
		{
			ClickBlock = false;
			menu.Find("Play").gameObject.SetActive(false);
			menu.gameObject.SetActive(false);
			Time.timeScale = 1;
		}
	}

	void Update()
	{
		// Dropping only works while the robot is idle; releasing the held cube to physics starts
		// the next reload cycle.
		if(Input.GetKeyDown(KeyCode.Mouse0) && !moveRobo && !ClickBlock)
		{
			Transform cube = thisTransform.Find("Balance").Find("Cube");
			cube.GetComponent<Collider>().enabled = true;
			cube.GetComponent<Rigidbody>().isKinematic = false;
			cube.parent = null;
			moveRobo = true;
		}
		// Escape quits while the menu is open; otherwise it pauses, shows the Pause menu, syncs
		// the planet button and saves the record.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (menu.gameObject.activeInHierarchy)
			{
				Application.Quit();
			}
			else
			{
				Time.timeScale = 0;
				ClickBlock = true;
				menu.Find("CountScore").Find("Number").GetComponent<Number>().CreateNumbers(GetRecord());
				OpenNewPlanet();
				menu.gameObject.SetActive(true);
				menu.Find("Pause").gameObject.SetActive(true);
				int planetType = PlayerPrefs.GetInt("PlanetType");
				if(planetType == 0)
				{
					GameObject.Find ("PlanetEarth").GetComponent<PressOnSprite>().PressPlanet(false);
				}
				else if(planetType == 1)
				{
					GameObject.Find ("PlanetMoon").GetComponent<PressOnSprite>().PressPlanet(false);
				}
				else if(planetType == 2)
				{
					GameObject.Find ("PlanetMars").GetComponent<PressOnSprite>().PressPlanet(false);
				}
				PlayerPrefs.SetInt("Record", GetRecord());
				PlayerPrefs.Save();
			}
		}
		// Rise only happens when the robot is idle; the baseline positions update once both robot
		// and camera reach the target.
		if(!moveRobo && startMove)
		{
				Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, oldCameraPosition + Vector3.up * heightUp, Time.deltaTime*speedUp);
				thisTransform.position = Vector3.MoveTowards(thisTransform.position, oldRoboPosition + Vector3.up * heightUp, Time.deltaTime*speedUp);
			if(oldRoboPosition + Vector3.up * heightUp == thisTransform.position && oldCameraPosition + Vector3.up * heightUp == Camera.main.transform.position)
			{
				oldCameraPosition = Camera.main.transform.position;
				oldRoboPosition = thisTransform.position;
				startMove = false;
			}
			// Checking the volume makes the TwoSound switch happen once after the camera passes y
			// 39.
			if(Camera.main.transform.position.y > 39&& Camera.main.GetComponent<AudioSource>().volume != 0.2f)
			{
				Camera.main.GetComponent<AudioSource>().volume = 0.2f;
				Camera.main.GetComponent<AudioSource>().clip = TwoSound;
				Camera.main.GetComponent<AudioSource>().Play();
			}
		}
		// Moves to oldRoboPosition plus factorMoveRobo, spawns a block at the top, sets the offset
		// to zero to go back down, then resets and goes idle.
		if(moveRobo)
		{
			if(oldRoboPosition + factorMoveRobo != thisTransform.position)
			{
				if(factorMoveRobo == Vector3.up*2)
				{
					AnimationLapa(true);
					thisTransform.position = Vector3.MoveTowards(thisTransform.position, oldRoboPosition + factorMoveRobo, Time.deltaTime*speedReload);
				}
				else
				{
					thisTransform.position = Vector3.MoveTowards(thisTransform.position, oldRoboPosition, Time.deltaTime*speedReload);
				}
			}
			else if (factorMoveRobo == Vector3.up*2)
			{
				Transform Spawn = thisTransform.Find("Balance").Find("Spawn");
				// The block is parented under Balance and named "Cube" so the click handler can
				// find it.
				GameObject block = Instantiate(Cube[selectBlock], Spawn.position, Spawn.rotation) as GameObject;
				block.transform.parent = Spawn.parent;
				block.name = "Cube";
				factorMoveRobo = Vector3.zero;
				AnimationLapa(false);
			}
			else 
			{
				// Back at the baseline: the offset is restored for the next trip and moveRobo is
				// cleared, which allows the next click.
				factorMoveRobo = Vector3.up*2;
				moveRobo = false;
				AnimationLapa(false);
			}
		}
	}

	/// <summary>
	/// Each call slerps all four fingers 5×deltaTime of the way toward 30° on z, so calling it
	/// every frame closes the paw; false snaps them open.
	/// </summary>
	void AnimationLapa(bool show)
	{
		Transform Lapa = thisTransform.Find("Balance").Find("Lapa");
		if (show)
		{
			for(int i =0; i< 4; i++)
			{
				Lapa.Find("p"+(i+1).ToString()).Find("Palec").localRotation =
					Quaternion.Slerp(Lapa.Find("p"+(i+1).ToString()).Find("Palec").localRotation, Quaternion.Euler(0,0,30), Time.deltaTime*5);
			}
		}
		else
		{
			for(int i =0; i< 4; i++)
			{
				Lapa.Find("p"+(i+1).ToString()).Find("Palec").localRotation = Quaternion.identity;
			}
		}
	}

	private void SelectTypeBlock()
	{
		int planetType = PlayerPrefs.GetInt ("PlanetType");
		// Each planet owns two prefabs, so Mars (2) picks 4 or 5; Cube needs six entries and
		// lifeGUI needs icons c1 to c6.
		selectBlock = planetType * 2 + Random.Range(0, 2);
		for(int i = 0; i< 6; i++)
		{
			if(i != selectBlock)
			{
				lifeGUI.Find("c" + (i + 1).ToString()).gameObject.SetActive(false);
			}
			else
			{
				lifeGUI.Find("c" + (i + 1).ToString()).gameObject.SetActive(true);
			}
		}
	}
}
