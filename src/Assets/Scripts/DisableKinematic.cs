/*
 * Toggles this object's rigidbody kinematic flag; re-enabling is skipped while the shared tsunami
 * flag is set.
 */
using UnityEngine;

public class DisableKinematic : MonoBehaviour {
	void DisableKin()
	{
		rigidbody.isKinematic = false;
	}
	
	void EnableKin()
	{
		if(!WaitRandomSeconds.instance.tsunami)
		rigidbody.isKinematic = true;
	}
}
