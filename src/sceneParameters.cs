using UnityEngine;

/// <summary>
/// This is a struct, so changes must go through the array element. A local copy would not persist.
/// </summary>
public struct sceneParameters {
	public float sceneTime;
	public float bonusTime; // bonus time per scene to pay for mail etc 
	public int parameter; 
	public int parameter2;
	public int timesPlayed;
	public int nextScene;
	public int prevScene;
	public float timeMultiplier;
	public Vector3 position;
	public Quaternion rotation;

}
