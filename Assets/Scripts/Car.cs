/*
 * Drives a wheel-collider car from touch buttons, tilt, the horizontal axis and keys, and draws a
 * pause menu. Start sets the centre of mass and shows or hides the steer buttons. Each Update lays
 * out the GUITextures, sets steering and spins the wheel meshes. It then runs every touch through
 * the throttle, brake, steer and pause buttons in that order, so later writes to a collider win.
 * Update sets Pause with timeScale 0; OnGUI draws the menu from it and clears both.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
    /// <summary>
    /// Wheel meshes in front-left, front-right, rear-left, rear-right order, matching the colliders
    /// that spin them; Update indexes 0 to 3.
    /// </summary>
    public Transform[] wheels; //to pick all the wheels

    public WheelCollider FL_Wheel;
    public WheelCollider FR_Wheel;
    public WheelCollider RL_Wheel;
    public WheelCollider RR_Wheel;

    public Transform CenterOfMass;
    public GUITexture Racebtn;
    public GUITexture brakeBtn;

    public GUITexture Left_Steer;
    public GUITexture Right_Steer;
    public GUITexture btnPause;

    private Vector3 Msteering;
    private float power;
    private float brake;
    private float steer;
    private float CurrentSpeed;
    private int motorInput;

    public AudioClip carSound;
    public AudioClip btnsound;

    /// <summary>
    /// Set with timeScale 0 by Escape, Space or the pause button; OnGUI draws the menu while it is
    /// true, and RESUME clears it.
    /// </summary>
    public bool Pause;
    public GUISkin newskin;

    /// <summary>
    /// Throttle torque, steer-button angle in degrees, speed cap, and the axis steer limits at rest
    /// and at full speed.
    /// </summary>
    float enginePower = 50,
          maxSteer = 30,
          HighestSpeed = 150,
          lowspeedSteer = 10,
          highspeedSteer = 1f;

    void Start()
    {
        if (CenterOfMass)
        {
            // Offsets scale by the car's scale: a centre at (0, -0.5, 0.2) on a car scaled by 2
            // becomes (0, -1, 0.4).
            float x = CenterOfMass.localPosition.x * transform.localScale.x,
                  y = CenterOfMass.localPosition.y * transform.localScale.y,
                  z = CenterOfMass.localPosition.z * transform.localScale.z;
            rigidbody.centerOfMass = new Vector3(x, y, z);
        }

        // With tilt on the steer buttons are hidden; hidden GUITextures still answer HitTest, so
        // the steer touches below check that they are shown.
        if(Options.tilt)
        {
            Left_Steer.enabled = false;
            Right_Steer.enabled = false;
        }
        else
        {
            Left_Steer.enabled = true;
            Right_Steer.enabled = true;
        }
    }

    void Update()
    {
        // Recomputed every frame to follow the screen size. On 1280x720 the pause button sits at y
        // 720 / 1.15 ≈ 626, and the throttle at y 720 / 25 = 28 (integer division).
        btnPause.pixelInset = new Rect(Screen.width - 100, Screen.height / 1.15f, 80, 80);
        Racebtn.pixelInset = new Rect(Screen.width - 90, Screen.height / 25, 70, 100);
        brakeBtn.pixelInset = new Rect(Screen.width - 230, Screen.height / 25, 70, 68);

        if (Input.GetKey(KeyCode.Escape))
        {
            Pause = true;
            Time.timeScale = 0;
        }

        // Circumference 2πr times rpm is metres per minute, then × 60 / 1000 is km/h: radius 0.4
        // at 500 rpm gives ≈ 75.4.
        CurrentSpeed = 2 * Mathf.PI * RL_Wheel.radius * RL_Wheel.rpm * 60 / 1000;
        // Lerp clamps the factor to 0..1. At 15 m/s the factor is 0.1, giving a limit of 10 + (1 -
        // 10) × 0.1 = 9.1 degrees, which the axis then scales.
        float SpeedFactor = rigidbody.velocity.magnitude / HighestSpeed;
        float MaxSteerAngle = Mathf.Lerp(lowspeedSteer, highspeedSteer, SpeedFactor);
        MaxSteerAngle *= Input.GetAxis("Horizontal");

        if (Options.tilt)
        {
            // Tilt replaces the limited angle outright: x acceleration 0.5 gives 20 degrees.
            MaxSteerAngle = Input.acceleration.x * 40;
        }

        FL_Wheel.steerAngle = MaxSteerAngle;
        FR_Wheel.steerAngle = MaxSteerAngle;

        // rpm / 60 × 360 × frame time is the turn in degrees for this frame: 120 rpm at 0.02 s
        // turns the mesh 14.4 degrees.
        wheels[0].Rotate(FL_Wheel.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheels[1].Rotate(FR_Wheel.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheels[2].Rotate(RL_Wheel.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheels[3].Rotate(RR_Wheel.rpm / 60 * 360 * Time.deltaTime, 0, 0);

        // Front wheel meshes are re-aimed every frame to the steer angle, keeping the spin
        // rotation about X applied just above.
        wheels[0].localEulerAngles = new Vector3(wheels[0].localEulerAngles.x, MaxSteerAngle - wheels[0].localEulerAngles.z, wheels[0].localEulerAngles.z);
        wheels[1].localEulerAngles = new Vector3(wheels[1].localEulerAngles.x, MaxSteerAngle - wheels[1].localEulerAngles.z, wheels[1].localEulerAngles.z);

        // Only Stationary touches hold a button and only Ended ones release it, so a finger in the
        // Moved phase changes nothing.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Stationary && Racebtn.HitTest(touch.position))
            {
                FL_Wheel.brakeTorque = 0;
                FR_Wheel.brakeTorque = 0;
                RL_Wheel.brakeTorque = 0;
                RR_Wheel.brakeTorque = 0;

                motorInput = 1;

                // Torque is a force, so it does not depend on the frame rate.
                power = enginePower * motorInput;

                RL_Wheel.motorTorque = power;
                RR_Wheel.motorTorque = power;


                // The engine clip starts once and is not restarted while the button is held.
                if (audio.clip != carSound || !audio.isPlaying)
                {
                    audio.clip = carSound;
                    audio.Play();
                }

                // At 150 km/h or more the rear wheels get no more drive.
                if (CurrentSpeed >= HighestSpeed)
                {
                    CurrentSpeed = HighestSpeed;
                    RL_Wheel.motorTorque = 0;
                    RR_Wheel.motorTorque = 0;
                }
            }
            else if (touch.phase == TouchPhase.Ended && Racebtn.HitTest(touch.position))
            {
                // Release cuts drive, stops the engine clip and brakes all four wheels at 50.
                motorInput = 0;

                audio.clip = carSound;
                audio.Stop();
                FL_Wheel.brakeTorque = 50;
                FR_Wheel.brakeTorque = 50;

                RL_Wheel.brakeTorque = 50;
                RR_Wheel.brakeTorque = 50;
   
                RL_Wheel.motorTorque = 0;
                RR_Wheel.motorTorque = 0;

                // Below -50 km/h, rolling backwards, the reading is clamped and the rear wheels
                // get -50 torque instead of none.
                if (CurrentSpeed < -50)
                {
                    CurrentSpeed = -50;
                    RL_Wheel.motorTorque = -50;
                    RR_Wheel.motorTorque = -50;
                }




            }


            // When throttle and brake are held by separate fingers, whichever touch comes later in
            // Input.touches writes last and wins.
            if (touch.phase == TouchPhase.Stationary && brakeBtn.HitTest(touch.position))
            {
                FL_Wheel.brakeTorque = 100;
                FR_Wheel.brakeTorque = 100;
                RL_Wheel.brakeTorque = 100;
                RR_Wheel.brakeTorque = 100;

                RL_Wheel.motorTorque = 0;
                RR_Wheel.motorTorque = 0;
            }
            else if (touch.phase == TouchPhase.Ended && brakeBtn.HitTest(touch.position))
            {
                // Release clears every brake and the rear drive, so the car coasts.
                motorInput = 0;

                FL_Wheel.brakeTorque = 0;
                FR_Wheel.brakeTorque = 0;
                RL_Wheel.brakeTorque = 0;
                RR_Wheel.brakeTorque = 0;

                RL_Wheel.motorTorque = 0;
                RR_Wheel.motorTorque = 0;
            }




            // Button steering writes after the angle set above, so it wins for this frame while
            // the shown button is held.
            if (touch.phase == TouchPhase.Stationary && Left_Steer.enabled && Left_Steer.HitTest(touch.position))
            {
                FL_Wheel.steerAngle = -maxSteer;
                FR_Wheel.steerAngle = -maxSteer;
            }
            else if (touch.phase == TouchPhase.Ended && Left_Steer.enabled && Left_Steer.HitTest(touch.position))
            {
                FL_Wheel.steerAngle = 0;
                FR_Wheel.steerAngle = 0;
            }


            if (touch.phase == TouchPhase.Stationary && Right_Steer.enabled && Right_Steer.HitTest(touch.position))
            {
                FL_Wheel.steerAngle = maxSteer;
                FR_Wheel.steerAngle = maxSteer;
            }
            else if (touch.phase == TouchPhase.Ended && Right_Steer.enabled && Right_Steer.HitTest(touch.position))
            {
                FL_Wheel.steerAngle = 0;
                FR_Wheel.steerAngle = 0;
            }

            // Began occurs once per touch, so a tap pauses once however long the finger stays
            // down.
            if (touch.phase == TouchPhase.Began && btnPause.HitTest(touch.position))
            {
                Pause = true;
                Time.timeScale = 0;
            }
        }

        CurrentSpeed = Mathf.Round(CurrentSpeed);

        // Keys set torque on all four wheels only on the press and release frames. In between, a
        // touch release or brake zeroes the rear torque even with the key held.
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            power = enginePower * 1;
            RL_Wheel.motorTorque = power;
            RR_Wheel.motorTorque = power;
            FL_Wheel.motorTorque = power;
            FR_Wheel.motorTorque = power;
        }
        else if(Input.GetKeyUp(KeyCode.UpArrow))
        {
            RL_Wheel.motorTorque = 0;
            RR_Wheel.motorTorque = 0;
            FL_Wheel.motorTorque = 0;
            FR_Wheel.motorTorque = 0;
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            Pause = true;
            Time.timeScale = 0;
        }
        
        // Starts the engine clip looping; the menu buttons later reuse the source with loop false.
        if(Input.GetKeyDown(KeyCode.A))
        {
            audio.clip = carSound;
            audio.loop = true;
            audio.Play();
        }
    }

    void OnGUI()
    {
        if(Pause)
        {
            GUI.skin = newskin;
            // The panel covers two-thirds of the screen. On 1280x720 it sits at x = 533.3 - 320 =
            // 213.3, y = 288 - 180 = 108, with size 853.3 x 480. The buttons sit one third of its
            // height above its bottom.
            Rect containerresult = new Rect(Screen.width / 2.4f - Screen.width / 4, Screen.height / 2.5f - Screen.height / 4, Screen.width / 1.5f, Screen.height / 1.5f);
            GUI.Box(containerresult, "");

            if (GUI.Button(new Rect(containerresult.x + (containerresult.width) - containerresult.width / 3.3f, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 4, containerresult.height / 8), "RESUME"))
            {
                audio.clip = btnsound;
                audio.loop = false;
                audio.Play();
                Time.timeScale = 1;
                Pause = false;
            }

            if (GUI.Button(new Rect(containerresult.x + containerresult.width / 9, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 5, containerresult.height / 8), "MENU"))
            {
                audio.clip = btnsound;
                audio.loop = false;
                audio.Play();
                // timeScale is global and outlives the scene load, so it is reset here; otherwise
                // the next scene would start frozen.
                Application.LoadLevel(0);
                Time.timeScale = 1;
            }

            if (GUI.Button(new Rect(containerresult.x + containerresult.width / 2.6f, containerresult.y + containerresult.height - containerresult.height / 3, containerresult.width / 4, containerresult.height / 8), "REPLAY"))
            {
                audio.clip = btnsound;
                audio.loop = false;
                audio.Play();
                Application.LoadLevel(Application.loadedLevel);
                Time.timeScale = 1;
            }

        }
    }
}
