using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world in the example's menu; the player stands unless a test walks.
public class gameTests {
	/// <summary>
	/// xUnit makes a new instance for every test, so this initializer resets the world and loads
	/// the menu before each test body runs.
	/// </summary>
	globalManager manager = exampleScenes.start();

	int active => SceneManager.GetActiveScene().buildIndex;

	/// <summary>
	/// Stops at the first frame end at or past the target, so a span that is not a multiple of
	/// 0.125 s rounds up to a whole frame; sums of 0.125 are exact in binary floats, so run(1) is
	/// exactly 8 frames.
	/// </summary>
	static void run (float seconds) {
		for (float end = Time.time + seconds; Time.time < end;) Engine.runFrame(exampleScenes.frameTime);
	}

	// Runs frames until the next load and gives the seconds that took.
	static float untilNextLoad () {
		// The loop below relies on a load coming; it keeps stepping frames until the builder bumps
		// `loads`.
		int before = exampleScenes.loads;
		float start = Time.time;
		while (exampleScenes.loads == before) Engine.runFrame(exampleScenes.frameTime);
		// The count includes the frame in which the load happened, so a load during the very first
		// frame gives 0.125.
		return Time.time - start;
	}

	[Fact]
	public void timerWalksTheGrowingLoop () {
		manager.loadFirstScene();
		int[] loads = new int[10];
		float[] times = new float[9];
		for (int i = 0; i < 9; i++) {
			loads[i] = active;
			// Drops the loading frame, so an untilNextLoad result of 8.125 is stored as 8 whole
			// seconds in the scene.
			times[i] = untilNextLoad() - exampleScenes.frameTime;
		}
		loads[9] = active;
		Assert.Equal(new[] { 1, 2, 3, 1, 4, 2, 5, 3, 1, 4 }, loads);
		Assert.Equal(new[] { 8f, 6, 16, 8, 8, 5, 5, 9, 5 }, times);
		// Scene times expected once the loop above has grown, for build indices 1 to 5.
		Assert.Equal(new[] { 5f, 5, 9, 9, 5 }, new[] { 1, 2, 3, 4, 5 }.Select(i => manager.scene[i].sceneTime));
		// A player who walks ends each scene by breathing, before its time is up; the loop grows all the same.
		exampleScenes.start().loadFirstScene();
		// The world from `start()` replaced the old one, and Engine.reset cleared the axes, so
		// walking is set only after it.
		Input.axes["Vertical"] = 1;
		Assert.Equal(new[] { 2, 3, 1, 4, 2, 5, 3, 1 }, Enumerable.Range(0, 8).Select(i => { untilNextLoad(); return active; }).ToArray());
	}

	[Fact]
	public void timerResetsTheSceneLeftAndSkipsMenuAndMailScene () {
		run(30);
		Assert.Equal(0, active);
		manager.loadFirstScene();
		manager.scene[1].bonusTime = 2;
		manager.scene[1].nextScene = 6;
		// Ten seconds of play plus the frame in which the load happens.
		Assert.Equal(10.125f, untilNextLoad());
		Assert.Equal((0f, 1), (manager.scene[1].bonusTime, manager.scene[1].timesPlayed));
		run(60);
		Assert.Equal(6, active);
	}

	[Fact]
	public void escapeQuits () {
		manager.loadFirstScene();
		Input.pressed.Add(KeyCode.Escape);
		Engine.runFrame(exampleScenes.frameTime);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void globalValueOutlivesLoads () {
		manager.setGlobalValue(7);
		manager.loadFirstScene();
		TextWriter stdout = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Object.FindObjectOfType<globalManager>().writeGlobalValue();
		System.Console.SetOut(stdout);
		Assert.Equal(7, Object.FindObjectOfType<globalManager>().getGlobalValue());
		Assert.Contains("global value = 7", log.ToString());
	}

	[Fact]
	public void switchedSceneTakesTheOriginalsPlace () {
		manager.loadFirstScene();
		manager.switchScenes(2, 5);
		untilNextLoad();
		Assert.Equal(5, active);
		untilNextLoad();
		Assert.Equal(3, active);
	}

	[Fact]
	public void walkSlowsThenBreathingSavesThePoseAndLoadsTheNextScene () {
		manager.loadFirstScene();
		FirstPersonController controller = exampleScenes.player.GetComponent<FirstPersonController>();
		AudioSource audio = exampleScenes.player.GetComponent<AudioSource>();
		Input.axes["Vertical"] = 1;
		Engine.runFrame(exampleScenes.frameTime);
		// Checked after one frame only, 0.125 s into the scene.
		Assert.Equal(4 + 3.02f, manager.scene[1].bonusTime);
		run(1.875f);
		// Time in the scene here is 2 s; it is 3 s at the next check and 3.125 s at the one after.
		Assert.Equal((3f, 3f), (controller.m_WalkSpeed, controller.m_RunSpeed));
		run(1);
		Assert.False(audio.isPlaying);
		run(0.125f);
		Assert.True(audio.isPlaying);
		run(2);
		Vector3 stopped = exampleScenes.player.transform.position;
		Assert.Equal((0f, 0f), (controller.m_WalkSpeed, controller.m_RunSpeed));
		run(1.875f);
		// After 7 s the scene has not changed yet and the player has not moved since stopping; the
		// next frame, at 7.125 s, loads scene 2.
		Assert.Equal((1, stopped), (active, exampleScenes.player.transform.position));
		Engine.runFrame(exampleScenes.frameTime);
		Assert.Equal((2, stopped), (active, manager.scene[1].position));
	}

	[Fact]
	public void sighStopsMovementForGood () {
		manager.loadFirstScene();
		Engine.runFrame(exampleScenes.frameTime);
		exampleScenes.player.GetComponent<slowMovement>().povzdych();
		Input.axes["Vertical"] = 1;
		run(1);
		FirstPersonController controller = exampleScenes.player.GetComponent<FirstPersonController>();
		Assert.Equal((0f, 0f), (controller.m_WalkSpeed, controller.m_RunSpeed));
		Assert.True(exampleScenes.player.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(4f, manager.scene[1].bonusTime);
	}

	[Fact]
	public void levelRisesOnceAndOnlyForThePlayer () {
		manager.loadFirstScene();
		Engine.runFrame(exampleScenes.frameTime);
		// A non-player collider comes first and must not count; the player then enters twice but
		// the level must rise only once.
		exampleScenes.trigger.SendMessage("OnTriggerEnter", exampleScenes.wall);
		exampleScenes.enter(exampleScenes.trigger);
		exampleScenes.enter(exampleScenes.trigger);
		Assert.Equal((1, 1), (manager.scene[1].parameter, manager.scene[4].parameter));
	}

	[Fact]
	public void loadPlacesThePlayerAndEnablesLevelColliders () {
		manager.scene[1].parameter = 2;
		manager.loadFirstScene();
		// With parameter 2, the test expects the first two level colliders to stay disabled and
		// the last two to be enabled.
		Assert.Equal(new[] { false, false, true, true }, exampleScenes.mover.levelColliders.Select(c => c.enabled));
		Assert.Equal(new Vector3(2, 0, -5), exampleScenes.player.transform.position);
		manager.scene[1].position = new Vector3(1, 0, 3);
		manager.scene[1].rotation = new Quaternion(0, 1, 0, 0);
		manager.loadFirstScene();
		Assert.Equal(new Vector3(1, 0, 3), exampleScenes.player.transform.position);
		Assert.Equal(new Quaternion(0, 1, 0, 0), exampleScenes.player.transform.rotation);
	}

	[Fact]
	public void doorLeadsToTheMailSceneThatStays () {
		manager.linkScene(1, 3);
		manager.loadFirstScene();
		untilNextLoad();
		showMail door = exampleScenes.door.GetComponent<showMail>();
		door.waitTime = 10;
		bool opened = false;
		door.onCollision.AddListener(() => opened = true);
		AudioSource audio = exampleScenes.player.GetComponent<AudioSource>();
		Input.axes["Vertical"] = 1;
		Engine.runFrame(exampleScenes.frameTime);
		exampleScenes.enter(exampleScenes.door);
		Assert.True(opened);
		Assert.Equal((6, 4 + 3.02f + 20), (manager.scene[3].nextScene, manager.scene[3].bonusTime));
		run(1);
		Assert.Equal(0.5f, audio.volume);
		Assert.Equal(9.125f, untilNextLoad());
		Assert.Equal((6, 0f), (active, audio.volume));
		run(60);
		Assert.Equal(6, active);
	}

	[Fact]
	public void cursorGrowsOverFeetAndStairsOnly () {
		manager.loadFirstScene();
		Collider foot = exampleScenes.foot, wall = exampleScenes.wall, stair = exampleScenes.stair;
		// Carries the stair tag but stays on layer 0, so its expected 16 shows the tag alone must
		// not grow the cursor.
		Collider offLayer = new GameObject("stair") { tag = "stair" }.AddComponent<Collider>();
		foreach ((Collider[] line, float size) in new[] { (new[] { foot }, 32f), (new[] { wall, stair }, 32), (new[] { wall }, 16), (new[] { wall, foot }, 16), (new[] { wall, offLayer }, 16) }) {
			Physics.onCentreLine = line.ToList();
			Engine.runFrame(exampleScenes.frameTime);
			Assert.Equal(new Vector2(size, size), exampleScenes.cursor.GetComponent<RectTransform>().sizeDelta);
		}
	}

	[Fact]
	public void hideDecidesTheCursor () {
		manager.loadFirstScene();
		Engine.runFrame(exampleScenes.frameTime);
		Assert.Equal((false, true), (Cursor.visible, Screen.lockCursor));
		manager.loadFirstScene();
		exampleScenes.player.GetComponent<hideCursorOnStart>().hide = false;
		Engine.runFrame(exampleScenes.frameTime);
		Assert.Equal((true, false), (Cursor.visible, Screen.lockCursor));
	}
}
