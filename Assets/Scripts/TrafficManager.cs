using UnityEngine;

[System.Serializable]
public class TrafficManager : MonoBehaviour {

	private float LevelStartTime;
	public float levelTimeSpan = 1.0f;
	public int defficultyLevel = 1;

	public Camera mainCamera;

	public float MinTimeSpan = 2.0f;
	public float MaxTimeSpan = 14.0f;

	public Transform Player;
	public float yAxis = 1.2f;
	public float[] xAxisLanes;

	private float LastNotedTime;
	private float SpawnTimeSpan;
	public GameObject[] cars;
	
	public virtual void Start () {
		LevelStartTime = Time.time;
		LastNotedTime = Time.time;
		SpawnTimeSpan = Random.Range(MinTimeSpan, MaxTimeSpan);
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Difficulty rises every levelTimeSpan minutes. Each spawn draws the next interval as 2 to
		// 14 seconds, divided by the level, so level 3 gives 0.67 to 4.67.
		if((Time.time - LevelStartTime) >= (levelTimeSpan * 60.0f))
		{
			defficultyLevel++;
			LevelStartTime = Time.time;
		}
		if((Time.time - LastNotedTime) >= 
		    SpawnTimeSpan /
		    defficultyLevel)
		{
			float xValue = xAxisLanes[Random.Range(0, xAxisLanes.Length)];
			float yValue = yAxis;
			// Cars spawn at the camera's far clip distance ahead.
			Vector3 spawnPosition = new Vector3(xValue, yValue, Player.position.z + mainCamera.farClipPlane);
			int indexOfObject = Random.Range(0, cars.Length);
			Instantiate(cars[indexOfObject], spawnPosition, Quaternion.identity);
			LastNotedTime = Time.time;
			SpawnTimeSpan = Random.Range(MinTimeSpan, MaxTimeSpan);
		}
	}
}
