/*
 * Cycles a flame. Each cycle waits delay seconds with the particles off, then plays them while the
 * curve shapes the Y scale over timer seconds, then stops. The public delay and timer fields are
 * counted down themselves, and their starting values are kept in delayS and timerS.
 */
using UnityEngine;
public class TrapFlameThrowerAuto : MonoBehaviour {
    public float delay = 3;
    public float timer = 3;
    public AnimationCurve anima;
    Vector3 startScale;
    float delayS;
    float timerS;
    bool attack;
    public ParticleSystem PS;
    // Use this for initialization
    void Start () {
        startScale = transform.localScale;
        delayS = delay;
        timerS = timer;
        if (delay > 0) {
            PS.Stop ();
            // With a positive delay, the flame starts flattened to zero height and silent.
            transform.localScale = new Vector3 (startScale.x, 0, startScale.z);
        }
    }

    // Update is called once per frame
    void Update () {
        if (delay >= 0) {
            delay -= Time.deltaTime;
            if (delay < 0) { attack = true; PS.Play (); }
        }
        if (attack && timer >= 0) {
            timer -= Time.deltaTime;
            // The curve is read backwards, from 1 down to 0. For example, with timerS 3 and 1.5
            // seconds left, it is read at 0.5.
            transform.localScale = new Vector3 (startScale.x, anima.Evaluate (timer / timerS), startScale.z);
            if (timer <= 0) {
                timer = timerS;
                delay = delayS;
                attack = false;
                PS.Stop ();
            }
        }
    }
}
