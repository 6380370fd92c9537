/*
 * After a one-time startDelay, repeatedly waits delay seconds, then moves the object along local X
 * by the curve over timer seconds. The offset is measured from the start position.
 */
using UnityEngine;
public class TrapSpearAuto : MonoBehaviour {
    public float startDelay = 3;
    public float delay = 3;
    public float timer = 2;
    public AnimationCurve anima;
    Vector3 curPos;
    float _delay;
    float _timer;
    bool attack;
    // Use this for initialization
    void Start () {
        curPos = transform.localPosition;
        _delay = delay;
        _timer = timer;

    }

    // Update is called once per frame
    void Update () {
        // startDelay runs only once, and nothing else updates until it elapses; later cycles use
        // only delay.
        if (startDelay > 0) {
            startDelay -= Time.deltaTime;
            return;
        }
        if (_delay >= 0) {
            _delay -= Time.deltaTime;
            if (_delay < 0) { attack = true; }
        }
        if (attack && _timer >= 0) {
            _timer -= Time.deltaTime;
            // The curve value is subtracted, so a value of 0.5 moves the object 0.5 units toward
            // negative local X.
            transform.localPosition = new Vector3 (curPos.x - anima.Evaluate (1 - (_timer / timer)), curPos.y, curPos.z);
            if (_timer <= 0) {
                _timer = timer;
                _delay = delay;
                attack = false;
            }
        }
    }
}
