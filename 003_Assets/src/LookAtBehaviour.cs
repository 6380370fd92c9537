using UnityEngine;

public class LookAtBehaviour : MonoBehaviour {

    /// <summary>
    /// With no target assigned, the object keeps its current rotation.
    /// </summary>
    public Transform Target;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if(Target != null)
        {
            this.transform.LookAt(Target);
        }

    }
}
