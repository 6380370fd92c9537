using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Camera.main == null)
            return;

        // Uses this object's own height, so it turns only around the vertical axis toward the
        // camera.
        this.transform.LookAt(new Vector3(Camera.main.transform.position.x , this.transform.position.y, Camera.main.transform.position.z));
        
    }
}
