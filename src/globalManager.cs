using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Persists across scene loads. Each array index matches a build index, and nextScene/prevScene
/// link the scenes into a loop that the timer walks.
/// </summary>
public class globalManager : MonoBehaviour {
	public int nOfScenes;	// how many scenes do we have in the project
	private float defaultSceneTime; 	// in case we don't initialize function times individually, use default values
	
	private int firstSceneId; 	// which scene is the first one we want to load

	public sceneParameters[] scene; // I have created a structure sceneParameters to store which scene shall be loadd next and how long it should take
	
	private float sceneStartTime;	// value from Time.time when the scene started playing. Used to calculate if the required scene time was reached
	private int currentScene;
	private int globalValue;	// store generic global value to transfer through scenes if needed
	
	

	void Awake () {
		DontDestroyOnLoad(gameObject);
		Debug.Log("initializing!");
		initializeSceneParameters();
		
		sceneStartTime = Time.time;
		currentScene = firstSceneId;
	}

	public void setGlobalValue(int newValue) {
		Debug.Log("Global value set to " + newValue);
		globalValue = newValue;
	}
	
	public void writeGlobalValue() {
		Debug.Log("global value = " + globalValue);
	}

	public int getGlobalValue() {
		return(globalValue);
	}

	/// <summary>
	/// Puts newScene into original's place in the loop. Both of original's links must be set, or -1
	/// is used as an index.
	/// </summary>
	public void switchScenes(int original, int newScene){
		scene[newScene].prevScene = scene[original].prevScene;
		scene[newScene].nextScene = scene[original].nextScene;

		scene[scene[original].prevScene].nextScene = newScene;
		scene[scene[original].nextScene].prevScene = newScene;

		scene[original].prevScene = -1;

	}

	public void linkScene(int from, int to){
		scene[from].nextScene = to;
		scene[to].prevScene = from;
	}

	/// <summary>
	/// For example, scene 1 at the start gives 8 + 0 = 8 seconds.
	/// </summary>
	public float sceneTimeTotal(int sceneId){
		return(scene[sceneId].sceneTime + scene[sceneId].bonusTime);
	}
	
	public void loadFirstScene() {
		sceneStartTime = Time.time;
		currentScene = firstSceneId;
		SceneManager.LoadScene(currentScene);
	}
	
	/// <summary>
	/// The scene being left is reset and counted before currentScene advances. Its nextScene must
	/// already be linked.
	/// </summary>
	public void loadNextScene() {
		sceneStartTime = Time.time;
		scene[currentScene].bonusTime = 0f;
		scene[currentScene].timesPlayed++;
		currentScene = scene[currentScene].nextScene;
		
		SceneManager.LoadScene(currentScene);
	}

	
	public void Update() { 
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		if(SceneManager.GetActiveScene().buildIndex > 0) { // don't do anything in main menu / beginning
			// Only build indices 1 to 5 time out here. From index 6 up, the scene stays until
			// something else loads.
			if(SceneManager.GetActiveScene().buildIndex < 6)  { 	// if we are not in the last (main) scene (through which we loop), relink, and once the scene time has elapsed, load the next one
			// if scene 1 was played, scene 4 gets linked in after it
				bool timeUp = Time.time - sceneStartTime > sceneTimeTotal(currentScene);
				bool load = false;
				// This stays true until scene 1 plays again, so relinking repeats harmlessly. The
				// loop 1→2→3→1 becomes 1→4→2→3→1, and load stops a second load this frame.
				if(scene[1].timesPlayed == 1) {
					linkScene(1,4);
					linkScene(4,2);
					load = true;
				if(timeUp) loadNextScene ();
				} 
				// After scene 4 has played, the loop becomes 1→4→2→5→3→1 and the times shrink.
				if(scene[4].timesPlayed == 1) {
					linkScene(2,5);
					linkScene(5,3);
					scene[1].sceneTime = 5f;
					scene[2].sceneTime = 5f;
					scene[3].sceneTime = 9f;
					scene[4].sceneTime = 9f;
					scene[5].sceneTime = 5f;
				}				
				if (!load && timeUp) {
					loadNextScene();
				}
				

			}
			
		}
	}

	public void initializeSceneParameters () {
		firstSceneId = 1;
		nOfScenes = 10;
		defaultSceneTime = 5;
		
		// The size must exceed every build index used, including 6 from showMail.
		scene = new sceneParameters[nOfScenes];
		for (int i = 0; i < nOfScenes; i++){	// default; minimum how long will the scene play
			scene[i].sceneTime = defaultSceneTime;
			scene[i].bonusTime = 0f;
			scene[i].parameter = 0;
			scene[i].parameter2 = 1;
			scene[i].timesPlayed = 0;
			scene[i].nextScene = -1;
			scene[i].prevScene = -1;
			// A zero position means no saved position, and moveToStartPosition then uses its start
			// marker.
			scene[i].position = new Vector3 (0, 0, 0);
			scene[i].rotation = new Quaternion(0,0,0,0);
		}
	/* 
	link scenes between each other; give them default parameters  
	*/ 
	
		scene[4].parameter2 = 1;


		scene[1].sceneTime = 8;
		scene[2].sceneTime = 6;
		scene[3].sceneTime = 16;
		scene[4].sceneTime = 8;
		scene[5].sceneTime = 6;



		// The initial loop is 1→2→3→1.
		linkScene(firstSceneId, 2);
		linkScene(2, 3);
		linkScene(3, 1);
		Debug.Log("initialized");

	}
}
