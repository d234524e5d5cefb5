/*
 * Runs the pause menu and its sprite buttons, and each instance picks its behaviour by its
 * GameObject name. Pressing the cogwheel freezes time, blocks robot input, shows the score and the
 * Pause panel, and saves the record. Releasing a button runs the music, sound and planet handlers,
 * and only the one that matches the name acts. Music, sound and planet choices are stored in
 * PlayerPrefs, and the toggles rename the object so the next press takes the opposite branch.
 */
using UnityEngine;

public class PressOnSprite : MonoBehaviour
{
    private Transform robo;
    private Transform menu;
    private Vector3 startPosition;

    bool one = true;

    void Start()
    {
        // The menu is found as a child of the main camera's GameGUI object, so that hierarchy must
        // exist when Start runs; the handlers rely on menu and robo.
        menu = Camera.main.transform.Find("GameGUI").Find("Menu").transform;
        robo = GameObject.Find("Robo").transform;
        startPosition = transform.position;
    }

    void OnMouseDown()
    {
        // Открытие Pause меню
        if (name == "Cogwheel" && menu.gameObject.activeInHierarchy == false)
        {
			// A time scale of zero halts time-scaled updates and physics while the menu is open;
			// Play, Resume and Restart set it back to one.
			Time.timeScale = 0f;
            robo.GetComponent<Control>().ClickBlock = true;
            // Cчет очков открытого меню
            menu.Find("CountScore").Find("Number").GetComponent<Number>().CreateNumbers(robo.GetComponent<Control>().GetRecord());
            // Открытие следующей планеты
            robo.GetComponent<Control>().OpenNewPlanet();
            // The menu is turned on before the planet refresh below, because GameObject.Find
            // returns only active objects and the planet buttons sit under the menu.
            menu.gameObject.SetActive(true);
			menu.Find("Pause").gameObject.SetActive(true);

            // Обновление текущей планеты
            // Земля
            if (PlayerPrefs.GetInt("PlanetType") == 0)
                GameObject.Find("PlanetEarth").GetComponent<PressOnSprite>().PressPlanet(false);
            // Луна
            else if (PlayerPrefs.GetInt("PlanetType") == 1)
                GameObject.Find("PlanetMoon").GetComponent<PressOnSprite>().PressPlanet(false);
            // Марс
            else if (PlayerPrefs.GetInt("PlanetType") == 2)
                GameObject.Find("PlanetMars").GetComponent<PressOnSprite>().PressPlanet(false);

            // Сохранение рекорда
            PlayerPrefs.SetInt ("Record", robo.GetComponent<Control>().GetRecord());
            // The refresh above passes false, so PressPlanet only moves the check mark to the
            // saved planet and does not reload the scene; a PlanetType outside 0 to 2 leaves the
            // marks as they are.
            PlayerPrefs.Save ();
        }
    }

    void OnMouseUp()
    {
        // All three handlers run on every release, but each tests the object's own name; on a
        // planet button PressPlanet(true) reloads the scene.
        PressMusic();
        PressSound();
        PressPlanet(true);

        // TextPlay Pressed
        if (name == "TextPlay")
        {
 			Time.timeScale = 1f;
             robo.GetComponent<Control>().ClickBlock = false;
            menu.gameObject.SetActive(false);
			menu.Find("Play").gameObject.SetActive(false);
        }
        // TextResume Pressed
        else if (name == "TextResume")
        {
            Time.timeScale = 1f;
            robo.GetComponent<Control>().ClickBlock = false;
            menu.gameObject.SetActive(false);
            menu.Find("Pause").gameObject.SetActive(false);
        }
        // TextRestart Pressed
        else if (name == "TextRestart")
        {
			Time.timeScale = 1f;
            // Time scale is a global setting, so it is set back to one before Restart to keep the
            // restarted game from staying frozen.
            robo.GetComponent<Control>().Restart();
        }
    }

    // Изменения спрайта музыки
    public void PressMusic()
    {
        // Если Музыка выключена включить
        if (name == "Music")
        {
            // The code shows sprite 1 from the music resources when the object named Music is
            // pressed and sprite 0 for UnMusic, so at least two sprites must load.
            Sprite[] spriteArray = Resources.LoadAll<Sprite>("music");
            GetComponent<SpriteRenderer>().sprite = spriteArray[1];
            // After the rename, the next release takes the other branch; the Music branch disables
            // the camera's AudioSource and stores 0.
            this.name = "UnMusic";
            Camera.main.GetComponent<AudioSource>().enabled = false;
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.Save();
        }
        // Если Музыка включена выключить
        else if (name == "UnMusic")
        {
            Sprite[] spriteArray = Resources.LoadAll<Sprite>("music");
            GetComponent<SpriteRenderer>().sprite = spriteArray[0];
            this.name = "Music";
            Camera.main.GetComponent<AudioSource>().enabled = true;
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.Save();
        }
    }

    // Изменения спрайта звука
    public void PressSound()
    {
        // Если Звук выключен включить
        if (name == "Sound")
        {
            Sprite[] spriteArray = Resources.LoadAll<Sprite>("sound");
            GetComponent<SpriteRenderer>().sprite = spriteArray[1];
            // This works like the music toggle: Control.Sound receives false here, and the stored
            // Sound value becomes 0.
            this.name = "UnSound";
            robo.GetComponent<Control>().Sound(false);
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.Save();
        }
        // Если Звук включен выключить
        else if (name == "UnSound")
        {
            Sprite[] spriteArray = Resources.LoadAll<Sprite>("sound");
            GetComponent<SpriteRenderer>().sprite = spriteArray[0];
            this.name = "Sound";
            robo.GetComponent<Control>().Sound(true);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
        }
    }

    // Выбор планеты
    public void PressPlanet(bool refrash = true)
    {
        // Выбор Земли
        if (name == "PlanetEarth")
        {
            // Only the selected planet's Check mark stays active, and PlanetType 0, 1 and 2 stand
            // for Earth, Moon and Mars, the values the cogwheel handler reads back.
            transform.Find("Check").gameObject.SetActive(true);
			menu.Find("Planets").Find("PlanetMoon").transform.Find("Check").gameObject.SetActive(false);
			menu.Find("Planets").Find("PlanetMars").transform.Find("Check").gameObject.SetActive(false);
            PlayerPrefs.SetInt("PlanetType", 0);
            PlayerPrefs.Save();

            if (refrash) 
            {
                // When refrash is true, the object named Main Camera is destroyed and the current
                // scene reloads; OnMouseDown passes false to skip this.
                Destroy(GameObject.Find("Main Camera"));
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        // Выбор Луны
        else if (name == "PlanetMoon")
        {
			transform.Find("Check").gameObject.SetActive(true);
			menu.Find("Planets").Find("PlanetMars").transform.Find("Check").gameObject.SetActive(false);
			menu.Find("Planets").Find("PlanetEarth").transform.Find("Check").gameObject.SetActive(false);
            PlayerPrefs.SetInt("PlanetType", 1);
            PlayerPrefs.Save();

            if (refrash) 
            {
                Destroy(GameObject.Find("Main Camera"));
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        // Выбор Марса
        else if (name == "PlanetMars")
        {
			transform.Find("Check").gameObject.SetActive(true);
			menu.Find("Planets").Find("PlanetMoon").transform.Find("Check").gameObject.SetActive(false);
			menu.Find("Planets").Find("PlanetEarth").transform.Find("Check").gameObject.SetActive(false);
            PlayerPrefs.SetInt("PlanetType", 2);
            PlayerPrefs.Save();

            if (refrash) 
            {
                Destroy(GameObject.Find("Main Camera"));
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }

    void Update() 
    {
    }
}
