using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Events;

public class slowMovement : MonoBehaviour {
	public float minSpeed;
	public float maxSpeed;
	public float maxBonusTime; // I want the bonus time to also decrease as you progress through the scene; otherwise, when you run, you'll load the scene immediately
	private float startTime;
	private float origTimeToMove;
	public float timeToMove; // paying with body to see inside; how long will people endure?
	private globalManager manager;
	private int currentScene;
	private FirstPersonController controller;
	private float origSpeed;
	public AudioSource audioSource;
	private float finalTimer;	
	private bool movementStopped = false;
	private bool coroutineStarted = false;
	public bool canLoad = true; // to prevent ->  when dialog at end of scene 3 it finishes before the scene is over -> scene would change even if it wasnt over


	void Start () {
		if (FindObjectOfType<globalManager>()) {
				manager = FindObjectOfType<globalManager>();
		}
		currentScene = SceneManager.GetActiveScene().buildIndex;
		origTimeToMove = timeToMove;	
		controller = GetComponent<FirstPersonController>();
		origSpeed = controller.m_WalkSpeed;
		startTime = Time.time;
	}
		
	void Update () {
		if(Input.GetAxis("Vertical") > 0 && !movementStopped) {
	
			// The breathing sequence starts on the first forward input and runs only once.
			if(!coroutineStarted) {
				StartCoroutine(Dychanie ());
				coroutineStarted = true;
			}
			timeToMove -= Time.deltaTime;
			if (timeToMove < 0) {
				timeToMove = 0;
			}
			// Speed falls linearly from minSpeed+maxSpeed to minSpeed. For example, with min 1,
			// max 4 and half the time left, 1 + 4·0.5 = 3. origTimeToMove must be above zero.
			float newSpeed = minSpeed + maxSpeed*(timeToMove/origTimeToMove);
			controller.m_WalkSpeed = newSpeed;
			controller.m_RunSpeed = newSpeed; // run needs to be changed so you can't speed through 
			
			
		}
	}
	public void levelReached() {
		manager.scene[currentScene].parameter++; 
		// Scene 4's parameter is raised too, so its colliders follow the level reached here.
		manager.scene[4].parameter++; // pass the information to the scene, so the bad guys appear at the appropriate level
		Debug.Log ("level Reached!");
	}
	public void stopMovement() {
		Debug.Log ("movement stopped");
		GetComponent<FirstPersonController>().m_WalkSpeed = 0f;
		GetComponent<FirstPersonController>().m_RunSpeed = 0f;
		movementStopped = true;
	}
	public void FadeAudio(){
		audioSource.DOFade(0f, 2f); // used when in door - scene i want the music to disappear before it switches the scene
	}
	public void povzdych() { // deprecated
			stopMovement ();
			finalTimer = Time.time;
			audioSource.Play();
			manager.scene[currentScene].bonusTime = manager.scene[currentScene].bonusTime + audioSource.clip.length; // extend the time for the scene to play the sigh
			
	}
	public IEnumerator Dychanie () {
		// This is added up front so the global timer outlasts the sequence below, which takes 3 +
		// clip length. A 10-second clip adds 13.02 seconds.
		manager.scene[currentScene].bonusTime = manager.scene[currentScene].bonusTime + audioSource.clip.length + 3.02f;
		Debug.Log("adding bonus time " + audioSource.clip.length);
		yield return new WaitForSeconds(3f);
		audioSource.Play();
		// Movement stops 2 seconds before the clip ends.
		yield return new WaitForSeconds(audioSource.clip.length - 2f);
		stopMovement();
		
		yield return new WaitForSeconds(2f);
		// The saved pose is where the player starts on the next visit to this scene.
		manager.scene[currentScene].position = transform.position;
		manager.scene[currentScene].rotation = transform.rotation;
		Debug.Log ("position saved, loading next scene");
		// canLoad is false once the door has taken over loading.
		if(canLoad) {
			manager.loadNextScene();
		}
		
	}
	 
}
