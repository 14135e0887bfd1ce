/*
 * Drives the game's scripts from the console through the Engine class. RegisterScenes gives each
 * of four scene names a builder that creates its objects and fills in the scripts' fields.
 * LoadScene only takes effect inside the next Frame. Each input line becomes a command followed by
 * one or more 0.02-second frames, and Report then prints only what changed since its last call,
 * using the texts and menus tables as its memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The start: plays the engine's part over the stand-in. It builds the scenes' objects, loads "Title",
/// then runs frames as standard input commands: click NAME, key KEYCODE, hold KEYCODE SECONDS, wait SECONDS.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame advances time by this much, so Wait turns seconds into frames by dividing: "wait
    /// 1" runs 50 frames.
    /// </summary>
    const float frameTime = 0.02f;
    static string scene;
    /// <summary>
    /// Last printed text of each Text; one never seen counts as empty, so a Text that starts empty
    /// is not printed.
    /// </summary>
    static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();
    /// <summary>
    /// Last active state of every object, not only menus; an unseen object counts as hidden, so a
    /// menu active at the first report prints as shown.
    /// </summary>
    static readonly Dictionary<GameObject, bool> menus = new Dictionary<GameObject, bool>();

    public static void Main()
    {
        // Reset also clears the scene table, so it must come before RegisterScenes.
        Engine.Reset();
        RegisterScenes();
        // This only names the next scene; the Title objects are built at the end of the following
        // step.
        SceneManager.LoadScene("Title");
        Frame();
        Report();
        string line;
        // Stops at the end of input, or as soon as a script has called Application.Quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            if (words[0] == "click")
            {
                // The rest of the line is joined back into one name, so "click Item Button" looks
                // for that object. Find takes the first active object with that name. An unknown
                // name, or an object with no Button, does nothing, though a frame still runs.
                GameObject.Find(string.Join(" ", words.Skip(1)))?.GetComponent<Button>()?.onClick.Invoke();
                Frame();
            }
            else if (words[0] == "key")
            {
                // A name outside KeyCode makes Enum.Parse throw; Press makes the key down for the
                // next frame only.
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                Frame();
            }
            else if (words[0] == "hold")
            {
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                // The key is down on the first frame and held on every frame of the wait;
                // releasing it afterwards leaves it up for later commands.
                Engine.Hold(key);
                Wait(words[2]);
                Engine.Release(key);
            }
            else if (words[0] == "wait")
            {
                Wait(words[1]);
            }
            // Runs after every line, even one whose command is not recognised.
            Report();
        }
    }

    static void Wait(string seconds)
    {
        // Rounds to whole frames: "0.5" gives 25, while "0.01" gives 0.5, which Math.Round takes
        // to 0 (half to even), so no frame runs. The invariant culture reads "0.5" the same under
        // any locale.
        for (int i = (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) / frameTime); i > 0 && !Engine.QuitRequested; i--)
            Frame();
    }

    static void Frame()
    {
        Engine.Step(frameTime);
        if (Engine.SceneName != scene)
        {
            // One more frame starts the new scene's scripts before the next command.
            Console.WriteLine("scene: " + (scene = Engine.SceneName));
            // This step also advances time and runs Update, so a scene change costs two frames.
            Engine.Step(frameTime);
        }
    }

    /// <summary>Prints the Texts that changed, the menus shown or hidden, and where the player stands.</summary>
    static void Report()
    {
        // Objects come in creation order and include inactive ones, so lines print in that order.
        foreach (GameObject go in Engine.Objects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.text != (texts.TryGetValue(text, out string old) ? old : ""))
                Console.WriteLine(go.name + ": " + text.text);
            if (text != null)
                texts[text] = text.text;
            // Only names ending in "Menu" are reported, such as "Pause Menu" or "Loading Menu";
            // activeInHierarchy makes a menu under a hidden parent count as hidden.
            if (go.name.EndsWith("Menu") && go.activeInHierarchy != (menus.TryGetValue(go, out bool shown) && shown))
                Console.WriteLine((go.activeInHierarchy ? "shown: " : "hidden: ") + go.name);
            menus[go] = go.activeInHierarchy;
        }
        // Find skips inactive objects, so no position prints while the player is hidden or absent.
        GameObject player = GameObject.Find("Player");
        if (player != null)
            Console.WriteLine("player at " + player.transform.position);
        if (Engine.QuitRequested)
            Console.WriteLine("quit");
    }

    /// <summary>
    /// A name that is not registered still changes the scene but builds nothing.
    /// </summary>
    public static void RegisterScenes()
    {
        Engine.Register("Title", BuildTitle);
        Engine.Register("Backstory", BuildBackstory);
        Engine.Register("Final Credits", BuildCredits);
        Engine.Register("Garnono", BuildGarnono);
    }

    public static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// The RectTransform makes this a UI object. SetParent with false keeps its local position at
    /// zero under the parent, and a null parent leaves it at the root.
    /// </summary>
    public static T UI<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform), typeof(T));
        go.transform.SetParent(parent?.transform, false);
        return go.GetComponent<T>();
    }

    public static GameObject Player(Vector3 position)
    {
        // ThirdPersonUserControl requires a ThirdPersonCharacter, which AddComponent adds first.
        GameObject player = Make("Player", position, typeof(Rigidbody), typeof(Collider), typeof(ThirdPersonUserControl));
        player.tag = "Player";
        player.GetComponent<Collider>().size = new Vector3(1, 2, 1);
        return player;
    }

    public static GameObject Ground()
    {
        // A box one unit thick centred half a unit down, so its top is at y = 0; the player placed
        // at y = 1 with half-height 1 starts with its feet on it.
        GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0), typeof(Collider));
        ground.GetComponent<Collider>().size = new Vector3(200, 1, 200);
        return ground;
    }

    /// <summary>
    /// Takes the menu to return to, so the title scene and the Garnono scene each build their own
    /// help menu over a different main menu.
    /// </summary>
    public static GameObject HelpMenu(GameObject mainMenu)
    {
        GameObject helpMenu = new GameObject("Help Menu", typeof(RectTransform));
        HelpMenuScript help = helpMenu.AddComponent<HelpMenuScript>();
        help.helpMenu = helpMenu;
        help.mainMenu = mainMenu;
        help.helpOutput = UI<Text>("Help Output", helpMenu);
        help.backButton = UI<Button>("Back", helpMenu);
        help.upButton = UI<Button>("Up", helpMenu);
        help.downButton = UI<Button>("Down", helpMenu);
        help.leftButton = UI<Button>("Left", helpMenu);
        help.rightButton = UI<Button>("Right", helpMenu);
        help.actionButton = UI<Button>("Action", helpMenu);
        help.crouchButton = UI<Button>("Crouch", helpMenu);
        help.walkButton = UI<Button>("Walk", helpMenu);
        help.jumpButton = UI<Button>("Jump", helpMenu);
        help.pauseButton = UI<Button>("Pause", helpMenu);
        help.mouseButton = UI<Button>("Mouse", helpMenu);
        return helpMenu;
    }

    static void BuildTitle()
    {
        GameObject mainMenu = new GameObject("Main Menu", typeof(RectTransform));
        // The script sits on its own root object, not under the menu, so it keeps getting Update
        // while the menu is hidden.
        MainMenuBehavior title = new GameObject("Title Screen").AddComponent<MainMenuBehavior>();
        title.mainMenu = mainMenu;
        title.helpMenu = HelpMenu(mainMenu);
        title.startButton = UI<Button>("Start", mainMenu);
        title.helpButton = UI<Button>("Help", mainMenu);
        title.creditsButton = UI<Button>("Credits", mainMenu);
        title.quitButton = UI<Button>("Quit", mainMenu);
    }

    static void BuildBackstory()
    {
        Backstory story = new GameObject("Backstory").AddComponent<Backstory>();
        story.dialogue = UI<Text>("Dialogue");
        // Named to end in "Menu" so that its showing and hiding are reported.
        story.loadingCanvas = new GameObject("Loading Menu", typeof(RectTransform));
    }

    static void BuildCredits()
    {
        Crawler crawler = new GameObject("Crawler").AddComponent<Crawler>();
        crawler.creditsL = UI<Text>("Credits Left");
        crawler.creditsR = UI<Text>("Credits Right");
        crawler.creditsC = UI<Text>("Credits Centre");
        CreditsImages images = UI<RawImage>("Credits Picture").gameObject.AddComponent<CreditsImages>();
        images.textures = new List<Texture> { new Texture { name = "Picture 1" }, new Texture { name = "Picture 2" }, new Texture { name = "Picture 3" } };
        images.GetComponent<RawImage>().texture = images.textures[0];
    }

    static void BuildGarnono()
    {
        Ground();
        GameObject player = Player(new Vector3(0, 1, 0));
        // With zero rotation its forward is +z and its right is +x.
        Make("Main Camera", new Vector3(0, 3, -6), typeof(Camera)).tag = "MainCamera";
        Text message = UI<Text>("Message");

        GameObject pauseMenu = new GameObject("Pause Menu", typeof(RectTransform));
        GameObject inventoryMenu = new GameObject("Inventory Menu", typeof(RectTransform));
        // The pause script lives on its own object, so it runs whichever menu is showing.
        MenuActivity pause = new GameObject("Menus").AddComponent<MenuActivity>();
        pause.menu = pauseMenu;
        pause.inventoryMenu = inventoryMenu;
        pause.helpMenu = HelpMenu(pauseMenu);
        pause.loadingMenu = new GameObject("Loading Menu", typeof(RectTransform));
        pause.contButton = UI<Button>("Continue", pauseMenu);
        pause.quitButton = UI<Button>("Quit", pauseMenu);
        pause.invenButton = UI<Button>("Inventory", pauseMenu);
        pause.helpButton = UI<Button>("Help", pauseMenu);

        // Both scripts sit on the inventory menu itself, so they get Start and Update only while
        // it is active in the hierarchy.
        InventoryActivity inventory = inventoryMenu.AddComponent<InventoryActivity>();
        inventory.menu = pauseMenu;
        inventory.inventoryMenu = inventoryMenu;
        inventory.backButton = UI<Button>("Back", inventoryMenu);
        ShowInventory items = inventoryMenu.AddComponent<ShowInventory>();
        // The template button is an active root object in the scene, not inside any menu.
        items.prefabButton = new GameObject("Item Button", typeof(RectTransform), typeof(Image), typeof(Button));
        items.ParentPanel = UI<RectTransform>("Items", inventoryMenu);
        items.player = player;
        items.message = message;
    }
}
