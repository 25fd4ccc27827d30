using System;
using System.Diagnostics;
using System.IO;
using BRAVONIA.UI;
using DarkTonic.MasterAudio;
using milaTor.Widget;
using UnityEngine;
using Xunit;

public class StandInJobsTests : StandInTest
{
    /// <summary>The program started as a player starts it, with its config folder (where Unity keeps the save) at home.</summary>
    static string RunProgram(string home)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\" 100") { RedirectStandardOutput = true };
        start.Environment["XDG_CONFIG_HOME"] = home;
        using (Process program = Process.Start(start))
        {
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Save across starts: two starts of the program in a row share the game's save folder, so the second no
    /// longer shows the start tutorial that the first saved as seen.
    /// </summary>
    [Fact]
    public void SecondStartOfTheProgramShowsWhatTheFirstSaved()
    {
        string home = Path.Combine(StandIn.PersistentDataPath, "home");
        if (Directory.Exists(home))
        {
            Directory.Delete(home, true);
        }
        string first = RunProgram(home);
        string second = RunProgram(home);
        Assert.Contains("Host: state InGarage, widgets [Cover], tutorial GameStart", first);
        Assert.Contains("Host: state ", second);
        Assert.DoesNotContain("tutorial GameStart", second);
    }

    /// <summary>
    /// Daily bonus: today's ad button is scaled to nothing until the normal reward is taken, so a tap where it
    /// hides pays nothing; once shown it pays the day's ad reward.
    /// </summary>
    [Fact]
    public void DailyBonusHiddenAdButtonTakesNoClick()
    {
        StartInTheGarage();
        OpenTheGarageMenu();
        StandIn.Click(UnityEngine.Object.FindObjectOfType<GarageUIShowHideManage>().dailyBonusButton.gameObject);
        StandIn.RunSeconds(1);
        DailyBonusControl bonus = WidgetManager.Instance.GetWidget(WidgetName.DailyBonusPanel).GetComponent<DailyBonusControl>();
        GameObject ad = bonus.watchAdToGetMoreReward.gameObject;
        int money = Main.Sington().coins;

        StandIn.Click(ad);
        StandIn.RunFrames(1);
        Assert.False(DailyBonusControl.HasGotAdsReward());

        StandIn.Click(bonus.getRewardButton.gameObject);
        StandIn.RunFrames(1);
        Assert.Equal(Vector3.one, ad.transform.localScale);
        StandIn.Click(ad);
        StandIn.RunSeconds(4);
        Assert.Equal(money + 200, Main.Sington().coins);
        Assert.Equal(Vector3.zero, ad.transform.localScale);
    }

    /// <summary>
    /// Sound settings: a player who turned music off starts the game, plays a run and is revived; the garage's
    /// playlist and the revive's resumed one stay silent until the music toggle is turned on again.
    /// </summary>
    [Fact]
    public void MusicTurnedOffStaysOffThroughARunAndARevive()
    {
        PersistentAudioSettings.MusicMuted = true;
        StartInTheGarage();
        PlaylistController music = MasterAudio.OnlyPlaylistController;
        Assert.Equal("Garage", music.PlaylistName);
        Assert.NotEqual(PlaylistController.PlaylistStates.Playing, music.PlaylistState);

        PlayFromTheGarage();
        for (int i = 0; i < 60 && WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel) == null; i++)
        {
            StandIn.RunSeconds(1);
        }
        StandIn.Click(WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel).GetComponent<SaveMePanel>().watchAdButton.gameObject);
        StandIn.RunFrames(1);
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
        Assert.NotEqual(PlaylistController.PlaylistStates.Playing, music.PlaylistState);

        StandIn.Click(GameObject.Find("SoundSetting").GetComponent<SoundSetting>().music.gameObject);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, music.PlaylistState);
    }
}
