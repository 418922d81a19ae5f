/*
 * Moves its object up 0.005 units per frame and destroys it at y 1.52, which takes 608 frames from
 * a start at -1.52.
 */
using UnityEngine;

public class StaffR_ObjectScrl : MonoBehaviour {
	void Update () {
		transform.position = new Vector3(transform.position.x, transform.position.y + 0.005f, transform.position.z);
		if(transform.position.y >= 1.52f){
			Destroy(gameObject);
		}
	}
}
