/*
 * Spins a rigidbody by speedX/Y/Z degrees each physics step, so the rate follows the fixed
 * timestep.
 */
using UnityEngine;
public class TrapRotate : MonoBehaviour {
    public float speedX = 1;
    public float speedY = 1;
    public float speedZ = 1;
    Rigidbody _rigidbody;
    void Awake () {
        _rigidbody = GetComponent<Rigidbody> ();
    }
    void FixedUpdate () {
        _rigidbody.rotation *= Quaternion.Euler (new Vector3 (speedX, speedY, speedZ));
    }
}
