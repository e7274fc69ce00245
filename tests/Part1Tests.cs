/*
 * Exercises the menu and car-racing scenes through the Game base class: each test starts a scene
 * by name, runs frames, and feeds in clicks, touches, keys, axis or tilt values and sent messages.
 * It then checks component fields, Time.timeScale, PlayerPrefs, the loaded level and what was
 * logged or drawn. The lambda passed to Start prepares preferences or options for that run. Touch
 * coordinates choose on-screen buttons by position, and several checks count frames, so expected
 * values depend on the per-frame step.
 */
using System;
using UnityEngine;
using Xunit;

public class Part1Tests : Game
{
    [Fact]
    public void Btn_LogsEachClick_AndWithoutTextureOnlyTheError()
    {
        // The clicks come after one frame, once the buttons have been drawn; each button logs its
        // own message.
        Start("Menu");
        Frames(1);
        Click("btn");
        Click("Click");
        Assert.True(Logged("Clicked the button with an image"));
        Assert.True(Logged("Clicked the button with text"));

        // Clearing btnTexture makes the next frame log only the error, and the text button
        // labelled Click is not drawn either.
        Script<Btn>("Btn").btnTexture = null;
        Frames(1);
        Assert.True(Logged("Error: Please assign a texture on the inspector"));
        Assert.False(Drawn("Button Click"));
    }

    [Fact]
    public void CameraRotation_OrbitsOneDegreeAFrame()
    {
        Start("Menu");
        // Ninety frames at one degree each make a quarter orbit, so the camera ends at x -10 and z
        // 0 while its height stays 3.
        Frames(90);
        Vector3 p = Find("Main Camera").transform.position;
        Assert.Equal(-10, p.x, 2);
        Assert.Equal(0, p.z, 2);
        Assert.Equal(3, p.y, 2);
    }

    [Fact]
    public void Car_TouchButtonsDriveBrakeAndSteer()
    {
        Start("CarRacing");
        Car car = Script<Car>("L200-FBX");
        Frames(1);
        // Two stationary touches on the drive button at (1220, 60) give motor torque 50 with no
        // braking, and the engine sound starts only once.
        Touch(1220, 60, "Stationary");
        Touch(1220, 60, "Stationary");
        Assert.Equal(0, car.RL_Wheel.brakeTorque);
        Assert.Equal(50, car.RR_Wheel.motorTorque);
        Assert.Single(Engine.Log, "L200-FBX plays car");

        // Lifting the finger swaps drive for a brake torque of 50 and stops the sound.
        Touch(1220, 60, "Ended");
        Assert.Equal(50, car.FL_Wheel.brakeTorque);
        Assert.Equal(0, car.RL_Wheel.motorTorque);
        Assert.False(car.audio.isPlaying);

        // The brake button at (1080, 50) brakes harder, at 100; the steer buttons at (70, 78) and
        // (190, 78) turn the front wheels to -30 and 30, and releasing one straightens them.
        Touch(1080, 50, "Stationary");
        Assert.Equal(100, car.RR_Wheel.brakeTorque);
        Touch(70, 78, "Stationary");
        Assert.Equal(-30, car.FL_Wheel.steerAngle);
        Touch(190, 78, "Stationary");
        Assert.Equal(30, car.FR_Wheel.steerAngle);
        Touch(190, 78, "Ended");
        Assert.Equal(0, car.FR_Wheel.steerAngle);
    }

    [Fact]
    public void Car_KeysTiltAndWheelMeshes()
    {
        Start("CarRacing");
        Car car = Script<Car>("L200-FBX");
        // An axis of 1 at rest steers 10 degrees, and the wheel mesh at index 0 follows that angle
        // on its y axis.
        Run("axis 1");
        Frames(1);
        Assert.Equal(10, car.FL_Wheel.steerAngle, 3);
        Assert.Equal(10, car.wheels[0].localEulerAngles.y, 2);

        // With Options.tilt set, tilt drives steering: 0.5 gives 20 degrees, and a touch on the
        // left steer button's spot no longer changes it.
        Start("CarRacing", () => Options.tilt = true);
        car = Script<Car>("L200-FBX");
        Run("tilt 0.5");
        Frames(1);
        Assert.Equal(20, car.FR_Wheel.steerAngle, 3);
        Touch(70, 78, "Stationary");   // where the hidden left steer button sits
        Assert.Equal(20, car.FL_Wheel.steerAngle, 3);

        // The up arrow applies 50 torque at once; a frame without the key drops it back to 0.
        Run("key UpArrow");
        Assert.Equal(50, car.FL_Wheel.motorTorque);
        Assert.Equal(car.FL_Wheel.motorTorque, car.RR_Wheel.motorTorque);
        Frames(1);
        Assert.Equal(0, car.FR_Wheel.motorTorque);
        Assert.Equal(0, car.RL_Wheel.motorTorque);

        // The A key starts the car sound looping.
        Run("key A");
        Assert.True(Logged("L200-FBX plays car in a loop"));

        // At 60 rpm a wheel turns 360 degrees a second, so one frame of 1/60 s rolls the mesh at
        // index 2 by 6 degrees about x.
        car.RL_Wheel.rpm = 60;
        Frames(1);
        Assert.Equal(6, car.wheels[2].localEulerAngles.x, 2);
    }

    [Fact]
    public void Car_SteerLimitShrinksWithSpeed_AndTorqueLimits()
    {
        Start("CarRacing");
        Car car = Script<Car>("L200-FBX");
        // With full axis, a forward speed of 75 cuts the steer angle from 10 to 5.5.
        Run("axis 1");
        Run("vel L200-FBX 0 0 75");
        Frames(1);
        Assert.Equal(5.5f, car.FL_Wheel.steerAngle, 3);

        // At this rear wheel rpm, which is past the speed cap, the drive button adds no torque.
        car.RL_Wheel.rpm = 1000;   // about 151 km/h
        Touch(1220, 60, "Stationary");
        Assert.Equal(0, car.RL_Wheel.motorTorque);

        // When moving backward at this rpm, releasing the drive button leaves -50 motor torque on
        // RR_Wheel.
        car.RL_Wheel.rpm = -400;   // about -60 km/h
        Touch(1220, 60, "Ended");
        Assert.Equal(-50, car.RR_Wheel.motorTorque);
    }

    [Fact]
    public void Car_PauseByEscapeSpaceOrButton_ResumeMenuReplay()
    {
        Start("CarRacing");
        Car car = Script<Car>("L200-FBX");
        // Escape and Space both pause by zeroing Time.timeScale. RESUME restores 1 and clears
        // Pause, while MENU loads level 0.
        Run("key Escape");
        Assert.Equal(0, Time.timeScale);
        Click("RESUME");
        Assert.False(car.Pause);
        Assert.Equal(1, Time.timeScale);

        Run("key Space");
        Assert.True(car.Pause);
        Assert.Equal(0, Time.timeScale);
        Click("MENU");
        Assert.Equal(0, Application.loadedLevel);

        // A touch beginning at (1200, 650) also pauses. REPLAY restores time, clears Pause and
        // reloads level 3.
        Start("CarRacing");
        Touch(1200, 650, "Began");
        Assert.Equal(0, Time.timeScale);
        Click("REPLAY");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Script<Car>("L200-FBX").Pause);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void Collder_HittingCubeFreezesTimeTwoSecondsLater()
    {
        Start("CarRacing");
        // Only the Cube collision counts, and the one from Finish is ignored. Time freezes between
        // frame 118 and 120, two seconds at 1/60 s a frame, and then the Replay and Menu buttons
        // appear.
        Run("send L200-FBX OnCollisionEnter Finish");
        Run("send L200-FBX OnCollisionEnter Cube");
        Frames(118);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Drawn("Button Replay"));
        Frames(2);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drawn("Button Replay"));
        Click("Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void FCollder_FinishFreezesTime_PlaysSound_NextLoadsItsLevel()
    {
        Start("CarRacing");
        // Only the car's trigger counts. After 31 frames time is frozen, the finish sound has
        // played and REPLAY and NEXT are shown. NEXT loads the level set on the component, here 1,
        // and restores time.
        Script<FCollder>("Finish").level = 1;
        Run("send Finish OnTriggerEnter Cube");
        Run("send Finish OnTriggerEnter L200-FBX");
        Frames(31);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Logged("Finish plays finish"));
        Assert.True(Drawn("Button REPLAY"));
        Click("NEXT");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GetPositionOfCAr_PublishesTheCarPosition()
    {
        Start("CarRacing");
        // GrayCarry lags the car by one frame: at 12 units a second it trails by 12 times the
        // frame time.
        Run("vel L200-FBX 0 0 12");
        Frames(30);
        Assert.Equal(Find("L200-FBX").transform.position.z - 12 * Engine.FrameTime, GetPositionOfCAr.GrayCarry.z, 3);
    }

    [Fact]
    public void GoogleMobileAds_TopBannerLoadedAndShown()
    {
        // One frame is enough for the banner ad to load and be shown.
        Start("Menu");
        Frames(1);
        Assert.True(Logged("HandleAdLoaded event received."));
        Assert.True(Logged("Banner shown"));
    }

    [Fact]
    public void LevelUnlock_TheCarCrossingStoresTheLevel()
    {
        Start("CarRacing");
        // Each LevelNUnlock trigger ignores other objects and, for the car, stores N under
        // SavedLevelN.
        for (int n = 1; n <= 4; n++)
        {
            Run("send Level" + n + "Unlock OnTriggerEnter Cube");
            Assert.False(PlayerPrefs.HasKey("SavedLevel" + n));
            Run("send Level" + n + "Unlock OnTriggerEnter L200-FBX");
            Assert.Equal(n, PlayerPrefs.GetInt("SavedLevel" + n));
        }
    }

    [Fact]
    public void Menu_StartAdsPlayShareMoreGamesAndHelp()
    {
        // The interstitial counter is static, so it is read before Start; exactly one more is
        // expected after the first frame, with the banner visible.
        int interstitials = AdsManager.interstitials;
        Start("Menu");
        Frames(1);
        Assert.True(AdsManager.bannerVisible);
        Assert.Equal(interstitials + 1, AdsManager.interstitials);
        // Share and more-games only log their actions. Help sets Menu.help_window, and its texture
        // is drawn on the next frame. Play loads level 3.
        Click("share");
        Assert.True(Logged("Share: Title:Trafic Float Expert https://play.google.com/store/apps/developer?id=TelriVex"));
        Click("more-games");
        Assert.True(Logged("Application.OpenURL https://play.google.com/store/apps/developer?id=TelriVex"));
        Click("help");
        Assert.True(Menu.help_window);
        Frames(1);
        Assert.True(Drawn("Texture help-screen"));
        Click("help-close");
        Assert.False(Menu.help_window);
        Frames(1);
        Click("play");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void Menu_SoundToggleAndQuitDialog()
    {
        // An unrecognised SoundOn value is rewritten to True on the first frame.
        Start("Menu", () => PlayerPrefs.SetString("SoundOn", "maybe"));
        Frames(1);
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        // The sound-on button switches sound off: the stored value becomes False and
        // AudioListenerObj is gone by the next frame, while sound-off brings it back.
        Click("sound-on");
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Frames(1);
        Assert.False(Find("AudioListenerObj"));
        Click("sound-off");
        Frames(1);
        Assert.True(Find("AudioListenerObj"));

        // Escape opens the quit dialog and no closes it; a click on Yes quits.
        Run("key Escape");
        Assert.True(Menu.isQuit);
        Click("no");
        Assert.False(Menu.isQuit);
        Run("key Escape");
        Run("click 433 510");   // Yes, below the hidden car button that overlaps its middle
        Assert.True(Engine.Quit);

        // A stored False survives the first frame unchanged.
        Start("Menu", () => PlayerPrefs.SetString("SoundOn", "False"));
        Frames(1);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
    }
}
