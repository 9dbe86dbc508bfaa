/*
 * Sets the colours of the BoxTrainDown signal box and toggles the collider on sensorTrainDown.
 * Start sets the opening colours and caches this GameObject's PlayMakerFSM. Each switch coroutine
 * logs its own name, swaps white and dark between box slots 0 and 2, waits 0.25 seconds, then
 * sends its event to the FSM.
 */
using UnityEngine;
using System.Collections;

public class SwitchLightTrainDownCoroutine : MonoBehaviour {
	
	private PlayMakerFSM lightTrainDownFSM;
	
	// Use this for initialization
	void Start () {

		// The mesh needs at least four materials, because indices 0 to 3 are set.
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[1].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[3].color = new Color(0.11764706f, 0.11764706f, 0.11764706f, 1f);
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;
		
		
		lightTrainDownFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;				

	}
	
	private void DisableCollider(){
		GameObject.Find("sensorTrainDown").collider.enabled = false;
	}
	
	private void EnableCollider(){
		GameObject.Find("sensorTrainDown").collider.enabled = true;
	}
	
	private IEnumerator SwitchLightToG(bool state){
		// Written to the Unity console each time the coroutine starts, before any colour changes.
		Debug.Log("SwitchLightToG");
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[2].color = Color.white;
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[0].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		yield return new WaitForSeconds(0.25f);
		
		lightTrainDownFSM.Fsm.Event("backFromGreenToListener");
	}
	
	private IEnumerator SwitchLightToR(bool state){
		Debug.Log("SwitchLightToR");
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxTrainDown").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;
		// The FSM event waits for this pause, so it always comes 0.25 seconds after the colours
		// change.
		yield return new WaitForSeconds(0.25f);
		
		lightTrainDownFSM.Fsm.Event("backFromRedToListener");
	}
}
