/*
 * Tests the expected behaviour of services around the match: the saved sound setting, the ball's
 * hit sound, the camera flashes, interstitial ads and the leaderboard sign-in flow. They reopen
 * scenes between steps to check that a saved setting is applied when a scene loads, not just when
 * it is changed.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void Sound_setting_shows_on_the_toggle_and_sets_the_next_match()
    {
        Open(0);
        // Switching the toggle on mutes the sound: the volume drops to 0 and SoundSetting is saved
        // as 0.
        Scenes.Sound.SetAudio(true);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSetting", 1));
        Open(0);
        Assert.True(Scenes.Sound.GetComponent<Toggle>().isOn);
        AudioListener.volume = 1f;
        // The volume is set to 1 by hand first, so muting again here can only come from the match
        // applying the saved setting.
        Open(1);
        Assert.Equal(0f, AudioListener.volume);
        Open(0);
        Scenes.Sound.SetAudio(false);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundSetting", 0));
        AudioListener.volume = 0f;
        Open(1);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void Hit_sound_plays_only_for_a_piece()
    {
        foreach (var piece in new Func<GameObject>[] { () => Scenes.Players[0], () => Scenes.Opponents[0] })
        {
            Open(1);
            var hit = Scenes.Ball.GetComponent<AudioSource>();
            // The post is not a piece, so hitting it must not play the hit sound, while hitting a
            // player or an opponent must.
            Scenes.Ball.SendMessage("OnCollisionEnter", new Collision(Scenes.PostAI));
            Assert.False(hit.isPlaying);
            Scenes.Ball.SendMessage("OnCollisionEnter", new Collision(piece()));
            Assert.True(hit.isPlaying);
        }
    }

    [Fact]
    public void Camera_flashes_light_one_child_every_half_second_for_a_tenth()
    {
        Open(1);
        Func<int> lit = () => Enumerable.Range(0, Scenes.Flashes.transform.childCount).Count(i => Scenes.Flashes.transform.GetChild(i).gameObject.activeSelf);
        // At 0.02 s per frame: after 5 frames (0.1 s) one flash is lit, after 10 (0.2 s) none is,
        // and after 30 (0.6 s) the next one is lit.
        Engine.Frame(5);
        Assert.Equal(1, lit());
        Engine.Frame(5);
        Assert.Equal(0, lit());
        Engine.Frame(20);
        Assert.Equal(1, lit());
    }

    [Fact]
    public void Interstitial_is_shown_unless_ads_are_off()
    {
        Open(1);
        int shown = SelvatroAds.shown;
        Scenes.Ads.ShowAd();
        Assert.Equal(shown + 1, SelvatroAds.shown);
        PlayerPrefs.SetInt("ShowAds", 0);
        Scenes.Ads.ShowAd();
        // 3000 frames is 60 s, enough for the match to end. With ShowAds at 0, neither the direct
        // call nor the end of the match may add to the count.
        Engine.Frame(3000);
        Assert.True(Scenes.Game.GetComponent<MenuHandler>().LevelCompleteMenu.gameObject.activeSelf);
        Assert.Equal(shown + 1, SelvatroAds.shown);
    }

    [Fact]
    public void Leaderboard_takes_scores_only_while_signed_in()
    {
        Open(0);
        var check = Scenes.Leaderboard;
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        var console = Console.Out;
        var board = new StringWriter();
        // Console output is captured because the leaderboard only reports its best score by
        // writing it to the console. The original writer is restored in finally, even if a call
        // throws.
        Console.SetOut(board);
        try
        {
            check.OnAddScoreToLeaderBorad(900);
            check.LogIn();
            check.OnAddScoreToLeaderBorad(40);
            check.OnLogOut();
            check.OnAddScoreToLeaderBorad(700);
            check.OnShowLeaderBoard();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.False(Social.localUser.authenticated);
        // The platform keeps the highest score, so 40 being shown proves that 900 and 700,
        // reported while signed out, were never recorded.
        Assert.EndsWith(miniconstants.leaderboard_mini_football_game + ": 40", board.ToString().Trim());
    }
}
