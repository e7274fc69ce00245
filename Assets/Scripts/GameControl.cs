/*
 * Keeps game-wide state for a run. Static flags, the coin count and the chosen car name can be
 * read or set by any code. A single GameControl, made on the first GetInstance call, holds the
 * speed values and the volume flag. Fixed string keys and lane X positions are constants.
 * ResetGameData puts Speed back to NormalSpeed, so SetSpeedLimits has to run first; otherwise
 * Speed drops to 0.
 */
using UnityEngine;

public enum GameStates { RUNNING, PAUSED, OVER, LOADING }

public enum PlayerCars { GRAYCARRY, ROADSTREAM }

public class GameControl {

	private static GameControl instance;

	public static string PlayerCar = "GrayCarry";
	public static bool isCrashed;
	public static bool isBoosted;
	public static bool NosCollected;
	public static int coins;

	public const string BEST_SCORE_KEY = "BestScore";
	public const string GAME_BESTSCORE_KEY = "GameBestScore";
	public const string GAME_BESTSCORED_PLAYER_KEY = "GameBestScoredPlayer";
	public const string COINS_KEY = "Coins";
	public const string PLAYER_NAME_KEY = "PlayerName";
	public const string PLAYER_EXISTS_KEY = "PlayerExists";

	public const float TruckPosRight = -43.2185f;
	public const float TruckPosLeft = -72.46499f;
	public const float TruckPosCenter = -58.78091f;
	public const float CarPosRight = -72.94198f;
	public const float CarPosLeft = -32.33994f;
	public const float CarPosCenter = -58.72127f;
	public const float TruckPosY = 0;
	public const float CarPosY = 0;

	public float NormalSpeed;
	public float TopSpeed;
	public float Speed;
	public bool VolumeOn = true;

	// The run's score is the overtake score that the HUD shows.
	public static int score {
		get { return PlayerCar_Script.OverTakeScore; }
	}

	public static GameControl GetInstance(){
		if (instance == null) instance = new GameControl();
		return instance;
	}

	public void SetSpeedLimits(float normal, float top){
		NormalSpeed = normal;
		TopSpeed = top;
		Speed = normal;
	}

	public void ResetGameData(){
		coins = 0;
		isCrashed = false;
		isBoosted = false;
		NosCollected = false;
		Speed = NormalSpeed;
	}

	// Font sizes are given for a 480 pixel high screen.
	public static int GetFontSize(int size){
		// Scales by screen height: size 20 on a 720 pixel high screen gives 20 * 720 / 480 = 30.
		return (int)(size * Screen.height / 480f);
	}
}
