/*
 * Starting a shower notifies the shared WaitRandomSeconds and starts its shake coroutine, then
 * drops meteors over time.
 */
using UnityEngine;
using System.Collections;

public class MeteoritesControll : MonoBehaviour {

	private float showerTime = 10f;
	private float dropTime = 0.5f;

	public void StartShower(){
		WaitRandomSeconds.instance.MeteorBegin ();
		WaitRandomSeconds.instance.StartCoroutine ("StartShakeWhenMeteorShower");
		StartCoroutine ("DropMeteors");
	}

	IEnumerator DropMeteors(){
		// Steps of 0.5 up to 10 give twenty meteors, each destroyed 3 s after it appears, before
		// TsunamiEnds is called.
		for (float t = 0f; t < showerTime; t += dropTime) {
			// a meteor falls somewhere on the crossroad
			GameObject meteor = (GameObject)Instantiate (Resources.Load ("Meteor"));
			meteor.transform.position = new Vector3 (Random.Range (-44f, 44f), 60f, Random.Range (-34f, 39f));
			Destroy (meteor, 3f);
			yield return new WaitForSeconds (dropTime);
		}
		WaitRandomSeconds.instance.TsunamiEnds ();
	}
}
