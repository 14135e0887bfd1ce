/*
 * Plays the game's story scenes through a simulated engine and checks what the player sees and
 * controls. Each test either loads a scene by name or builds a Tower fixture and wires a cutscene
 * component to its cameras, dialogue box, dialogue text, player and music. It then advances time
 * with Engine.Run or Engine.Step and asserts on dialogue text, camera and control flags, spider
 * activation and the scene that ends up loaded. Several tests move the player out of a trigger and
 * back in to show that a scene does not play twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// GameObject.Find returns null when no active object has that name, so a misspelt or inactive
    /// object fails here with a NullReferenceException rather than as an assertion.
    /// </summary>
    private static Text FindText(string name) => GameObject.Find(name).GetComponent<Text>();

    [Fact]
    public void BackstoryTypesThreeMessagesThenLoadsTheDungeon()
    {
        Load("Backstory");
        // The canvas is captured while still inactive, so the later activeSelf check proves the
        // story switched it on.
        GameObject loading = GameObject.Find("Backstory").GetComponent<Backstory>().loadingCanvas;
        Assert.False(loading.activeSelf);
        Text dialogue = FindText("Dialogue");
        Engine.Run(0.6f);
        // A range rather than an exact count lets the last frame fall either side of a character
        // boundary.
        Assert.InRange(dialogue.text.Length, 10, 11);

        List<string> lines = Lines(dialogue, 46);
        Assert.Equal(3, lines.Count);
        Assert.StartsWith("You have never forgotten that day", lines[0]);
        Assert.EndsWith("an opportunity...", lines[2]);
        Assert.True(loading.activeSelf);
        Assert.Equal("Garnono", Engine.SceneName);
    }

    [Fact]
    public void DungeonVillainSceneTakesControlSpeaksWalksAndReleasesTheSpiderOnce()
    {
        Tower t = new Tower();
        // The fixture's villain is switched off so only the new one is active, and copying its
        // five targets gives the new villain the same path, ending at target5.
        t.villain.gameObject.SetActive(false);
        VillainCharacterControl villain = Program.Make("Dungeon Villain", new Vector3(5, 1, 5), typeof(VillainCharacterControl)).GetComponent<VillainCharacterControl>();
        villain.target1 = t.villain.target1;
        villain.target2 = t.villain.target2;
        villain.target3 = t.villain.target3;
        villain.target4 = t.villain.target4;
        villain.target5 = t.villain.target5;
        GameObject spider = new GameObject("Spider");
        // The spider starts inactive so that a later assertion proves the scene released it.
        spider.SetActive(false);
        AudioSource bgMusic = new GameObject("Music").AddComponent<AudioSource>();
        // Music is playing before the walk so the test can show that the trigger stops it and
        // starts the boss music.
        bgMusic.Play();
        Trigger scene = Trigger("Villain Trigger", new Vector3(0, 1, 3)).AddComponent<Trigger>();
        scene.camera1 = t.camera1;
        scene.camera2 = t.camera2;
        scene.villain = villain;
        scene.spider = spider;
        scene.dialogueBox = t.dialogueBox;
        scene.dialogue = t.dialogue;
        scene.bgMusic = bgMusic;
        scene.bossMusic = new GameObject("Boss Music").AddComponent<AudioSource>();

        Walk(KeyCode.W, 1);
        Assert.False(bgMusic.isPlaying);
        Assert.True(scene.bossMusic.isPlaying);
        Assert.False(t.control.canMove);
        Assert.False(t.control.enabled);
        Assert.False(t.camera1.enabled);
        Assert.True(t.camera2.enabled);
        Assert.True(t.dialogueBox.activeSelf);

        List<string> lines = Lines(t.dialogue, 42);
        Assert.Equal(4, lines.Count);
        Assert.Equal("I'll leave you two to it. I have much more important matters to attend to.", lines[3]);
        Assert.True(villain.gameObject.activeSelf);
        // Five seconds is enough for the villain to come within 0.2 units of target5, after which
        // control and camera1 are restored, the villain is hidden and the spider is active.
        Engine.Run(5);
        Assert.True(Vector3.Distance(villain.transform.position, villain.target5.position) < 0.2f);
        Assert.True(t.control.enabled && t.control.canMove && t.camera1.enabled);
        Assert.False(t.camera2.enabled);
        Assert.False(villain.gameObject.activeSelf);
        Assert.True(spider.activeSelf);

        // Music is restarted, then the player leaves and re-enters the trigger with one step in
        // between. Music still playing and movement still allowed show that the scene does not
        // replay.
        bgMusic.Play();
        t.player.transform.position = new Vector3(0, 1, -5);
        Engine.Step();
        t.player.transform.position = new Vector3(0, 1, 3);
        Engine.Run(0.2f);
        Assert.True(bgMusic.isPlaying && t.control.canMove);
    }

    [Fact]
    public void TowerOpeningSpeaksAtSceneStartThenReleasesEverySpider()
    {
        Tower t = new Tower();
        GameObject[] spiders = { new GameObject("Spider 1"), new GameObject("Spider 2") };
        foreach (GameObject spider in spiders)
            spider.SetActive(false);
        // Trigger1 starts on its own with no walking, and after 0.2 seconds the player's control
        // is already disabled.
        t.Cutscene(typeof(Trigger1), spiders);
        Engine.Run(0.2f);
        Assert.False(t.control.enabled);
        Assert.Equal(3, Lines(t.dialogue, 40).Count);
        Assert.True(t.control.enabled && t.control.canMove && t.camera1.enabled);
        Assert.False(t.villain.gameObject.activeSelf);
        Assert.All(spiders, spider => Assert.True(spider.activeSelf));
    }

    [Theory]
    [InlineData(typeof(Trigger2))]
    [InlineData(typeof(Trigger3))]
    [InlineData(typeof(Trigger4))]
    public void TowerWavePlaysItsLinesOnceThenReleasesItsSpiders(Type type)
    {
        Tower t = new Tower();
        GameObject spider = new GameObject("Spider");
        spider.SetActive(false);
        // This runs once for each of Trigger2, Trigger3 and Trigger4, each releasing a single
        // spider.
        t.Cutscene(type, spider);
        Assert.Equal(3, Lines(t.dialogue, 25).Count);
        Assert.True(spider.activeSelf);
        Assert.True(t.control.canMove);

        // Leaving and re-entering must leave canMove true, so the wave's lines do not start again.
        t.player.transform.position = new Vector3(0, 1, -5);
        Engine.Step();
        t.player.transform.position = new Vector3(0, 1, 0);
        Engine.Run(0.2f);
        Assert.True(t.control.canMove);
    }

    [Theory]
    [InlineData(10, "You have only 1000 gold pieces?!")]
    [InlineData(11, "You have 1100 gold pieces! That's great!")]
    public void EndingJudgesThePlayersGoldThenLoadsTheCredits(int pieces, string verdict)
    {
        Tower t = new Tower();
        // Going by the two verdicts, 10 gold triggers count as 1000 pieces and 11 as 1100.
        for (int i = 0; i < pieces; i++)
            Trigger("Gold", new Vector3(0, 1, 0), "Gold");
        Trigger5 ending = Trigger("Ending", new Vector3(0, 1, 0)).AddComponent<Trigger5>();
        ending.camera1 = t.camera1;
        ending.camera2 = t.camera2;
        // The fixture's villain object stands in as the prisoner the player finds.
        ending.prisoner = t.villain;
        ending.dialogueBox = t.dialogueBox;
        ending.dialogue = t.dialogue;
        ending.player = t.player;

        List<string> lines = Lines(t.dialogue, 42);
        Assert.Equal(3, lines.Count);
        Assert.StartsWith("You found me!", lines[0]);
        Assert.StartsWith(verdict, lines[2]);
        Assert.Equal("Final Credits", Engine.SceneName);
    }

    [Fact]
    public void CreditsRiseWithHeadingsBesideNamesChangePicturesThenReturnToTitle()
    {
        Load("Final Credits");
        Text left = FindText("Credits Left"), right = FindText("Credits Right"), centre = FindText("Credits Centre");
        RawImage picture = GameObject.Find("Credits Picture").GetComponent<RawImage>();
        // The two columns are parallel, so a heading's index in the left text gives its name in
        // the right text.
        string[] headings = left.text.Split('\n'), names = right.text.Split('\n');
        Assert.Equal("Sam Porter", names[Array.IndexOf(headings, "Executive Producers")]);
        Assert.Equal("Chris Lane", names[Array.IndexOf(headings, "10 Low-Poly Medieval Models")]);
        Assert.Equal("Morgan Hale", names[Array.IndexOf(headings, "\"City of Dread\"")]);

        float start = centre.rectTransform.position.y;
        Engine.Run(6.1f);
        // The centre text rises 40 units a second: after 6.1 seconds it sits at start plus 244,
        // compared to one decimal place.
        Assert.Equal(start + 40 * 6.1f, centre.rectTransform.position.y, 1);
        Assert.Equal(centre.rectTransform.position.y, left.rectTransform.position.y);
        Assert.Equal(centre.rectTransform.position.y, right.rectTransform.position.y);
        Assert.Equal("Picture 2", picture.texture.name);
        Engine.Run(12);
        Assert.Equal("Picture 3", picture.texture.name);

        // The total elapsed time is now 64.9 seconds and the credits are still showing. At 65.1
        // seconds the Title scene has loaded.
        Engine.Run(46.8f);
        Assert.Equal("Final Credits", Engine.SceneName);
        Engine.Run(0.2f);
        Assert.Equal("Title", Engine.SceneName);
    }
}
