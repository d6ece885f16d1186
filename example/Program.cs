// The start: does the engine's part for the scripts. It builds each scene from the real classes, runs
// frames of a fixed length and plays through the loop from the menu to the mail scene (build index 6).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

globalManager manager = exampleScenes.start();
manager.loadFirstScene(); // the menu's start button
int seen = 0, visitsOf3 = 0;
float entered = 0;
while (!Application.quitCalled) {
	int index = SceneManager.GetActiveScene().buildIndex;
	if (exampleScenes.loads != seen) {
		seen = exampleScenes.loads;
		entered = Time.time;
		if (index == 3) visitsOf3++;
		Debug.Log("loaded " + index + " at " + Time.time + " s, player at " + exampleScenes.player.transform.position + ", level " + manager.scene[index].parameter);
		// The player walks in every other visit and stands in the rest.
		Input.axes["Vertical"] = seen % 2;
		Physics.onCentreLine = new[] { new List<Collider> { exampleScenes.foot }, new List<Collider> { exampleScenes.wall, exampleScenes.stair }, new List<Collider> { exampleScenes.wall } }[seen % 3];
	}
	if (Time.time - entered == 1) {
		exampleScenes.enter(exampleScenes.trigger);
		if (index == 3 && visitsOf3 == 2) exampleScenes.enter(exampleScenes.door);
		if (index == 6) Input.pressed.Add(KeyCode.Escape);
	}
	Engine.runFrame(exampleScenes.frameTime);
	if (Time.time - entered == 2) Debug.Log("looking at " + string.Join(", ", Physics.onCentreLine.Select(c => c.gameObject.name)) + ": cursor " + exampleScenes.cursor.GetComponent<RectTransform>().sizeDelta);
}

// Builds the scenes as the inspector sets them up; the tests reuse it.
public static class exampleScenes {
	public const float frameTime = 0.125f;
	public static int loads;
	public static GameObject player, trigger, door, cursor;
	public static Collider foot, wall, stair;
	public static moveToStartPosition mover;

	// Empties the world and loads the menu (build index 0).
	public static globalManager start () {
		Engine.reset();
		loads = 0;
		SceneManager.sceneBuilder = build;
		SceneManager.LoadScene(0);
		return Object.FindObjectOfType<globalManager>();
	}

	public static void build (int buildIndex) {
		loads++;
		if (buildIndex == 0) {
			new GameObject("globalManager").AddComponent<globalManager>();
			return;
		}
		player = new GameObject("player") { tag = "Player" };
		player.AddComponent<Collider>();
		player.AddComponent<FirstPersonController>();
		slowMovement slow = player.AddComponent<slowMovement>();
		slow.minSpeed = 1;
		slow.maxSpeed = 4;
		slow.maxBonusTime = 10;
		slow.timeToMove = 4;
		slow.audioSource = player.AddComponent<AudioSource>();
		slow.audioSource.clip = new AudioClip { length = 4 };
		player.AddComponent<Camera>();
		player.AddComponent<hideCursorOnStart>();

		mover = new GameObject("level").AddComponent<moveToStartPosition>();
		mover.fpsController = player;
		mover.startPosition = new GameObject("start");
		mover.startPosition.transform.position = new Vector3(2, 0, -5);
		mover.levelColliders = new Collider[4];
		for (int i = 0; i < 4; i++) {
			mover.levelColliders[i] = new GameObject("level collider " + i).AddComponent<Collider>();
			mover.levelColliders[i].enabled = false;
		}
		trigger = new GameObject("level trigger");
		trigger.AddComponent<levelAchieved>();

		cursor = new GameObject("cursor");
		cursor.AddComponent<RectTransform>().sizeDelta = new Vector2(16, 16);
		cursor.AddComponent<legController>().cursor = cursor;
		foot = new GameObject("foot") { tag = "foot" }.AddComponent<Collider>();
		wall = new GameObject("wall").AddComponent<Collider>();
		stair = new GameObject("stair") { tag = "stair", layer = LayerMask.NameToLayer("stair") }.AddComponent<Collider>();

		if (buildIndex == 3) {
			showMail mail = new GameObject("door").AddComponent<showMail>();
			mail.waitTime = 2;
			mail.onCollision = new UnityEvent();
			mail.onCollision.AddListener(() => Debug.Log("the door opens"));
			door = mail.gameObject;
		}
	}

	// The player walks into the trigger: the host fires OnTriggerEnter.
	public static void enter (GameObject target) => target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
}
