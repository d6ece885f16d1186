using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class levelAchieved : MonoBehaviour {
	private bool calledOnce = false;
	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other){
		// calledOnce makes each trigger raise the level once. The player needs slowMovement.
		if(other.gameObject.tag == "Player" && !calledOnce){
			other.gameObject.GetComponent<slowMovement>().levelReached();
			calledOnce = true; // prevent spamming
		}
	}
}
