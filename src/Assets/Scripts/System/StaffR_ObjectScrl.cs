using UnityEngine;

public class StaffR_ObjectScrl : MonoBehaviour {
	void Update () {
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.005f, base.transform.position.z);
		if(base.transform.position.y >= 1.52f){
			Destroy(base.gameObject);
		}
	}
}
