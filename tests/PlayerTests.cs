/*
 * Checks the third-person player's movement, jumping, health, spawn and money, and the small
 * scripts around him. These cover key pickup, grabbing bodies, platforms, maze rooms and timed
 * texts. Every test starts with the ground, a player at the origin and one stepped frame. Each
 * test then places triggers or colliders, holds or presses keys over frames, and checks positions,
 * flags and texts. Positions are compared within 0.1 through AssertAt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class PlayerTests : GameTest
{
    private readonly GameObject player;
    private ThirdPersonUserControl control => player.GetComponent<ThirdPersonUserControl>();

    public PlayerTests()
    {
        Program.Ground();
        player = Program.Player(new Vector3(0, 1, 0));
        // One frame lets the player's scripts start before any test acts.
        Engine.Step();
    }

    private void AssertAt(float x, float y, float z)
    {
        // The message prints the actual position when the check fails.
        Assert.True(Vector3.Distance(new Vector3(x, y, z), player.transform.position) < 0.1f, player.transform.position.ToString());
    }

    [Fact]
    public void KeysMoveTheHeroRelativeToTheCameraWalkingAndCrouchingSlower()
    {
        GameObject camera = Program.Make("Main Camera", new Vector3(0, 3, 0), typeof(Camera));
        camera.tag = "MainCamera";
        // A yaw of 90 points the camera along +x, so W runs the hero along x. The 30-degree pitch
        // must not lift him off y = 1.
        camera.transform.eulerAngles = new Vector3(30, 90, 0);
        Walk(KeyCode.W, 1);
        // Running covers 4 units a second. Walking with Shift covers 2 (4 to 6), and crouching
        // with C also covers 2, going right of the camera to z = -2.
        AssertAt(4, 1, 0);
        Engine.Hold(KeyCode.LeftShift);
        Walk(KeyCode.UpArrow, 1);
        Engine.Release(KeyCode.LeftShift);
        AssertAt(6, 1, 0);
        Engine.Hold(KeyCode.C);
        Walk(KeyCode.D, 1);
        Engine.Release(KeyCode.C);
        AssertAt(6, 1, -2);
    }

    [Fact]
    public void JumpLeavesTheGroundOnceAndKeepsTheRunsMomentum()
    {
        Engine.Hold(KeyCode.W);
        Engine.Run(0.5f);
        Engine.Press(KeyCode.Space);
        Engine.Step();
        // W is released after the jump, so any further forward travel comes from the run's
        // momentum.
        Engine.Release(KeyCode.W);
        Engine.Run(0.5f);
        Assert.True(player.transform.position.y > 2);
        // A second Space while airborne must not jump again. The hero lands back at y = 1.
        Engine.Press(KeyCode.Space);
        Engine.Run(1.5f);
        AssertAt(0, 1, 6.96f);
    }

    [Fact]
    public void HeroHeldByCanMoveOrDisabledStaysStill()
    {
        control.canMove = false;
        Walk(KeyCode.W, 1);
        control.canMove = true;
        control.enabled = false;
        Walk(KeyCode.W, 1);
        // canMove = false and a disabled control script each stop both seconds of walking.
        AssertAt(0, 1, 0);
    }

    [Fact]
    public void KeysFoundHoldTheHeroAboutFiveSecondsThenLetHimGo()
    {
        player.name = "ThirdPersonController";
        CollectKeys keys = Trigger("Keys", new Vector3(0, 1, 2)).AddComponent<CollectKeys>();
        keys.message = Program.UI<Text>("Message");
        Trigger("Spider", keys.transform.position, "Spider");
        Engine.Hold(KeyCode.W);
        Engine.Run(0.3f);
        Assert.Equal("You found some keys!", keys.message.text);
        Assert.False(keys.gameObject.activeSelf);
        float held = player.transform.position.z;
        // The hero is frozen from the pickup, within the first 0.3 s, through 5.1 s, and free to
        // walk again by 5.7 s.
        Engine.Run(4.8f);
        Assert.Equal(held, player.transform.position.z);
        Engine.Run(0.6f);
        Assert.True(player.transform.position.z > held + 1);
    }

    [Fact]
    public void HealthRespawnAndGold()
    {
        for (int i = 0; i < 4; i++)
            Assert.False(control.decreaseHealth());
        // Five hits kill: only the fifth decreaseHealth returns true.
        Assert.True(control.decreaseHealth());
        player.transform.position = new Vector3(5, 1, 5);
        // Reset moves the hero to the default spawn and refills his health, so the next hit is
        // survived again.
        control.reset();
        AssertAt(0, 1, 0);
        Assert.False(control.decreaseHealth());
        control.setSpawn(2, 1, 3);
        control.reset();
        AssertAt(2, 1, 3);

        GameObject carrier = new GameObject("Gold Carrier");
        carrier.AddComponent<gold>();
        GameObject first = Trigger("Gold", new Vector3(2, 1, 3), "Gold");
        Trigger("Gold", new Vector3(2, 1, 3.5f), "Gold");
        Engine.Step();
        // Each of the two gold pickups gives 100. The carrier's x position mirrors the money
        // total.
        Assert.Equal(200, control.getMoney());
        Assert.False(first.activeSelf);
        Assert.Equal(200, carrier.transform.position.x);

        SceneManager.LoadScene("Somewhere else");
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("Player"));
        // After another scene loads, the player is gone but the gold carrier survives with its
        // total.
        Assert.Equal(200, GameObject.Find("Gold Carrier").transform.position.x);
    }

    [Fact]
    public void GrabsAnInteractiveBodyInReachAndDropsItWhenAimingElsewhere()
    {
        GameObject camera = Program.Make("Main Camera", new Vector3(0, 0.5f, 0), typeof(Camera), typeof(LineofSight));
        camera.tag = "MainCamera";
        GameObject box = Program.Make("Box", new Vector3(0, 0.5f, 5), typeof(Collider), typeof(Rigidbody));
        box.tag = "Interactive";
        // A wall off to the side gives the camera something non-interactive to aim at when it
        // turns.
        Program.Make("Wall", new Vector3(3, 2.5f, 0), typeof(Collider));
        player.SetActive(false);
        Engine.Step();
        Engine.Press(KeyCode.E);
        Engine.Step();
        // At 5 units the box is out of reach, so E leaves it where it is.
        Assert.Null(box.transform.parent);

        box.transform.position = new Vector3(0, 0.5f, 3);
        Engine.Press(KeyCode.E);
        Engine.Step();
        Assert.True(box.GetComponent<Rigidbody>().isKinematic);
        camera.transform.position = new Vector3(0, 2.5f, 0);
        // The held box is kinematic and follows the camera, so raising the camera to 2.5 raises
        // the box too.
        Assert.Equal(2.5f, box.transform.position.y);

        camera.transform.eulerAngles = new Vector3(0, 90, 0);
        // Aiming along x at the wall means E drops the box. It is unparented, physics is back on,
        // and it falls to rest at 0.5.
        Engine.Press(KeyCode.E);
        Engine.Step();
        Assert.Null(box.transform.parent);
        Assert.False(box.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(1);
        Assert.Equal(0.5f, box.transform.position.y, 3);
    }

    [Fact]
    public void PlatformsMoveAfterAPlayerTouch()
    {
        GameObject moving = Trigger("Moving", new Vector3(10, -16.64f, 0));
        moving.AddComponent<MovingPlatform>();
        GameObject rising = Trigger("Rising", new Vector3(20, -20, 0));
        rising.AddComponent<RisingPlatform>();
        Engine.Run(1);
        // Without a touch, neither platform moves.
        Assert.Equal(-16.64f, moving.transform.position.y);

        // The player is switched off, so only the Player-tagged touch objects start the platforms.
        player.SetActive(false);
        Program.Make("Touch", new Vector3(10, -16.64f, 0), typeof(Collider)).tag = "Player";
        Program.Make("Touch", new Vector3(20, -20, 0), typeof(Collider)).tag = "Player";
        Engine.Run(5.2f);
        // After a touch, the moving platform sinks 10 units in about 5 s while the rising one
        // climbs from -20 to -16.64. The moving one then shifts 2 along z and returns to its
        // start, while the rising one stays up.
        Assert.Equal(-26.64f, moving.transform.position.y, 1);
        Assert.Equal(-16.64f, rising.transform.position.y, 1);
        Engine.Run(1.2f);
        Assert.Equal(2, moving.transform.position.z, 1);
        Engine.Run(5.2f);
        Assert.Equal(-16.64f, moving.transform.position.y, 1);
        Assert.Equal(-16.64f, rising.transform.position.y, 1);
    }

    [Fact]
    public void RoomRemovesOnlyMazeObjectsItOverlaps()
    {
        Trigger("Room", new Vector3(30, 0, 0)).AddComponent<CreateRoom>();
        Program.Make("Maze wall", new Vector3(30, 0, 0.5f), typeof(Collider)).tag = "Maze";
        Program.Make("Pillar", new Vector3(30, 0, -0.5f), typeof(Collider));
        Engine.Run(0.1f);
        // Only the Maze-tagged object overlapping the room is removed. An untagged overlapping
        // object stays.
        Assert.Null(GameObject.Find("Maze wall"));
        Assert.NotNull(GameObject.Find("Pillar"));
    }

    [Fact]
    public void FadeTextFadesThenClearsAndMessageTimerClearsAnUnchangedMessage()
    {
        Text fading = Program.UI<Text>("Fading");
        fading.gameObject.AddComponent<FadeText>();
        Text timed = Program.UI<Text>("Timed");
        timed.gameObject.AddComponent<MessageTimer>();
        fading.text = timed.text = "Hello";
        Engine.Run(2);
        // The fade is half done at 2 s. By 4.1 s the text is cleared and its alpha restored to 1.
        Assert.Equal(0.5f, fading.color.a, 1);
        // Changing the text restarts the timer. "Again" is still shown 4.9 s after the change, and
        // cleared by 5.2 s.
        timed.text = "Again";
        Engine.Run(2.1f);
        Assert.Equal("", fading.text);
        Assert.Equal(1f, fading.color.a);
        Engine.Run(2.8f);
        Assert.Equal("Again", timed.text);
        Engine.Run(0.3f);
        Assert.Equal("", timed.text);
    }
}
