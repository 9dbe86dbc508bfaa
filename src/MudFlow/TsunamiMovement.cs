/*
 * Moves the wave only while canMoveWave is set. It first moves it diagonally until x drops below
 * 140, then sinks it until y falls below -5. After that it stops, tells WaitRandomSeconds the
 * tsunami ended, and hides itself.
 */
using UnityEngine;

public class TsunamiMovement : MonoBehaviour {

		public static TsunamiMovement instance;
		public bool canMoveWave;
		private float tsunamiSpeed = 10f;

		// Use this for initialization
		void Start () {
				instance = (TsunamiMovement)GetComponent (typeof(TsunamiMovement));
				gameObject.SetActive(false);
		}
	
		// Update is called once per frame
		void Update () {

				if (canMoveWave) {
			
						if (transform.position.x >= 140f) {
								// At speed 10, the wave moves 10 units toward -x and 10 toward +z
								// each second.
								transform.Translate (-Time.deltaTime * tsunamiSpeed, 0f, Time.deltaTime * tsunamiSpeed);
						} else if (transform.position.y >= -5f) {
								transform.Translate (0f, -Time.deltaTime * 1f, 0f);
						} else {
								canMoveWave = false;
								WaitRandomSeconds.instance.TsunamiEnds();
								gameObject.SetActive(false);
						}
				}
		}
}
