/*
 * Base class for every game test, with the helpers they share. The constructor empties the static
 * Engine and registers the scenes again. Because that state is shared by all tests, the assembly
 * attribute turns off parallel runs. The helpers load scenes, click buttons by object name, hold
 * keys over time, place trigger boxes and collect finished dialogue lines. Tower builds the
 * objects the tower's scripts expect and wires enemies and cutscenes to them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and plays its part: builds objects, steps frames, presses keys.</summary>
public abstract class GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test. Scenes are
    /// registered after the reset so that they are available again.
    /// </summary>
    protected GameTest()
    {
        Engine.Reset();
        Program.RegisterScenes();
    }

    /// <summary>Loads a scene of the start's and runs its scripts' Start.</summary>
    protected static void Load(string scene)
    {
        // Two frames are stepped so that the newly loaded scene's scripts have started before the
        // test reads anything.
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    protected static void Click(string button)
    {
        // Invoke calls the listeners at once. The step after it lets per-frame scripts react. A
        // name that Find cannot see throws a NullReferenceException here.
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Engine.Step();
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void Walk(KeyCode key, float seconds)
    {
        // The key stays held through every frame of the run and is released afterwards, so later
        // steps do not keep moving.
        Engine.Hold(key);
        Engine.Run(seconds);
        Engine.Release(key);
    }

    /// <summary>
    /// The object gets a trigger collider, so it only reports overlaps and never blocks.
    /// </summary>
    protected static GameObject Trigger(string name, Vector3 position, string tag = "Untagged")
    {
        GameObject go = Program.Make(name, position, typeof(Collider));
        go.GetComponent<Collider>().isTrigger = true;
        go.tag = tag;
        return go;
    }

    /// <summary>Steps frames for the time given and returns each line the Text showed in full before it was cleared.</summary>
    protected static List<string> Lines(Text text, float seconds)
    {
        List<string> lines = new List<string>();
        string last = text.text;
        // One step per 0.02 s, truncated: 1.5 s gives 75 steps, and 0.03 s gives just one.
        for (int i = (int)(seconds / 0.02f); i > 0; i--)
        {
            Engine.Step();
            // Text typed out character by character keeps the old text as a prefix. A line is
            // recorded only when the text stops starting with it, as when "Hel" becomes "" or
            // another line. A line still showing when the loop ends is not returned.
            if (last != "" && !text.text.StartsWith(last, System.StringComparison.Ordinal))
                lines.Add(last);
            last = text.text;
        }
        return lines;
    }

    /// <summary>What the tower's scripts are handed: the player on the ground, two cameras, the dialogue, the villain and his targets, a door and the elevator.</summary>
    protected sealed class Tower
    {
        /// <summary>
        /// Field initializers run in this order before the constructor body, so the ground is made
        /// after all of these objects.
        /// </summary>
        public readonly GameObject player = Program.Player(new Vector3(0, 1, 0));
        public readonly Camera camera1 = Program.Make("Camera 1", new Vector3(0, 3, -6), typeof(Camera)).GetComponent<Camera>();
        public readonly Camera camera2 = Program.Make("Camera 2", new Vector3(0, 3, 6), typeof(Camera)).GetComponent<Camera>();
        public readonly GameObject dialogueBox = new GameObject("Dialogue Box", typeof(RectTransform));
        public readonly Text dialogue = Program.UI<Text>("Dialogue");
        public readonly Text message = Program.UI<Text>("Message");
        public readonly VillainCharacterControlFinal villain = Program.Make("Villain", new Vector3(5, 1, 5), typeof(VillainCharacterControlFinal)).GetComponent<VillainCharacterControlFinal>();
        public readonly GameObject door = Program.Make("Door", new Vector3(0, 1, 30), typeof(Animator));
        public readonly Elevator elevator = Program.Make("Elevator", new Vector3(20, 0, 0), typeof(Collider), typeof(Elevator)).GetComponent<Elevator>();
        public ThirdPersonUserControl control => player.GetComponent<ThirdPersonUserControl>();

        public Tower()
        {
            Program.Ground();
            // Only camera1 is tagged and enabled, so Camera.main resolves to it.
            camera1.gameObject.tag = "MainCamera";
            camera2.enabled = false;
            dialogueBox.SetActive(false);
            villain.target1 = Program.Make("Target 1", new Vector3(5, 1, 8)).transform;
            villain.target2 = Program.Make("Target 2", new Vector3(8, 1, 8)).transform;
            villain.target3 = Program.Make("Target 3", new Vector3(8, 1, 5)).transform;
            villain.target4 = Program.Make("Target 4", new Vector3(8, 1, 2)).transform;
            villain.target5 = Program.Make("Target 5", new Vector3(5, 1, 2)).transform;
            // The solid 4×1×4 box is what the player stands on. The taller trigger on the same
            // object is what notices him boarding.
            elevator.GetComponent<Collider>().size = new Vector3(4, 1, 4);
            Collider boarding = elevator.gameObject.AddComponent<Collider>();
            boarding.isTrigger = true;
            boarding.size = new Vector3(4, 3, 4);
            elevator.player = player.transform;
        }

        /// <summary>
        /// Speed defaults to 0, so tower spiders stay put unless a test gives them a speed. No door
        /// is wired, unlike the dungeon spider.
        /// </summary>
        public SpiderControllerFinal Spider(string name, Vector3 position, float speed = 0)
        {
            SpiderControllerFinal spider = Program.Make(name, position, typeof(Collider), typeof(Animator), typeof(SpiderControllerFinal)).GetComponent<SpiderControllerFinal>();
            spider.gameObject.tag = "Spider";
            spider.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = speed;
            spider.player = player.transform;
            spider.message = message;
            return spider;
        }

        /// <summary>
        /// The boss's collider is a 5×2×5 trigger. Its explosion is its own AudioSource, and the
        /// tower's villain is its default prisoner.
        /// </summary>
        public BossController Boss(Vector3 position, float speed = 3.5f)
        {
            BossController boss = Program.Make("Boss", position, typeof(Collider), typeof(ParticleSystem), typeof(AudioSource), typeof(BossController)).GetComponent<BossController>();
            boss.gameObject.tag = "Boss";
            boss.GetComponent<Collider>().isTrigger = true;
            boss.GetComponent<Collider>().size = new Vector3(5, 2, 5);
            boss.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = speed;
            boss.player = player.transform;
            boss.message = message;
            boss.explosion = boss.GetComponent<AudioSource>();
            boss.door = door;
            boss.prisoner = villain;
            return boss;
        }

        /// <summary>Hands a cutscene trigger of Trigger1..Trigger4's shape what it needs.</summary>
        public dynamic Cutscene(System.Type type, params GameObject[] spiders)
        {
            dynamic scene = Trigger("Cutscene", player.transform.position).AddComponent(type);
            scene.camera1 = camera1;
            scene.camera2 = camera2;
            scene.villain = villain;
            scene.spiders = spiders;
            scene.dialogueBox = dialogueBox;
            scene.dialogue = dialogue;
            scene.player = player;
            return scene;
        }
    }
}
