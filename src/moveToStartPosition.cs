/*
 * Places the player when a scene loads: it reads this scene's entry in the persistent
 * globalManager, enables level colliders, and moves the controller to a saved or default spot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class moveToStartPosition : MonoBehaviour {
	globalManager manager;
	private int currentScene;
	public GameObject fpsController;
	public GameObject startPosition;
	public Collider[] levelColliders;
	// Use this for initialization
	void Start () {
		
	}
	void Awake () {
		if (FindObjectOfType<globalManager>()) {
				manager = FindObjectOfType<globalManager>();
		}
		currentScene = SceneManager.GetActiveScene().buildIndex;
		int level = manager.scene[currentScene].parameter;
		Debug.Log("scene parameter: " + level);
		// Colliders from index level upward are enabled; with level 2 and four colliders, indices
		// 2 and 3 are enabled.
		for(int i = level; i < levelColliders.Length; i++) {
			levelColliders[i].enabled = true;
		}
		
		 // A zero position means no position was saved for this scene, so the start marker is
		 // used.
		 if (manager.scene[currentScene].position == new Vector3 (0, 0, 0)) {
			fpsController.transform.position = startPosition.transform.position;
			fpsController.transform.rotation = startPosition.transform.rotation; 
		} else {
			fpsController.transform.position = manager.scene[currentScene].position;
			fpsController.transform.rotation = manager.scene[currentScene].rotation;
		}
		 
		}
	// Update is called once per frame
	void Update () {
		
	}
}
