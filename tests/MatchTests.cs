/*
 * Drives whole matches through the engine loop and checks the expected behaviour of formations,
 * flags, turn timing, shots, goals, the match clock, results and scene changes. Each test first
 * saves its choices to PlayerPrefs, then opens a scene, because the scene's first frame reads
 * those choices. Time is measured in frames: the clock assertions below expect 1000 frames to show
 * 0:20, so each frame counts as 0.02 s. Helpers count frames until a state changes, which lets
 * tests state timing as frame ranges.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : Play
{
    /// <summary>
    /// Expression-bodied, so the lookup runs again on every use rather than being cached once.
    /// </summary>
    private static MenuHandler Menu => Scenes.Game.GetComponent<MenuHandler>();
    private static Collider Ball => Scenes.Ball.GetComponent<Collider>();

    private static Vector3[] Positions(Transform[] slots) => slots.Select(s => s.position).ToArray();

    private static Vector3[] Positions(GameObject[] pieces) => pieces.Select(p => p.transform.position).ToArray();

    /// <summary>Runs frames while the condition holds and counts them.</summary>
    private static int FramesWhile(Func<bool> condition)
    {
        // Checks the condition before each frame, so it returns 0 and runs no frame if the
        // condition is already false.
        int frames = 0;
        for (; condition(); frames++)
        {
            Engine.Frame();
        }
        return frames;
    }

    /// <summary>
    /// Runs frames until the level-complete menu is active, whatever time that takes.
    /// </summary>
    private static void RunToResult() => FramesWhile(() => !Menu.LevelCompleteMenu.gameObject.activeSelf);

    [Theory]
    [InlineData(1, "Italy")]
    [InlineData(4, "Brazil")]
    public void Match_starts_with_the_ball_pieces_flags_and_rings_in_place(int scene, string opponentFlag)
    {
        // FormP 1 and FormAI 2 pick the formation rows compared below; flagP 2 is expected to give
        // the player Spain.
        PlayerPrefs.SetInt("FormP", 1);
        PlayerPrefs.SetInt("flagP", 2);
        PlayerPrefs.SetInt("FormAI", 2);
        Open(scene);
        Assert.Equal(new Vector3(0f, 0f, 0f), Scenes.Ball.transform.position);
        Assert.Equal(Positions(Scenes.Game.GetComponent<HandleFormationP>().jagged[1].formations), Positions(Scenes.Players));
        Assert.Equal(Positions(GameObject.FindGameObjectWithTag("opponentHandler").GetComponent<HandleFormation>().jagged[2].formations), Positions(Scenes.Opponents));
        // Players wear the saved flag, and the opponent's flag depends on the scene, as the two
        // data rows show.
        Assert.All(Scenes.Players, p => Assert.Equal("Spain", Program.Flag(p)));
        Assert.All(Scenes.Opponents, o => Assert.Equal(opponentFlag, Program.Flag(o)));
        Assert.True(RingsShown(Scenes.Players));
        Assert.True(RingsHidden(Scenes.Opponents));
    }

    [Theory]
    [InlineData(1, 0, "Italy")]
    [InlineData(1, 1, "England")]
    [InlineData(1, 2, "Argentina")]
    [InlineData(1, 3, "Portugal")]
    [InlineData(2, 4, "Spain")]
    [InlineData(2, 5, "France")]
    [InlineData(2, 6, "Italy")]
    [InlineData(4, 9, "England")]
    public void Opponent_flag_follows_the_level_or_the_single_player_pick(int scene, int level, string flag)
    {
        // flagAI is set in every row, yet only the scene 4 row follows it (5 gives England).
        // Scenes 1 and 2 take the flag from levelnum instead.
        PlayerPrefs.SetInt("levelnum", level);
        PlayerPrefs.SetInt("flagAI", 5);
        Open(scene);
        Assert.All(Scenes.Opponents, o => Assert.Equal(flag, Program.Flag(o)));
    }

    [Fact]
    public void Opponent_formation_wraps_past_the_last_and_moves_on_at_each_goal()
    {
        // FormAI 3 is past the last row, so the opponents are expected to start in row 0 and to
        // move to row 1 after a goal.
        PlayerPrefs.SetInt("FormAI", 3);
        Open(2);
        var formations = GameObject.FindGameObjectWithTag("opponentHandler").GetComponent<HandleFormation>().jagged;
        Assert.Equal(Positions(formations[0].formations), Positions(Scenes.Opponents));
        Scenes.PostAI.SendMessage("OnTriggerEnter", Ball);
        // Leaves time for the goal's reset to place the pieces before the positions are compared.
        Engine.Frame(51);
        Assert.Equal(Positions(formations[1].formations), Positions(Scenes.Opponents));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    public void Turn_clock_gives_the_player_10_s_then_the_computer_5_s(int scene)
    {
        Open(scene);
        Func<bool> playerturn = scene == 4 ? () => Scenes.Game.GetComponent<GameHandlerSP>().playerturn : () => Scenes.Game.GetComponent<gamehandler>().playerturn;
        // Square to the line from the player's goal through the ball, the computer's shot has no force.
        foreach (var opponent in Scenes.Opponents)
        {
            opponent.transform.position = new Vector3(0f, 0f, 3f);
        }
        // 500 frames is 10 s. The range allows one frame either way for when the turn starts
        // counting.
        Assert.InRange(FramesWhile(playerturn), 498, 500);
        Assert.True(RingsShown(Scenes.Opponents));
        Assert.True(RingsHidden(Scenes.Players));
        // 250 frames is 5 s for the computer's turn. Since its shot has no force, every opponent
        // stays still.
        Assert.InRange(FramesWhile(() => !playerturn()), 249, 251);
        Assert.All(Scenes.Opponents, o => Assert.Equal(new Vector3(0f, 0f, 0f), Velocity(o)));
        Assert.True(RingsShown(Scenes.Players));
        Assert.True(RingsHidden(Scenes.Opponents));
    }

    [Fact]
    public void Flick_shows_the_arrow_then_shoots_and_hands_over_the_turn()
    {
        Open(1);
        var piece = Scenes.Players[2];
        var arrow = piece.transform.GetChild(0);
        // The press starts on the piece's own screen position, and the drag moves 200 px left of
        // it.
        var press = Camera.main.WorldToScreenPoint(piece.transform.position);
        Input.mousePosition = press;
        piece.SendMessage("OnMouseDown");
        Input.mousePosition = press - new Vector3(200f, 0f, 0f);
        piece.SendMessage("OnMouseDrag");
        Assert.True(arrow.gameObject.activeSelf);
        // These arrow values are the ones this drag is expected to produce: scale 1.75 along x,
        // pointing along -z.
        Assert.Equal(1.75f, arrow.localScale.x, 3);
        Near(new Vector3(0f, 0f, -1f), arrow.right);
        // Releasing the mouse on the next frame fires the shot, hides the arrow and disables input
        // on every player.
        Input.mouseButtonUp = true;
        Engine.Frame();
        Near(new Vector3(10f, 0f, 0f), Velocity(piece));
        Assert.False(arrow.gameObject.activeSelf);
        Assert.All(Scenes.Players, p => Assert.False(p.GetComponent<inputplayer>().enabled));
        Assert.True(RingsShown(Scenes.Opponents));
        Assert.True(RingsHidden(Scenes.Players));
        var game = Scenes.Game.GetComponent<gamehandler>();
        // The rings move to the opponents at once, but playerturn stays true for 148 more frames
        // and only turns false on the 149th.
        Engine.Frame(148);
        Assert.True(game.playerturn);
        Engine.Frame();
        Assert.False(game.playerturn);
    }

    [Fact]
    public void Computer_shoots_after_the_flick_and_gives_the_turn_back()
    {
        Open(1);
        Program.Flick(Scenes.Players[2]);
        // 151 frames passes the point where playerturn turns false (149 frames after the flick),
        // so the computer has shot and handed the turn back.
        Engine.Frame(151);
        Near(new Vector3(-50f, 0f, 0f), Velocity(Scenes.Opponents[2]));
        Assert.True(Scenes.Game.GetComponent<gamehandler>().playerturn);
        Assert.All(Scenes.Players, p => Assert.True(p.GetComponent<inputplayer>().enabled));
        Assert.True(RingsShown(Scenes.Players));
        Assert.True(RingsHidden(Scenes.Opponents));
    }

    /// <summary>
    /// Opponent 3 stands at the widest angle, ball to opponent against ball to the player's goal
    /// (cosine -0.6); the others at under 90 degrees.
    /// </summary>
    [Theory]
    [InlineData(1, -30f)]
    [InlineData(2, -24.5f)]
    [InlineData(4, -24.5f)]
    public void Computer_shoots_with_the_widest_angle_opponent_by_its_rule(int scene, float x)
    {
        Open(scene);
        for (int i = 0; i < 5; i++)
        {
            // Opponent 3 sits at (3, 0, 4). The others stand at x = -3 with z from 4 to 8, so each
            // has a distinct spot.
            Scenes.Opponents[i].transform.position = i == 3 ? new Vector3(3f, 0f, 4f) : new Vector3(-3f, 0f, 4f + i);
        }
        // Asks for the AI shot directly, without waiting for the turn clock.
        GameObject.FindGameObjectWithTag("opponentHandler").SendMessage("AI");
        // Every scene shoots with opponent 3 along z = -40, but x differs by scene: -30 in scene 1
        // and -24.5 in scenes 2 and 4.
        Near(new Vector3(x, 0f, -40f), Velocity(Scenes.Opponents[3]));
        // Exactly one opponent may move, so no second piece is shot.
        Assert.Single(Scenes.Opponents, o => Velocity(o) != new Vector3(0f, 0f, 0f));
    }

    [Theory]
    [InlineData(0f, 19.5f, -6f)]
    [InlineData(9f, 47.434f, -15.811f)]
    public void Expert_shoots_straight_near_a_post_and_at_the_post_elsewhere(float ball, float x, float z)
    {
        Open(3);
        // Scene 3 is the expert case. The ball's x decides the shot: at 0 the expected velocity is
        // (19.5, 0, -6); at 9 it is (47.434, 0, -15.811), a speed of 50 with x three times -z.
        Scenes.Ball.transform.position = new Vector3(ball, 0f, 0f);
        for (int i = 0; i < 5; i++)
        {
            // Opponent 3 is placed at z = 4 and the rest at z = 1, so only opponent 3 is expected
            // to be the shooter.
            Scenes.Opponents[i].transform.position = new Vector3(-3f, 0f, i == 3 ? 4f : 1f);
        }
        GameObject.FindGameObjectWithTag("opponentHandler").SendMessage("AI");
        Near(new Vector3(x, 0f, z), Velocity(Scenes.Opponents[3]));
    }

    [Fact]
    public void Goal_shows_the_text_resets_the_ball_and_pushes_pieces_out()
    {
        Open(1);
        var sound = Scenes.Game.GetComponent<AudioSource>();
        Scenes.Ball.transform.position = Scenes.PostAI.transform.position;
        Scenes.Players[0].transform.position = new Vector3(5f, 0f, 5f);
        Scenes.PostAI.SendMessage("OnTriggerEnter", Ball);
        Assert.True(Scenes.GoalText.activeSelf);
        Assert.Equal(1f, sound.volume);
        // A piece still inside the goal is pushed out; opponent 0 is expected to get a velocity of
        // (-0.5, 0, 0).
        Scenes.PostAI.SendMessage("OnTriggerStay", Scenes.Opponents[0].GetComponent<Collider>());
        Near(new Vector3(-0.5f, 0f, 0f), Velocity(Scenes.Opponents[0]));
        Scenes.PostAI.SendMessage("OnTriggerExit", Ball);
        // After 26 frames the goal text is gone and the volume drops back to 0.32. After 25 more
        // frames the ball and players are back at formation row 0.
        Engine.Frame(26);
        Assert.Equal(0.32f, sound.volume);
        Assert.False(Scenes.GoalText.activeSelf);
        Engine.Frame(25);
        Assert.Equal(new Vector3(0f, 0f, 0f), Scenes.Ball.transform.position);
        Assert.Equal(Positions(Scenes.Game.GetComponent<HandleFormationP>().jagged[0].formations), Positions(Scenes.Players));
    }

    [Theory]
    [InlineData(1, "PostAI", "1", "0")]
    [InlineData(1, "PostPlayer", "0", "1")]
    [InlineData(4, "PostAI", "1", "0")]
    [InlineData(4, "PostPlayer", "0", "1")]
    public void Goal_scores_for_the_player_in_PostAI_and_for_the_computer_in_PostPlayer(int scene, string post, string player, string computer)
    {
        Open(scene);
        GameObject.FindGameObjectWithTag(post).SendMessage("OnTriggerEnter", Ball);
        Engine.Frame();
        // Comparing both score texts as one tuple checks that the goal counted for one side only.
        Assert.Equal((player, computer), (Menu.scoreTextP.text, Menu.scoreTextAI.text));
    }

    [Fact]
    public void Match_clock_ends_a_won_tournament_match_with_the_level_raised()
    {
        Open(1);
        // The ad counter is static, so the test compares against the count before the match rather
        // than against a fixed number.
        int shown = SelvatroAds.shown;
        Scenes.PostAI.SendMessage("OnTriggerEnter", Ball);
        // 1000 frames at 0.02 s each is 20 s, which shows as 0:20. The match is expected to end at
        // 1:00.
        Engine.Frame(1000);
        Assert.Equal("Time : 0:20", Menu.timerText.text);
        RunToResult();
        Assert.Equal("Time : 1:00", Menu.timerText.text);
        Assert.Equal("Player Wins", Menu.resulttext.text);
        // The won tournament match is expected to raise levelnum from 0 to 1 and show one ad.
        Assert.Equal(1, PlayerPrefs.GetInt("levelnum", 0));
        Assert.Equal(shown + 1, SelvatroAds.shown);
    }

    [Theory]
    [InlineData(1, 0, 1, "Computer Wins")]
    [InlineData(1, 0, 0, "Match Draw")]
    [InlineData(4, 1, 0, "Player Wins")]
    public void Result_raises_the_level_only_for_a_tournament_win(int scene, int player, int computer, string result)
    {
        // PlayerScore and AIScore set the score directly, without goals. The rows cover a loss, a
        // draw and a single-player win (scene 4), and none of them is expected to raise levelnum.
        Open(scene);
        for (int i = 0; i < player; i++)
        {
            Menu.PlayerScore();
        }
        for (int i = 0; i < computer; i++)
        {
            Menu.AIScore();
        }
        RunToResult();
        Assert.Equal(result, Menu.resulttext.text);
        Assert.Equal(0, PlayerPrefs.GetInt("levelnum", 0));
    }

    [Fact]
    public void Pause_stops_the_clock_and_restart_and_menu_load_their_scenes()
    {
        Open(1);
        // 110 frames is 2.2 s, shown as 0:02. The 100 paused frames must not add time. After
        // resuming, 100 more frames bring it to 4.2 s, shown as 0:04.
        Engine.Frame(110);
        Menu.onPause();
        Engine.Frame(100);
        Assert.Equal("Time : 0:02", Menu.timerText.text);
        Assert.True(Menu.PauseMenu.gameObject.activeSelf);
        Assert.False(Menu.pause.gameObject.activeSelf);
        Menu.onResume();
        Engine.Frame(100);
        Assert.Equal("Time : 0:04", Menu.timerText.text);
        Assert.False(Menu.PauseMenu.gameObject.activeSelf);
        Menu.restart();
        // Restart needs two frames: one to load the scene and one to run its first frame, after
        // which the clock reads 0:00.
        Engine.Frame(2);
        Assert.Equal("Time : 0:00", Menu.timerText.text);
        Menu.onMenu();
        Engine.Frame();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(9, 3)]
    public void Next_loads_the_stage_of_the_level(int level, int scene)
    {
        // Rows map levelnum to the scene Next loads: 3 gives 1, 4 gives 2 and 9 gives 3.
        PlayerPrefs.SetInt("levelnum", level);
        Open(1);
        Menu.onNext();
        Engine.Frame();
        Assert.Equal(scene, Application.loadedLevel);
    }
}
