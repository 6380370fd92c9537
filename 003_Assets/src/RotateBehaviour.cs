using UnityEngine;

public class RotateBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // RotationAmount is Euler degrees per second on each axis, scaled by frame time.
        transform.Rotate(RotationAmount * Time.deltaTime);

    }

    public Vector3 RotationAmount;
}
