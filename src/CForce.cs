/*
 * Pushes the object in a random direction at regular intervals through its ConstantForce2D. Start
 * caches the component and launches an endless coroutine. Each pass picks one of 16 cases: 1 to 8
 * set only the world-space force (four axis directions, then four diagonals) and zero the relative
 * force. 9 to 16 repeat the same eight directions in both the world force and the relative force,
 * which acts in the body's local frame.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Collections;


public class CForce : MonoBehaviour {
	private ConstantForce2D c2d;
	/// <summary>
	/// Applied per axis, so a diagonal push has length speed·√2; for example, speed 5 gives about
	/// 7.07.
	/// </summary>
	public float speed;


	void Start () {
			
		// The ConstantForce2D must sit on this same GameObject, since every pass of the loop
		// writes to it.
		c2d = gameObject.GetComponent<ConstantForce2D> ();
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine ("AddForce");
	}


	IEnumerator AddForce(){
		yield return new WaitForSeconds (0);
		while (true) {


			// The integer overload excludes the max, so push is 1 to 16.
			int push = Random.Range (1, 17);



				if (push == 1) {
					c2d.force = new Vector2 (-speed, 0);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 2) {
					c2d.force = new Vector2 (speed, 0);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 3) {
					c2d.force = new Vector2 (0, -speed);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 4) {
					c2d.force = new Vector2 (0, speed);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 5) {
					c2d.force = new Vector2 (-speed, -speed);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 6) {
					c2d.force = new Vector2 (speed, speed);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 7) {
					c2d.force = new Vector2 (speed, -speed);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 8) {
					c2d.force = new Vector2 (-speed, speed);
					c2d.relativeForce = new Vector2 (0, 0);

				} else if (push == 9) {
					// From here on, relativeForce is set along with force, so both forces act on
					// the body together.
					c2d.force = new Vector2 (-speed, 0);
					c2d.relativeForce = new Vector2 (-speed, 0);

				} else if (push == 10) {
					c2d.force = new Vector2 (speed, 0);
					c2d.relativeForce = new Vector2 (speed, 0);

				} else if (push == 11) {
					c2d.force = new Vector2 (0, -speed);
					c2d.relativeForce = new Vector2 (0, -speed);

				} else if (push == 12) {
					c2d.force = new Vector2 (0, speed);
					c2d.relativeForce = new Vector2 (0, speed);

				} else if (push == 13) {
					c2d.force = new Vector2 (-speed, -speed);
					c2d.relativeForce = new Vector2 (-speed, -speed);

				} else if (push == 14) {
					c2d.force = new Vector2 (speed, speed);
					c2d.relativeForce = new Vector2 (speed, speed);

				} else if (push == 15) {
					c2d.force = new Vector2 (speed, -speed);
					c2d.relativeForce = new Vector2 (speed, -speed);

				} else {
					c2d.force = new Vector2 (-speed, speed);
					c2d.relativeForce = new Vector2 (-speed, speed);

				}

			// Both bounds are ints, so the integer overload always returns 1 and each direction
			// holds for one second.
			yield return new WaitForSeconds (Random.Range (1, 2));
		}
	}



}
