/*
 * Drives the menu scene: it switches between menu panels, runs the option pickers, saves choices
 * to PlayerPrefs and loads the game scenes. Each picker is an array of option objects of which
 * only the entry at the current index is shown; cycle methods hide that entry, step the index with
 * wraparound and show the new one. The tournament and single-player pickers share the index fields
 * for player flag, player formation and duration. onPlayConfigMenu reads the saved levelnum
 * progress to choose the qualifier, group or knockout menu, remove locks and fill the knockout
 * bracket with the player's flag and random opponents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class StoreHandler : MonoBehaviour {
    public GameObject MainMenu;
    public GameObject configMenuSingle;
    public GameObject configMenu;
    public GameObject groupMenu;
    public GameObject KnockoutMenu;
    public GameObject QualifierMenu;
    /// <summary>
    /// Filled from semifinalOpponentImages in Start; semifinalOpponents writes three sprites here
    /// and finalOpponent copies one back out.
    /// </summary>
    public static Image[] Semifianlopponent;
    private int semiopponent1;
    private int semiopponent2;
    private int semiopponent3;
    /// <summary>
    /// Lock images over the qualifier and group levels; onPlayConfigMenu hides the first ones the
    /// saved progress has reached.
    /// </summary>
    public Image[] locksQualifier;
    public Image[] locksGroup;
    public static Image finalopponent;
    // The knockout menu's semifinal and final opponent images, copied into the statics in Start.
    public Image[] semifinalOpponentImages;
    public Image finalOpponentImage;
    private int finalist;
    /// <summary>
    /// Flags of every team other than the player's, rebuilt by fillKnockoutTeamsArray and read by
    /// index in fillKnockoutTeamsFlags.
    /// </summary>
    private List<Sprite> knockeoutTeamFlags = new List<Sprite>();
    public GameObject[] flagsP;
    /// <summary>
    /// Shared by the flagsP and flagsPS pickers and saved as flagP; currformP and currduration are
    /// likewise shared by their two pickers.
    /// </summary>
    private int currentflagP;
    /// <summary>
    /// Drives only flagsAIS and is saved as flagAI when single play starts.
    /// </summary>
    private int currentflagAI;
    public GameObject[] formationP;
    private int currformP;
    private int currformAI;
    public GameObject[] Duration;
    private int currduration;

    /// <summary>
    /// Single-player counterparts of the pickers above; the AI ones have their own indices.
    /// </summary>
    public GameObject[] flagsPS;
    public GameObject[] flagsAIS;
    public GameObject[] formationPS;
    public GameObject[] formationAIS;
    public GameObject[] DurationS;
    private Sprite playerFlag;
    GameObject[] playerImage;
    /// <summary>
    /// Saved tournament progress: 0-3 qualifier, 4-6 group, 7-9 knockout, as branched in
    /// onPlayConfigMenu.
    /// </summary>
    private int levelcounter;
    /// <summary>
    /// Objects tagged knockoutteam, found again each time the knockout menu opens.
    /// </summary>
    public static GameObject[] knockoutteams;

    void Start ()
    {
        // levelcounter is set only here, so a new levelnum takes effect the next time this scene
        // starts.
        levelcounter = PlayerPrefs.GetInt ("levelnum", 0);
		print (levelcounter);
        // These statics must be assigned before semifinalOpponents or finalOpponent run, since
        // both go through them.
        Semifianlopponent = semifinalOpponentImages;
        finalopponent = finalOpponentImage;

        // Every option is hidden first so that only the entry at each current index, switched on
        // below, is visible in each picker.
        disableflagP();
        disableformP();
        disableDuration();

        disableflagPS();
        disableflagAIS();
        disableformPS();
        disableformAIS();
        disableDurationS();

       

        // Only the player's flag is restored from preferences; the other pickers start at their
        // first option.
        currentflagP = PlayerPrefs.GetInt("flagP", 0);
        currentflagAI = 0;
        currformP = 0;
        currformAI = 0;
        currduration = 0;
        // Must run after the indices are reset (the player's flag to the saved one), since it shows
        // the entry at each current index.
        tournamentStart();
        SPStart();

        ShowMainMenu();
    }

    /// <summary>
    /// Shows the tournament picker entries at the current indices after Start hid them all.
    /// </summary>
    void tournamentStart()
    {
        flagsP[currentflagP].gameObject.SetActive(true);
        formationP[currformP].gameObject.SetActive(true);
        Duration[currduration].gameObject.SetActive(true);
    }

    void SPStart()
    {
        // The single-player flag picker opens on the same saved flag as the tournament one because
        // both use currentflagP.
        flagsPS[currentflagP].gameObject.SetActive(true);
        flagsAIS[currentflagAI].gameObject.SetActive(true);
        formationPS[currformP].gameObject.SetActive(true);
        formationAIS[currformAI].gameObject.SetActive(true);
        DurationS[currduration].gameObject.SetActive(true);
    }

    public void onQuit()
    {
        Application.Quit();
    }

    private void disableall()
    {
        // Hides five menu roots; configMenuSingle is left as it is.
        MainMenu.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(false);
        groupMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(false);
    }

    void imagePlacing()
    {
        // FindGameObjectsWithTag only returns active objects, so the qualifier or group menu must
        // be shown before this runs, as onPlayConfigMenu does.
        playerImage = GameObject.FindGameObjectsWithTag("playerPos");
        playerFlag = this.flagsP[currentflagP].GetComponent<Image>().sprite;
        for (int i = 0; i < playerImage.Length; i++)
        {
            playerImage[i].GetComponent<Image>().sprite = playerFlag;
        }
    }


    private void disableDuration()
    {
        for (int i = 0; i < Duration.Length; i++)
        {
            Duration[i].gameObject.SetActive(false);
        }
    }


    private void disableflagP()
    {
        for (int i = 0; i < flagsP.Length; i++)
        {
            flagsP[i].gameObject.SetActive(false);
        }
    }

    private void enableflagP()
    {
        for (int i = 0; i < flagsP.Length; i++)
        {
            flagsP[i].gameObject.SetActive(true);
        }
    }

    private void disableformP()
    {
        for (int i = 0; i < formationP.Length; i++)
        {
            formationP[i].gameObject.SetActive(false);
        }
    }



    private void disableDurationS()
    {
        for (int i = 0; i < DurationS.Length; i++)
        {
            DurationS[i].gameObject.SetActive(false);
        }
    }


    private void disableflagPS()
    {
        for (int i = 0; i < flagsPS.Length; i++)
        {
            flagsPS[i].gameObject.SetActive(false);
        }
    }
    
    private void enableflagPS()
    {
        for (int i = 0; i < flagsPS.Length; i++)
        {
            flagsPS[i].gameObject.SetActive(true);
        }
    }

    private void disableflagAIS()
    {
        for (int i = 0; i < flagsAIS.Length; i++)
        {
            flagsAIS[i].gameObject.SetActive(false);
        }
    }

    private void disableformPS()
    {
        for (int i = 0; i < formationPS.Length; i++)
        {
            formationPS[i].gameObject.SetActive(false);
        }
    }

    private void disableformAIS()
    {
        for (int i = 0; i < formationAIS.Length; i++)
        {
            formationAIS[i].gameObject.SetActive(false);
        }
    }

    public void cycleplane(int j)
    {
        // j is the step, such as -1 or 1. With 8 flags, index 7 plus 1 becomes 8 and wraps to 0,
        // and 0 minus 1 wraps to 7; a larger step that overshoots lands on the first or last entry
        // instead of carrying the remainder.
        flagsP[currentflagP].gameObject.SetActive(false);
        currentflagP += j;
        if (currentflagP < 0)
        {
            currentflagP = flagsP.Length - 1;
        }
        else if (currentflagP >= flagsP.Length)
        {
            currentflagP = 0;
        }
        flagsP[currentflagP].gameObject.SetActive(true);
        // Saved at once because onPlayConfigMenu and fillKnockoutTeamsArray reload currentflagP
        // from flagP.
        PlayerPrefs.SetInt("flagP", currentflagP);
    }
    
    public void cycleflagPS(int j)
    {
        // Hides the flagsPS entry at the shared index; the flagsP entry at that index stays as it
        // is.
        flagsPS[currentflagP].gameObject.SetActive(false);
        currentflagP += j;
        if (currentflagP < 0)
        {
            currentflagP = flagsPS.Length - 1;
        }
        else if (currentflagP >= flagsPS.Length)
        {
            currentflagP = 0;
        }
        flagsPS[currentflagP].gameObject.SetActive(true);
        PlayerPrefs.SetInt("flagP", currentflagP);
    }

    /// <summary>
    /// The AI flag is not saved here; onSinglePlay stores it as flagAI.
    /// </summary>
    public void cycleflagAIS(int j)
    {
        flagsAIS[currentflagAI].gameObject.SetActive(false);
        currentflagAI += j;
        if (currentflagAI < 0)
        {
            currentflagAI = flagsAIS.Length - 1;
        }
        else if (currentflagAI >= flagsAIS.Length)
        {
            currentflagAI = 0;
        }
        flagsAIS[currentflagAI].gameObject.SetActive(true);
    }

    public void cycleformP(int j)
    {
        // The formation is saved as FormP only when a play button is pressed.
        formationP[currformP].gameObject.SetActive(false);
        currformP += j;
        if (currformP < 0)
        {
            currformP = formationP.Length - 1;
        }
        else if (currformP >= formationP.Length)
        {
            currformP = 0;
        }
        formationP[currformP].gameObject.SetActive(true);
    }

    public void cycleformPS(int j)
    {
        formationPS[currformP].gameObject.SetActive(false);
        currformP += j;
        if (currformP < 0)
        {
            currformP = formationPS.Length - 1;
        }
        else if (currformP >= formationPS.Length)
        {
            currformP = 0;
        }
        formationPS[currformP].gameObject.SetActive(true);
    }

    public void cycleformAIS(int j)
    {
        formationAIS[currformAI].gameObject.SetActive(false);
        currformAI += j;
        if (currformAI < 0)
        {
            currformAI = formationAIS.Length - 1;
        }
        else if (currformAI >= formationAIS.Length)
        {
            currformAI = 0;
        }
        formationAIS[currformAI].gameObject.SetActive(true);
    }

    /// <summary>
    /// Duration follows the same wrap rule and is saved as Duration by the play buttons.
    /// </summary>
    public void cycleDur(int j)
    {
        Duration[currduration].gameObject.SetActive(false);
        currduration+= j;
        if (currduration < 0)
        {
            currduration = Duration.Length - 1;
        }
        else if (currduration >= Duration.Length)
        {
            currduration = 0;
        }
        Duration[currduration].gameObject.SetActive(true);
    }

    public void cycleDurS(int j)
    {
        DurationS[currduration].gameObject.SetActive(false);
        currduration += j;
        if (currduration < 0)
        {
            currduration = DurationS.Length - 1;
        }
        else if (currduration >= DurationS.Length)
        {
            currduration = 0;
        }
        DurationS[currduration].gameObject.SetActive(true);
    }

    public void onPlayConfigMenu()//play button in the config menu to start the game
    {
        // Reloads the saved flag, which cycleplane and cycleflagPS keep up to date.
        currentflagP = PlayerPrefs.GetInt("flagP", 0);

        // Example: levelnum 2 shows the qualifier menu and hides the first two qualifier locks; 0
        // hides none.
        if (levelcounter < 4)
        {
            ShowQualifierMenu();
            if (levelcounter == 1)
            {
                for (int i = 0; i < 1; i++)
                {
                    locksQualifier[i].gameObject.SetActive(false);
                }
            } else if (levelcounter == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    locksQualifier[i].gameObject.SetActive(false);
                }
            } else if (levelcounter == 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    locksQualifier[i].gameObject.SetActive(false);
                }
            }
            imagePlacing();
        } else if (levelcounter >= 4 && levelcounter < 7)
        {
            ShowGroupMenu();
            // Group levels start at 4, so level 5 unlocks one group lock and level 6 two; level 4
            // unlocks none.
            if (levelcounter == 5)
            {
                for (int i = 0; i < 1; i++)
                {
					locksGroup[i].gameObject.SetActive (false);

                }
            }
            else if (levelcounter == 6)
            {
                for (int i = 0; i < 2; i++)
                { 
					locksGroup[i].gameObject.SetActive (false);

                }
            }
            imagePlacing();

        } else if (levelcounter >= 7)
        {
            // Level 7 fills only the first playerPos image, 8 the first two with random semifinal
            // opponents, and 9 all of them plus a final opponent; values above 9 match no branch
            // and leave the menus unchanged.
            if (levelcounter == 7)
            {
                ShowKnockOutMenu();
                playerImage = GameObject.FindGameObjectsWithTag("playerPos");
                playerFlag = flagsP[currentflagP].GetComponent<Image>().sprite;
                for (int i = 0; i < 1; i++)
                {
                    playerImage[i].GetComponent<Image>().sprite = playerFlag;
                }
            }
            else if (levelcounter == 8)
            {
                ShowKnockOutMenu();
                // semifinalOpponents reads knockoutteams, which ShowKnockOutMenu has just filled,
                // so it must come after it.
                semifinalOpponents();
                playerImage = GameObject.FindGameObjectsWithTag("playerPos");
                playerFlag = flagsP[currentflagP].GetComponent<Image>().sprite;
                for (int i = 0; i < 2; i++)
                {
                    playerImage[i].GetComponent<Image>().sprite = playerFlag;
                }
            } else if (levelcounter == 9)
            {
                ShowKnockOutMenu();
                semifinalOpponents();
                // finalOpponent copies from the semifinal images, so it must follow
                // semifinalOpponents.
                finalOpponent();
                playerImage = GameObject.FindGameObjectsWithTag("playerPos");
                playerFlag = flagsP[currentflagP].GetComponent<Image>().sprite;
                for (int i = 0; i < playerImage.Length; i++)
                {
                    playerImage[i].GetComponent<Image>().sprite = playerFlag;
                }
            }
        }
        // Formation and duration are saved on every path, including levels that match no branch.
        PlayerPrefs.SetInt("FormP", currformP);
        PlayerPrefs.SetInt("Duration", currduration);
    }

    public void onSinglePlay()//play button in the Single player menu to start the game
    {
        // LoadScene completes on a later frame, so the preferences set below are stored before the
        // game scene starts; the player flag was already saved by cycleflagPS.
        SceneManager.LoadScene(4);

        PlayerPrefs.SetInt("FormP", currformP);
        PlayerPrefs.SetInt("FormAI", currformAI);
        PlayerPrefs.SetInt("flagAI", currentflagAI);
        PlayerPrefs.SetInt("Duration", currduration);
    }

    public void onPlayMainmenu()//play button in the main menu and move to configuration
    {
        ShowConfigMenu();
    }

    /// <summary>
    /// Each Show method hides the other five menu roots and shows one, so exactly one panel is
    /// visible afterwards.
    /// </summary>
    public void ShowMainMenu()
    {
        configMenuSingle.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(false);
        groupMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(true);
    }

    //show respective canvas menu;
    public void ShowConfigMenu()
    {
        configMenuSingle.gameObject.SetActive(false);
        groupMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(true);
    }

    public void ShowConfigMenuSingle()
    {
        groupMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(false);
        configMenuSingle.gameObject.SetActive(true);
    }

    public void ShowGroupMenu()
    {
        configMenuSingle.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        groupMenu.gameObject.SetActive(true);
    }
    public void ShowQualifierMenu()
    {
        configMenuSingle.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        groupMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(true);
    }

    public void ShowKnockOutMenu()
    {
        configMenuSingle.gameObject.SetActive(false);
        configMenu.gameObject.SetActive(false);
        MainMenu.gameObject.SetActive(false);
        groupMenu.gameObject.SetActive(false);
        QualifierMenu.gameObject.SetActive(false);
        KnockoutMenu.gameObject.SetActive(true);

        // Searched after showing the menu because inactive objects are not found by tag.
        knockoutteams = GameObject.FindGameObjectsWithTag("knockoutteam");
        fillKnockoutTeamsArray();
        fillKnockoutTeamsFlags();
    }

    void semifinalOpponents()
    {
        // opponents for semifinals
        semiopponent1 = Random.Range(1, 3);
        // Random.Range with integers excludes the maximum, so the three picks are 1 or 2, 3 or 4,
        // and 5 or 6; index 0 is never chosen and knockoutteams needs at least seven entries.
        semiopponent2 = Random.Range(3, 5);
        semiopponent3 = Random.Range(5, 7);

        Semifianlopponent[0].sprite = knockoutteams[semiopponent1].GetComponent<Image>().sprite;
        Semifianlopponent[1].sprite = knockoutteams[semiopponent2].GetComponent<Image>().sprite;
        Semifianlopponent[2].sprite = knockoutteams[semiopponent3].GetComponent<Image>().sprite;
    }

    // opponents for finals
    void finalOpponent()
    {
        // Range(1, 3) yields 1 or 2, so the finalist is the second or third semifinal image, never
        // the first.
        finalist = Random.Range(1, 3); 
        finalopponent.sprite = Semifianlopponent[finalist].sprite;
    }

    void fillKnockoutTeamsFlags()
    {
        // Team i gets list entry i, so the list needs at least as many flags as there are tagged
        // teams.
        for (int i = 0; i < knockoutteams.Length; i++)
        {
            knockoutteams[i].GetComponent<Image>().sprite = knockeoutTeamFlags[i];
            print(knockoutteams[i].name);
        }
    }

    void fillKnockoutTeamsArray()
    {
        // Cleared first because the list is a field and this runs each time the knockout menu
        // opens; without it flags would pile up and shift.
        knockeoutTeamFlags.Clear();
        currentflagP = PlayerPrefs.GetInt("flagP", 0);
        playerFlag = this.flagsP[currentflagP].GetComponent<Image>().sprite;

        // Only the first 8 flag options are scanned; with 8 unique names and the player's removed,
        // 7 flags remain.
        for (int i = 0; i < 8; i++)
        {
            // Compared by sprite name, so any option whose sprite shares the player's name is
            // dropped too.
            if (flagsP[i].GetComponent<Image>().sprite.name != playerFlag.name)
            {
                knockeoutTeamFlags.Add(flagsP[i].GetComponent<Image>().sprite);
            }
        }
    }

    /// <summary>
    /// Scene numbers are build indices: 1 qualifier, 2 group, 3 knockout, and 4 for single play.
    /// </summary>
    public void onQuallifier()
    {
        SceneManager.LoadScene(1);
    }
    public void onKnockout()
    {
        SceneManager.LoadScene(3);
    }
    public void onGroup()
    {
        SceneManager.LoadScene(2);
    }
}
