/*
 * Sets the colours of the BoxTrainUp signal box and toggles the collider on sensorTrainUp. It
 * works like the crossroad signals but has no traffic-light mesh. The switch coroutines swap white
 * and dark between box slots 0 and 2, wait 0.25 seconds, then send an event to the PlayMakerFSM
 * cached in Start.
 */
using UnityEngine;
using System.Collections;

public class SwitchLightCoroutine : MonoBehaviour {
	
	private PlayMakerFSM lightTrainUpFSM;
	
	// Use this for initialization
	void Start () {

		// Ends with slot 0 white and slot 2 dark, the same state SwitchLightToR leaves, so the box
		// starts in that state.
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[1].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[3].color = new Color(0.11764706f, 0.11764706f, 0.11764706f, 1f);
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;
		
		
		lightTrainUpFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;				

	}
	
	private void DisableCollider(){
		GameObject.Find("sensorTrainUp").collider.enabled = false;
	}
	
	private void EnableCollider(){
		GameObject.Find("sensorTrainUp").collider.enabled = true;
	}
	
	private IEnumerator SwitchLightToG(bool state){
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[2].color = Color.white;
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[0].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		// The pause here is 0.25 seconds, shorter than the crossroad signals' 0.75, so the FSM
		// hears back sooner.
		yield return new WaitForSeconds(0.25f);
		
		lightTrainUpFSM.Fsm.Event("backFromGreenToListener");
	}
	
	private IEnumerator SwitchLightToR(bool state){

		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxTrainUp").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;
		yield return new WaitForSeconds(0.25f);
		
		lightTrainUpFSM.Fsm.Event("backFromRedToListener");
	}
}
