using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world in the example's menu; the player stands unless a test walks.
public class loopTests {
	globalManager manager = exampleScenes.start();

	int active => SceneManager.GetActiveScene().buildIndex;

	// Runs frames until the next load and gives the seconds that took.
	float untilNextLoad () {
		int before = exampleScenes.loads;
		float start = Time.time;
		while (exampleScenes.loads == before) Engine.runFrame(exampleScenes.frameTime);
		return Time.time - start;
	}

	[Fact]
	public void timerWalksTheGrowingLoop () {
		manager.loadFirstScene();
		List<int> loads = new List<int> { active };
		List<float> times = new List<float>();
		for (int i = 0; i < 9; i++) {
			times.Add(untilNextLoad() - exampleScenes.frameTime);
			loads.Add(active);
		}
		Assert.Equal(new[] { 1, 2, 3, 1, 4, 2, 5, 3, 1, 4 }, loads);
		Assert.Equal(new[] { 8f, 6, 16, 8, 8, 6, 5, 9, 5 }, times);
		Assert.Equal(new[] { 5f, 5, 9, 9, 5 }, new[] { 1, 2, 3, 4, 5 }.Select(i => manager.scene[i].sceneTime));
	}
}
