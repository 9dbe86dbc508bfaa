/*
 * On each collision, sets this object's rigidbody velocity according to the tag and name of what
 * it hit. Push objects other than CubePush fling it diagonally, while CubePush sends it along one
 * axis chosen by its z position. Water frees the body and pushes it at a reduced speed.
 */
using UnityEngine;

public class TsunamiCarControll : MonoBehaviour {

		private float pushPower = 20;
		private Vector3 pushDir = Vector3.zero;
		private Vector3 pushDir2 = Vector3.zero;

	// Use this for initialization
	void Start () {

				// With pushPower 20, this gives (-20, random 0–10, 20), so each car gets its own
				// vertical kick.
				pushDir = new Vector3 (-1 * pushPower, Random.Range (0f, 10f), 1 * pushPower);

		Debug.Log ("TsunamiCarControll start");
		}

	void OnCollisionEnter(Collision col){

				// CubePush is excluded here because the last branch handles it with its own
				// direction.
				if (col.gameObject.tag.Equals ("Push") && col.gameObject.name != "CubePush") {
						collider.attachedRigidbody.velocity = pushDir;
				}

				if (col.gameObject.tag.Equals ("Water")) {
						// The enabled check means only the first water contact turns off the state
						// machine and unlocks the rigidbody so physics can move it.
						if ((gameObject.GetComponent (typeof(PlayMakerFSM)) as PlayMakerFSM).enabled) {
								(gameObject.GetComponent (typeof(PlayMakerFSM)) as PlayMakerFSM).enabled = false;
								gameObject.rigidbody.constraints = RigidbodyConstraints.None;
								gameObject.rigidbody.isKinematic = false;
						}
						// This divides by 20/10 = 2, giving (-10, y/2, 10), half the push speed.
						collider.attachedRigidbody.velocity = pushDir / (pushPower / 10);
				}


				if (col.gameObject.tag.Equals ("Push") && col.gameObject.name == "CubePush") {
			
						// With pushPower 20, z above 9.5 sends the car along +z at 60, and
						// otherwise along -x at 60.
						if (transform.position.z > 9.5f) {
								pushDir2 = new Vector3 (0, Random.Range (0f, 10f), 3 * pushPower);
								collider.attachedRigidbody.velocity = (pushDir2);
						} else {
								pushDir2 = new Vector3 (-3 * pushPower, Random.Range (0f, 10f), 0);
								collider.attachedRigidbody.velocity = (pushDir2);
						}
				}
	}
}
