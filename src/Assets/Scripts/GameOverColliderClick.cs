/*
 * Clicking this collider sends the "clicktorestart" event to the SpawnManager's state machine.
 */
using UnityEngine;

public class GameOverColliderClick : MonoBehaviour {
	
	void OnMouseDown()
	{
		PlayMakerFSM fsm = GameObject.Find("SpawnManager").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		fsm.Fsm.Event("clicktorestart");
	}
}
