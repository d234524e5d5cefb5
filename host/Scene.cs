// Builds in code the objects that the scripts look up, as loading Unity's scene would; no scene
// asset is written. Blocks are 0.5 units; GUI and scenery stand out of the tower's column.
using UnityEngine;

/// <summary>
/// Build is the level builder that Engine.Load registers, and Engine.LoadLevel calls it again after
/// each Application.LoadLevel. Each restart therefore creates every object here anew, and nothing
/// carries over between loads.
/// </summary>
public static class Scene
{
    private static readonly string[] PlanetNames = { "Earth", "Moon", "Mars" };

    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        // The parent is set before localPosition because the parent setter keeps the world
        // position. Setting it afterwards would turn x, y and z into world coordinates instead of
        // offsets from the parent.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    private static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new() =>
        Make(name, parent, x, y).AddComponent<T>();

    /// <summary>A Number with the one digit child whose sorting order it copies.</summary>
    private static Number MakeNumber(Transform parent, int shown = 0)
    {
        Number number = Add<Number>("Number", parent);
        number.InputNumber = shown;
        // WithInputNumber is true only for a positive start value. For example, the Mars Count
        // gets 200 and true, while the height, lives and best numbers get 0 and false.
        number.WithInputNumber = shown > 0;
        Add<SpriteRenderer>("Digit", number.transform).sortingOrder = 5;
        return number;
    }

    /// <summary>A pressable sprite: the script, a SpriteRenderer and a Collider.</summary>
    private static GameObject Button<T>(string name, Transform parent, float x, float y) where T : Component, new()
    {
        GameObject o = Make(name, parent, x, y);
        o.AddComponent<T>();
        o.AddComponent<SpriteRenderer>();
        // Engine.Frame sends OnMouseDown only to an active object whose Collider is enabled, so
        // disabling this collider makes the button unclickable.
        o.AddComponent<Collider>();
        return o;
    }

    private static Material[] Materials(string kind)
    {
        Material[] materials = new Material[3];
        for (int i = 0; i < 3; i++)
            materials[i] = new Material { name = PlanetNames[i] + kind };
        return materials;
    }

    public static void Build()
    {
        AudioClip[] music = { new AudioClip { name = "Music1" }, new AudioClip { name = "Music2" } };
        GameObject camera = Make("Main Camera", null, 0, 3, -10);
        // Camera.main looks up the tag MainCamera, so this is the camera it returns.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = music[0];
        camera.AddComponent<GameGUI>();

        // GameGUI hangs under the camera and sits 2 units in front of it. Program.Status finds it
        // by name, which needs it active.
        Transform gui = Make("GameGUI", camera.transform, 0, 0, 2).transform;
        Transform life = Make("Life", gui, -2, 1.5f).transform;
        MakeNumber(life);
        for (int i = 1; i <= 6; i++)
            Add<SpriteRenderer>("c" + i, life, -0.5f);
        Transform height = Make("Height", gui, 1, 1.5f).transform;
        MakeNumber(height);
        Make("metr", height, 0.2f);
        Button<PressOnSprite>("Cogwheel", gui, 2, 1.5f);

        Transform menu = Make("Menu", gui).transform;
        MakeNumber(Make("CountScore", menu, 0, 1).transform);
        Button<PressOnSprite>("TextPlay", Make("Play", menu).transform, 0, 0);
        Transform pause = Make("Pause", menu).transform;
        Button<PressOnSprite>("TextResume", pause, 0, 0.3f);
        Button<PressOnSprite>("TextRestart", pause, 0, -0.3f);
        // Pause and Lose start inactive, so only the Play panel is visible and the status line
        // shows "menu Play". Transform.Find still reaches inactive panels by name.
        pause.gameObject.SetActive(false);
        Transform lose = Make("Lose", menu).transform;
        // Both panels hold an object named TextRestart. GameObject.Find returns the first active
        // one in creation order, so "click TextRestart" hits the Pause one whenever both are
        // active, and the Lose one when only Lose is.
        Button<PressOnSprite>("TextRestart", lose, 0, 0);
        lose.gameObject.SetActive(false);
        Transform planets = Make("Planets", menu, 0, -1).transform;
        for (int i = 0; i < 3; i++)
        {
            // x = i - 1 places Earth, Moon and Mars at -1, 0 and 1.
            GameObject planet = Button<PressOnSprite>("Planet" + PlanetNames[i], planets, i - 1, 0);
            Make("Check", planet.transform).SetActive(false);
            // Earth has no Count and stays clickable. Moon and Mars get counts of 100 and 200, a
            // grey tint and a disabled collider, so clicks on them do nothing.
            if (i == 0)
                continue;
            MakeNumber(Make("Count", planet.transform).transform, i * 100);
            planet.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
            planet.GetComponent<Collider>().enabled = false;
        }
        Button<PressOnSprite>("Music", menu, -1, -1.6f);
        Button<PressOnSprite>("Sound", menu, 1, -1.6f);
        Button<ShareButton>("vk", menu, -1, -2);
        Button<ShareButton>("twitter", menu, 0, -2);
        Button<ShareButton>("facebook", menu, 1, -2);

        GameObject scenery = Make("Planet", null, 0, 10, 40);
        ChangePlanet change = scenery.AddComponent<ChangePlanet>();
        change.Planets = Materials("Planet");
        change.BackgroundPlanets = Materials("Sky");
        change.Background = Materials("Background");
        change.Sand = Materials("Sand");
        // The scenery starts on Earth's materials, index 0 of each array.
        scenery.AddComponent<Renderer>().material = change.Planets[0];
        foreach (string name in new[] { "Background", "OnePlanet", "TwoPlanet" })
            Add<Renderer>(name, null, 0, 20).material = change.BackgroundPlanets[0];
        foreach (string tag in new[] { "City", "Moon", "Mars" })
            Make(tag + "Scenery", null, 10, 0, 20).tag = tag;
        Add<Rotation>("Satellite", null, -10, 15).speed = 10;
        GameObject bird = Make("Bird", null, 10, 15);
        bird.AddComponent<Animator>();
        bird.AddComponent<AnimatorSpeed>().Time = 0.5f;

        GameObject plane = Make("Plane");
        // A y scale of 0 gives the ground a physics box whose top is y = 0, the height where
        // falling blocks stop.
        plane.transform.localScale = new Vector3(50, 0, 50);
        plane.AddComponent<Collider>();
        plane.AddComponent<Renderer>().material = change.Sand[0];
        // At y 0.25 with size 0.5, the base cube spans y 0 to 0.5. Enabling its collider makes it
        // a landing surface, and it never falls because its body is kinematic.
        GameObject baseBlock = Block("BaseCube", 0, 0.25f);
        baseBlock.tag = "BlockCube";
        baseBlock.GetComponent<Collider>().enabled = true;

        // Each prefab sits at x 100 + i, clear of the tower's column. Its collider is off and its
        // body kinematic, so the physics never moves it.
        GameObject[] prefabs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // i / 2 picks the planet and i % 2 + 1 the variant. For example, i = 3 gives
            // MoonBlock2 at x 103.
            prefabs[i] = Block(PlanetNames[i / 2] + "Block" + (i % 2 + 1), 100 + i, 0);
            // Frozen rotation: a block that reaches the ground is removed (Cube.OnCollisionEnter).
            prefabs[i].GetComponent<Rigidbody>().freezeRotation = true;
        }

        // Robo comes last: ChangePlanet.Start loads the best that Control.Start shows, and the menu's
        // sprites must have started before Control.Start hides the menu after a restart.
        GameObject robo = Make("Robo", null, 0, 4);
        Control control = robo.AddComponent<Control>();
        control.Cube = prefabs;
        control.OneSound = music[0];
        control.TwoSound = music[1];
        Transform balance = Make("Balance", robo.transform).transform;
        balance.gameObject.AddComponent<Balance>().angle = 22;
        // With Robo at y 4 and no rotation, Spawn sits at world y 2.5.
        Make("Spawn", balance, 0, -1.5f);
        Transform lapa = Make("Lapa", balance, 0, -1.2f).transform;
        // Lapa gets four children, p1 to p4, each holding one Palec.
        for (int i = 1; i <= 4; i++)
            Make("Palec", Make("p" + i, lapa).transform);
    }

    /// <summary>A block: Cube script, kinematic Rigidbody, Collider off, 0.5 units.</summary>
    private static GameObject Block(string name, float x, float y)
    {
        GameObject block = Make(name, null, x, y);
        block.transform.localScale = Vector3.one * 0.5f;
        block.AddComponent<Cube>().Sound = new AudioClip { name = "Landing" };
        block.AddComponent<Rigidbody>().isKinematic = true;
        // The Rigidbody is added before the Collider is disabled, so physics skips the block.
        // Prefabs keep the collider off, and only the base cube turns it back on.
        block.AddComponent<Collider>().enabled = false;
        return block;
    }
}
