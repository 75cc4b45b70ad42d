// Does Unity's part for src/: the build settings with the objects each scene holds, frames, and a
// player's clicks (calls of the methods that the buttons name), printing the state after each step.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Each scene's builder reassigns its field on every load, so after a scene is loaded again the
    /// field holds the new instance.
    /// </summary>
    static weaponspawner shop;
    static restart level;
    static restart1 timedLevel;
    static TextTyper typer;
    static restartscript levelButtons;
    static FireDetectionRun boar;
    static CompanionAI companion;

    /// <summary>
    /// The GameObject constructor adds the object to the current scene's list. y is always 0, and z
    /// takes the last number.
    /// </summary>
    static GameObject Add(string name, string tag = "Untagged", float x = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, 0, z);
        return gameObject;
    }

    /// <summary>
    /// The frame loop gives inactive panels no Start or Update, and Shown lists a panel only while
    /// it is active.
    /// </summary>
    static GameObject Panel(string name, bool active = false)
    {
        GameObject panel = Add(name);
        panel.SetActive(active);
        return panel;
    }

    static Text Label(string name, string text = "")
    {
        Text label = Add(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // An animal with its agent and, on a child model, its animation.
    static T Animal<T>(string name, float x) where T : Component, new()
    {
        GameObject animal = Add(name, "Untagged", x);
        animal.AddComponent<NavMeshAgent>();
        // As a child, the model is found by GetComponentInChildren, which checks the animal first
        // and then its children.
        Add(name + " model").AddComponent<Animation>().transform.SetParent(animal.transform);
        return animal.AddComponent<T>();
    }

    static void Menu()
    {
        Add("MainMenu").AddComponent<MainMenu>();
        shop = Add("Shop").AddComponent<weaponspawner>();
        // The arrays line up by index: the Rifle at price 0 starts with _lock true, and the
        // Shotgun at 100 and the Sniper at 250 start with false.
        shop._lock = new[] { true, false, false };
        shop.prices = new[] { 0, 100, 250 };
        shop.names = new[] { "Rifle", "Shotgun", "Sniper" };
        shop.selectableRims = new[] { Add("Rifle model"), Add("Shotgun model"), Add("Sniper model") };
        shop.price = Label("Price");
        shop.cash = Label("Cash");
        shop.name = Label("Name");
        shop.right = Add("Right");
        shop.left = Add("Left");
        shop.select = Add("Select");
        shop.buy = Add("Buy");
        shop.popup = Panel("Not enough cash");
    }

    static void LevelSelect()
    {
        Add("Locks").AddComponent<LockLevel>();
        levelButtons = Add("Level buttons").AddComponent<restartscript>();
    }

    static void TargetsLevel()
    {
        level = Add("Status", "status").AddComponent<restart>();
        level.TargetCounter = 2;
        level.firesound = Add("Fire sound").AddComponent<AudioSource>();
        level.bgmusic = Add("Music").AddComponent<AudioSource>();
        level.bgmusic.Play();
        level.TargetsText = Label("Targets text");
        level.MainGui = Panel("MainGui", true);
        level.PausePanel = Panel("PausePanel");
        level.LostPanel = Panel("LostPanel");
        level.WinPanel = Panel("WinPanel");
        level.Loading = Panel("Loading", true);
        Add("Target 1", "Targets", 30, 30);
        Add("Target 2", "Targets", -30, 30);
        Add("Hiding place", "hiddenpoint", 60, 60);
        Animal<FireDetection>("Deer", 20);
        Add("Player", "Player");
        Animal<FireDetectandAttack>("Bear", 40);
        Add("Poacher", "human", 100, 100);
        companion = Animal<CompanionAI>("Dog", -40);
        companion.gameObject.AddComponent<Animator>();
        // FindGameObjectWithTag returns the first active match, so the Player added above must
        // already exist.
        companion.Player = GameObject.FindGameObjectWithTag("Player").transform;
        spawnweapon spawn = Add("Weapon point", "Untagged", 0, 1).AddComponent<spawnweapon>();
        // The weapon prefabs, kept away from the play area.
        spawn.weaponslist = new[] { Add("Rifle", "Weapon", 0, -999), Add("Shotgun", "Weapon", 0, -999), Add("Sniper", "Weapon", 0, -999) };
        typer = Label("Intro", "Shoot both targets").gameObject.AddComponent<TextTyper>();
        typer.letterPause = 0.0005f;
    }

    static void TimedLevel()
    {
        // Unlike the targets level, the music is not started here; the counter is 3, with 10
        // seconds.
        timedLevel = Add("Status", "status").AddComponent<restart1>();
        timedLevel.TargetCounter = 3;
        timedLevel.timeLeft = 10;
        timedLevel.firesound = Add("Fire sound").AddComponent<AudioSource>();
        timedLevel.bgmusic = Add("Music").AddComponent<AudioSource>();
        timedLevel.TargetsText = Label("Targets text");
        timedLevel.TimerText = Label("Timer text");
        timedLevel.MainGui = Panel("MainGui", true);
        timedLevel.PausePanel = Panel("PausePanel");
        timedLevel.LostPanel = Panel("LostPanel");
        timedLevel.WinPanel = Panel("WinPanel");
        timedLevel.Loading = Panel("Loading", true);
        Add("Den", "hiddenpoint", 0, 20);
        boar = Animal<FireDetectionRun>("Boar", 0);
    }

    static void Frames(float seconds)
    {
        // Counts steps of 0.02 s, so 0.04 gives 2 frames and 3.04 gives 152. Time advances by the
        // step times timeScale, so at 0 the frames still run but Invokes and waits stand still.
        for (int i = 0; i < Math.Round(seconds / Engine.Step); i++)
            Engine.Frame();
    }

    static string Shown(params GameObject[] panels)
    {
        return string.Join(",", Array.ConvertAll(Array.FindAll(panels, p => p.activeSelf), p => p.name));
    }

    static void Show(string step)
    {
        // Missing keys read as 0 or an empty string. By the win tests, a win of Level1.5 sets
        // Level1:6, so Level1:2 turns 1 once Level1.1 is won.
        string state = "[" + step + "] scene " + Application.loadedLevel + " " + Application.loadedLevelName
            + " | cash " + PlayerPrefs.GetInt("cash") + ", gun " + PlayerPrefs.GetInt("gun")
            + ", Level1:2 " + PlayerPrefs.GetInt("Level1:2") + ", PlayLevel " + PlayerPrefs.GetString("PlayLevel")
            + ", timeScale " + Time.timeScale + " | ";
        // Indexes follow the AddScene order: 0 Menu, 2 Level1.1, 3 Level1.2. LevelSelect (1)
        // prints only the common part, and a destroyed boar tests false and prints gone.
        if (Application.loadedLevel == 0)
            state += shop.name.text + ", price " + shop.price.text + ", cash " + shop.cash.text + ", shown " + Shown(shop.buy, shop.select, shop.popup);
        else if (Application.loadedLevel == 2)
            state += level.TargetsText.text + ", intro '" + typer.GetComponent<Text>().text + "', companion walking "
                + companion.animator.GetBool("walking") + ", fire sound " + level.firesound.isPlaying + ", music " + level.bgmusic.isPlaying
                + ", shown " + Shown(level.MainGui, level.PausePanel, level.LostPanel, level.WinPanel, level.Loading);
        else if (Application.loadedLevel == 3)
            state += "Targets " + timedLevel.TargetsText.text + ", timer " + timedLevel.TimerText.text + ", boar " + (boar ? "running" : "gone")
                + ", shown " + Shown(timedLevel.MainGui, timedLevel.PausePanel, timedLevel.LostPanel, timedLevel.WinPanel, timedLevel.Loading);
        Console.WriteLine(state);
    }

    static void SpawnedWeapon()
    {
        GameObject[] weapons = GameObject.FindGameObjectsWithTag("Weapon");
        // Objects keep creation order and clones are appended, so the last match is the newest
        // spawn; with none spawned it is the Sniper prefab at z -999.
        GameObject spawned = weapons[weapons.Length - 1];
        Console.WriteLine("spawnweapon placed " + spawned.name + " at z " + spawned.transform.position.z);
    }

    static void Main()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("LevelSelect", LevelSelect);
        Engine.AddScene("Level1.1", TargetsLevel);
        Engine.AddScene("Level1.2", TimedLevel);
        // The load only marks the scene as pending. It is built at the end of the first frame and
        // its components start in the second, hence two frames before each Show.
        Application.LoadLevel(0);
        Frames(0.04f);
        Show("shop opened (a first run: no saved unlocks yet)");
        shop.nextVehicle(1);
        Show("next weapon");
        shop.PrevVehicle(1);
        shop.PrevVehicle(1);
        Show("back twice: wraps to the last");
        shop.nextVehicle(1);
        shop.nextVehicle(1);
        shop.BuyCar();
        Show("buy the Shotgun with no cash");
        shop.PrevVehicle(1);
        shop.MenuSelectedCar();
        Frames(0.04f);
        Show("Rifle selected");
        // The level-select screen, not in src/, stores the chosen level before loading it.
        PlayerPrefs.SetString("PlayLevel", "1.1");
        // levelButtons is set only when LevelSelect builds, so this call relies on the selection
        // above having loaded that scene.
        levelButtons.selectlevel(2);
        Frames(0.04f);
        SpawnedWeapon();
        Show("Level1.1 started");
        while (typer.GetComponent<Text>().text != "Shoot both targets")
            Engine.Frame();
        Show("intro typed");
        typer.Release();
        // The player's weapon, not in src/, removes the targets it hits.
        foreach (GameObject target in GameObject.FindGameObjectsWithTag("Targets"))
        {
            // Destroy only marks the object, which leaves the scene at the end of the next frame.
            // The array was taken before the loop, so the later targets stay in it.
            UnityEngine.Object.Destroy(target);
            Frames(0.04f);
            Show("target shot");
        }
        // 152 frames; LevelTests puts the win between 2.9 and 3.1 seconds after the last target
        // goes.
        Frames(3.04f);
        Show("3 seconds later: won");
        level.next();
        Frames(5.04f);
        Show("next, 5 seconds later");
        // Three seconds here and seven below make the 10 seconds of timeLeft, and nothing in this
        // run raises Boar.
        Frames(3);
        Show("3 seconds in");
        Frames(7);
        Show("10 seconds in");
        timedLevel.OnHome();
        // 352 frames, past the seven-second wait that LevelTests asserts before a timed level
        // restarts.
        Frames(7.04f);
        Show("home");
        // The menu was rebuilt, so shop is a new weaponspawner. The Shotgun's price of 100 equals
        // the cash that a win pays in LevelTests.
        shop.nextVehicle(1);
        shop.BuyCar();
        Show("buy the Shotgun with the cash won");
        shop.MenuSelectedCar();
        Frames(0.04f);
        levelButtons.selectlevel(2);
        Frames(0.04f);
        SpawnedWeapon();
    }
}
