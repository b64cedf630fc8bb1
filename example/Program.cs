/*
 * Drives one whole scripted session through the built scenes and prints what the scripts leave
 * visible. Main registers the scenes, clears saved ints and loads scene 0. It then works the
 * menu's sound and leaderboard calls and the tournament pickers, plays ten tournament levels and
 * one single-player match, and finally quits from the menu. Scenes holds only the current scene's
 * live objects, so the code reads Scenes.Store, Scenes.Game and the others again after any frame
 * that may have loaded a scene. A load a script requests happens only at the end of an
 * Engine.Frame, so every menu or level action is followed by frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: plays one scripted session through the scenes by the scripts' own entry points, as the
/// engine and a player would, and prints what the scripts show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Register has to come first: Engine.Load looks the index up in the scene table and throws
        // for an index never added.
        Scenes.Register();
        // Clears every saved int, so each GetInt below falls back to its default until a script
        // stores that key.
        PlayerPrefs.DeleteAll();
        Engine.Load(0);
        // Load builds the menu objects at once, but their Start only runs inside a frame, so this
        // frame comes before the shown menu is read.
        Engine.Frame();
        Console.WriteLine("Menu shown: " + ShownMenu().name);

        // After each call the listener's global volume and the SoundSetting int are printed; an
        // unset SoundSetting prints as its default of 1.
        Scenes.Sound.SetAudio(true);
        Console.WriteLine("Sound muted: volume " + AudioListener.volume + ", SoundSetting " + PlayerPrefs.GetInt("SoundSetting", 1));
        Scenes.Sound.SetAudio(false);
        Console.WriteLine("Sound on: volume " + AudioListener.volume + ", SoundSetting " + PlayerPrefs.GetInt("SoundSetting", 1));

        Scenes.Leaderboard.LogIn();
        Scenes.Leaderboard.OnAddScoreToLeaderBorad(120);
        Scenes.Leaderboard.OnShowLeaderBoard();
        Scenes.Leaderboard.OnLogOut();
        Console.WriteLine("Signed in after log out: " + Social.localUser.authenticated);

        var store = Scenes.Store;
        store.onPlayMainmenu();
        store.cycleplane(1);
        store.cycleformP(-1);
        store.cycleDur(1);
        store.cycleDur(-1);
        // Shown throws unless exactly one entry of a picker is active, so this print also checks
        // that each picker keeps a single choice.
        Console.WriteLine("Tournament picks: " + Shown(store.flagsP) + ", " + Shown(store.formationP) + ", " + Shown(store.Duration) + "; flagP " + PlayerPrefs.GetInt("flagP", 0));

        // Ten levels: 0 to 3 go through the qualifier menu, 4 to 6 through the group menu and 7 to
        // 9 through the knockout menu. Level 5, for example, fails level < 4, passes level < 7 and
        // so calls onGroup.
        for (int level = 0; level < 10; level++)
        {
            // Level 1 is reached by onNext straight from the first match.
            if (level != 1)
            {
                // Scene 0 was rebuilt on the return from the last match, so the StoreHandler is
                // fetched again; the old one belongs to dropped objects.
                store = Scenes.Store;
                store.onPlayMainmenu();
                store.onPlayConfigMenu();
                PrintStageMenu(level);
                if (level < 4)
                {
                    store.onQuallifier();
                }
                else if (level < 7)
                {
                    store.onGroup();
                }
                else
                {
                    store.onKnockout();
                }
                // The stage button's load request is carried out at the end of this frame;
                // PlayMatch's first frame then starts the match scene.
                Engine.Frame();
            }
            PlayMatch(level == 0);
            // Read after PlayMatch because the first match restarts its scene, which replaces
            // Scenes.Game.
            var menu = Scenes.Game.GetComponent<MenuHandler>();
            if (level == 0)
            {
                menu.onNext();
            }
            else
            {
                menu.onMenu();
            }
            // The scene loads at the end of this frame and starts in the next.
            Engine.Frame(2);
        }

        store = Scenes.Store;
        store.ShowConfigMenuSingle();
        store.cycleflagPS(1);
        store.cycleflagAIS(-1);
        store.cycleformPS(1);
        store.cycleformAIS(-1);
        store.cycleDurS(-1);
        store.cycleDurS(1);
        Console.WriteLine("Single-player picks: " + Shown(store.flagsPS) + " v " + Shown(store.flagsAIS) + ", " + Shown(store.formationPS) + " v " + Shown(store.formationAIS) + ", " + Shown(store.DurationS));
        store.onSinglePlay();
        // This frame carries out the requested load of the single-player scene, and the saved ints
        // are printed after it.
        Engine.Frame();
        Console.WriteLine("Saved: FormP " + PlayerPrefs.GetInt("FormP", 0) + ", FormAI " + PlayerPrefs.GetInt("FormAI", 0) + ", flagAI " + PlayerPrefs.GetInt("flagAI", 0) + ", Duration " + PlayerPrefs.GetInt("Duration", 0));
        // The new scene's Start runs in this frame, before its pieces and flags are printed.
        Engine.Frame();
        PrintSides();
        Flick(Scenes.Players[2]);
        // Here the ball goes into the player's own goal, while the tournament matches put it into
        // PostAI.
        Score(Scenes.PostPlayer);
        RunToResult();
        Scenes.Game.GetComponent<MenuHandler>().onMenu();
        Engine.Frame(2);
        // Application.Quit only sets Engine.quitRequested in this host, and that flag is what the
        // print reports.
        Scenes.Store.onQuit();
        Console.WriteLine("Menu shown: " + ShownMenu().name + "; quit requested: " + Engine.quitRequested);
    }

    /// <summary>
    /// Plays one match of the current level scene: a flick, the wait for the computer's turn, a
    /// ball put into PostAI, then frames until the result shows. The first match also exercises
    /// pause, resume, restart, a ball hit, the push-out from a goal and an ad.
    /// </summary>
    private static void PlayMatch(bool firstMatch)
    {
        // Starts the scene that was loaded at the end of the caller's last frame.
        Engine.Frame();
        PrintSides();
        var menu = Scenes.Game.GetComponent<MenuHandler>();
        if (firstMatch)
        {
            // At the fixed 0.02 s step, 100 frames are 2 s of game time. The same count is run
            // while paused and after resuming, so the timer texts can be compared.
            Engine.Frame(100);
            menu.onPause();
            Engine.Frame(100);
            Console.WriteLine("  paused at " + menu.timerText.text + ", pause menu shown: " + menu.PauseMenu.gameObject.activeSelf);
            menu.onResume();
            Engine.Frame(100);
            Console.WriteLine("  resumed: " + menu.timerText.text);
            // The restart's load happens at the end of the first of these frames and the rebuilt
            // scene starts in the second, so Scenes.Game is read again for the print.
            menu.restart();
            Engine.Frame(3);
            Console.WriteLine("  restarted " + SceneManager.GetActiveScene().name + ": " + Scenes.Game.GetComponent<MenuHandler>().timerText.text);

            // No physics is simulated, so contacts arrive as messages: first player piece 1
            // touching the ball, then opponent 0 sitting inside the computer's goal.
            Scenes.Ball.SendMessage("OnCollisionEnter", new Collision(Scenes.Players[1]));
            Console.WriteLine("  a piece hits the ball: hit sound playing " + Scenes.Ball.GetComponent<AudioSource>().isPlaying);
            Scenes.PostAI.SendMessage("OnTriggerStay", Scenes.Opponents[0].GetComponent<Collider>());
            Console.WriteLine("  a piece inside PostAI is pushed out: velocity " + Scenes.Opponents[0].GetComponent<Rigidbody>().velocity);
            Scenes.Ads.ShowAd();
        }
        Flick(Scenes.Players[2]);
        // Velocities are copied before the wait so that only opponents whose velocity changed are
        // reported as the computer's shot; Vector3 != compares with a small tolerance.
        var before = Scenes.Opponents.Select(o => o.GetComponent<Rigidbody>().velocity).ToArray();
        // The turn passes 3 s after the flick; the computer shoots on the next step.
        Engine.Frame(152);
        for (int i = 0; i < Scenes.Opponents.Length; i++)
        {
            var velocity = Scenes.Opponents[i].GetComponent<Rigidbody>().velocity;
            if (velocity != before[i])
            {
                Console.WriteLine("  the computer shoots with " + Scenes.Opponents[i].name + ": velocity " + velocity);
            }
        }
        // The ball is put into PostAI, the computer's goal at x 10.
        Score(Scenes.PostAI);
        RunToResult();
    }

    private static void PrintSides()
    {
        // Flag prints "no flag" while a piece's material has no texture.
        Console.WriteLine("  " + SceneManager.GetActiveScene().name + ": player " + Flag(Scenes.Players[0]) + " v computer " + Flag(Scenes.Opponents[0])
            + ", ball at " + Scenes.Ball.transform.position + ", player 0 at " + Scenes.Players[0].transform.position + ", opponent 0 at " + Scenes.Opponents[0].transform.position);
    }

    /// <summary>
    /// Imitates a player's drag on a piece through the scripts' mouse handlers, then runs one frame
    /// with the button released.
    /// </summary>
    public static void Flick(GameObject piece)
    {
        // The camera sits 20 units above the origin at 20 pixels per unit, so a piece at world (2,
        // 0, -4) maps to screen (440, 160, 20).
        var press = Camera.main.WorldToScreenPoint(piece.transform.position);
        Input.mousePosition = press;
        piece.SendMessage("OnMouseDown");
        // Pulled back, away from the computer's goal.
        Input.mousePosition = press - new Vector3(200f, 0f, 0f);
        piece.SendMessage("OnMouseDrag");
        // Child 0 is the Arrow that Scenes.Pieces makes first on every piece that takes input.
        var arrow = piece.transform.GetChild(0);
        Console.WriteLine("  drag on " + piece.name + ": arrow shown " + arrow.gameObject.activeSelf + ", scale " + arrow.localScale + ", right " + arrow.right);
        // The release is seen only during the next frame, because Engine.Frame clears the flag at
        // its end.
        Input.mouseButtonUp = true;
        Engine.Frame();
        // GetComponent<MonoBehaviour> finds the piece's input script, its only behaviour, so the
        // print shows whether the flick disabled it.
        Console.WriteLine("  flick " + piece.name + ": velocity " + piece.GetComponent<Rigidbody>().velocity + ", input on " + piece.GetComponent<MonoBehaviour>().enabled);
    }

    /// <summary>
    /// Imitates a goal. The ball is moved onto the post and the trigger enter and exit messages are
    /// sent. Then 50 frames run, 1 s at 0.02 s each, before the score and ball position are
    /// printed.
    /// </summary>
    private static void Score(GameObject post)
    {
        var ball = Scenes.Ball.GetComponent<Collider>();
        var sound = Scenes.Game.GetComponent<AudioSource>();
        Scenes.Ball.transform.position = post.transform.position;
        post.SendMessage("OnTriggerEnter", ball);
        Console.WriteLine("  ball in " + post.name + ": goal text shown " + Scenes.GoalText.activeSelf + ", volume " + sound.volume);
        post.SendMessage("OnTriggerExit", ball);
        Engine.Frame(50);
        var menu = Scenes.Game.GetComponent<MenuHandler>();
        Console.WriteLine("  a second later: score " + menu.scoreTextP.text + " - " + menu.scoreTextAI.text + ", ball at " + Scenes.Ball.transform.position
            + ", goal text shown " + Scenes.GoalText.activeSelf + ", volume " + sound.volume);
    }

    private static void RunToResult()
    {
        var menu = Scenes.Game.GetComponent<MenuHandler>();
        // Keeps running frames, with no cap, until the level-complete menu turns active.
        while (!menu.LevelCompleteMenu.gameObject.activeSelf)
        {
            Engine.Frame();
        }
        // levelnum prints as 0 while no script has stored it.
        Console.WriteLine("  " + menu.timerText.text + ", score " + menu.scoreTextP.text + " - " + menu.scoreTextAI.text + ": " + menu.resulttext.text + ", levelnum " + PlayerPrefs.GetInt("levelnum", 0));
    }

    /// <summary>
    /// Prints the shown menu and its active children with their sprite names. Every child of the
    /// stage menus carries an Image as Scenes builds them, but picker entries under the config
    /// menus carry none, so this expects a stage menu to be the shown one.
    /// </summary>
    private static void PrintStageMenu(int level)
    {
        var menu = ShownMenu();
        Console.WriteLine("Level " + level + ": " + menu.name);
        for (int i = 0; i < menu.transform.childCount; i++)
        {
            var child = menu.transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                var sprite = child.GetComponent<Image>().sprite;
                Console.WriteLine("  " + child.name + (sprite == null ? "" : ": " + sprite.name));
            }
        }
    }

    public static GameObject ShownMenu()
    {
        var store = Scenes.Store;
        // Single throws unless exactly one of the six menus is active, so each call also checks
        // that the scripts show one menu at a time.
        return new[] { store.MainMenu, store.configMenu, store.configMenuSingle, store.QualifierMenu, store.groupMenu, store.KnockoutMenu }.Single(m => m.activeSelf);
    }

    public static string Shown(GameObject[] entries) => entries.Single(e => e.activeSelf).name;

    /// <summary>
    /// A new renderer's material has no texture, so a piece prints "no flag" until a script assigns
    /// one.
    /// </summary>
    public static string Flag(GameObject piece) => piece.GetComponent<MeshRenderer>().material.mainTexture?.name ?? "no flag";
}
