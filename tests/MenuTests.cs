/*
 * Checks the title menu, the help panel, the pause menu and the inventory panel through their
 * buttons and keys. Each test loads a registered scene, clicks buttons by object name, presses
 * keys between frames, and then asserts on which menus Find can see. It also reads the time scale,
 * the cursor state, the requested scene name and the texts shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TitleMenuStartsHelpsShowsCreditsAndQuits()
    {
        // The paused time and hidden cursor are set first, so the asserts prove the title scene's
        // own code restores them.
        Time.timeScale = 0;
        Cursor.visible = false;
        Load("Title");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        Click("Help");
        Assert.True(Shown("Help Menu"));
        Assert.False(Shown("Main Menu"));

        Click("Back");
        // Quitting is only recorded, and the engine keeps running, so Credits can still be clicked
        // afterwards.
        Click("Quit");
        Assert.True(Engine.QuitRequested);
        Click("Credits");
        Assert.False(Cursor.visible);
        Assert.Equal("Final Credits", Engine.SceneName);

        // The title is loaded again to reach Start from a fresh menu.
        Load("Title");
        Click("Start");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.Equal("Backstory", Engine.SceneName);
    }

    [Fact]
    public void HelpButtonsEachDescribeTheirControlAndBackReturns()
    {
        Load("Title");
        Assert.False(Shown("Help Menu"));
        Click("Help");
        Text output = GameObject.Find("Help Output").GetComponent<Text>();
        HashSet<string> descriptions = new HashSet<string>();
        foreach (string button in new[] { "Up", "Down", "Left", "Right", "Action", "Crouch", "Walk", "Jump", "Pause", "Mouse" })
        {
            Click(button);
            descriptions.Add(output.text);
        }
        // The set holds only distinct texts. A count of ten means each of the ten buttons shows a
        // description of its own.
        Assert.Equal(10, descriptions.Count);
        Assert.Contains("Move character up.", descriptions);
        Assert.Contains("Hold to crouch.", descriptions);

        Click("Back");
        Assert.True(Shown("Main Menu"));
        Assert.False(Shown("Help Menu"));
    }

    [Theory]
    [InlineData(KeyCode.P)]
    [InlineData(KeyCode.Escape)]
    [InlineData(KeyCode.Return)]
    [InlineData(KeyCode.KeypadEnter)]
    public void PauseKeysPauseAndUnpause(KeyCode key)
    {
        Load("Garnono");
        Assert.False(Shown("Pause Menu"));
        // A pressed key counts for the next step only, so each toggle needs exactly one Step.
        Engine.Press(key);
        Engine.Step();
        Assert.True(Shown("Pause Menu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        Engine.Press(key);
        Engine.Step();
        Assert.False(Shown("Pause Menu"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void PauseMenuButtonsAndKeysIgnoredWhileHelpOrInventoryIsOpen()
    {
        Load("Garnono");
        Engine.Press(KeyCode.P);
        Engine.Step();
        Click("Continue");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Pause Menu"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Engine.Press(KeyCode.P);
        Engine.Step();
        foreach (string panel in new[] { "Help", "Inventory" })
        {
            // Inside Help or Inventory, Escape does nothing: the panel stays open and time stays
            // stopped. Only Back returns to the pause menu.
            Click(panel);
            Assert.True(Shown(panel + " Menu"));
            Assert.False(Shown("Pause Menu"));
            Engine.Press(KeyCode.Escape);
            Engine.Step();
            Assert.True(Shown(panel + " Menu"));
            Assert.Equal(0f, Time.timeScale);
            Click("Back");
            Assert.True(Shown("Pause Menu"));
            Assert.False(Shown(panel + " Menu"));
        }

        // Quit in the pause menu leads to the title, unlike Quit in the title menu, which requests
        // an exit.
        Click("Quit");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void ItemsWalkedIntoFillTheInventoryPanel()
    {
        Load("Garnono");
        for (int i = 0; i < 5; i++)
        {
            // The five items lie half a unit apart, from z = 1.5 to 3.5. One second of walking
            // forward reaches all of them.
            Item item = Trigger("Item " + i, new Vector3(0, 1, 1.5f + i * 0.5f)).AddComponent<Item>();
            // Even indices give diaries and odd ones give keys, so button 1 must show the key
            // sprite.
            item.myType = i % 2 == 0 ? "Diary" : "Key";
            item.myText = "Page " + i;
        }
        Walk(KeyCode.W, 1);
        List<Item> items = GameObject.Find("Player").GetComponent<ThirdPersonUserControl>().myItems;
        Assert.Equal(5, items.Count);
        Assert.All(items, item => Assert.False(item.gameObject.activeSelf));

        Engine.Press(KeyCode.P);
        Engine.Step();
        Click("Inventory");
        // One more frame lets the opened panel build its buttons.
        Engine.Step();
        Transform panel = GameObject.Find("Items").transform;
        // The buttons are the direct children of Items, in the order Engine.Objects lists them.
        List<Transform> buttons = Engine.Objects.Select(o => o.transform).Where(t => t.parent == panel).ToList();
        Assert.Equal(5, buttons.Count);
        Assert.Equal("Sprites/Key", buttons[1].GetComponent<Image>().overrideSprite.name);
        // Button 3 sharing button 0's row, and button 4 sitting below button 0 in its column,
        // together mean three buttons per row: 0, 1, 2 on top, then 3 and 4.
        Assert.Equal(buttons[0].localPosition.y, buttons[3].localPosition.y);
        Assert.Equal(buttons[0].localPosition.x, buttons[4].localPosition.x);
        Assert.True(buttons[4].localPosition.y < buttons[0].localPosition.y);

        buttons[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Page 2", GameObject.Find("Message").GetComponent<Text>().text);
        // Forcing a rebuild should replace the buttons rather than add to them, so five clones
        // remain, not ten.
        GameObject.Find("Player").GetComponent<ThirdPersonUserControl>().inventoryHasChanged = true;
        Engine.Step();
        Assert.Equal(5, Engine.Objects.Count(o => o.name == "Item Button(Clone)"));
        Click("Back");
        Assert.True(Shown("Pause Menu"));
    }
}
