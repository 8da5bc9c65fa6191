using UnityEngine;

public class BackgroundRotation : MonoBehaviour {

    public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Rotates by speed degrees per frame, so the spin rate follows the frame rate.
        transform.Rotate(Vector3.forward * speed);
    }
}
