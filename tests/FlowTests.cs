/*
 * Drives the game through the menu, car selection, ride start, pause, quit, restart and game-end
 * screens by feeding actions to the Host through Do. The tests then check the returned screen
 * lines, the GUI objects and statics reached through Gui and Bike, the saved PlayerPrefs and the
 * captured error log. Each test starts on the menu with an empty prefs file. A test that needs
 * saved values calls Fresh with them first, which restarts the program.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests : Game
{
    [Fact]
    public void MenuShowsTheSavedHiScoreAndCoins()
    {
        Fresh("HiScore=500\nCoins=42\n");
        Assert.StartsWith("menu |", host.Screen());
        Assert.Equal("500", Gui.hightScoreMesh.text);
        Assert.Equal(42, Gui.TotalCoinsCollected);

        GameObject play = Find("Play");
        // A hold presses without releasing, so the Play button hides and the glow sits in its
        // place on the menu layer; the release completes the tap and opens the car screen, which
        // carries the 42 coins.
        Do("hold Play");
        Assert.False(play.renderer.enabled);
        Assert.True(Gui.GlowUI.activeSelf);
        Assert.Equal(Scene.Menu, Gui.GlowUI.layer);
        Assert.Equal(play.transform.position, Gui.GlowUI.transform.position);
        Assert.Contains("TotalCoinsCarScreen=42", Do("release"));
        Assert.True(play.renderer.enabled);
        Assert.False(Gui.GlowUI.activeSelf);
    }

    [Fact]
    public void FirstRunCreatesHiScoreAndCoins()
    {
        // With no saved prefs, the first run writes HiScore 100 and Coins 0.
        Assert.Equal(100, Pref("HiScore"));
        Assert.True(PlayerPrefs.HasKey("Coins"));
        Assert.Equal(0, Pref("Coins"));
        Ride();
        // A one-second ride is expected to score under 100, so leaving through PauseHome keeps the
        // default hi score.
        Do("wait 1", "tap Pause", "tap PauseHome");
        Assert.Equal(100, Pref("HiScore"));
    }

    [Fact]
    public void CarSelectionSlidesAndLocksCarsPastTheUnlockedCount()
    {
        // The first car is unlocked, so OK shows and MoveLeft does not; buttons are checked by
        // whether Find returns them.
        string line = Do("tap Play");
        Assert.StartsWith("cars |", line);
        Assert.Contains("UnlockText=Unlocked", line);
        Assert.True(Gui.carsToSelect[0].activeSelf);
        Assert.False(Find("MoveLeft") != null);
        Assert.True(Find("MoveRight") && Find("OK"));

        // The next car slides in from positive local z and settles at 0 within a second, after
        // which car 0 is hidden; with no Cars pref, car 1 is locked behind 15000 m, so OK goes.
        Do("tap MoveRight", "wait 0.1");
        Assert.True(Gui.carsToSelect[1].transform.localPosition.z > 0.2f, "the next car slides in");
        line = Do("wait 1");
        Assert.Equal(0, Gui.carsToSelect[1].transform.localPosition.z);
        Assert.False(Gui.carsToSelect[0].activeSelf);
        Assert.Contains("Lock=Lock UnlockText=Unlock at 15000 m", line);
        Assert.False(Find("OK") != null);
        Assert.True(Find("MoveLeft") && Find("MoveRight"));

        Do("tap MoveLeft", "wait 1");
        Assert.Equal(0, GameGUIFSM.ActiveCarNum);
        Assert.True(Find("OK") != null);
    }

    [Fact]
    public void UnlockedCarsHaveNoLockAndTheLastCarHidesMoveRight()
    {
        // Cars=4 unlocks up to index 4; four steps right reach it, and MoveRight vanishing there
        // makes it the last car.
        Fresh("Cars=4\n");
        Do("tap Play");
        for (int i = 0; i < 4; i++) Do("tap MoveRight", "wait 1");
        Assert.Equal(4, GameGUIFSM.ActiveCarNum);
        Assert.False(Gui.Lock.activeSelf);
        Assert.False(Find("MoveRight") != null);
        Assert.True(Find("OK") && Find("MoveLeft"));
    }

    [Fact]
    public void OkStartsTheRideWithTheChosenCar()
    {
        string line = Do("tap Play", "tap OK");
        Assert.StartsWith("ride |", line);
        Assert.True(Bike.CarstoRide[0].activeSelf);
        Assert.Equal(new Vector3(2.6f, 2, 7.2f), ((BoxCollider)Bike.collider).size);
        Assert.Contains("Admofi: banner shown at the top", log.ToString());
        Assert.True(GameGUIFSM.GameEnd);
        Do("wait 2");
        Assert.False(GameGUIFSM.GameEnd);
        // Counting from OK, there is no hint at 4.5 s, the accelerate hint shows at 5.5 s, and it
        // is gone by 8.5 s.
        Assert.DoesNotContain("Accelerate", Do("wait 2.5"));
        Assert.Contains("TapToSpeed=Tap & Hold to Accelerate", Do("wait 1"));
        Assert.DoesNotContain("Accelerate", Do("wait 3"));
    }

    [Fact]
    public void EachCarSizesTheBikeCollider()
    {
        Fresh("Cars=1\n");
        Do("tap Play", "tap MoveRight", "wait 1", "tap OK");
        var box = (BoxCollider)Bike.collider;
        Assert.True(Bike.CarstoRide[1].activeSelf);
        Assert.Equal(new Vector3(2.0f, 2, 4.1f), box.size);
        Assert.Equal(new Vector3(0.1f, 1.1f, 0), box.center);
    }

    [Fact]
    public void TheHintShowsOnlyInTheFirstSession()
    {
        // Restart plus 5.5 s is the moment the hint showed in the first ride, so it is not shown
        // again.
        EndRide();
        Do("tap Restart", "wait 5.5");
        Assert.False(Gui.TapToSpeed.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        Ride();
        string line = Do("tap Pause");
        float z = Bike.transform.position.z;
        Assert.StartsWith("pause |", line);
        Assert.Equal(0, Time.timeScale);
        Do("wait 1");
        Assert.Equal(z, Bike.transform.position.z);
        Assert.StartsWith("ride |", Do("tap Resume"));
        Do("wait 1");
        Assert.True(Bike.transform.position.z > z);
    }

    [Fact]
    public void PauseHomeAndPauseReplaySaveAndReload()
    {
        Ride();
        // The ride starts near z 33, so z 533 is 500 m and saves a HiScore of at least 500; the
        // 0.1 s wait lets the coin count before pausing.
        Bike.transform.position = new Vector3(0, 3, 533);
        Do("hit Coins1/Coin0", "wait 0.1", "tap Pause");
        Assert.StartsWith("menu |", Do("tap PauseHome"));
        Assert.Equal(1, Pref("Coins"));
        Assert.True(Pref("HiScore") >= 500);
        Assert.Contains("Admofi: banner hidden", log.ToString());

        // At z 1033 the score passes 1000 and the coin adds to the saved one for 2; PauseReplay
        // restarts at z 33 with time running and the 2 s intro.
        Do("tap Play", "tap OK", "wait 2.1");
        Bike.transform.position = new Vector3(0, 3, 1033);
        Do("hit Coins1/Coin0", "wait 0.1", "tap Pause");
        Assert.StartsWith("ride |", Do("tap PauseReplay"));
        Assert.Equal(2, Pref("Coins"));
        Assert.True(Pref("HiScore") >= 1000);
        Assert.Equal(33, Bike.transform.position.z, 1);
        Assert.Equal(1, Time.timeScale);
        Do("wait 2.1");
        Assert.False(GameGUIFSM.GameEnd);
    }

    [Fact]
    public void RestartHomeAndCarReload()
    {
        Fresh("Cars=1\n");
        EndRide();
        Assert.StartsWith("ride |", Do("tap Restart"));
        Assert.Equal(33, Bike.transform.position.z, 1);
        Do("wait 2.1");
        Assert.False(GameGUIFSM.GameEnd);

        EndRide();
        Assert.StartsWith("menu |", Do("tap Home"));
        Assert.Contains("Admofi: banner hidden", log.ToString());

        Do("tap Play", "tap MoveRight", "wait 1");
        EndRide(); // on the cars screen its Play tap finds nothing; its OK rides car 1
        // Car on the end screen returns to selection with the last chosen car still shown.
        Assert.StartsWith("cars |", Do("tap Car"));
        Assert.True(Gui.carsToSelect[1].activeSelf);
        Assert.False(Gui.carsToSelect[0].activeSelf);
    }

    [Fact]
    public void BackKeyOpensTheQuitDialogWithAnAd()
    {
        Ride();
        string line = Do("key Escape");
        Assert.StartsWith("quit |", line);
        Assert.Contains("Admofi: interstitial 1 shown", log.ToString());
        Assert.True(AdmofiAndroid.isReadyInterstitalAd1(), "the shown slot is asked for again");
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("ride |", Do("tap QuitNo"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameGUIFSM.GameEnd);
        Do("key Escape", "tap QuitYes");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void QuitNoReturnsToPauseAndASecondBackKeyQuits()
    {
        Ride();
        // Opened from pause, QuitNo goes back to pause with time stopped; there, one back key does
        // not quit but a second does.
        Do("tap Pause", "key Escape");
        Assert.StartsWith("pause |", Do("tap QuitNo"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameGUIFSM.GameEnd);
        Do("key Escape");
        Assert.False(Application.hasQuit);
        Do("key Escape");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MoreGamesOpensTheDeveloperPage()
    {
        Do("tap MoreGames");
        Assert.Contains("OpenURL https://moregames.example/developer?id=", log.ToString());
    }

    [Fact]
    public void GameEndShowsAndSavesTheResults()
    {
        Fresh("Coins=10\n");
        // Coins hit on the menu before the ride still count for this run, so 10 saved plus 2 gives
        // 12.
        Do("hit Coins1/Coin0", "hit Coins1/Coin1");
        string line = EndRide();
        Assert.True(Bike.EndByGas);
        Assert.True(Bike.Police_ref.PoliceEnds);
        Assert.Contains("Admofi: interstitial 1 shown", log.ToString());
        Assert.Matches(@"CurrentScore=\d+ HiScore=\d+ NewHiScore=New Hi Score RunCoins=2 TotalCoins=12", line);
        Assert.Equal(12, Pref("Coins"));
        Assert.Equal(int.Parse(Gui.currentScoreMesh.text), Pref("HiScore"));
        Assert.False(Gui.InGame_UI.activeSelf);
        // Sampled every 0.5 s, the end-screen glow stands in three different places.
        var glowed = Enumerable.Range(0, 3).Select(i => { Do("wait 0.5"); return Gui.GlowUIEndScreen.transform.position; }).ToList();
        Assert.Equal(3, glowed.Distinct().Count());
        Assert.StartsWith("next |", Do("tap Next"));
    }

    [Fact]
    public void AScoreUnderTheHiScoreGetsNoBadge()
    {
        Fresh("HiScore=100000\n");
        EndRide();
        Assert.False(Gui.newScoreBG.activeSelf);
        Assert.Equal(100000, Pref("HiScore"));
    }
}
