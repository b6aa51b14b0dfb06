// Each test plays the game as host/ builds and drives it, from a fresh save, and checks what the
// game shows or saves. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Collects everything the game prints to the console. The ad plugin's calls print as "ads:
    /// Class.method(args)" lines, and InterstitialIsDisplayedOnceOnTheMenu counts those lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so this setup runs before every test. Each test
    /// gets an empty save file, captured output and a freshly begun game.
    /// </summary>
    public GameTests()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "playerprefs-tests.txt");
        // Deleting the save file gives each test a fresh save. File.Delete does nothing when the
        // file is missing.
        File.Delete(prefs);
        // The save path is set before Program.Begin is called, so the game starts from the file
        // deleted just above.
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        // Error output is discarded, so `output` holds only what goes to standard output.
        Console.SetError(TextWriter.Null);
        Console.SetOut(output);
        Program.Begin();
    }

    /// <summary>
    /// Passes each command to the game in the order given. The tests put an empty command between
    /// steps; in LevelSelectPagesLoadsALevelAndGoesBack, one "" is what moves LoadingScene on to
    /// GamePlayScene.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    static string Scene { get { return Application.loadedLevelName; } }

    /// <summary>
    /// Finds the first drawn item whose style or text matches, so "1" finds the level-one button by
    /// its text while its style is "star0". Returns null when nothing matches, which the tests use
    /// to check that something is not shown.
    /// </summary>
    static Drawing Shown(string styleOrText)
    {
        return Engine.Drawn.FirstOrDefault(d => d.style == styleOrText || d.text == styleOrText);
    }

    static PlayerCar_Script Car()
    {
        // The car the game is running. The level theory shows that its parent's name is the car
        // model, such as PlayerCar01.
        return Program.Running("Car").GetComponent<PlayerCar_Script>();
    }

    // A level as the game's own level select and Next button set it.
    static void PlayLevel(int level)
    {
        ((SettingsGame)Object.FindObjectOfType(typeof(SettingsGame))).SendMessage("SetGameLevel", level);
        // Setting the level before loading the scene skips the menus. It reaches the same state as
        // the level select and the Next button.
        Application.LoadLevel("GamePlayScene");
        Run("frames 3");
    }

    static void StartLevelOne()
    {
        // From the main menu this presses Play, picks level 1 and presses Start. Empty commands
        // let each scene load in between.
        Run("click btnPlayGame", "", "click 1", "", "", "click btnStart", "");
    }

    [Fact]
    public void MainMenuTogglesSoundOpensLevelSelectAndQuits()
    {
        ManagerMusic music = (ManagerMusic)Object.FindObjectOfType(typeof(ManagerMusic));
        Run("", "click toggle");
        Assert.False(SettingsGame.GetIsSound());
        Assert.False(music.IsPlayingMusic());
        Run("click toggle");
        Assert.True(SettingsGame.GetIsSound());
        Assert.True(music.IsPlayingMusic());
        // Escape on the main menu sets Engine.Quit. Program.Begin is then called again so the Play
        // button can still be tested.
        Run("key Escape");
        Assert.True(Engine.Quit);
        Program.Begin();
        Run("click btnPlayGame");
        Assert.Equal("SelectLevel", Scene);
    }

    [Fact]
    public void LevelSelectPagesLoadsALevelAndGoesBack()
    {
        Run("click btnPlayGame", "");
        // On a fresh save only level one is open with no stars, and the other 14 buttons on the
        // first page show locks.
        Assert.Equal("star0", Shown("1").style);
        Assert.Equal(14, Engine.Drawn.Count(d => d.style == "LevelLock"));
        // The second page has no level one button and shows 15 locks.
        Run("click btnRightArrow", "");
        Assert.Null(Shown("1"));
        Assert.Equal(15, Engine.Drawn.Count(d => d.style == "LevelLock"));
        Run("click btnBack");
        Assert.Equal("Mainmenu", Scene);
        Run("", "click btnPlayGame", "", "click 1");
        // Picking a level goes through LoadingScene before GamePlayScene.
        Assert.Equal("LoadingScene", Scene);
        Run("");
        Assert.Equal("GamePlayScene", Scene);
        Assert.Equal(1, SettingsGame.GetGameLevel());
    }

    [Fact]
    public void RunWaitsForStartThenShowsPedalsTimerAndPackageBar()
    {
        Run("click btnPlayGame", "", "click 1", "", "frames 10");
        Assert.NotNull(Shown("btnStart"));
        Assert.Null(Shown("timerTextStyle"));
        // The Race pedal stays inactive until btnStart is pressed.
        Assert.DoesNotContain(Engine.Objects, go => go.name == "Race" && go.activeInHierarchy);
        Run("click btnStart", "");
        Assert.Null(Shown("btnStart"));
        Assert.Equal("04:56:48", Shown("timerTextStyle").text);
        // 315 is the width of the full package bar.
        Assert.Equal(315, Engine.Drawn.Single(d => d.text == "packageBarTexture").rect.width);
        Assert.NotNull(Program.Running("Race"));
    }

    [Fact]
    public void PedalsDriveTheFrontWheels()
    {
        StartLevelOne();
        PlayerCar_Script car = Car();
        Run("touch Race", "");
        Assert.True(car.FrontLeftWheel.motorTorque > 0 && car.FrontRightWheel.motorTorque > 0);
        Run("touch Brake", "");
        Assert.Equal(0, car.FrontLeftWheel.motorTorque);
        Assert.Equal(4, car.rigidbody.drag);
        Run("touch Reverse", "");
        Assert.True(car.FrontLeftWheel.motorTorque < 0 && car.FrontRightWheel.motorTorque < 0);

        // A later finger on another pedal does not release the one held first.
        Run("touch Brake Race", "");
        Assert.Equal(0, car.FrontLeftWheel.motorTorque);
        Run("touch Reverse Race", "");
        Assert.True(car.FrontLeftWheel.motorTorque < 0);
    }

    [Fact]
    public void FourDroppedPackagesEndTheRun()
    {
        StartLevelOne();
        // Package1 hits the terrain twice and Package2 hits the car; together these leave the bar
        // at 263 of 315.
        Run("collide Package1 Terrain", "collide Package1 Terrain", "collide Package2 Car");
        Assert.Equal(263, PlayerCar_Script.packageBarWidth);
        // Dropping all four packages sends the game to GameOver.
        Run("collide Package2 Terrain", "collide Package3 Terrain", "collide Package4 Terrain", "");
        Assert.Equal("GameOver", Scene);
        Run("");
        Assert.NotNull(Shown("Packages Dropped"));
        Assert.NotNull(Shown("33 / 100"));
        // A failed run shows no Next button, leaves only one level unlocked and saves "0" stars.
        Assert.Null(Shown("btnNext"));
        Assert.Equal(1, SettingsGame.GetGameLevelsUnlocked());
        Assert.Equal("0", SettingsGame.GetGameStarsValues());
    }

    [Fact]
    public void TimeRunsOutAtLevelOne()
    {
        StartLevelOne();
        // Level one's limit is 296.5 s. At 296.4 s the run is still on, and after 0.2 s more
        // (296.6 s) it is over, with the timer showing 00:00:00.
        Run("wait 296.4");
        Assert.Equal("GamePlayScene", Scene);
        Run("wait 0.2", "");
        Assert.Equal("GameOver", Scene);
        Assert.NotNull(Shown("Time Over"));
        Assert.NotNull(Shown("00:00:00"));
    }

    [Fact]
    public void ParkingInTheFinishSpotCompletesTheLevel()
    {
        StartLevelOne();
        // The level completes between 39.8 s and 40.2 s after the car enters FinishSpot1.
        Run("enter Car FinishSpot1", "wait 39.8");
        Assert.Equal("GamePlayScene", Scene);
        Run("wait 0.4", "");
        Assert.Equal("GameOver", Scene);
        Assert.NotNull(Shown("Level Completed"));
        Assert.Equal(3, Engine.Drawn.Count(d => d.style == "btnStar" && d.value == true));
        Assert.Equal(2, SettingsGame.GetGameLevelsUnlocked());
        // The stars string holds one digit per level. "30" means three stars on level 1, with
        // level 2 newly unlocked at zero.
        Assert.Equal("30", SettingsGame.GetGameStarsValues());
        Run("click btnNext");
        Assert.Equal("GamePlayScene", Scene);
        Assert.Equal(2, SettingsGame.GetGameLevel());

        // Saved progress outlives a restart.
        Program.Begin();
        Run("click btnPlayGame", "");
        Assert.Equal("star3", Shown("1").style);
        Assert.Equal("star0", Shown("2").style);
    }

    [Fact]
    public void PauseStopsTheTimerUntilResumeAndMenuLeavesTimeRunning()
    {
        StartLevelOne();
        Run("click btnPause", "");
        Assert.NotNull(Shown("btnResume"));
        float timeLimit = Timer_Script.timeLimit;
        Run("wait 1");
        // While paused, the remaining time does not change over one second.
        Assert.Equal(timeLimit, Timer_Script.timeLimit);
        Run("click btnResume", "wait 1");
        Assert.True(Timer_Script.timeLimit < timeLimit);
        Run("click btnPause", "", "click btnMenu");
        Assert.Equal("Mainmenu", Scene);
        // Leaving by the pause menu's Menu button restores Time.timeScale to 1, so time runs on
        // the main menu.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OneMusicSoundAndSettingsObjectSurviveARun()
    {
        StartLevelOne();
        // Fails the run, then goes back to the menu from the GameOver screen.
        Run("collide Package1 Terrain", "collide Package2 Terrain", "collide Package3 Terrain", "collide Package4 Terrain", "", "", "click btnMenu", "", "");
        Assert.Equal("Mainmenu", Scene);
        // Returning to the menu leaves exactly one music object, one sound object and one
        // SettingsGame object.
        Assert.Single(GameObject.FindGameObjectsWithTag("GameMusic"));
        Assert.Single(GameObject.FindGameObjectsWithTag("GameSound"));
        Assert.Single(Engine.Objects, go => go.GetComponent<SettingsGame>() != null);
    }

    [Fact]
    public void InterstitialIsDisplayedOnceOnTheMenu()
    {
        Run("frames 10");
        // Ten frames on the main menu ask for the interstitial exactly once.
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("displayInterstitial"));
    }

    // Car, start spot (its z), finish spot, packages, hurdles and time limit for a level.
    [Theory]
    [InlineData(1, "PlayerCar01", 0, "FinishSpot1", "PackageGroup1", "", 296.5f)]
    [InlineData(6, "PlayerCar01", -25, "FinishSpot6", "PackageGroup6", "Rock2", 279f)]
    [InlineData(7, "PlayerCar01", 0, "FinishSpot1", "PackageGroup7", "Rock3", 275.5f)]
    [InlineData(8, "PlayerCar01", 820.957f, "FinishSpot2", "PackageGroup1", "Rock4", 272f)]
    [InlineData(10, "PlayerCar02", 361.8909f, "FinishSpot4", "PackageGroup3", "Rock2", 265f)]
    [InlineData(17, "PlayerCar03", 783.1175f, "FinishSpot5", "PackageGroup3", "Rock1", 240.5f)]
    [InlineData(26, "PlayerCar04", 820.957f, "FinishSpot2", "PackageGroup5", "Rock2 Rock3", 209f)]
    [InlineData(27, "PlayerCar04", 349.0016f, "FinishSpot3", "PackageGroup6", "Rock1 Rock4", 205.5f)]
    [InlineData(28, "PlayerCar04", 361.8909f, "FinishSpot4", "PackageGroup7", "Rock2 Rock3 Rock4", 202f)]
    [InlineData(29, "PlayerCar04", 783.1175f, "FinishSpot5", "PackageGroup1", "Rock1 Rock2 Rock3", 198.5f)]
    [InlineData(30, "PlayerCar04", -25, "FinishSpot6", "PackageGroup2", "Rock1 Rock2 Rock3 Rock4", 195f)]
    public void LevelSetsCarSpotsPackagesHurdlesAndTime(int level, string car, float startZ, string finishSpot, string packages, string rocks, float timeLimit)
    {
        // Each row gives the expected car model, start z (checked to 3 decimals), active finish
        // spot, active package group, Hurdle-tagged rocks and time limit. The limits fall by 3.5 s
        // per level: level 6 has 296.5 − 5 × 3.5 = 279 s, and level 30 has 296.5 − 29 × 3.5 = 195
        // s.
        PlayLevel(level);
        Assert.Equal(car, Program.Running("Car").transform.parent.name);
        // Only one object named "Car" exists, whichever model the level uses.
        Assert.Single(Engine.Objects, go => go.name == "Car");
        Assert.Equal(startZ, Program.Running("Car").transform.position.z, 3);
        Assert.Equal(finishSpot, Engine.Objects.Single(go => go.name.StartsWith("FinishSpot") && go.activeInHierarchy).name);
        Assert.Equal(packages, Engine.Objects.Single(go => go.name.StartsWith("PackageGroup") && go.activeInHierarchy).name);
        // An empty string means level one has no hurdles.
        Assert.Equal(rocks, string.Join(" ", GameObject.FindGameObjectsWithTag("Hurdle").Select(go => go.name)));
        Assert.Equal(timeLimit, Timer_Script.timeLimit);
    }

    [Fact]
    public void GearsShiftUpAndDownWithTheWheelRpm()
    {
        PlayLevel(1);
        PlayerCar_Script car = Car();
        // Both front wheels are set to the same rpm, and one command passes before the gear is
        // read.
        car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 1000;
        Run("");
        // At 1000 rpm the car shifts up to gear 1. At 300 rpm it shifts back to gear 0, and 100
        // rpm keeps it at 0.
        Assert.Equal(1, car.CurrentGear);
        car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 300;
        Run("");
        Assert.Equal(0, car.CurrentGear);
        car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 100;
        Run("");
        Assert.Equal(0, car.CurrentGear);
    }

    [Fact]
    public void StarsFollowTheBarAndAreNeverLowered()
    {
        StartLevelOne();
        // One dropped package still completes the level, with two stars saved as "20".
        Run("collide Package1 Terrain", "enter Car FinishSpot1", "wait 40.2", "");
        Assert.Equal(2, Engine.Drawn.Count(d => d.style == "btnStar" && d.value == true));
        Assert.Equal("20", SettingsGame.GetGameStarsValues());
        Run("click btnReplay", "", "click btnStart", "enter Car FinishSpot1", "wait 40.2", "");
        // A clean replay raises level one to three stars.
        Assert.Equal("30", SettingsGame.GetGameStarsValues());
        Run("click btnReplay", "", "click btnStart", "collide Package1 Terrain", "collide Package2 Terrain", "enter Car FinishSpot1", "wait 40.2", "");
        // Two dropped packages show "66 / 100" and earn one star, but the saved three stars are
        // not lowered.
        Assert.NotNull(Shown("66 / 100"));
        Assert.Equal(1, Engine.Drawn.Count(d => d.style == "btnStar" && d.value == true));
        Assert.Equal("30", SettingsGame.GetGameStarsValues());
    }

    [Fact]
    public void SavedStarsStringGrowsByLine()
    {
        SettingsGame.SetGameStarsValues("0120");
        // Adds one to the second digit: "0120" becomes "0220".
        ReadWriteFile.AddOneToLineNumber(2);
        Assert.Equal("0220", SettingsGame.GetGameStarsValues());
        ReadWriteFile.AddOneToLineNumber(9);
        Assert.Equal("02201", SettingsGame.GetGameStarsValues());
        ReadWriteFile.NewlyUnlockedLineNumber(3);
        Assert.Equal("02201", SettingsGame.GetGameStarsValues());
        ReadWriteFile.NewlyUnlockedLineNumber(6);
        Assert.Equal("022010", SettingsGame.GetGameStarsValues());
    }
}
