/*
 * While the static use flag is set (JetPackUI sets it), each physics step emits two particles and
 * pushes the Rigidbody from the emitter toward this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JetPack : MonoBehaviour {

    public ParticleSystem particleSystem;

    // use for JetPackUI
    public static bool use;

    public float force = 100f;

   
    // Use this for initialization
    void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {

    }

    private void FixedUpdate()
    {
        if (use)
        {
            particleSystem.Emit(2);
            Debug.DrawRay(particleSystem.transform.position, (transform.position - particleSystem.transform.position).normalized);
            // Acceleration mode ignores mass, so force is applied as acceleration along that unit
            // direction.
            GetComponent<Rigidbody>().AddForce((transform.position - particleSystem.transform.position).normalized * force, ForceMode.Acceleration);
        }
    }
}
