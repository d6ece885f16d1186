using UnityEngine;

public class hideCursorOnStart : MonoBehaviour {
	public bool hide = true; // true -> hidden; false -> visible
	 

	// Use this for initialization
	void Start () {	
		Cursor.visible = !hide;
		Screen.lockCursor = hide;
	}
	
	// Update is called once per frame
	void Update () {


	}
}
