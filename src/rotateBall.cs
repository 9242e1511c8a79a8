using UnityEngine;

public class rotateBall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Angle scales with deltaTime, so the spin rate does not depend on frame rate.
		transform.RotateAround(-Vector3.up,1*Time.deltaTime);
	}
}
