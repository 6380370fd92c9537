/*
 * Holds a rigidbody fully frozen until active is set, then frees it to move under physics and
 * spawns a copy of the particle effect. The collider is switched on only while the body moves at 1
 * unit per second or faster.
 */
using UnityEngine;
public class TrapFreeCrushDown : MonoBehaviour {
    [Header("Какую ось освободить после активации ловушки")]
    public FreeAxis Axis = FreeAxis.X;
    [Header("Вкл/выкл")]
    public bool active;
    public ParticleSystem ps;
    public Collider _collider;
    public enum FreeAxis {
        X,
        Y,
        Z
    }
    void Start () {
        GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezeRotationY |
            RigidbodyConstraints.FreezeRotationZ |
            RigidbodyConstraints.FreezePositionX |
            RigidbodyConstraints.FreezePositionY |
            RigidbodyConstraints.FreezePositionZ;
        // This only sets the starting state; FixedUpdate sets the collider by speed from the first
        // physics step on.
        _collider.enabled = active;
    }

    // Update is called once per frame
    void Update () {
        if (active) {
            // Clearing active at once makes the release and the effect happen once for each time
            // active is set.
            active = false;
            switch (Axis) {
                case FreeAxis.X:
                    // In every case X and Y position become free, along with rotation about the
                    // chosen axis. Z position and the other two rotations stay frozen; for
                    // example, Axis Z lets the body fall and spin in the XY plane.
                    GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationY |
                        RigidbodyConstraints.FreezeRotationZ |
                        RigidbodyConstraints.FreezePositionZ;
                    break;
                case FreeAxis.Y:
                    GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationX |
                        RigidbodyConstraints.FreezeRotationZ |
                        RigidbodyConstraints.FreezePositionZ;
                    break;
                case FreeAxis.Z:
                    GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationX |
                        RigidbodyConstraints.FreezeRotationY |
                        RigidbodyConstraints.FreezePositionZ;
                    break;
            }

            //play particle system
            ParticleSystem effectD = Instantiate (ps, Vector3.zero, Quaternion.identity);
            effectD.transform.parent = this.transform.parent;
            effectD.transform.position = ps.transform.position;
            effectD.gameObject.SetActive (true);

        }
    }
    void FixedUpdate () {
        // For example, a body at rest has speed 0, so its collider is off.
        if (GetComponent<Rigidbody> ().velocity.magnitude >= 1f) {
            _collider.enabled = true;
        } else {
            _collider.enabled = false;
        }
    }
}
