using UnityEngine;


public class GroundCheck : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every instance; with more than one, the last to run FixedUpdate
    /// sets it.
    /// </summary>
    public static bool grounded = false;

    private Transform transform_m;
    // Use this for initialization
    void Start () {
        transform_m = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        grounded = Physics.Raycast(transform_m.position, -Vector3.up, 0.45f);
    }
}
