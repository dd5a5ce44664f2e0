// The host's stand-in: plays Unity's part for the game's scripts. It builds, in code, the objects
// that the scenes would hold, builds the scene that SceneManagement last asked for, runs frames and
// delivers the player's taps, read one a line from standard input:
//   ObjectName Method [argument]   sent to that object with SendMessage
//   down X Y | drag X Y | up       the pointer, then a frame
//   trigger Tool Other             the engine's trigger: Tool touches Other's collider
//   close                          the player closes the AdMob interstitial on screen
//   frame [N]                      runs N frames (1)
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main boots once, then passes each input line to Tap, which acts and runs frames; Frame builds
/// any requested scene before the engine's frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// Parentless active objects of the scene being built; Frame switches them on once and empties
    /// the list, so objects the game hides later stay hidden.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();

    public static void Main()
    {
        Boot();
        string line;
        // Runs until input ends, printing after each command the active scene and the saved coins,
        // 0 if never set.
        while ((line = Console.ReadLine()) != null)
        {
            Tap(line);
            Console.WriteLine("> scene: " + SceneManager.GetActiveScene().name + ", coins: " + PlayerPrefs.GetInt(Utility.COIN));
        }
    }

    // The boot scene: the singletons that live across scenes, the Resources, then the main menu.
    public static void Boot()
    {
        // UnityInApp's Awake, run by the first Frame, copies these prices into its products, so
        // they must be set before it.
        UnityPurchasing.catalogue[Utility.COIN_PACK_1] = "$0.99";
        UnityPurchasing.catalogue[Utility.COIN_PACK_2] = "$1.99";
        UnityPurchasing.catalogue[Utility.COIN_PACK_3] = "$2.99";
        Add<AdMob>("AdMob");
        Add<FacebookAudienceNetwork>("FacebookAudienceNetwork");
        Add<UnityInApp>("UnityInApp");
        Add<SceneManagement>("SceneManagement");
        SoundController sound = Add<SoundController>("SoundController");
        // Children of the sound object, so they survive scene loads with it.
        sound.buttonClickSource = Add<AudioSource>("ButtonClick", sound.gameObject);
        sound.backgroundMusicSource = Add<AudioSource>("BackgroundMusic", sound.gameObject);
        LevelController levels = Add<LevelController>("LevelController");
        // Twenty objectives of two empty tasks, one per level button in Menu; LevelButtonClicked's
        // one-based index runs 1 to 20.
        levels.allLevelObjective = new List<LevelObjective>();
        for (int i = 0; i < 20; i++)
        {
            levels.allLevelObjective.Add(new LevelObjective { allTask = new List<Task> { new Task(), new Task() } });
        }

        // Inactive, kept across loads and never in roots, so these prefabs never wake;
        // Resources.Load hands them out and Instantiate copies them.
        GameObject assets = new GameObject("Resources");
        assets.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(assets);
        for (int n = 1; n <= 5; n++)
        {
            // Children 0 to 4; the beard pieces under child 0's child 1 and under child 3, the short
            // hairs under child 4.
            GameObject task = Make("Task" + n, assets);
            GameObject face = Make("Face", task);
            Make("Skin", face);
            Pieces<Beard>(Make("FaceBeard", face));
            Make("Head", task);
            Make("Eyes", task);
            Pieces<Beard>(Make("Beard", task));
            Pieces<Hair>(Make("ShortHair", task));
            Resources.assets["Task" + n] = task;
        }
        // Pieces names children after the parent plus an index: Board10, Board11, Board12.
        Resources.assets["Board1"] = Pieces<Hair>(Make("Board1", assets));
        Resources.assets["Board2"] = Pieces<Hair>(Make("Board2", assets));
        // The first Frame wakes the boot singletons; the second builds the main menu, whose single
        // load removes every root not marked DontDestroyOnLoad.
        Frame();
        SceneManager.LoadScene(Utility.MAIN_MENU);
        Frame();
    }

    public static void Tap(string line)
    {
        string[] word = line.Split(' ');
        int frames = 1;
        switch (word[0])
        {
            case "frame":
                frames = word.Length > 1 ? int.Parse(word[1]) : 1;
                break;
            case "down":
            case "drag":
            case "up":
                // A bare up keeps the last position. down sets pressed and held, drag held only,
                // up released only; Engine.Frame clears pressed and released after one frame,
                // while held lasts until up.
                if (word.Length > 2) Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
                Input.pressed = word[0] == "down";
                Input.held = word[0] != "up";
                Input.released = word[0] == "up";
                break;
            case "trigger":
                // Calls OnTriggerEnter with Other's first Collider on each component of the first
                // active object named Tool that has such a method.
                GameObject.Find(word[1]).SendMessage("OnTriggerEnter", GameObject.Find(word[2]).GetComponent<Collider>());
                break;
            case "close":
                InterstitialAd.open.Close();
                break;
            default:
                int number;
                // An argument that parses as int goes boxed, else as a string, and none means no
                // arguments: LevelController LevelButtonClicked 3 calls LevelButtonClicked(3).
                // Only the third word is passed.
                GameObject.Find(word[0]).SendMessage(word[1], word.Length < 3 ? null : int.TryParse(word[2], out number) ? number : (object)word[2]);
                break;
        }
        // Every command is followed by its frames, so a scene it requests is built in the first of
        // them.
        for (int i = 0; i < frames; i++) Frame();
    }

    // Builds the scene asked for, if any, then runs one frame.
    static void Frame()
    {
        // Cleared before building, so a LoadScene made while this scene wakes or runs is built by
        // the next Frame.
        string scene = SceneManager.requested;
        if (scene != null)
        {
            SceneManager.requested = null;
            // A single load first removes unkept roots; an additive one, as for the shop over game
            // play, builds beside them.
            if (SceneManager.requestedMode == LoadSceneMode.Single) Engine.ClearScene();
            if (scene == Utility.MAIN_MENU || scene == Utility.LEVEL_SELECTION) Menu();
            if (scene == Utility.SHOP) Shop();
            if (scene == Utility.ANIMATION) Add<AnimSceneController>("AnimScene");
            // "GamePlay" is what LevelController stores in Utility.GAME_PLAY.
            if (scene == Utility.LEVEL_TASK || scene == "GamePlay") GamePlay(true);
            if (scene == Utility.FREE_MODE) FreeMode();
        }
        // Switching the roots on runs Awake and OnEnable across the new scene with all references
        // set; Engine.Frame then runs Start and Update.
        foreach (GameObject root in roots) root.SetActive(true);
        roots.Clear();
        Engine.Frame();
    }

    static void Menu()
    {
        LevelSelection selection = Add<LevelSelection>("LevelSelectionCanvas");
        for (int i = 1; i <= 20; i++)
        {
            Level level = Add<Level>(i.ToString(), selection.gameObject);
            level.lockObj = Make("Lock", level.gameObject);
            level.unlockObj = Make("Unlock", level.gameObject);
        }
        LevelForFreeMode free = Add<LevelForFreeMode>("FreeMode", selection.gameObject);
        free.lockObj = Make("Lock", free.gameObject);
        free.unlockObj = Make("Unlock", free.gameObject);
        free.LevelSelectionCanvas = selection.gameObject;
        free.freeModeCanvas = Make("FreeModeCanvas", selection.gameObject, false);
        free.notEnoughCoinPanel = Make("NotEnoughCoin", free.freeModeCanvas, false);
        Item("ShopButton", "", 0, null);
    }

    static void Shop()
    {
        ShopController shop = Add<ShopController>("ShopController");
        shop.nointerconnectionpanelGameobject = Make("NoConnectionPanel", shop.gameObject, false);
        Item("WatchVideo", "WatchVideo", 100, shop.gameObject);
        string[] packs = { Utility.COIN_PACK_1, Utility.COIN_PACK_2, Utility.COIN_PACK_3 };
        int[] coins = { 200, 500, 1000 };
        for (int i = 0; i < 3; i++)
        {
            ShopItem pack = Item("Pack" + (i + 1), packs[i], coins[i], shop.gameObject);
            pack.currencyText = Add<Text>("Price", pack.gameObject);
        }
    }

    // A level's game play; in free mode the tool buttons wait for the task to turn them on.
    static GameManager GamePlay(bool level)
    {
        GameManager game = Add<GameManager>("GameManager");
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<RotateFace>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        game.cameraPosition = Make("CameraPosition", camera);
        // Inactive and kept out of roots, PopUps stays hidden until ShowBuyPopUp turns it on.
        game.popUpParent = Make("PopUps", null, false).transform;
        game.doneButton = Add<Button>("Done");
        game.doneButton.interactable = false;
        Add<Collider>("Stubble").gameObject.tag = Tags.Beard;
        Add<Collider>("Divider").gameObject.tag = Tags.devider;
        Item("ShopButton", "", 0, null);
        // The buy pop-ups wait here inactive; ShowBuyPopUp clones them active under PopUps.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        game.allTools = new List<Tools>();
        game.allUiTools = new List<Button>();
        game.buyPopUps = new List<GameObject>();
        // One pass per Utility.Tool value in order, so the three lists share indices.
        foreach (Utility.Tool tool in Enum.GetValues(typeof(Utility.Tool)))
        {
            Tools tools = Add<Tools>(tool + "Tool", game.cameraPosition);
            tools.defaultPos = new Vector3(0, -1, 1);
            // The tool stays unwoken until SelectTool, since activation only reaches children
            // whose own flag is set.
            tools.gameObject.SetActive(false);
            game.allTools.Add(tools);
            // Added to roots only for a level; in free mode the button is neither active nor in
            // roots, so it stays unwoken.
            ToolDetails button = Add<ToolDetails>(tool.ToString(), null, level);
            button.toolName = tool;
            button.lockObj = Make("Lock", button.gameObject);
            game.allUiTools.Add(button.gameObject.AddComponent<Button>());
            ShopItem popUp = Item("BuyPopUp", tool.ToString(), 100, prefabs);
            popUp.buyUsingCoin = true;
            popUp.notEnoughCoinPanel = Make("NotEnoughCoin", popUp.gameObject);
            game.buyPopUps.Add(popUp.gameObject);
        }
        if (level)
        {
            TutorialController tutorial = Add<TutorialController>("Tutorial");
            tutorial.stepHints = Enumerable.Range(0, 6).Select(i => Make("Hint" + i, tutorial.gameObject, i == 0)).ToList();
        }
        return game;
    }

    static void FreeMode()
    {
        GameManager game = GamePlay(false);
        FreeBarberModeController free = Add<FreeBarberModeController>("FreeBarberMode");
        free.BeardCutLoad = "Task1";
        free.beardCutWidRazor = "Task2";
        free.beardCutWidScissor = "Task3";
        free.hairCut = "Task4";
        free.hairCutScissor = "Task5";
        free.pathForTask1 = "Board1";
        free.pathForTask2 = "Board2";
        free.alluiButtons = game.allUiTools.Select(b => b.gameObject).ToList();
        // Buttons 6 to 8, the seventh to ninth tools; fewer than nine tools makes GetRange throw.
        free.uibuttonsForhairToolController = free.alluiButtons.GetRange(6, 3);
        free.viewport = Add<ScrollController>("Viewport").gameObject;
        free.Camera = game.cameraPosition.transform.parent.gameObject;
    }

    static ShopItem Item(string name, string itemName, int coins, GameObject parent)
    {
        ShopItem item = Add<ShopItem>(name, parent);
        item.itemName = itemName;
        item.coinAmount = coins;
        item.coinText = Add<Text>("Coins", item.gameObject);
        return item;
    }

    static GameObject Pieces<T>(GameObject parent) where T : Component, new()
    {
        for (int i = 0; i < 3; i++) Add<T>(parent.name + i, parent);
        return parent;
    }

    // A new object stays inactive, as if being loaded, until the scene is built.
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Inactive first, so AddComponent does not wake a component before its fields are set.
        go.SetActive(false);
        if (parent == null)
        {
            if (active) roots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent.transform);
            // The child's own flag is set, but it wakes only once every ancestor is active.
            go.SetActive(active);
        }
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }
}
