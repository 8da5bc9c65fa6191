using UnityEngine;

public class Background : MonoBehaviour {

    public float speed;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update ()
	{
	    // Offset grows with total play time, so the scroll speed is set by speed alone, with no
	    // frame-rate dependence.
	    Vector2 offset = new Vector2(Time.time * speed, 0);
        this.GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
