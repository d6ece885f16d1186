using UnityEngine;

public class legController : MonoBehaviour {
	public GameObject cursor; // need to add the cursor in the inspector so we know what to adjust
	private float origWidth;
	private float origHeight;
	public LayerMask stairMask;
	public float enlargeParameter = 2;
	// Use this for initialization
	void Start () {
		// The size is captured once so the cursor can return to it after enlarging.
		origWidth = cursor.GetComponent<RectTransform> ().rect.width; //m_Width does not work (all RectTransform values are now deprecated)->
		origHeight = cursor.GetComponent<RectTransform> ().rect.height; 
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
		Debug.DrawRay (ray.origin, ray.direction*1000f, Color.red);
		bool collided = false;
		// The unmasked ray stops at the first collider, so a stair behind something else is
		// missed. The masked ray below catches it.
		if (Physics.Raycast(ray, out hit)) { // if na zaciatku => nemusim kontrolovat layermask
			if (hit.collider.tag == "foot") { 
				collided = true; 
 			}
		}

		// kvoli zmene layermasku v showMail, teraz musim pridat kontrolu layermasku (alebo sa zbavit vsetkeho okolo ray-traceovania)
		RaycastHit hitStair; 
 		LayerMask mask = 1 << LayerMask.NameToLayer("stair");
 		if(Physics.Raycast(ray, out hitStair, 1000f, mask)) {
 			if (hitStair.collider.tag == "stair") { 
 				collided = true; 
 			}
		}
		if(collided) {
			// For example, an enlargeParameter of 2 doubles both width and height.
			cursor.GetComponent<RectTransform> ().sizeDelta = new Vector2(origWidth*enlargeParameter, origHeight*enlargeParameter ); 
 		} else {
 			cursor.GetComponent<RectTransform> ().sizeDelta = new Vector2(origWidth, origHeight);
 		}
	}
}
