// The game's levels in build order, as the editor's scenes would hold them: each builds its objects with
// the inspector values that the scripts look up, and blank textures, skins and clips where art is assigned.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// X positions of the three lanes, handed to the traffic manager; index 1 lies between the
    /// other two, and both player cars and the nitro start on it.
    /// </summary>
    static readonly float[] Lanes = { -42.75893f, -57.45959f, -72.72135f };

    /// <summary>
    /// Clears the list first, so a second call doesn't list the levels twice. The add order sets
    /// each level's index for Engine.Load, so MainMenu is 0, the level the host builds when no
    /// argument is given.
    /// </summary>
    public static void Register()
    {
        Engine.Levels.Clear();
        Engine.Levels.Add(new KeyValuePair<string, Action>("MainMenu", MainMenu));
        Engine.Levels.Add(new KeyValuePair<string, Action>("Menu", Menu));
        Engine.Levels.Add(new KeyValuePair<string, Action>("Highway", Highway));
        Engine.Levels.Add(new KeyValuePair<string, Action>("CarRacing", CarRacing));
    }

    /// <summary>
    /// Placeholder art: a 1x1 texture or an empty clip that carries only the asset's name.
    /// </summary>
    static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // Parents first and then sets the local position, so the offset is measured from the
        // parent; with Unity's parent setter, which keeps the world position, the other order
        // would shift it.
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    static void MainMenu()
    {
        new GameObject("Main Camera").AddComponent<AudioListener>();
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.BackgroundTexture = Blank("background");
        menu.HelpButtonTexture = Blank("help-button");
        menu.OkButtonTexture = Blank("ok-button");
    }

    static void Menu()
    {
        GameObject car = new GameObject("MenuCar");
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<Camera>();
        // The menu camera sits 3 up and 10 back from the origin, with CameraRotation aimed at
        // MenuCar, an empty object left at the origin.
        camera.AddComponent<CameraRotation>().target = car.transform;
        GameObject listener = new GameObject("AudioListenerObj");
        listener.AddComponent<AudioListener>();

        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        // Names of the custom styles that the menu skin holds; each style is blank apart from its
        // name.
        string[] styles = { "car", "play", "sound-on", "more-games", "help", "rate", "yes", "no", "help-close", "sound-off", "share" };
        menu.mySkin = new GUISkin { name = "MenuSkin", customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
        menu.helpScreen = Blank("help-screen");
        menu.texQuit = Blank("quit");
        menu.titleTxt = Blank("title");
        menu.AudioListenerObj = listener;

        new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsDemoScript>();
        new GameObject("Btn").AddComponent<Btn>().btnTexture = Blank("btn");
    }

    static void Highway()
    {
        GameObject traffic = new GameObject("TrafficManager");
        GameObject coins = new GameObject("CoinsPyramid");
        // Both player cars start at the same middle-lane spot and share the traffic and coin
        // objects, but only GrayCarry is followed by the camera and handed to the GUI and traffic
        // manager.
        GameObject player = PlayerCar("GrayCarry", traffic, coins);
        PlayerCar("RoadStream", traffic, coins);

        GameObject camera = new GameObject("Camera");
        // Starts the camera at the offset CameraSmoothFollow heads for, 12 up and 20 back, so it
        // doesn't sweep in from the origin.
        camera.transform.position = player.transform.position + new Vector3(0, 12, -20);
        Camera cam = camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<CameraSmoothFollow>().target = player.transform;

        GameGUI gui = new GameObject("GameGUI").AddComponent<GameGUI>();
        gui.MyGameOver = Blank("game-over");
        gui.GrayCarry = player;

        TrafficManager manager = traffic.AddComponent<TrafficManager>();
        manager.mainCamera = cam;
        manager.Player = player.transform;
        manager.xAxisLanes = Lanes;
        manager.cars = new[] { TrafficCar<Car1AIScript>("Hummer"), TrafficCar<Car2AIScript>("Sedan"), TrafficCar<TruckAIScript>("Truck") };

        GameObject nitro = new GameObject("Nitro");
        // The nitro pickup lies in the middle lane, 400 units ahead of the player's start at z 0.
        nitro.transform.position = new Vector3(Lanes[1], 0.27f, 400);
        nitro.AddComponent<NitroBoost>();

        // Grass pieces are 1278 apart on z: one behind the start, one at it and one ahead.
        new GameObject("TrackGrass3").transform.position = new Vector3(-57, 0, -1278);
        new GameObject("TrackGrass1").transform.position = new Vector3(-57, 0, 0);
        new GameObject("TrackGrass2").transform.position = new Vector3(-57, 0, 1278);
        new GameObject("TrackDesert");
    }

    /// <summary>
    /// Builds a player car whose script gets two front wheel colliders (1 either side, 1.5 ahead),
    /// six gear ratios from 4.31 down to 0.93, three clips and two brake lights 2 units behind.
    /// </summary>
    static GameObject PlayerCar(string name, GameObject traffic, GameObject coins)
    {
        GameObject car = new GameObject(name);
        car.transform.position = new Vector3(Lanes[1], 0.5f, 0);
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<Collider>();
        PlayerCar_Script script = car.AddComponent<PlayerCar_Script>();
        script.FrontRightWheel = Child(car, "FrontRightWheel", new Vector3(1, 0, 1.5f)).AddComponent<WheelCollider>();
        script.FrontLeftWheel = Child(car, "FrontLeftWheel", new Vector3(-1, 0, 1.5f)).AddComponent<WheelCollider>();
        script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
        script.au_bikeSound = Clip("engine");
        script.au_crashSound = Clip("crash");
        script.MyBrakeSonud = Clip("brake");
        script.spotLight1 = Child(car, "BrakeLight1", new Vector3(-0.8f, 0.5f, -2));
        script.spotLight2 = Child(car, "BrakeLight2", new Vector3(0.8f, 0.5f, -2));
        // carMAngrSrpt gets the TrafficManager object itself; its TrafficManager component is only
        // added later in Highway.
        script.carMAngrSrpt = traffic;
        script.CoinsPyramid = coins.transform;
        Child(car, "NosBoost", new Vector3(0, 0.3f, -2.5f));
        return car;
    }

    /// <summary>
    /// Builds a traffic car template: a body, the AI script T, four colliders and an overtake
    /// trigger 5 units behind. Engine.Prefab then takes the whole tree out of the scene.
    /// </summary>
    static GameObject TrafficCar<T>(string name) where T : Component
    {
        GameObject car = new GameObject(name);
        car.AddComponent<Rigidbody>();
        car.AddComponent<T>();
        foreach (string collider in new[] { "Collider1", "Collider2", "SideCollider1", "SideCollider2" })
            Child(car, collider, Vector3.zero).AddComponent<Collider>();
        GameObject overTake = Child(car, "OverTakeTrigger", new Vector3(0, 0, -5));
        overTake.tag = "overTake";
        overTake.AddComponent<Collider>();
        return Engine.Prefab(car);
    }

    /// <summary>
    /// A button on its own root object; pixelInset gives its place and size in pixels, so an empty
    /// Rect leaves it no area.
    /// </summary>
    static GUITexture Button(string name, Rect pixelInset)
    {
        GUITexture button = new GameObject(name).AddComponent<GUITexture>();
        button.pixelInset = pixelInset;
        return button;
    }

    static void CarRacing()
    {
        GUISkin skin = new GUISkin { name = "RaceSkin" };
        AudioClip click = Clip("click");

        GameObject car = new GameObject("L200-FBX");
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<Collider>();
        Car driver = car.AddComponent<Car>();
        // Mesh children in FL, FR, RL, RR order, kept apart from the wheel colliders set below.
        driver.wheels = new[] { "FL", "FR", "RL", "RR" }.Select(w => Child(car, w + "_Mesh", Vector3.zero).transform).ToArray();
        driver.FL_Wheel = Wheel(car, "FL_Wheel", new Vector3(-0.8f, 0, 1.4f));
        driver.FR_Wheel = Wheel(car, "FR_Wheel", new Vector3(0.8f, 0, 1.4f));
        driver.RL_Wheel = Wheel(car, "RL_Wheel", new Vector3(-0.8f, 0, -1.4f));
        driver.RR_Wheel = Wheel(car, "RR_Wheel", new Vector3(0.8f, 0, -1.4f));
        driver.CenterOfMass = Child(car, "CenterOfMass", new Vector3(0, -0.5f, 0)).transform;
        driver.Racebtn = Button("Racebtn", new Rect());
        driver.brakeBtn = Button("brakeBtn", new Rect());
        driver.btnPause = Button("btnPause", new Rect());
        // Steering buttons are 100 pixels square with a 20 pixel gap: 20 + 100 + 20 puts the right
        // one at x 140.
        driver.Left_Steer = Button("Left_Steer", new Rect(20, 28, 100, 100));
        driver.Right_Steer = Button("Right_Steer", new Rect(140, 28, 100, 100));
        driver.carSound = Clip("car");
        // One click clip and one skin are shared by Car, Collder and FCollder.
        driver.btnsound = click;
        driver.newskin = skin;
        Collder crash = car.AddComponent<Collder>();
        crash.newskin = skin;
        crash.btnsound = click;
        car.AddComponent<GetPositionOfCAr>();

        new GameObject("Cube").AddComponent<Collider>();
        GameObject finish = new GameObject("Finish");
        // The finish line is 500 units along z from the origin, where the car is left.
        finish.transform.position = new Vector3(0, 0, 500);
        finish.AddComponent<Collider>();
        finish.AddComponent<AudioSource>();
        FCollder line = finish.AddComponent<FCollder>();
        line.level = 3;
        line.newskin = skin;
        line.fsound = Clip("finish");
        line.btnsound = click;

        new GameObject("Level1Unlock").AddComponent<Level1Unlock>();
        new GameObject("Level2Unlock").AddComponent<Level2Unlock>();
        new GameObject("Level3Unlock").AddComponent<Level3Unlock>();
        new GameObject("Level4Unlock").AddComponent<Level4Unlock>();
    }

    /// <summary>
    /// Wheel colliders have radius 0.4; the four CarRacing wheels sit 0.8 either side and 1.4 ahead
    /// of or behind the centre.
    /// </summary>
    static WheelCollider Wheel(GameObject car, string name, Vector3 localPosition)
    {
        WheelCollider wheel = Child(car, name, localPosition).AddComponent<WheelCollider>();
        wheel.radius = 0.4f;
        return wheel;
    }
}
