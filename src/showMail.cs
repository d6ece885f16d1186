using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class showMail : MonoBehaviour {
	globalManager manager;
	private int currentScene;
	public UnityEvent onCollision; // used for animation of the door
	public float waitTime; // waiting after the door is opened before loading the next scene
	private bool animating = false;
	private float startTime;
	// Use this for initialization
	void Start () {
		if (FindObjectOfType<globalManager>()) {
				manager = FindObjectOfType<globalManager>();
		}
		currentScene = SceneManager.GetActiveScene().buildIndex;
	}
	void Update () { // island has some weird colliders ->  we need to have this here
		// The next scene loads only after waitTime has passed since the door was entered.
		if(animating && startTime + waitTime < Time.time) {
			manager.loadNextScene();
		}
	}
	/// <summary>
	/// The door sends the loop to build index 6 next. It adds 20 seconds so the global timer waits
	/// for the dialog, and it keeps slowMovement from loading.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player") {
			Debug.Log("door reached");
			manager.scene[currentScene].nextScene = 6;
		 	manager.scene[currentScene].bonusTime = manager.scene[currentScene].bonusTime + 20f; // plus time for dialog to finish
		 	other.gameObject.GetComponent<slowMovement>().canLoad = false; // prevents slowmovement.cs from loading the next scene
			other.gameObject.GetComponent<slowMovement>().FadeAudio();
			
			startTime = Time.time;
			animating = true;
			onCollision.Invoke (); // animates door
		}
	}
}
