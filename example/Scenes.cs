/*
 * Builds each scene in code and keeps that scene's objects in static fields for the host. Register
 * maps build indexes 0 to 4 to builders. Engine.Load drops the old objects and then calls a
 * builder, so the fields a builder sets always point into the current scene. Menu makes the
 * StoreHandler with its six menus, pickers and stage images. Match builds the one pitch used by
 * all four match scenes, choosing single-player script types for stage 4 and the opponent handler
 * type by stage. Wire sets public script fields by name through reflection, in the way a scene
 * file does.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scenes, built in code as the engine would load them from scene files: 0 "menu", 1
/// "levelQualifier", 2 "levelGroup", 3 "levelKnockout" and 4 "singlePlayer". It keeps the objects
/// that the host and the tests act on. The pitch runs along x: the player's goal at x -10, the
/// computer's at x 10, seen from a camera above it.
/// </summary>
public static class Scenes
{
    public static readonly string[] FlagNames = { "Brazil", "Germany", "Spain", "France", "Italy", "England", "Argentina", "Portugal" };
    // The art: blank placeholders named like the flags.
    public static readonly Sprite[] Sprites = FlagNames.Select(n => new Sprite { name = n }).ToArray();
    /// <summary>
    /// Index order matters: the qualifier opponents get Textures[4..8] (Italy, England, Argentina,
    /// Portugal) and the group opponents get Textures[2..5] (Spain, France, Italy).
    /// </summary>
    public static readonly Texture[] Textures = FlagNames.Select(n => new Texture { name = n }).ToArray();
    private static readonly string[] formations = { "Formation 2-2", "Formation 3-1", "Formation 1-3" };
    /// <summary>
    /// Three labels each; the match's menu.durations {1, 2, 3} lines up with these minute counts.
    /// </summary>
    private static readonly string[] durations = { "1 minute", "2 minutes", "3 minutes" };
    /// <summary>
    /// Indexed by stage - 1: qualifier, group, knockout, then single player, matching build indexes
    /// 1 to 4.
    /// </summary>
    private static readonly Type[] opponentHandlers = { typeof(opponenethandlerQualifier), typeof(opponenethandler), typeof(opponenethandlerExpert), typeof(opponenethandlerSP) };

    /// <summary>
    /// Each load overwrites only the fields its own builder sets; the rest still hold objects from
    /// a scene that Engine.Load has dropped.
    /// </summary>
    public static StoreHandler Store;
    public static SoundToggleHandler Sound;
    public static CheckScript Leaderboard;
    public static GameObject Game, Ball, PostPlayer, PostAI, GoalText, Flashes;
    public static GameObject[] Players, Opponents;
    public static InGameAdHandler Ads;

    public static void Register()
    {
        // These numbers are the build indexes that LoadLevel and LoadScene take; Engine.Load
        // throws for one not registered here.
        Engine.AddScene(0, "menu", Menu);
        Engine.AddScene(1, "levelQualifier", () => Match(1));
        Engine.AddScene(2, "levelGroup", () => Match(2));
        Engine.AddScene(3, "levelKnockout", () => Match(3));
        Engine.AddScene(4, "singlePlayer", () => Match(4));
    }

    private static void Menu()
    {
        var store = Store = Make("StoreHandler").AddComponent<StoreHandler>();
        store.MainMenu = Make("MainMenu");
        store.configMenu = Make("ConfigMenu");
        store.configMenuSingle = Make("ConfigMenuSingle");
        store.QualifierMenu = Make("QualifierMenu");
        store.groupMenu = Make("GroupMenu");
        store.KnockoutMenu = Make("KnockoutMenu");
        // Each flag picker has one entry per flag, eight in all, named "Flag Brazil" and so on,
        // each showing that flag's sprite.
        store.flagsP = FlagPicker(store.configMenu, "Flag");
        store.formationP = Picker(store.configMenu, formations);
        store.Duration = Picker(store.configMenu, durations);
        store.flagsPS = FlagPicker(store.configMenuSingle, "Flag");
        store.flagsAIS = FlagPicker(store.configMenuSingle, "Opponent flag");
        store.formationPS = Picker(store.configMenuSingle, formations);
        store.formationAIS = Picker(store.configMenuSingle, formations);
        store.DurationS = Picker(store.configMenuSingle, durations);
        // Three locks on the qualifier menu and two on the group menu, plus a Player image tagged
        // playerPos on each menu.
        store.locksQualifier = Images(store.QualifierMenu, "Lock", 3);
        MakeImage("Player", store.QualifierMenu, "playerPos");
        store.locksGroup = Images(store.groupMenu, "Lock", 2);
        MakeImage("Player", store.groupMenu, "playerPos");
        // The seven Team images and three Player images are kept in no field; only their names and
        // the knockoutteam and playerPos tags reach the scripts.
        Images(store.KnockoutMenu, "Team", 7, "knockoutteam");
        Images(store.KnockoutMenu, "Player", 3, "playerPos");
        store.semifinalOpponentImages = Images(store.KnockoutMenu, "Semifinal opponent", 3);
        store.finalOpponentImage = MakeImage("Final opponent", store.KnockoutMenu);
        store.KnockoutMenu.AddComponent<KnockoutStage>().flagsP = Sprites;
        // The toggle is a child of MainMenu, so hiding MainMenu also takes it out of the frame
        // loop, which skips objects that are inactive in the hierarchy.
        Sound = Make("SoundToggle", store.MainMenu).AddComponent<SoundToggleHandler>();
        Sound.gameObject.AddComponent<Toggle>();
        Leaderboard = Make("Leaderboard").AddComponent<CheckScript>();
        Leaderboard.leaderboard = miniconstants.leaderboard_mini_football_game;
    }

    private static void Match(int stage)
    {
        // Stage 4, the singlePlayer scene, swaps in the single-player goal, input and game handler
        // types.
        bool single = stage == 4;
        // The camera at y 20 over the origin, tagged MainCamera, is what Camera.main finds and
        // what the host's Flick maps pieces through.
        Make("Camera", tag: "MainCamera", y: 20f).AddComponent<Camera>();
        // Game is made before the goals and pieces because their gamehandler fields are wired to
        // it; its scripts are added later.
        Game = Make("GameHandler", tag: "GameController");
        var opponentHandler = Make("OpponentHandler", tag: "opponentHandler");
        Ball = Make("Football", tag: "football");
        Ball.AddComponent<Rigidbody>();
        Ball.AddComponent<Collider>();
        Ball.AddComponent<AudioSource>();
        Ball.AddComponent<audiohandler>();
        PostPlayer = Make("PostPlayer", tag: "PostPlayer", x: -10f);
        PostAI = Make("PostAI", tag: "PostAI", x: 10f);
        // Each goal's right axis points out of it, into the pitch.
        PostAI.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        GoalText = Make("GoalText");
        // GoalText starts hidden, and the goal scripts get it through their text field.
        GoalText.SetActive(false);
        foreach (var post in new[] { PostPlayer, PostAI })
        {
            post.AddComponent<Collider>();
            Wire(post.AddComponent(single ? typeof(GoalSP) : typeof(goal)), "gamehandler", Game, "text", GoalText);
        }
        // Only the player's pieces get an input script and an arrow; the computer's five pieces
        // get neither.
        Players = Pieces("Player", single ? typeof(inputplayerSP) : typeof(inputplayer));
        Opponents = Pieces("opponent", null);

        // startpos is a fresh object at the origin, and playerturn is wired as true.
        Wire(Game.AddComponent(single ? typeof(GameHandlerSP) : typeof(gamehandler)),
            "football", Ball, "startpos", Make("StartPos").transform, "playerturn", true, "opponenthandler", opponentHandler, "flagsP", Textures);
        // Three player formations of five slots each; for formation 0 on side -1, slot 0 lands at
        // (-2, 0, -4) and slot 4 at (-4, 0, 4).
        Game.AddComponent<HandleFormationP>().jagged = Enumerable.Range(0, 3).Select(f => new formatonlistP { formations = Slots(-1f, f) }).ToArray();
        var menu = Game.AddComponent<MenuHandler>();
        // PauseMenu and LevelCompleteMenu are top-level images that are created active; the host
        // takes LevelCompleteMenu turning active as the end of a match.
        menu.PauseMenu = MakeImage("PauseMenu", null);
        menu.LevelCompleteMenu = MakeImage("LevelCompleteMenu", null);
        // The result text is a child of LevelCompleteMenu, so it is inactive in the hierarchy
        // whenever that menu is hidden.
        menu.resulttext = Make("Result", menu.LevelCompleteMenu.gameObject).AddComponent<Text>();
        menu.scoreTextP = Make("PlayerScore").AddComponent<Text>();
        menu.scoreTextAI = Make("ComputerScore").AddComponent<Text>();
        menu.timerText = Make("Timer").AddComponent<Text>();
        menu.pause = Make("PauseButton").AddComponent<Button>();
        menu.durations = new[] { 1, 2, 3 };
        Game.AddComponent<AudioSource>();

        // The computer's formations are the player's slots mirrored to side 1, at positive x.
        opponentHandler.AddComponent<HandleFormation>().jagged = Enumerable.Range(0, 3).Select(f => new formatonlist { formations = Slots(1f, f) }).ToArray();
        // The handler is added by Type, so it comes back as a plain Component and its fields can
        // only be set by name through Wire.
        var handler = opponentHandler.AddComponent(opponentHandlers[stage - 1]);
        Wire(handler, "playerpost", PostPlayer, "gamehandler", Game, "flagsP", Textures);
        // Only the first three stages get an extra field: four qualifier flags, three group flags,
        // or PostAI for the knockout handler.
        if (stage == 1)
        {
            Wire(handler, "oppoQualFlags", Textures[4..8]);
        }
        else if (stage == 2)
        {
            Wire(handler, "oppoGrpFlags", Textures[2..5]);
        }
        else if (stage == 3)
        {
            Wire(handler, "post", PostAI);
        }

        Flashes = Make("CameraFlashes");
        for (int i = 0; i < 4; i++)
        {
            // The four flashes exist, hidden, before CameraFlashes is added to their parent.
            Make("Flash " + i, Flashes).SetActive(false);
        }
        Flashes.AddComponent<CameraFlashes>();
        Ads = Make("Ads").AddComponent<InGameAdHandler>();
    }

    private static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
    {
        // The tag is set after the constructor has already added the object to the engine's object
        // list.
        var made = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }
        // The position is set after parenting, so x, y and z are relative to the parent.
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    private static Image MakeImage(string name, GameObject parent, string tag = "Untagged", Sprite sprite = null)
    {
        var image = Make(name, parent, tag).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    private static Image[] Images(GameObject menu, string name, int count, string tag = "Untagged") =>
        Enumerable.Range(0, count).Select(i => MakeImage(name + " " + i, menu, tag)).ToArray();

    private static GameObject[] FlagPicker(GameObject menu, string name) =>
        Sprites.Select(s => MakeImage(name + " " + s.name, menu, sprite: s).gameObject).ToArray();

    /// <summary>
    /// Each entry is a bare child named by its label, with no Image.
    /// </summary>
    private static GameObject[] Picker(GameObject menu, string[] names) => names.Select(n => Make(n, menu)).ToArray();

    /// <summary>Five pieces, each with its arrow as child 0 when it takes input, and a "ring".</summary>
    private static GameObject[] Pieces(string tag, Type input) => Enumerable.Range(0, 5).Select(i =>
    {
        // Pieces are named "Player 0" to "Player 4" or "opponent 0" to "opponent 4", and each is
        // tagged with its side's name.
        var piece = Make(tag + " " + i, tag: tag);
        piece.AddComponent<MeshRenderer>();
        piece.AddComponent<Rigidbody>();
        piece.AddComponent<Collider>();
        if (input != null)
        {
            // The arrow is made before the ring so that it is child 0, where Flick looks for it;
            // timesforce is wired as 20.
            Make("Arrow", piece);
            Wire(piece.AddComponent(input), "timesforce", 20f, "gamehandler", Game);
        }
        Make("ring", piece);
        return piece;
    }).ToArray();

    /// <summary>Formation f of a side (-1 the player's, 1 the computer's): slot i at x = side * (2 + 2 * (i % 3) + f), z = 2 * (i - 2).</summary>
    private static Transform[] Slots(float side, int formation) =>
        Enumerable.Range(0, 5).Select(i => Make("Slot " + i, x: side * (2 + 2 * (i % 3) + formation), z: 2f * (i - 2)).transform).ToArray();

    /// <summary>Sets a component's public fields by name, as a scene file does.</summary>
    private static void Wire(Component component, params object[] fields)
    {
        // Fields come as name and value pairs. An odd count throws on fields[i + 1], and a name
        // with no public field makes GetField return null, so SetValue throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.GetType().GetField((string)fields[i]).SetValue(component, fields[i + 1]);
        }
    }
}
