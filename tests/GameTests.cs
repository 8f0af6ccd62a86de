/*
 * Plays the game's tasks end to end. The constructor resets the static state that outlives a
 * scene: stored prefs, time scale, audio pause and the chosen bike. It also captures everything
 * printed. Each test then opens a scene with Game.Open and feeds it commands through Game.Run, as
 * a player would type them, and reads the results back from Engine.objects by object name, from
 * PlayerPrefs and from the printed text. A click that the start refuses only prints a reason, so a
 * handler that did not run shows only by its missing effect.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test plays a task of the game through the start's scenes and typed commands. The engine's
/// state is static, so the tests share one class and so run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// All console output lands here, so tests can look for the "open URL:" and "scene loaded:"
    /// lines that the scripts and the engine print.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // PlayerPrefs is static and lives as long as the process, so without this a coin balance
        // or unlock from one test would leak into the next. A test that ends paused or on a panel
        // leaves Time.timeScale near zero, which the next line undoes.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        // The bike index is a static field on BikeSelection and survives scene loads, so it must
        // be reset by hand.
        BikeSelection.BIKEIndex = 0;
        Console.SetOut(printed);
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    /// <summary>
    /// Searches every object in the scene, shown or hidden, and throws when none has the name.
    /// Shown instead needs the object active in the hierarchy.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(o => o.name == name);
    static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);
    static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    static float Health => Named("Health").GetComponent<Slider>().value;
    /// <summary>
    /// A fresh menu, where playGame shows the ad panel and Skip opens the garage.
    /// </summary>
    static void ToGarage() { Game.Open("mainMenu"); Play("MainMenu.playGame", "MainMenu.Skip"); }

    [Fact]
    public void LoadingScreenFillsTheBarThenLoadsTheMenu()
    {
        Game.Open("loading");
        var bar = Named("Loading Bar").GetComponent<Slider>();
        var percentage = Named("Percentage").GetComponent<Text>();
        // "wait 0" runs no frame, so the first 5 comes from the single frame Open runs. Each 0.5 s
        // is 25 frames of 0.02 s, giving 15, 35, 65 and 85 at 0.5, 1, 1.5 and 2 seconds.
        foreach (var (wait, value) in new[] { ("0", 5), ("0.5", 15), ("0.5", 35), ("0.5", 65), ("0.5", 85) })
        {
            Play("wait " + wait);
            Assert.Equal(value, bar.value);
            Assert.Equal(value + "%", percentage.text);
            Assert.Equal("loading", Engine.Scene);
        }
        // A load asked for during a frame happens at the end of that frame, so the scene has
        // already changed when the wait returns.
        Play("wait 1");
        Assert.Equal("100%", percentage.text);
        Assert.Equal("mainMenu", Engine.Scene);
    }

    [Fact]
    public void MainMenuSwitchesPanels()
    {
        Game.Open("mainMenu");
        Play("MainMenu.playGame");
        Assert.True(Shown("Ad Panel"));
        Assert.False(Shown("Menu Panel"));
        Play("MainMenu.Skip");
        Assert.True(Shown("Garage Panel"));
        Assert.False(Shown("Ad Panel"));
        Play("MainMenu.GarageBackClick");
        Assert.True(Shown("Menu Panel"));
        Assert.False(Shown("Garage Panel"));
        Play("MainMenu.Settings");
        Assert.True(Shown("Settings Panel"));
    }

    [Fact]
    public void OutsidePagesOpenTheirAddresses()
    {
        Game.Open("mainMenu");
        Play("MainMenu.More", "MainMenu.Rate", "MainMenu.faceBook", "MainMenu.Game7");
        Assert.Contains("open URL: https://store.example/apps/developer?id=Example+Games", printed.ToString());
        Assert.Contains("open URL: https://store.example/apps/details?id=com.example.bikegame", printed.ToString());
        Assert.Contains("open URL: https://social.example/example-games/", printed.ToString());
        Assert.Contains("open URL: https://store.example/apps/details?id=com.example.game7&hl=en", printed.ToString());
    }

    [Fact]
    public void SoundToggleIsStoredAndRestoredWhenTheMenuLoads()
    {
        Game.Open("mainMenu");
        // The Sound button lies in the hidden Settings panel, so Settings must be clicked first or
        // the toggle would be refused as not on the screen.
        Play("MainMenu.Settings", "Sound.SoundOnOffSprite");
        Assert.True(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOrOff", 1));
        Assert.Equal("sound off", Named("Sound").GetComponent<Image>().sprite.name);

        // Reloading builds a new menu whose scripts wake again. Only the stored pref carries the
        // sound state across, and 3 s is 150 frames, past the point where the loading screen
        // switches scenes.
        Game.Open("loading");
        Play("wait 3");
        Assert.Equal("mainMenu", Engine.Scene);
        Assert.True(AudioListener.pause);
        Assert.Equal("sound off", Named("Sound").GetComponent<Image>().sprite.name);

        Play("MainMenu.Settings", "Sound.SoundOnOffSprite");
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOrOff", 0));
        Assert.Equal("sound on", Named("Sound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void GarageWrapsRoundTheBikesAndLocksTheLockedOnes()
    {
        ToGarage();
        // From index 0, three clicks on next give 1, 2 and 3, and the fourth wraps to 0. A click
        // on previous from 0 then wraps to 3.
        foreach (var expected in new[] { 1, 2, 3, 0 })
        {
            Play("BikeSelection.showNextBIKE");
            Assert.Equal(expected, BikeSelection.BIKEIndex);
            Assert.Equal(new[] { "Bike " + (expected + 1) }, Enumerable.Range(1, 4).Select(i => "Bike " + i).Where(Shown));
        }
        Play("BikeSelection.showPreviousBIKE");
        Assert.Equal(3, BikeSelection.BIKEIndex);
        Assert.True(Shown("Bike 4"));
        Assert.Equal("Watch 10 Video to unlock", TextOf("Offer"));
        Assert.True(Shown("Lock") && Shown("Unlock Bike"));
        Assert.False(Named("Play").GetComponent<Button>().interactable);
        // The Play button is off for a locked bike, so the click is refused and the mode panel
        // stays hidden.
        Play("BikeSelection.NextPanelClick");
        Assert.False(Shown("Mode Panel"));

        // Called directly because no button passes 5; the assertions expect an out-of-range index
        // to fall back to the first bike.
        Named("Garage Panel").GetComponent<BikeSelection>().showBike(5);
        Assert.Equal(0, BikeSelection.BIKEIndex);
        Assert.True(Shown("Bike 1"));
        Assert.True(Named("Play").GetComponent<Button>().interactable);

        // A new menu shows the stored bike's lock state and offer again when the garage opens.
        Play("BikeSelection.showBike 2");
        ToGarage();
        Assert.True(Shown("Lock"));
        Assert.False(Named("Play").GetComponent<Button>().interactable);
        Assert.Equal("Rate 5 Start To Unlock", TextOf("Offer"));
        Play("BikeSelection.unloackCars");
        Assert.Equal(1, PlayerPrefs.GetInt("isBIKE2Purchased"));
    }

    [Fact]
    public void SubscribeAndRateUnlockTheBikeShownForGood()
    {
        ToGarage();
        // Index 1 is the second bike. Its unlock opens an outside page and stores the purchase at
        // once.
        Play("BikeSelection.showBike 1", "BikeSelection.unloackCars");
        Assert.Equal(1, PlayerPrefs.GetInt("isBIKE1Purchased"));
        Assert.Contains("open URL: https://video.example/channel/example-channel", printed.ToString());
        Play("BikeSelection.showBike 2", "BikeSelection.unloackCars");
        Assert.Equal(1, PlayerPrefs.GetInt("isBIKE2Purchased"));
        Assert.Contains("open URL: https://store.example/apps/details?id=com.example.bikegame", printed.ToString());
        Assert.False(Shown("Lock"));
        Assert.True(Named("Play").GetComponent<Button>().interactable);

        ToGarage();
        Assert.False(Shown("Lock"));
        Assert.False(Shown("Unlock Bike"));
        Assert.True(Named("Play").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ModeAndLevelSelectionLoadsAnUnlockedLevel()
    {
        // With levelNum 2, the first two level buttons are open and the third keeps its lock
        // shown.
        PlayerPrefs.SetInt("levelNum", 2);
        ToGarage();
        Play("BikeSelection.NextPanelClick");
        Assert.True(Shown("Mode Panel"));
        Assert.False(Shown("Garage Panel"));
        Play("levelSelection.modeSelect 0");
        Assert.Equal(0, PlayerPrefs.GetInt("modeNumber", -1));
        Assert.True(Shown("Level Panel"));
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Named("Level " + (i + 1)).transform.FindChild("Lock").gameObject.activeSelf));

        // Index 2 is the locked third level, so nothing loads. Index 1 then starts the loading
        // panel at 5%.
        Play("levelSelection.selectLevel 2");
        Assert.False(Shown("Loading Panel"));
        Play("levelSelection.selectLevel 1");
        Assert.True(Shown("Loading Panel"));
        Assert.Equal("5%", TextOf("Percentage"));
        Assert.True(AudioListener.pause);
        // 2.9 s is 145 frames, which reaches 85%. The next 5 frames finish the load of the scene
        // the game names "GamePlay".
        Play("wait 2.9");
        Assert.Equal("85%", TextOf("Percentage"));
        Play("wait 0.1");
        Assert.Equal("GamePlay", Engine.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void NightModeUnlocksWithCoins()
    {
        ToGarage();
        // The Unlock Night button covers the Night button, so modeSelect 1 is refused and no mode
        // is stored.
        Play("BikeSelection.NextPanelClick", "levelSelection.modeSelect 1");
        Assert.Equal(-1, PlayerPrefs.GetInt("modeNumber", -1));
        // With no coins, the unlock opens the in-app menu instead of the buy prompt.
        Play("unlockMode.Unlock");
        Assert.True(Shown("In-App Menu"));
        Assert.False(Shown("Buy Night Mode"));

        // TotalCoins reads the balance in Awake, so the coins must be stored before the menu is
        // built. 6000 less the 5000 unlock leaves 1000.
        PlayerPrefs.SetInt("totalCoins", 6000);
        ToGarage();
        Play("BikeSelection.NextPanelClick", "unlockMode.Unlock");
        Assert.True(Shown("Buy Night Mode"));
        Play("unlockMode.No");
        Assert.False(Shown("Buy Night Mode"));
        Play("unlockMode.Unlock", "unlockMode.yesClick");
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(1000, TotalCoins.staticInstance.totalCoins);
        Assert.False(Shown("Unlock Night") || Shown("Buy Night Mode"));

        ToGarage();
        Play("BikeSelection.NextPanelClick");
        Assert.False(Shown("Unlock Night"));
        Play("levelSelection.modeSelect 1", "levelSelection.selectLevel 0", "wait 3");
        Assert.Equal("skyBoxNight", RenderSettings.skybox.name);
        Assert.Equal("grassNight", Named("Environment").GetComponent<dayNight>().grass.mainTexture.name);
    }

    [Fact]
    public void LevelStartsWithTheChosenBikeAtItsPolicePosition()
    {
        ToGarage();
        // Bike index 1 is unlocked first so that Play is enabled. That index shows Police Bike 2,
        // and level index 0 shows Level 1 with its start at (0, 0, 10).
        Play("BikeSelection.showBike 1", "BikeSelection.unloackCars", "BikeSelection.NextPanelClick", "levelSelection.modeSelect 0", "levelSelection.selectLevel 0", "wait 3");
        Assert.Equal("GamePlay", Engine.Scene);
        var bike = Named("Police Bike 2");
        var start = Named("Level 1").transform.FindChild("Police Position");
        Assert.True(bike.activeSelf && Named("Level 1").activeSelf);
        Assert.False(Shown("Police Bike 1") || Shown("Level 2"));
        // The positions are compared through ToString, which rounds to two decimals, so tiny float
        // differences do not matter.
        Assert.Equal(start.position.ToString(), bike.transform.position.ToString());
        Assert.Same(bike.transform, Named("Main Camera").GetComponent<RCC_Camera>().playerCar);
        Assert.Equal("skyBoxDay", RenderSettings.skybox.name);
        Assert.Equal("buildz5Day", Named("Environment").GetComponent<dayNight>().buildz5.mainTexture.name);
    }

    [Fact]
    public void RammingTheThiefToZeroHealthCompletesTheLevel()
    {
        Game.Open("gamePlay");
        // Three contact frames at speed 10 take health from 100 to 98.5. Contact stops early once
        // either object is hidden, so 99 steps at speed 20 is only an upper bound.
        Play("collide Player Theif 10 3");
        Assert.True(Shown("Health Bar"));
        Assert.Equal(98.5f, Health, 3);
        Assert.Equal("Health   98.5%", TextOf("Health Value"));
        Play("collide Player Theif 20 99");
        Assert.Equal(0, Health);
        Assert.Equal("Health   00.0%", TextOf("Health Value"));
        Assert.False(Named("Theif").GetComponent<RCC_CarControllerV3>().enabled);
        // The panel appears 3 s after the thief is stopped: 145 frames are not enough and 5 more
        // are. levelNum goes from its unset start to 2.
        Play("wait 2.9");
        Assert.False(Shown("Complete Panel"));
        Play("wait 0.1");
        Assert.True(Shown("Complete Panel"));
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(2, PlayerPrefs.GetInt("levelNum"));
    }

    [Fact]
    public void ParkingMoreThanFiftyStepsCompletesTheLevelAndProgressStopsAtEight()
    {
        PlayerPrefs.SetInt("levelNum", 8);
        Game.Open("gamePlay");
        // 50 trigger frames followed by 4 s do not complete the level. Two more trigger frames
        // then do, within 3 s, and with levelNum already 8 it stays 8.
        Play("trigger Player complete 50", "wait 4");
        Assert.False(Shown("Complete Panel"));
        Play("trigger Player complete 2", "wait 3");
        Assert.True(Shown("Complete Panel"));
        Assert.Equal(8, PlayerPrefs.GetInt("levelNum"));
    }

    [Fact]
    public void TimerCountsDownAndPauseFreezesIt()
    {
        Game.Open("gamePlay");
        Play("wait 3");
        // 3 s of frames takes the 02:00 timer to 01:57. After pause, time is scaled to near zero,
        // so 250 more frames move no game time.
        Assert.Equal("01:57", TextOf("Timer"));
        Play("playUI.onPauseClick", "wait 5");
        Assert.Equal("01:57", TextOf("Timer"));
    }

    [Fact]
    public void ThiefEscapingFailsTheLevel()
    {
        Game.Open("gamePlay");
        // A trigger between the thief and the Finish-tagged escape object; the engine sends it to
        // the scripts on both.
        Play("trigger Theif Finish 1");
        Assert.True(Shown("Fail Panel"));
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void PauseMenuResumesRetriesGoesHomeAndMovesToTheNextLevel()
    {
        Game.Open("gamePlay");
        Play("playUI.onPauseClick");
        Assert.True(Shown("Pause Panel"));
        Assert.False(Shown("Controller Buttons"));
        Assert.True(Time.timeScale < 0.001f);
        Play("playUI.onResumeClick");
        Assert.False(Shown("Pause Panel"));
        Assert.True(Shown("Controller Buttons"));
        Assert.Equal(1, Time.timeScale);
        Play("playUI.onPauseClick", "playUI.onRetryClick");
        Assert.Contains("scene loaded: gamePlay", printed.ToString());
        Assert.Equal(1, Time.timeScale);

        PlayerPrefs.SetInt("level", 6);
        // Each round retries at the stored level, rams the thief to zero health, waits for the
        // complete panel and clicks Next. Level 6 moves on to 7, shown as Level 8, and level 7
        // wraps to 0, shown as Level 1.
        foreach (var next in new[] { 7, 0 })
        {
            Play("playUI.onPauseClick", "playUI.onRetryClick", "collide Player Theif 20 100", "wait 3", "playUI.onNextClick");
            Assert.Equal(next, PlayerPrefs.GetInt("level"));
            Assert.True(Shown("Level " + (next + 1)));
        }
        Play("playUI.onPauseClick", "playUI.onHomeClick");
        Assert.Equal("loading", Engine.Scene);
    }

    [Fact]
    public void SceneryReactsAndAnimates()
    {
        Game.Open("loading");
        // 0.1 s is 5 frames, enough for the spinner to turn away from the identity rotation.
        Play("wait 0.1");
        Assert.True(Named("Spinner").transform.rotation.w < 1);

        // Stored level 3 shows Level 4, the only level that holds the passenger.
        PlayerPrefs.SetInt("level", 3);
        Game.Open("gamePlay");
        Assert.True(Named("Street Light").GetComponent<Rigidbody>().isKinematic);
        Play("collide Player StreetLight 5 1");
        Assert.False(Named("Street Light").GetComponent<Rigidbody>().isKinematic);
        // The probe object is not among those the start builds, so it is made while the scene
        // runs.
        var probe = Named("The Reflection Probe").GetComponent<ReflectionProbe>();
        Assert.Equal(256, probe.resolution);

        Play("wait 0.5");
        var typed = TextOf("Mission");
        Play("wait 0.1");
        // One more character appears in 0.1 s, and the typed part is always a prefix of the
        // mission line.
        Assert.Equal(typed.Length + 1, TextOf("Mission").Length);
        Assert.StartsWith(TextOf("Mission"), "Stop the thief");
        // After 0.6 s of game time at Speed 5, the passenger is expected about 3 units along its
        // way toward the first waypoint at x 5.
        Assert.InRange(Named("Passenger").transform.position.x, 2f, 4f);
        Play("wait 3");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Passenger");
        Assert.True(Shown("Passenger Seated"));
    }
}
