/*
 * Exercises the main menu and highway scenes with the same Game helpers, covering the player car
 * script, the GameGUI HUD and dialogs, nitro pickups, track tiles and the traffic manager. Player
 * and Gui look up their scripts on every access, so they follow each new Start. Many checks rely
 * on frame counts and on static state that tests set directly, such as
 * PlayerCar_Script.OverTakeScore, GameControl flags, NitroBoost.Collected and PlayerPrefs. Tests
 * that need a traffic car wait for one through AwaitTraffic.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Part2Tests : Game
{
    static PlayerCar_Script Player { get { return Script<PlayerCar_Script>("GrayCarry"); } }
    static GameGUI Gui { get { return Script<GameGUI>("GameGUI"); } }

    // Runs frames until the traffic manager has spawned a car.
    static void AwaitTraffic()
    {
        // The wait is capped at 1200 frames, so a missing spawn fails the assertion instead of
        // looping forever; Collider1 existing marks a spawned car.
        for (int i = 0; i < 1200 && !Find("Collider1"); i++) Frames(1);
        Assert.True(Find("Collider1"));
    }

    static void MoveTo(float x, float z)
    {
        // Only x and z change, and the car keeps its current height.
        Transform t = Find("GrayCarry").transform;
        t.position = new Vector3(x, t.position.y, z);
    }

    [Fact]
    public void MainMenu_PlayShowsLoadingAndLoadsHighway()
    {
        Start("MainMenu");
        Frames(1);
        // Play shows the Loading label and loads level 2 in the same click.
        Click("traffice/play");
        Assert.True(Drawn("Label Loading..."));
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MainMenu_HelpSoundMoreAppsQuitAndDisplayAd()
    {
        Start("MainMenu");
        Frames(1);
        // The help screen appears a frame after its button and goes a frame after ok. Each sound
        // toggle takes effect on VolumeOn and AudioListener.pause within two frames.
        Click("traffice/help");
        Frames(1);
        Assert.True(Drawn("Texture traffice/help-screem(1)"));
        Click("traffice/ok btn");
        Frames(1);
        Assert.False(Drawn("Texture traffice/help-screem(1)"));

        Click("traffice/sound-on");
        Frames(2);
        Assert.False(GameControl.GetInstance().VolumeOn);
        Assert.True(AudioListener.pause);
        Click("traffice/sound-off");
        Frames(2);
        Assert.False(AudioListener.pause);

        Click("traffice/more-games");
        Assert.True(Logged("Application.OpenURL https://play.google.com/store/apps/developer?id=Sample%20Games&hl=en"));

        // Escape hides the play button behind the quit dialog; no brings it back the next frame,
        // and yes quits.
        Run("key Escape");
        Assert.False(Drawn("Button traffice/play"));
        Click("traffice/no");
        Frames(1);
        Assert.True(Drawn("Button traffice/play"));
        Run("key Escape");
        Click("traffice/yes");
        Assert.True(Engine.Quit);

        // Calling loadDisplayAd directly logs the section and display type, then a loaded ad.
        Script<MainMenuScript>("MainMenu").loadDisplayAd();
        Assert.True(Logged("AdController: section AD_SECTION_ID, type " + AdController.TYPE_DISPLAY));
        Assert.True(Logged("AdController: ad loaded"));
    }

    [Fact]
    public void GameGUI_HudScoresNeedleBoostCameraAndPause()
    {
        // The stored prev of 70 is drawn as one label and the set OverTakeScore of 30 as another.
        // At speed 100 the needle texture is drawn turned -62.
        Start("Highway", () => PlayerPrefs.SetInt("prev", 70));
        Run("vel GrayCarry 0 0 100");
        Frames(1);
        PlayerCar_Script.OverTakeScore = 30;
        Frames(1);
        Assert.True(Drawn("Label 70"));
        Assert.True(Drawn("Label 30"));
        Assert.Contains(Engine.Drawn, d => d.StartsWith("Texture Needle") && d.EndsWith("turned -62"));

        // Holding a touch at (1100, 100) boosts the speed to 280. After release, a velocity of 200
        // is pulled back to the normal 150 within one frame.
        Touch(1100, 100, "Stationary");
        Assert.True(GameControl.isBoosted);
        Assert.Equal(280, GameControl.GetInstance().Speed);
        Touch(1100, 100, "Ended");
        Run("vel GrayCarry 0 0 200");
        Frames(1);
        Assert.Equal(150, Find("GrayCarry").rigidbody.velocity.z);

        CameraSmoothFollow view = Script<CameraSmoothFollow>("Camera");
        // The camera icon toggles between a high view, with height 50 and distance 15, and the
        // normal view of 12 and 20. After 60 frames in the high view the camera is above 30.
        Click("traffice/camera-icon");
        Assert.Equal(50, view.height);
        Assert.Equal(15, view.distance);
        Frames(60);
        Assert.True(Find("Camera").transform.position.y > 30);
        Click("traffice/camera-icon");
        Assert.Equal(12, view.height);
        Assert.Equal(20, view.distance);

        // Pausing sets GameGUI.pausedgame and pauses audio at once.
        Click("traffice/pause-icon");
        Assert.True(GameGUI.pausedgame);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void GameGUI_PauseSlidesInAndFreezes_ResumeReturnsToHud()
    {
        Start("Highway");
        Frames(1);
        // Time stops only after the pause panel has had 40 frames; resume restores time and audio
        // at once, but the pause icon is drawn again only after 40 more frames.
        Click("traffice/pause-icon");
        Frames(40);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drawn("Texture traffice/paused-screen"));
        Click("traffice/resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Frames(40);
        Assert.True(Drawn("Button traffice/pause-icon"));

        // From the pause panel, restart reloads level 2 and menu loads level 0.
        Click("traffice/pause-icon");
        Frames(1);
        Click("traffice/restart");
        Assert.Equal(2, Application.loadedLevel);
        Frames(1);
        Click("traffice/pause-icon");
        Frames(1);
        Click("traffice/menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GameGUI_GameOverSavesAndShowsScores()
    {
        Start("Highway", () => PlayerPrefs.SetInt("prev", 20));
        AwaitTraffic();
        Click("traffice/pause-icon");
        Frames(40);
        Click("traffice/resume");
        Frames(40);
        // Five overtakes give 50, which beats the old 20 and is saved as best. The dialog shows
        // 50, the band label 40 Km and the previous 20. Audio still plays 30 frames after the
        // crash and is paused, with time frozen, by frame 70.
        for (int i = 0; i < 5; i++) Run("send GrayCarry OnTriggerEnter OverTakeTrigger");
        GameControl.coins = 3;
        Run("send GrayCarry OnCollisionEnter Collider1");
        Frames(30);
        Assert.False(AudioListener.pause);
        Frames(40);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(50, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        Assert.True(Drawn("Label 50"));
        Assert.True(Drawn("Label 40 Km"));
        Assert.True(Drawn("Label 20"));
        Assert.True(Drawn("Button traffice/restart"));
        // Leaving by menu stores the 3 coins under COINS_KEY and zeroes the in-game count.
        Click("traffice/menu");
        Assert.Equal(3, PlayerPrefs.GetInt(GameControl.COINS_KEY));
        Assert.Equal(0, GameControl.coins);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GameGUI_GameOverDistanceBandsAndBestScore()
    {
        Start("Highway");
        Frames(1);
        // The best score starts at 300, so only the scores 500 and 900 raise it.
        PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 300);
        int[] scores = { 10, 30, 100, 150, 300, 500, 900 };
        // A null entry means no Km label is drawn for that score, as with 10 and 900.
        string[] labels = { null, "20 Km", "40 Km", "80 Km", "100 Km", "30 Km", null };
        for (int i = 0; i < scores.Length; i++)
        {
            PlayerCar_Script.OverTakeScore = scores[i];
            Engine.Drawn.Clear();
            Gui.ShowGameOverDialog();
            // Split drops any parenthesised tail of a drawn entry, and Substring(6) removes the
            // six characters of "Label " to leave text such as 40 Km.
            Assert.Equal(labels[i], Engine.Drawn.Select(d => d.Split(" (")[0]).FirstOrDefault(d => d.EndsWith(" Km"))?.Substring(6));
            // Each dialog saves the higher of the stored best and the score: 300 for the first
            // five, then 500 and 900.
            Assert.Equal(Math.Max(300, scores[i]), PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        }
    }

    [Fact]
    public void GameGUI_LoadingScreenAndTimerBonus()
    {
        Start("Highway");
        Frames(1);
        // ShowLoading draws the background and label, and dec adds 25 to the static timer.
        Gui.ShowLoading();
        Assert.True(Drawn("Texture LoadingBg"));
        Assert.True(Drawn("Label Loading..."));
        float timer = GameGUI.myTimer;
        GameGUI.GetInstance().dec();
        Assert.Equal(timer + 25, GameGUI.myTimer);
    }

    [Fact]
    public void NitroBoost_CollectedOnceWithinFiveUnits()
    {
        Start("Highway");
        Frames(1);
        Transform nitro = Find("Nitro").transform;
        float timer = GameGUI.myTimer;
        // Points 5.1 units off on one axis are not collected, yet a point 4.9 units off on both
        // axes, about 6.93 away, is; so the range is checked per axis, not by distance.
        MoveTo(nitro.position.x + 5.1f, nitro.position.z);
        Frames(1);
        MoveTo(nitro.position.x, nitro.position.z - 5.1f);
        Frames(1);
        Assert.False(NitroBoost.Collected);
        MoveTo(nitro.position.x - 4.9f, nitro.position.z + 4.9f);
        Frames(1);
        Assert.True(NitroBoost.Collected);
        Assert.True(GameControl.NosCollected);
        Assert.False(Find("Nitro"));
        // Collection adds 25 to the timer, which meanwhile ran down for the three frames since it
        // was read.
        Assert.Equal(timer + 25 - 3 * Engine.FrameTime, GameGUI.myTimer, 3);

        // Re-enabling the pickup clears Collected, and the car, still beside it, collects it again
        // the next frame; Reset clears the flag too.
        nitro.gameObject.SetActive(true);
        Assert.False(NitroBoost.Collected);
        Frames(1);
        Assert.True(NitroBoost.Collected);
        NitroBoost.Reset();
        Assert.False(NitroBoost.Collected);
    }

    [Fact]
    public void PlayerCar_ChosenCarSpeedLimitsThrottleBrakeAndRoll()
    {
        Start("Highway");
        Frames(1);
        // GrayCarry is the default car, so RoadStream is removed, and the speed limits are 150 and
        // 280.
        Assert.False(Find("RoadStream"));
        Assert.Equal(150, GameControl.GetInstance().NormalSpeed);
        Assert.Equal(280, GameControl.GetInstance().TopSpeed);
        PlayerCar_Script car = Player;
        // At rest each front wheel gets 1000/4.31 times 0.3, about 69.6; at the normal limit of
        // 150, two more factors of 0.3 bring it to about 6.26.
        Assert.Equal(1000 / 4.31f * 0.3f, car.FrontLeftWheel.motorTorque, 2);

        Run("vel GrayCarry 0 0 150");
        Frames(2);
        Assert.Equal(1000 / 4.31f * 0.3f * 0.3f * 0.3f, car.FrontRightWheel.motorTorque, 2);

        // A touch beginning mid-screen brakes with -60 torque, turns on spotLight1 and plays the
        // brake sound once; by the next frame spotLight2 is off.
        Touch(600, 400, "Began");
        Assert.Equal(-60, car.FrontLeftWheel.motorTorque, 3);
        Assert.True(car.spotLight1.activeInHierarchy);
        Assert.True(Logged("GrayCarry plays brake once"));
        Frames(1);
        Assert.False(car.spotLight2.activeInHierarchy);

        // A 30 degree roll is flattened within a frame, and the check accepts values just below
        // 360 as well as just above 0.
        car.transform.localRotation = Quaternion.Euler(0, 0, 30);
        Frames(1);
        float roll = car.transform.localEulerAngles.z;
        Assert.True(Math.Min(roll, 360 - roll) < 0.001f);

        // A yaw of 10 is kept, but -40 ends at 325, which is -35, the limit on that side.
        car.transform.rotation = Quaternion.Euler(0, 10, 0);
        Frames(1);
        Assert.Equal(10, car.transform.rotation.eulerAngles.y, 2);
        car.transform.rotation = Quaternion.Euler(0, -40, 0);
        Frames(1);
        Assert.Equal(325, car.transform.rotation.eulerAngles.y, 2);

        // Choosing RoadStream removes GrayCarry and raises the top speed to 300.
        Start("Highway", () => GameControl.PlayerCar = "RoadStream");
        Frames(1);
        Assert.False(Find("GrayCarry"));
        Assert.Equal(300, GameControl.GetInstance().TopSpeed);
    }

    [Fact]
    public void PlayerCar_SteeringByAxisOrTiltShrinksWithSpeedAndClamps()
    {
        Start("Highway");
        PlayerCar_Script car = Player;
        // Axis -1 at rest steers -10, and half axis at speed 100 steers 5.
        Run("axis -1");
        Frames(1);
        Assert.Equal(-10, car.FrontLeftWheel.steerAngle);
        Run("axis 0.5");
        Run("vel GrayCarry 0 0 100");
        Frames(1);
        Assert.Equal(5, car.FrontRightWheel.steerAngle, 3);
        Run("axis 0");
        // The expected tilt steering is 1000 over the speed of 100, times 0.3 less 0.3/300, about
        // 2.99.
        Run("tilt 0.3");
        Frames(1);
        Assert.Equal(1000f / 100 * (0.3f - 0.3f / 300), car.FrontRightWheel.steerAngle, 2);
    }

    [Fact]
    public void PlayerCar_GearsShiftUpAndDown()
    {
        Start("Highway");
        Frames(1);
        PlayerCar_Script car = Player;
        // From gear 0, 2000 rpm on both front wheels gives gear 1. At 1500 rpm gear 5 drops to 1.
        // Gear 0 stays 0 even at 10000 rpm.
        car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 2000;
        Frames(1);
        Assert.Equal(1, car.CurrentGear);
        car.CurrentGear = 5;
        car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 1500;
        Frames(1);
        Assert.Equal(1, car.CurrentGear);
        car.CurrentGear = 0;
        car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 10000;
        Frames(1);
        Assert.Equal(0, car.CurrentGear);
    }

    [Fact]
    public void PlayerCar_TracksLeapfrogAhead()
    {
        Start("Highway");
        Frames(1);
        // Moving the car to z 120, 1398 and 2696 sends TrackGrass3 to 2556, TrackGrass1 to 3834
        // and TrackGrass2 to 5112, each 2556 ahead of its old place, while TrackGrass1 is not
        // moved again by the last step.
        MoveTo(-57, 120);
        Frames(1);
        Assert.Equal(2556, Find("TrackGrass3").transform.position.z);
        MoveTo(-57, 1278 + 120);
        Frames(1);
        Assert.Equal(1278 + 2556, Find("TrackGrass1").transform.position.z);
        MoveTo(-57, 2556 + 140);
        Frames(1);
        Assert.Equal(2556 + 2556, Find("TrackGrass2").transform.position.z);
        Assert.Equal(1278 + 2556, Find("TrackGrass1").transform.position.z);
    }

    [Fact]
    public void PlayerCar_GapBetweenCarsGrowsWithSpeedBand()
    {
        Start("Highway");
        Frames(1);
        PlayerCar_Script car = Player;
        // Speeds 90, 130, 200 and 270 give gaps of 100, 440, 665 and 1010. Each round sets
        // isBoosted and moves 1000 further ahead before its frame, and the private GapBetweenCars
        // is read through Field.
        int[] speeds = { 90, 130, 200, 270 }, gaps = { 100, 440, 665, 1010 };
        for (int i = 0; i < speeds.Length; i++)
        {
            GameControl.isBoosted = true;
            MoveTo(-57, 1000 * (i + 1));
            Run("vel GrayCarry 0 0 " + speeds[i]);
            Frames(1);
            Assert.Equal(gaps[i], Field<int>(car, "GapBetweenCars"));
        }
    }

    [Fact]
    public void PlayerCar_PlaceCoinsAndNosAheadInALane()
    {
        Start("Highway");
        Frames(1);
        float[] lanes = { -42.75893f, -57.45959f, -72.72135f };
        // From z 100 the coins land 300 to 399 ahead and the nitro 400 to 449 ahead, each in one
        // of three lane x values. Placing the nitro clears Collected.
        Player.placeCoins(new Vector3(0, 0, 100));
        Vector3 coins = Find("CoinsPyramid").transform.position;
        Assert.Contains(coins.x, lanes);
        Assert.InRange(coins.z, 400, 499);
        NitroBoost.Collected = true;
        Player.placeNOS(new Vector3(0, 0, 100));
        Vector3 nos = Find("Nitro").transform.position;
        Assert.Contains(nos.x, lanes);
        Assert.InRange(nos.z, 500, 549);
        Assert.False(NitroBoost.Collected);
    }

    [Fact]
    public void PlayerCar_BoostLastsTwoSecondsAfterNitro()
    {
        Start("Highway");
        Frames(1);
        // Driving onto the nitro at z 398 boosts within two frames. The boost still holds at frame
        // 117 and is over, with NosCollected cleared, by frame 122, about two seconds.
        MoveTo(Find("Nitro").transform.position.x, 398);
        Frames(2);
        Assert.True(GameControl.isBoosted);
        Frames(115);
        Assert.True(GameControl.isBoosted);
        Frames(5);
        Assert.False(GameControl.isBoosted);
        Assert.False(GameControl.NosCollected);
    }

    [Fact]
    public void PlayerCar_OvertakesScore_CrashSavesStopsTrafficAndDestroysCar()
    {
        // Each overtake trigger adds 10. A collision with the overtake trigger is no crash, but
        // one with SideCollider2 is: it saves 20 over the old best of 10, plays the crash sound
        // once and removes TrafficManager.
        Start("Highway", () => PlayerPrefs.SetInt("prev", 10));
        AwaitTraffic();
        Find("GameGUI").SetActive(false);
        Run("send GrayCarry OnTriggerEnter OverTakeTrigger");
        Run("send GrayCarry OnTriggerEnter OverTakeTrigger");
        Assert.Equal(20, PlayerCar_Script.OverTakeScore);
        Run("send GrayCarry OnCollisionEnter OverTakeTrigger");
        Assert.False(GameControl.isCrashed);
        Run("send GrayCarry OnCollisionEnter SideCollider2");
        Assert.True(GameControl.isCrashed);
        Assert.Equal(20, PlayerPrefs.GetInt("prev"));
        Assert.True(Logged("GrayCarry plays crash once"));
        Assert.False(Find("TrafficManager"));
        // The car outlives the crash by about three seconds: it is present after 178 frames and
        // gone by 181.
        Frames(178);
        Assert.True(Find("GrayCarry"));
        Assert.False(Find("TrafficManager"));
        Frames(3);
        Assert.False(Find("GrayCarry"));
    }

    [Fact]
    public void PlayerCar_BestScoreKeptUnlessBeaten()
    {
        Start("Highway", () => PlayerPrefs.SetInt("prev", 100));
        AwaitTraffic();
        // Crashing with 90 leaves the stored best of 100 in place.
        PlayerCar_Script.OverTakeScore = 90;
        Run("send GrayCarry OnCollisionEnter Collider2");
        Assert.Equal(100, PlayerPrefs.GetInt("prev"));
    }

    [Fact]
    public void PlayerCar_LowPassFilters()
    {
        Start("Highway");
        Frames(1);
        PlayerCar_Script car = Player;
        // With factor 0.8, one step from zero gives 8, and the true flag returns the new sample 10
        // unfiltered. A first tilt reading of 0.6 filters to 0.6/300.
        Assert.Equal(8, car.lowPassFilter(new Vector3(10, 0, 0), Vector3.zero, 0.8f, false).x, 4);
        Assert.Equal(10, car.lowPassFilter(new Vector3(10, 0, 0), Vector3.zero, 0.8f, true).x, 4);
        Run("tilt 0.6");
        Assert.Equal(0.6f / 300, car.LowPassFilterAccelerometer().x, 5);
    }

    [Fact]
    public void TrafficManager_SpawnsInALaneAtFarClipAhead_DifficultyRises()
    {
        Start("Highway");
        TrafficManager manager = Script<TrafficManager>("TrafficManager");
        // A tiny levelTimeSpan lets difficulty pass 1 by the first spawn. The spawned car sits in
        // one of xAxisLanes at height 1.2 and 1000 ahead of the player, as a clone of one of three
        // prefabs.
        manager.levelTimeSpan = 0.01f;
        AwaitTraffic();
        Transform car = Find("Collider1").transform.parent;
        Assert.Contains(car.position.x, manager.xAxisLanes);
        Assert.Equal(1.2f, car.position.y, 3);
        Assert.Equal(manager.Player.position.z + 1000, car.position.z, 0);
        Assert.Contains(car.name, new[] { "Hummer(Clone)", "Sedan(Clone)", "Truck(Clone)" });
        Assert.True(manager.defficultyLevel > 1);

        // Each interval is drawn once, from 2 to 14 seconds: 40 seconds hold about five spawns.
        Start("Highway");
        manager = Script<TrafficManager>("TrafficManager");
        // Each frame that changes the private LastNotedTime counts as a spawn, over 2400 frames;
        // the wide range allows for random intervals.
        int spawns = 0;
        for (int i = 0; i < 2400; i++)
        {
            float last = Field<float>(manager, "LastNotedTime");
            Frames(1);
            if (Field<float>(manager, "LastNotedTime") != last) spawns++;
        }
        Assert.InRange(spawns, 2, 10);
    }
}
