// The host's part in place of Unity's scene and prefab files: makes the prefabs, and registers a
// builder for every scene the scripts load by name, with the objects and inspector values they use.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static JoinManager joinTemplate;
    static CloudController cloudPrefab;

    /// <summary>Makes the prefabs (while no scene is loaded, so they are assets) and the scenes.</summary>
    public static void Make()
    {
        // The block prefabs stand 10 up, so a copy dropped where they stand falls.
        SpringJoint2D spring = new GameObject("Spring").AddComponent<SpringJoint2D>();
        Resources.Add("Prefabs", MakeBlock<Metal>("Metal", 0, 10, spring).gameObject);
        Resources.Add("Prefabs", MakeBlock<Plastic>("Plastic", 0, 10, spring, Block.DraggingMechanism.Spring).gameObject);
        Resources.Add("Prefabs", MakeBlock<RustyMetal>("RustyMetal", 0, 10, spring).gameObject);
        Resources.Add("Prefabs", MakeBlock<Stone>("Stone", 0, 10, spring).gameObject);
        Resources.Add("Prefabs", MakeBlock<Wood>("Wood", 0, 10, spring).gameObject);

        GameObject join = new GameObject("JoinManager");
        join.AddComponent<LineRenderer>();
        joinTemplate = join.AddComponent<JoinManager>();

        cloudPrefab = new GameObject("Cloud").AddComponent<CloudController>();
        cloudPrefab.HappyClouds = Child(cloudPrefab.gameObject, "Happy").AddComponent<SpriteRenderer>();
        cloudPrefab.SadClouds = Child(cloudPrefab.gameObject, "Sad").AddComponent<SpriteRenderer>();
        cloudPrefab.SadClouds.color = new Color(1, 1, 1, 0);

        SceneManager.Register("Main Menu", MainMenu);
        SceneManager.Register("Intro", Intro);
        SceneManager.Register("BasicLevel", () => Level(false));
        SceneManager.Register("Prepared", () => Level(true));
        SceneManager.Register("Map", Map);
        SceneManager.Register("Swamp", () => Area<SwampUnload>("Swamp"));
        SceneManager.Register("Lake", () => Area<LakeUnload>("Lake"));
        SceneManager.Register("Forest", () => Area<ForestUnload>("Forest"));
        SceneManager.Register("Cave", () => Area<CaveUnload>("Cave"));
        SceneManager.Register("GameOver", GameOver);
        SceneManager.Register("Win", () => { });
    }

    static void MainMenu()
    {
        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        Button("New Game", menu.NewGame);
        Button("Prepared", menu.Prepared);
        Button("Quit", menu.Quit);
    }

    static void Intro()
    {
        GameObject intro = new GameObject("Intro");
        intro.AddComponent<Animator>().clipLength = 3;
        intro.AddComponent<IntroController>();
    }

    static void GameOver()
    {
        GameOverUIController controller = new GameObject("GameOverUIController").AddComponent<GameOverUIController>();
        Button("Restart", controller.Restart);
    }

    /// <summary>BasicLevel; Prepared lays one block of each kind in place of the generator.</summary>
    static void Level(bool prepared)
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        BoxCollider2D floor = Box(Place("Floor", 0, -0.5f, "floor"), 10000, 1);
        Box(Place("Ladder", -8, 2.5f, "Ladder"), 1, 5, true);

        GameObject player = Place("Player", 0, 0.5f, "Player");
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        body.mass = 0.2f;
        BoxCollider2D playerBox = Box(player, 1, 1);
        Box(player, 0.8f, 0.1f, true).offset = new Vector2(0, -0.5f);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        player.AddComponent<Movement>();
        VulnerableToAcidRain health = player.AddComponent<VulnerableToAcidRain>();
        foreach (float side in new[] { -0.6f, 0.6f })
        {
            GameObject pusher = Child(player, side < 0 ? "Left" : "Right");
            pusher.transform.localPosition = new Vector3(side, 0);
            Box(pusher, 0.2f, 0.8f, true);
            pusher.AddComponent<Push>();
        }

        new GameObject("GameManager").AddComponent<GameManager>().JoinManager = joinTemplate;
        if (prepared)
        {
            Place("SpawnAllBlocks", 8, 0).AddComponent<SpawnAllBlocks>();
        }
        else
        {
            ObjectGenerator generator = new GameObject("ObjectGenerator").AddComponent<ObjectGenerator>();
            generator.SpaceshipClearZone = Box(Place("SpaceshipClearZone", 0, 1), 6, 2, true);
            generator.player = player.transform;
            generator.StartingNumber = 30;
        }

        ParticleSystem rain = new GameObject("Rain").AddComponent<ParticleSystem>();
        rain.enableEmission = false;
        rain.gameObject.AddComponent<Rain>();
        new GameObject("RainTimer") { tag = "RainTimer" }.AddComponent<Text>();
        CloudManager clouds = Place("CloudManager", -40, 8).AddComponent<CloudManager>();
        clouds.CloudPrefab = cloudPrefab;
        clouds.killCollider = Box(Place("CloudKillBox", 60, 8), 2, 20, true);
        clouds.NumClouds = 10;
        MusicManager music = new GameObject("MusicManager").AddComponent<MusicManager>();
        music.BasicMusic = new AudioClip { name = "Basic" };
        music.RainMusic = new AudioClip { name = "Rain" };
        GameObject healthText = new GameObject("HealthText");
        healthText.AddComponent<Text>();
        healthText.AddComponent<HealthText>().healthDriver = health;

        GameObject sign = Place("MapSign", 7, 0.5f);
        Box(sign, 1, 1);
        sign.AddComponent<MapManager>().Player = playerBox;

        Satellite satellite = MakeBlock<Metal>("Satellite", -2, 0.5f, null).gameObject.AddComponent<Satellite>();
        satellite.SatelliteHeight = 3;
        satellite.Floor = floor;

        Dialogue();
        new GameObject("DialogueHolder").AddComponent<DialogueHolder>().dLines = new[]
        {
            "The ship is down.", "Build a tower and get the satellite up high.", "Acid rain is coming: watch the clock."
        };

        new GameObject("Background").AddComponent<MeshRenderer>().gameObject.AddComponent<Background>().speed = 0.02f;
        paralax parallax = new GameObject("Paralax").AddComponent<MeshRenderer>().gameObject.AddComponent<paralax>();
        parallax.tracking = player.transform;
        parallax.ratioX = 0.1f;
        parallax.ratioY = 0.5f;
        new GameObject("BackgroundRotation").AddComponent<MeshRenderer>().gameObject.AddComponent<BackgroundRotation>().speed = 0.05f;
    }

    static void Map()
    {
        foreach (string place in new[] { "Home", "Swamp", "Lake", "Forest", "Cave" })
        {
            GameObject button = new GameObject(place + " Button");
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            button.AddComponent<TravelButton>();
        }
    }

    /// <summary>An area: its unloader, dialogue box and encounters, and the trigger that starts one.</summary>
    static void Area<TUnload>(string area) where TUnload : MonoBehaviour, new()
    {
        new GameObject(area + "Unload").AddComponent<TUnload>();
        EncounterManager manager = new GameObject("EncounterManager").AddComponent<EncounterManager>();
        manager.DM = Dialogue();
        manager.encounters = new[]
        {
            Encounter(manager, 0, "Only mist and the " + area + " around you."),
            Encounter(manager, 1, "Wreckage of the ship! Blocks fall from the sky.", block: true),
            Encounter(manager, 2, "Something in the " + area + " bites you.", damage: true),
            Encounter(manager, 3, "A clean spring: you drink and feel better.", healing: true)
        };
        new GameObject("EncounterTrigger").AddComponent<EncounterTrigger>();
    }

    static EncounterObject Encounter(EncounterManager manager, int number, string text, bool block = false, bool damage = false, bool healing = false)
    {
        EncounterObject encounter = new GameObject("Encounter " + number).AddComponent<EncounterObject>();
        encounter.gameObject.SetActive(false);
        encounter.eNumber = number;
        encounter.EM = manager;
        encounter.eText = text;
        encounter.isBlockEncounter = block;
        encounter.encounterBlock = Resources.LoadAll<Wood>("Prefabs")[0].gameObject;
        encounter.isDamageEncounter = damage;
        encounter.isHealingEncounter = healing;
        return encounter;
    }

    static DialogueManager Dialogue()
    {
        DialogueManager dialogue = new GameObject("DialogueManager").AddComponent<DialogueManager>();
        dialogue.dBox = new GameObject("DialogueBox");
        dialogue.dBox.SetActive(false);
        dialogue.dText = Child(dialogue.dBox, "DialogueText").AddComponent<Text>();
        return dialogue;
    }

    /// <summary>A 1x1 block with its kind.</summary>
    static T MakeBlock<T>(string name, float x, float y, SpringJoint2D spring, Block.DraggingMechanism drag = Block.DraggingMechanism.Force) where T : Block, new()
    {
        GameObject block = Place(name, x, y, "Block");
        Box(block, 1, 1);
        Rigidbody2D body = block.AddComponent<Rigidbody2D>();
        body.drag = 2;
        body.angularDrag = 2;
        block.AddComponent<LineRenderer>();
        block.AddComponent<StandingAssitor>();
        T kind = block.AddComponent<T>();
        kind.DragMechanism = drag;
        kind.spring = spring;
        return kind;
    }

    static void Button(string name, UnityAction onClick)
    {
        new GameObject(name).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static GameObject Place(string name, float x, float y, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        return made;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static BoxCollider2D Box(GameObject owner, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}
