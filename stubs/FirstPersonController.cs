// Stand-in for the FirstPersonController of Unity's Standard Assets: while the Vertical axis is held,
// it walks its object forward (+z; this stand-in neither turns nor falls) at m_WalkSpeed.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson {
	public class FirstPersonController : MonoBehaviour {
		public float m_WalkSpeed = 5;
		public float m_RunSpeed = 10;

		void Update () {
			transform.position = transform.position + new Vector3(0, 0, 1) * (Input.GetAxis("Vertical") * m_WalkSpeed * Time.deltaTime);
		}
	}
}
