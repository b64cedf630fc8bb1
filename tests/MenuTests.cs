/*
 * Tests the main menu's expected behaviour: switching between menu canvases, cycling every picker
 * through its entries, saving picks to PlayerPrefs, choosing the stage menu for the saved level
 * and filling the knockout bracket. Each test opens scene 0 and calls the store handler's public
 * methods as its buttons would. Some picks are only saved when play is pressed, so tests check
 * PlayerPrefs both before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    private static StoreHandler Store => Scenes.Store;

    private static Sprite[] Sprites(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<Image>().sprite).ToArray();

    [Fact]
    public void Menu_navigation_shows_one_canvas_and_the_first_entry_of_every_picker()
    {
        // quitRequested is a static flag that the base constructor does not reset, so it is
        // cleared here before checking that quitting sets it.
        Engine.quitRequested = false;
        Open(0);
        Assert.Equal("MainMenu", Program.ShownMenu().name);
        foreach (var picker in new[] { Store.flagsP, Store.formationP, Store.Duration, Store.flagsPS, Store.flagsAIS, Store.formationPS, Store.formationAIS, Store.DurationS })
        {
            Assert.Equal(picker[0].name, Program.Shown(picker));
        }
        Store.onPlayMainmenu();
        Assert.Equal("ConfigMenu", Program.ShownMenu().name);
        Store.ShowConfigMenuSingle();
        Assert.Equal("ConfigMenuSingle", Program.ShownMenu().name);
        Store.ShowMainMenu();
        Assert.Equal("MainMenu", Program.ShownMenu().name);
        Store.onQuit();
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Tournament_flag_pick_moves_and_is_saved()
    {
        Open(0);
        // Two steps of +1 from entry 0 land on entry 2, which is expected to be saved as flagP 2
        // right away.
        Store.cycleplane(1);
        Store.cycleplane(1);
        Assert.Equal(Store.flagsP[2].name, Program.Shown(Store.flagsP));
        Assert.Equal(2, PlayerPrefs.GetInt("flagP", 0));
    }

    [Theory]
    [InlineData("cycleplane", "flagsP")]
    [InlineData("cycleformP", "formationP")]
    [InlineData("cycleDur", "Duration")]
    [InlineData("cycleflagPS", "flagsPS")]
    [InlineData("cycleflagAIS", "flagsAIS")]
    [InlineData("cycleformPS", "formationPS")]
    [InlineData("cycleformAIS", "formationAIS")]
    [InlineData("cycleDurS", "DurationS")]
    public void Pickers_wrap_at_both_ends(string cycle, string picker)
    {
        Open(0);
        // The picker field and its cycle method are found by name, so one test covers all eight
        // pickers.
        var entries = (GameObject[])typeof(StoreHandler).GetField(picker).GetValue(Store);
        Action<int> step = j => typeof(StoreHandler).GetMethod(cycle).Invoke(Store, new object[] { j });
        // One step back from entry 0 is expected to wrap to the last entry, and one step forward
        // wraps back to entry 0.
        step(-1);
        Assert.Equal(entries[^1].name, Program.Shown(entries));
        step(1);
        Assert.Equal(entries[0].name, Program.Shown(entries));
    }

    [Fact]
    public void Single_play_saves_the_picks_and_loads_scene_4()
    {
        Open(0);
        Store.ShowConfigMenuSingle();
        // The argument is a step size, so one call moves the AI flag by 3.
        Store.cycleflagAIS(3);
        Store.cycleformPS(1);
        Store.cycleformAIS(2);
        Store.cycleDurS(1);
        // flagAI is still 0 here: cycling alone is not expected to save the single-player picks.
        Assert.Equal(0, PlayerPrefs.GetInt("flagAI", 0));
        Store.onSinglePlay();
        Engine.Frame();
        Assert.Equal("singlePlayer", SceneManager.GetActiveScene().name);
        // After play, the expected values are FormP 1, FormAI 2, flagAI 3 and Duration 1, one for
        // each cycle call above.
        Assert.Equal(new[] { 1, 2, 3, 1 }, new[] { "FormP", "FormAI", "flagAI", "Duration" }.Select(k => PlayerPrefs.GetInt(k, 0)));
    }

    [Theory]
    [InlineData(0, "QualifierMenu", 0)]
    [InlineData(1, "QualifierMenu", 1)]
    [InlineData(2, "QualifierMenu", 2)]
    [InlineData(3, "QualifierMenu", 3)]
    [InlineData(4, "GroupMenu", 0)]
    [InlineData(5, "GroupMenu", 1)]
    [InlineData(6, "GroupMenu", 2)]
    [InlineData(7, "KnockoutMenu", 0)]
    public void Stage_menu_follows_the_level(int level, string menu, int opened)
    {
        PlayerPrefs.SetInt("levelnum", level);
        PlayerPrefs.SetInt("flagP", 2);
        Open(0);
        Store.cycleformP(1);
        Store.cycleDur(1);
        Store.onPlayConfigMenu();
        Assert.Equal(menu, Program.ShownMenu().name);
        // Levels 0 to 3 expect the qualifier menu with as many locks opened as the level; 4 to 6
        // the group menu with level minus 4; and 7 the knockout menu, checked against an empty
        // list so the count is 0.
        var locks = level < 4 ? Store.locksQualifier : level < 7 ? Store.locksGroup : new Image[0];
        Assert.Equal(opened, locks.Count(l => !l.gameObject.activeSelf));
        Assert.Equal("Spain", Sprites("playerPos")[0].name);
        Assert.Equal(1, PlayerPrefs.GetInt("FormP", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Duration", 0));
    }

    [Fact]
    public void Stage_buttons_load_their_scenes()
    {
        foreach (var (press, scene) in new (Action, int)[] { (() => Store.onQuallifier(), 1), (() => Store.onGroup(), 2), (() => Store.onKnockout(), 3) })
        {
            Open(0);
            press();
            Engine.Frame();
            Assert.Equal(scene, Application.loadedLevel);
        }
    }

    [Fact]
    public void Knockout_bracket_at_level_9_fills_the_semifinal_and_final_opponents()
    {
        PlayerPrefs.SetInt("levelnum", 9);
        PlayerPrefs.SetInt("flagP", 4);
        var semifinalists = new[] { new HashSet<Sprite>(), new HashSet<Sprite>(), new HashSet<Sprite>() };
        var finalists = new HashSet<int>();
        // The bracket draw varies between runs, so 40 runs are used to see both possible teams in
        // each slot.
        for (int run = 0; run < 40; run++)
        {
            Open(0);
            Store.onPlayConfigMenu();
            var teams = Sprites("knockoutteam");
            Assert.Equal(Scenes.Sprites.Where(s => s.name != "Italy"), teams);
            for (int i = 0; i < 3; i++)
            {
                semifinalists[i].Add(Store.semifinalOpponentImages[i].sprite);
                // Semifinal slot i must hold one of the two bracket teams at 2i+1 or 2i+2. For
                // slot 1 that is teams 3 or 4.
                Assert.Contains(Store.semifinalOpponentImages[i].sprite, new[] { teams[2 * i + 1], teams[2 * i + 2] });
            }
            // Records which semifinal slot the final opponent came from. Across all runs that is
            // expected to be slot 1 or 2, never slot 0.
            finalists.Add(Array.IndexOf(Store.semifinalOpponentImages.Select(i => i.sprite).ToArray(), Store.finalOpponentImage.sprite));
            Assert.All(Sprites("playerPos"), s => Assert.Equal("Italy", s.name));
        }
        Assert.All(semifinalists, s => Assert.Equal(2, s.Count));
        Assert.Equal(new HashSet<int> { 1, 2 }, finalists);
    }

    [Fact]
    public void Knockout_stage_gives_the_bracket_every_flag_but_the_players()
    {
        PlayerPrefs.SetInt("flagP", 3);
        Open(0);
        // Activating the knockout canvas directly, plus one frame, is enough to fill the bracket
        // without going through the play button.
        Store.KnockoutMenu.SetActive(true);
        Engine.Frame();
        Assert.Equal(Scenes.Sprites.Where(s => s.name != "France"), Sprites("knockoutteam"));
    }

    [Theory]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    public void Knockout_opponents_wear_the_flag_of_their_bracket_slot(int level)
    {
        PlayerPrefs.SetInt("levelnum", level);
        Open(0);
        Store.onPlayConfigMenu();
        // The opponent is expected to wear the flag the bracket shows for the level: level 7 the
        // first bracket team, level 8 semifinal slot 0, level 9 the final opponent.
        var shown = level == 7 ? Sprites("knockoutteam")[0] : level == 8 ? Store.semifinalOpponentImages[0].sprite : Store.finalOpponentImage.sprite;
        Store.onKnockout();
        Engine.Frame(2);
        Assert.All(Scenes.Opponents, o => Assert.Equal(shown.name, Program.Flag(o)));
    }
}
