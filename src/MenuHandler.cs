/*
 * Counts up match time and both sides' scores every frame, shows them in UI texts, and ends the
 * match once whole elapsed minutes reach a duration picked from durations by a saved index. Scores
 * only change through PlayerScore and AIScore, which other scripts call. endgame freezes time,
 * hides the HUD and pause menu, shows the completion panel with the result, and saves an advanced
 * level counter on a player win outside the "singlePlayer" scene. The button handlers switch
 * panels and timeScale or load scenes, with onNext choosing a scene from that saved counter.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
public class MenuHandler : MonoBehaviour {
    public Image PauseMenu;
    public Image LevelCompleteMenu;
    public Text scoreTextP;
    public Text scoreTextAI;
    public Button pause;

    private float time;

    private float minutes;
    private float seconds;
    private string timeText;
    private string scoring;
    private string scoringAI;
    public Text timerText;
    private int playerscore;
    private int AIscore;
    public int[] durations;
    private int matchtime;
    private int levelCounter;
    private bool gameended;
    private string scenename;
    public Text resulttext;
    private int totalscore;
    private int flagAI;
    void Start () {
        Scene scene = SceneManager.GetActiveScene();
        scenename = scene.name;
        levelCounter = PlayerPrefs.GetInt("levelnum", 0);
        gameended = false;
        int durationIndex = PlayerPrefs.GetInt("Duration", 0);
        // The saved Duration index must lie within durations; with a stored 1 and durations
        // {2,3,5}, matchtime is 3 minutes.
        matchtime = durations[durationIndex];
        time = 0;
        // timeScale is global, and a pause or match end leaves it at 0, so it is set back to 1 for
        // a fresh scene.
        Time.timeScale = 1;
        disableinGame();
        playerscore = 0;
        AIscore = 0;
        print("duration " + matchtime);
        totalscore = PlayerPrefs.GetInt("totalscr", 0);
    }

    // Update is called once per frame
    void Update () {
        // Time.deltaTime is scaled, so the clock stops while timeScale is 0.
        time += Time.deltaTime;
        // For time 125.7, minutes is 2 and seconds is 5, shown as "2:05".
        minutes = Mathf.Floor(time / 60);
        seconds = Mathf.Floor(time % 60); //calculate remaining secs
        //change the value of the timertext ui element
        timeText = string.Format("{0:0}:{1:00}", minutes, seconds);
        timerText.text = "Time : " + timeText;
        //update the score
        scoring = playerscore.ToString();
        scoringAI = AIscore.ToString();
        scoreTextP.text = scoring;
        scoreTextAI.text = scoringAI;
        // Because minutes is floored, a 3-minute match ends on the first frame with time at or
        // past 180 seconds; gameended stops endgame from repeating on later frames.
        if(minutes >= matchtime && !gameended)
        {
            endgame();
        }	
	}
    public void PlayerScore()
    {
        playerscore++;
    }
    public void AIScore()
    {
        AIscore++;
    }
    private void endgame()
    {
        disableonmenus();
        disableinGame();
        //level complete screen
        Time.timeScale = 0;
         LevelCompleteMenu.gameObject.SetActive(true);
        // A player win in "singlePlayer" only shows the result, while a win elsewhere also
        // advances the level counter; equal scores give a draw.
        if (playerscore > AIscore && scenename == "singlePlayer")
        {
            resulttext.text = "Player Wins";
        }
        else if(playerscore > AIscore && scenename != "singlePlayer")
        {
            resulttext.text = "Player Wins";
            // The counter is saved straight away so onNext and the next scene's Start read the new
            // value.
            levelCounter++;
            PlayerPrefs.SetInt("levelnum", levelCounter);
            
        }
        else if (playerscore < AIscore)
        {
            resulttext.text = "Computer Wins";
        }
        else if (playerscore == AIscore)
        {
            resulttext.text = "Match Draw";
        }
        gameended = true;
        // The interstitial is shown unless ShowAds has been saved as 0; the default of 1 shows it.
        if (PlayerPrefs.GetInt("ShowAds", 1) != 0) SelvatroAds.ShowInterstitial();
    }
    /// <summary>
    /// Hides only the pause and level-complete panels; the HUD is handled by enableinGame and
    /// disableonmenus.
    /// </summary>
    private void disableinGame()
    {
        PauseMenu.gameObject.SetActive(false);
        LevelCompleteMenu.gameObject.SetActive(false);
    }
    private void enableinGame()
    {
        pause.gameObject.SetActive(true);
        scoreTextP.gameObject.SetActive(true);
        scoreTextAI.gameObject.SetActive(true);
        timerText.gameObject.SetActive(true);
    }
    private void disableonmenus()
    {
        pause.gameObject.SetActive(false);
        scoreTextP.gameObject.SetActive(false);
        scoreTextAI.gameObject.SetActive(false);
        timerText.gameObject.SetActive(false);
    }
    public void onPause()
    {
        disableonmenus();
        disableinGame();
        Time.timeScale = 0;
        PauseMenu.gameObject.SetActive(true);
    }
    public void onResume()
    {
        disableinGame();
        // Panels are hidden before the HUD returns, so resuming from pause leaves only the in-game
        // UI visible.
        enableinGame();
        Time.timeScale = 1;
    }
    public void restart()
    {
        disableinGame();
        // Reloads the current scene, whose Start then resets the clock, scores and timeScale.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void onMenu()
    {
        Application.LoadLevel(0);
    }
    public void onNext()
    {
        // A counter of 0 to 3 loads scene 1, 4 to 6 loads scene 2, and 7 or more loads scene 3;
        // for a counter of 5, scene 2 loads.
        if (levelCounter < 4)
        {
            SceneManager.LoadScene(1);
        }
        else if (levelCounter >= 4 && levelCounter < 7)
        {
            SceneManager.LoadScene(2);
        }
        if(levelCounter >= 7)
        {
            SceneManager.LoadScene(3);
        }

    }
}
