/*
 * Plays the win pose. Win hides the gameplay hammer, places a copy in the right hand, moves the
 * box onto the rig root and starts the animator. Update then fades the IK weights from 1 to 0 over
 * about a second, reapplying the hammer's pose in the hand. When the fade ends it disables the IK
 * and stops updating.
 */
using UnityEngine;
using RootMotion.FinalIK;
using DraneTro;
public class WinAnimations : MonoBehaviour {
    [NotNull]
    public Animator anim;
    [Header ("Hammer")]
    public HammerGO m_hammer;
    public GameObject m_hammerCollision;
    // Handlers
    public Transform m_handR;
    // Rigs
    public Transform m_Root;
    // Dinamically swap hammer
    [Header ("Adding parameters")]
    [HideInInspector]
    public bool win = false;
    [HideInInspector]
    public bool softSwap;
    // Prev parameters
    Vector3 prevPosHammer;
    Vector3 prevRotHammer;
    GameObject new_hammer;
    float timer = 1;
    [Header ("Box")]
    public GameObject m_box;

    // Use this for initialization
    void Start () {
        // Speed 0 holds the current pose until Win starts playback.
        anim.speed = 0;
    }

    public void Win () {
        win = true;
        softSwap = true;
        m_hammerCollision.SetActive (false);
        m_hammer.handL.SetActive (false);
        m_hammer.handR.SetActive (false);
        m_hammer.gameObject.SetActive (false);
        // The copy comes from the hammer just deactivated, so it must be activated. It keeps the
        // hammer's world position and rotation but is placed under m_handR.
        new_hammer = Instantiate (m_hammer.gameObject,
            m_hammer.transform.position,
            Quaternion.Euler (m_hammer.transform.rotation.eulerAngles), m_handR);
        new_hammer.SetActive (true);
        new_hammer.transform.localScale = new Vector3 (21.15f, 22.3f, 19.23f);
        m_box.transform.parent = m_Root;
        m_box.transform.localRotation = Quaternion.Euler (new Vector3 (0, -180, 0));
        m_box.transform.localPosition = new Vector3 (0, 71.8f, -8.7f);
        anim.speed = 1;
        anim.Play ("Def");
    }

    private void Update () {
        if (win) {
            timer -= Time.deltaTime;
            if (softSwap) {
                if (timer >= 0) {
                    var _aim = GetComponents<LookAtIK> ();
                    foreach (var aim in _aim) {
                        // The weight equals the time left; for example, with 0.25 seconds left the
                        // IK has 25% influence.
                        aim.solver.IKPositionWeight = timer;
                    }
                    GetComponent<FullBodyBipedIK> ().solver.IKPositionWeight = timer;
                    new_hammer.transform.localPosition = new Vector3 (35, 4, -94);
                    new_hammer.transform.localRotation = Quaternion.Euler (new Vector3 (-270, 110, 125));
                } else {
                    var _aim = GetComponents<LookAtIK> ();
                    foreach (var aim in _aim) {
                        aim.enabled = false;
                    }
                    GetComponent<FullBodyBipedIK> ().enabled = false;
                    new_hammer.transform.localPosition = new Vector3 (35, 4, -94);
                    new_hammer.transform.localRotation = Quaternion.Euler (new Vector3 (-270, 110, 125));

                    softSwap = false;
                }
            } else {
                // This runs one frame after the IK is switched off and ends the win handling.
                win = false;
            }
        }
    }
}
