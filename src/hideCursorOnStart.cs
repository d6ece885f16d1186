using UnityEngine;

public class hideCursorOnStart : MonoBehaviour {
	public bool hide = true; // true -> hidden; false -> visible
	 

	// Use this for initialization
	void Start () {	
		// The hide field is not read here. The cursor is always hidden and locked.
		Cursor.visible = false;
		Screen.lockCursor = true;
	}
	
	// Update is called once per frame
	void Update () {


	}
}
