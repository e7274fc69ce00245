/*
 * Drives the selected player car each frame through its two front WheelColliders: steering comes
 * from the keyboard axis or the tilt of the device, a touch inside a screen rectangle brakes, and
 * otherwise a fixed full throttle runs, capped by GameControl's speed limit. Awake hides every car
 * object but the selected one. Start reads per-car speed limits and centre of mass, then caches
 * the track, the nitro pickup and the lane positions. Update either brakes or throttles, then
 * calls SteerCar and SetTracks, which leapfrogs three road segments ahead of the car. It also
 * retunes a traffic gap by speed band and runs a two-second nitro window. Hitting a traffic
 * collider saves the best overtake score, flags the crash and destroys the car three seconds
 * later.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour {

	public WheelCollider FrontRightWheel;
	public WheelCollider FrontLeftWheel;
	public float[] GearRatio;
	public int CurrentGear = 0;
	public float EngineTorque = 1000.0f;
	public float MaxEngineRPM = 6000.0f;
	public float MinEngineRPM = 3000.0f;
	private float EngineRPM = 0.0f;
	private Transform _transform;

	/// <summary>
	/// Static and shared across scripts: the velocity magnitude, truncated to whole units per
	/// second, is written by Update only while not braking.
	/// </summary>
	[System.NonSerialized] public static int CurrentSpeed = 0;
	private int PrevSpeed = 0;

	public AudioClip au_bikeSound;
	public AudioClip au_crashSound;	

	private GameObject HighwayTrack1;
	private GameObject HighwayTrack2;
	private GameObject HighwayTrack3;
	private bool Track1Placed=false;
	private bool Track2Placed = false;
	private bool Track3Placed = false;
	[System.NonSerialized] public static bool truck = false;
	[System.NonSerialized] public static bool car = false;

	public Transform Car1Model;
	public Transform Car2Model;
	public Transform TruckModel;

	private Transform[] Car1Instances;
	private Transform[] Car2Instances;
	private Transform[] TruckInstances;

	private Car1AIScript[] Car1InstanceScripts;
	private Car2AIScript[] Car2InstanceScripts;
	private TruckAIScript[] TruckInstanceScripts;

	private int numOfObjects = 10;
	private int car1Count = 0;
	private int car2Count = 0;
	private int truckCount = 0;

	private int startPosition;
	private int startPosForCoins;
	private int startPosForNOS;
	private int disForCars = 0;
	private int disForSideCars = 0;
	private int GapBetweenCars = 100;
	private float IncreaseInGap = 0.0f;

	private float TruckPosRight = -43.2185f;
	private float TruckPosLeft = -72.46499f;
	private float TruckPosCenter = -58.78091f;
	private float CarPosRight = -72.94198f;
	private float CarPosLeft = -32.33994f;
	private float CarPosCenter = -58.72127f;
	private float TruckPosY = 0;
	private float CarPosY = 0;

	public PlayerCars PlayerCar;

	public Transform CoinsPyramid;
	private float coinsYPos =0.2726088f;

	private float bridgePos;

	private Transform NitroBoostTm;
	private Transform NosBoostTm;

	private float NosCollectionTime;
	private bool NosTimeNoted = false;
	private float CenterOfMassValue;
	private int steerSensitivity = 2;
	private const float AccelerometerUpdateInterval = 1.0f / 60.0f;
	private const float LowPassKernelWidthInSeconds = 5;
	/// <summary>
	/// (1/60)/5 is 1/300, so each filter call moves the smoothed reading about 0.33% toward the raw
	/// one, giving a slowly drifting baseline for tilt.
	/// </summary>
	private float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	private Vector3 lowPassValue = Vector3.zero;
	private Rect BrakeRect;
	private bool BrakePressed= false;

	public GUIStyle health_color;
	public GUIStyle health_low_color;
	public Transform ferrari;

	public GameObject spotLight1;
	public GameObject spotLight2;
	public GameObject carMAngrSrpt;
	public GameObject gameStartCollider;
	public AudioClip MyBrakeSonud;
	//score
	[System.NonSerialized] public static int OverTakeScore=0;
	public float lowPassFactor = 0.8f;
	public bool init = true;

	public virtual void Awake () {
		
		// Several car objects share the scene, and only the one whose name matches
		// GameControl.PlayerCar stays active.
		if(gameObject.name != GameControl.PlayerCar)
			gameObject.SetActive(false);

		if(!GameControl.GetInstance().VolumeOn)
			AudioListener.pause = true;
		else
			AudioListener.pause = false;

		_transform = transform;
	}

	public virtual void Start () {
		float sensitivitySlow = 1.2f;
		float sensitivityMedium = 1.5f;
		// Any value other than "False", an absent key included, is rewritten as "True" and sound
		// is turned on.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			AudioListener.volume = 0;
		}
		else
		{ 
			PlayerPrefs.SetString("SoundOn", "True"); 
			AudioListener.volume = 1;
		}

		truck = false;
		car = false;
		carMAngrSrpt.SetActive(true);
		OverTakeScore=0;
		// The yaw clamp in Update acts on this transform, found by the selected car's name.
		ferrari = GameObject.Find(GameControl.PlayerCar).transform;
		BrakePressed = false;

		NosBoostTm = transform.Find("NosBoost");
		NosBoostTm.active = false;

		if(GameControl.PlayerCar == "GrayCarry")
		{
			GameControl.GetInstance().SetSpeedLimits(150, 280);
			PlayerCar = PlayerCars.GRAYCARRY;
			CenterOfMassValue = 0.0f;
			// The cast truncates before the multiply: (int)1.2 is 1, so this gives 2, and (int)1.5
			// below also gives 2.
			steerSensitivity = 2 * (int)(sensitivitySlow);

		}
		else if(GameControl.PlayerCar == "RoadStream")
		{
			GameControl.GetInstance().SetSpeedLimits(150, 300);
			PlayerCar = PlayerCars.ROADSTREAM;
			CenterOfMassValue = 0f;
			steerSensitivity = 2 * (int)(sensitivityMedium);

		}
		// If the car name matches neither branch, CenterOfMassValue keeps its default of 0 and the
		// speed limits are not set here.
		rigidbody.centerOfMass = new Vector3(-0.347f, CenterOfMassValue, 0);
		HighwayTrack1 = GameObject.Find("TrackGrass1");
		HighwayTrack2 = GameObject.Find("TrackGrass2");
		HighwayTrack3 = GameObject.Find("TrackGrass3");

		// Truncated start z values: startPosition is the reference that the gap tuning in Update
		// measures distance from.
		startPosition = (int)transform.position.z;
		startPosForCoins = (int)transform.position.z;
		startPosForNOS = (int)transform.position.z;

		GameControl.isCrashed = false;

		// Seeding the filter with the current reading makes the first tilt difference start near
		// zero, not at the full tilt.
		lowPassValue = Input.acceleration;


		TruckPosRight = GameControl.TruckPosRight;
		TruckPosLeft = GameControl.TruckPosLeft;
		TruckPosCenter = GameControl.TruckPosCenter;
		CarPosRight = GameControl.CarPosRight;
		CarPosLeft = GameControl.CarPosLeft;
		CarPosCenter = GameControl.CarPosCenter;
		TruckPosY = GameControl.TruckPosY;
		CarPosY = GameControl.CarPosY;

		if(audio == null)
		{
			print("audio null");
		}

		Car1Instances = new Transform[numOfObjects];
		Car2Instances = new Transform[numOfObjects];
		TruckInstances = new Transform[numOfObjects];

		Car1InstanceScripts = new Car1AIScript[numOfObjects];
		Car2InstanceScripts = new Car2AIScript[numOfObjects];
		TruckInstanceScripts = new TruckAIScript[numOfObjects];

		// GameObject.Find returns null when no "Nitro" object exists, so reading .transform would
		// then throw.
		NitroBoostTm = GameObject.Find("Nitro").transform;

		// The height is taken from the screen width: at 1080x1920 the rect is x 108, y 384, 756
		// wide and 432 tall.
		BrakeRect = new Rect(Screen.width * 0.1f,Screen.height * 0.2f,0.7f*Screen.width,0.4f*Screen.width);
	}

	/// <summary>
	/// Each call mutates lowPassValue, so the filter advances once per SteerCar call, which can be
	/// more than once a frame while braking with several touches.
	/// </summary>
	public virtual Vector3 LowPassFilterAccelerometer ()
	{
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}

	/// <summary>
	/// Weighs the target by factor and the buffer by 1-factor. With factor 0.8, a target x of 1 and
	/// a buffer x of 0 give 0.8, and with init true the result equals the target.
	/// </summary>
	public virtual Vector3 lowPassFilter(Vector3 targetValue, Vector3 intermediateValueBuf, float factor, bool init ) {
	    Vector3 newValue = new Vector3();
	    
	    if (init) {
	        intermediateValueBuf = targetValue;
	    }
	    
	    newValue.x = (targetValue.x *  factor) + (intermediateValueBuf.x * (1-factor));
	    newValue.y = (targetValue.y *  factor) + (intermediateValueBuf.y * (1-factor));
	    newValue.z = (targetValue.z *  factor) + (intermediateValueBuf.z * (1-factor));
	    
	    intermediateValueBuf = newValue;
	    
	    return newValue;
	}
	
	
	public virtual void Update () {
		// The traffic stays off once the car has crashed.
		carMAngrSrpt.SetActive(!GameControl.isCrashed);

		// A yaw beyond 23 degrees either way is eased back by 5 degrees a frame.
		Vector3 angles = ferrari.rotation.eulerAngles;
		float yaw = angles.y;
		// eulerAngles.y lies in 0..360, so this maps it to -180..180, for example 340 becomes -20.
		if (yaw > 180)
			yaw = yaw - 360;

		if (yaw < -23)
		{
				ferrari.rotation = Quaternion.Euler(angles.x, yaw + 5, angles.z);
		}
		else if (yaw > 23)
		{
				ferrari.rotation = Quaternion.Euler(angles.x, yaw - 5, angles.z);
		}

		// Reset each frame so braking holds only while a touch stays in the rect. Any touch turns
		// the spotlights on, and they go off again in the throttle path.
		BrakePressed = false;
		foreach(var touch in Input.touches)
		{
			spotLight1.SetActive(true);
			spotLight2.SetActive(true);
			if ( touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
			{
				// Touches use a bottom-left origin and BrakeRect uses top-left GUI coordinates, so
				// y is flipped. Braking skips the throttle block below, so steering and track
				// recycling run here instead, once per touch inside the rect. The brake sound
				// plays once, when the touch begins.
				var tPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if (BrakeRect.Contains(tPos))
				{
					// Negative motor torque drives the wheels backward to slow the car. SteerCar
					// then scales it to -60.
					FrontRightWheel.motorTorque = -200;
					FrontLeftWheel.motorTorque = -200;
					SteerCar();
					SetTracks();
					Debug.Log("break");
					if (touch.phase == TouchPhase.Began)
						audio.PlayOneShot(MyBrakeSonud);
					BrakePressed = true;
					
					
				}
			}
		}

		if(!BrakePressed)
		{
			
			spotLight1.SetActive(false);
			spotLight2.SetActive(false);
			// Average front-wheel rpm times the current ratio: wheels at 400 and 600 rpm with a
			// ratio of 4 give 2000.
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * (GearRatio[CurrentGear]);
			ShiftGears();
			
			CurrentSpeed = (int)rigidbody.velocity.magnitude;
			
			//Car throttle
			
			float v = 1f;
			FrontRightWheel.brakeTorque = 0;
			FrontLeftWheel.brakeTorque = 0;

		
		
			//Increase the speed
			if((v > 0) && (CurrentSpeed < GameControl.GetInstance().Speed))

			{
				if(GameControl.isBoosted)
				{
					FrontRightWheel.brakeTorque = 50;
					FrontLeftWheel.brakeTorque = 50;
				}
				else
				{
				
					FrontRightWheel.brakeTorque = 0;
					FrontLeftWheel.brakeTorque = 0;
				}

				// EngineTorque 1000 over a ratio of 4 gives 250, and SteerCar's 0.3 scale later
				// this frame leaves 75. At or above the speed limit no torque is set, so what
				// remains keeps shrinking by 0.3 a frame.
				FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * v;
				FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * v;
				
				
				
			}
			//Reduce the Speed
			else if(v < 0)
			{
			FrontRightWheel.motorTorque = 0;
			FrontLeftWheel.motorTorque = 0;
			FrontRightWheel.brakeTorque = 200;
			FrontLeftWheel.brakeTorque = 200;
			}
			else if(v == 0)
			{
				rigidbody.drag = (rigidbody.velocity.magnitude/(1050));
			
			}
			else
			{
			rigidbody.drag = 0;
			}
			
			SteerCar();
			SetTracks();

	
			// Distance in z since the last gap update, which the speed bands below compare
			// against.
			disForCars = (int)(transform.position.z - startPosition);
		
			
			
			int Xvalue;
			float Yvalue;
			// In this band, past 800 units the gap step is 200/60, truncated to 3, so at speed 130
			// the gap is 350 + (60-30)*3 = 440. Below 100 or from 300 up, nothing changes.
			if(CurrentSpeed >= 100 && CurrentSpeed < 160)
			{
			
				Xvalue = 800;
			
				if(disForCars > Xvalue)
				{
					Yvalue = 200;
					IncreaseInGap = Yvalue /60;
					GapBetweenCars = 350;
					GapBetweenCars = GapBetweenCars + ((60 - (160 - CurrentSpeed)) * (int)IncreaseInGap);
				
					disForCars = 0;
					startPosition = (int)transform.position.z;
				}
				PrevSpeed = CurrentSpeed;
		
			}
			else if(CurrentSpeed >= 160 && CurrentSpeed < 240)
			{
			
				Xvalue = 150;
			
				if(disForCars > Xvalue)
				{
					Yvalue = 250;
					// 250/80 truncates to 3, so at speed 200 the gap is 545 + (80-40)*3 = 665.
					IncreaseInGap = Yvalue /80;
					GapBetweenCars = 545;
					GapBetweenCars = GapBetweenCars + ((80 - (240 - CurrentSpeed)) * (int)IncreaseInGap);
				
					disForCars = 0;
					startPosition = (int)transform.position.z;
				}
				PrevSpeed = CurrentSpeed;
			
			}
			else if(CurrentSpeed >= 240 && CurrentSpeed < 300)
			{
			
				Xvalue = 150;
			
				if(disForCars > Xvalue)
				{
	
					Yvalue = 270;
					// 270/60 truncates to 4, so at speed 270 the gap is 890 + (60-30)*4 = 1010.
					IncreaseInGap = Yvalue /60;
					GapBetweenCars = 890;
					GapBetweenCars = GapBetweenCars + ((60 - (300 - CurrentSpeed)) * (int)IncreaseInGap);
					disForCars = 0;
					startPosition = (int)transform.position.z;
				}
			
			}

	
			int CoinsDelay = Random.Range(500, 650);


			// The first frame after a pickup stamps the time, and the boost holds for two seconds.
			// Clearing all three flags afterwards lets the next pickup start a new window. This
			// check runs only when not braking, but Time.time keeps counting.
			if(GameControl.NosCollected == true)
			{
				if(NosTimeNoted == false)
				{
					NosCollectionTime = Time.time;
					NosTimeNoted = true;
				}
				
				if(Time.time - NosCollectionTime < 2)
				{
					GameControl.isBoosted = true; 
				}
				else
				{

			
					NosTimeNoted = false;
					GameControl.NosCollected = false; 
					GameControl.isBoosted = false; 
				}
			}
				
		}
	
		// Zeroing roll every frame, in both paths, keeps the car from tipping sideways.
		Quaternion rotation = transform.localRotation;
		Vector3 euler = rotation.eulerAngles;
		euler.z = 0;
		rotation.eulerAngles = euler;
		transform.localRotation = rotation;
	}

	public virtual void OnGUI()
	{
	}

	 
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Each matching contact repeats the score save, the crash sound and the destroy call, so a
		// collision with several such contacts does them more than once.
		foreach(var collider in collision.contacts)
		{
			if(collider.otherCollider.name.Equals("Collider1") ||
			   collider.otherCollider.name.Equals("Collider2") ||
			   collider.otherCollider.name.Equals("SideCollider1") ||
			   collider.otherCollider.name.Equals("SideCollider2"))
			{
			
				// "prev" holds the best overtake score, and it is replaced only when this run's
				// score is higher.
				int prev = PlayerPrefs.GetInt("prev");
				
				if(OverTakeScore>prev)
				{
					PlayerPrefs.SetInt("prev", OverTakeScore);
					PlayerPrefs.Save();
				}
				else
				{			
					print("else"+ OverTakeScore);
					PlayerPrefs.SetInt("prev",prev);
					PlayerPrefs.Save();
				}
					carMAngrSrpt.SetActive(false);
					Destroy(gameObject,3);
					crashCar();
					// Update reads this flag to keep the traffic object off from now on.
					GameControl.isCrashed = true;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "overTake")
			OverTakeScore +=10;
	}
	
	public virtual void crashCar()
	{
		audio.clip = au_crashSound;
		audio.PlayOneShot(au_crashSound);
	}

	public virtual void SetTracks()
	{
		// Positions are truncated to whole units before the window checks.
		long playerPosition = (int)transform.position.z;
				
		long Track1Position = (int)HighwayTrack1.transform.position.z;
		long Track2Position = (int)HighwayTrack2.transform.position.z;
		long Track3Position = (int)HighwayTrack3.transform.position.z;
				
		// Passing 100 to 150 units beyond a segment's z moves another segment 2556 units past that
		// one: 1 moves 3, 2 moves 1, and 3 moves 2. Flagging only the segment just passed stops it
		// from firing again while the car stays inside its 50-unit window. For example, with track
		// 1 at z 0 and the car at 120, track 3 goes to z 2556.
		if(!Track1Placed && playerPosition >= Track1Position + 100 && playerPosition <= Track1Position + 150)
		{
			Track1Placed = true;
			Track2Placed = false;
			Track3Placed = false;
			
			HighwayTrack3.transform.position = HighwayTrack1.transform.position;
			Vector3 temp = HighwayTrack3.transform.position;
			temp.z = HighwayTrack3.transform.position.z + 2556;
			
			HighwayTrack3.transform.position = temp;
		}
		else if(!Track2Placed && playerPosition >= Track2Position + 100 && playerPosition <= Track2Position + 150)
		{
			Track1Placed = false;
			Track2Placed = true;
			Track3Placed = false;

			HighwayTrack1.transform.position = HighwayTrack2.transform.position;
			Vector3 temp = HighwayTrack1.transform.position;
			temp.z = HighwayTrack1.transform.position.z + 2556;
			
			HighwayTrack1.transform.position = temp;
		}
		else if(!Track3Placed && playerPosition >= Track3Position + 100 && playerPosition <= Track3Position + 150)
		{
			Track1Placed = false;
			Track2Placed = false;
			Track3Placed = true;

			HighwayTrack2.transform.position = HighwayTrack3.transform.position;
			Vector3 temp = HighwayTrack2.transform.position;
			temp.z = HighwayTrack2.transform.position.z + 2556;
			
			HighwayTrack2.transform.position = temp;
		}
	}

	public virtual void placeCoins(Vector3 Position)
	{
		// Integer Random.Range excludes its maximum: the offset is 300 to 399 and the lane is 1 to
		// 3, each lane a fixed x.
		int zOffset = Random.Range(300, 400);

		int lane = Random.Range(1, 4);
		
		switch(lane)
		{
		case 1:
			CoinsPyramid.position = new Vector3(-42.75893f, coinsYPos, Position.z + zOffset);
			break;
		case 2:
			CoinsPyramid.position = new Vector3(-57.45959f, coinsYPos, Position.z + zOffset);
			break;
		case 3:
			CoinsPyramid.position = new Vector3(-72.72135f, coinsYPos, Position.z + zOffset);
			break;
		}
	}

	public virtual void placeNOS(Vector3 Position)
	{
		// The offset is 400 to 449 ahead of Position, in one of the same three lanes as the coins.
		int zOffset = Random.Range(400, 450);
		int lane = Random.Range(1, 4);

		switch(lane)
		{
		case 1:
			NitroBoostTm.position = new Vector3(-42.75893f, coinsYPos, Position.z + zOffset);
			break;
		case 2:
			NitroBoostTm.position = new Vector3(-57.45959f, coinsYPos, Position.z + zOffset);
			break;
		case 3:
			NitroBoostTm.position = new Vector3(-72.72135f, coinsYPos, Position.z + zOffset);
			break;
		}


		NitroBoost.Reset();
	}

	public virtual void SteerCar()
	{
		// Tilt wins over the keyboard whenever the acceleration x is non-zero.
		if(Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0||Input.acceleration.x < 0 || Input.acceleration.x>0)
		{
			float Difference;
			if(Input.acceleration.x != 0)
			{
				Difference = Input.acceleration.x - LowPassFilterAccelerometer().x;
			}
			else
			{
				Difference = Input.GetAxis("Horizontal");
			}

			
			// Steering shrinks as speed rises: at speed 100, a difference of 0.05 gives 0.5
			// degrees. At speed 0, 1f/0 is infinity, so any non-zero input clamps to full
			// 10-degree lock, and a zero difference steers straight.
			float newAngle = Difference == 0 ? 0 : 1000 * (1f/CurrentSpeed) * Difference;
			if(newAngle > 10)
				newAngle = 10;
			
			else if(newAngle < -10)
				newAngle = -10;
			
			FrontRightWheel.steerAngle = newAngle;
			FrontLeftWheel.steerAngle = newAngle;
		}
		else
		{
			FrontRightWheel.steerAngle = 0;
			FrontLeftWheel.steerAngle = 0;
		}
		
		// Applied on every call, so whatever torque was set before this call, throttle or brake,
		// is cut to 30%.
		FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.3f;
		FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.3f;

	}

	public virtual void ShiftGears()
	{
		int AppropriateGear;
		// Only the left wheel's rpm is tested here, while EngineRPM averages both. With ratios
		// {4,3,2} and 1800 rpm, 1800*4 = 7200 is not below 6000 but 1800*3 = 5400 is, so index 1
		// is chosen. If none fits, the gear stays.
		if(EngineRPM >= MaxEngineRPM)
		{	    
			AppropriateGear = CurrentGear;
		
			for(int a = 0; a < GearRatio.Length; a++)
			{
				if((FrontLeftWheel.rpm * GearRatio[a]) < MaxEngineRPM)
				{
					AppropriateGear = a;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		// Searches from the last index down for the first ratio that lifts rpm above the minimum.
		// With {4,3,2} and 900 rpm, index 0 gives 3600, more than 3000, so it is chosen. Both
		// checks use the same EngineRPM, so with max above min only one can fire in a call.
		if(EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for(int i = (GearRatio.Length - 1); i >= 0 ; i--)
			{
				if((FrontLeftWheel.rpm * GearRatio[i]) > MinEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
}
