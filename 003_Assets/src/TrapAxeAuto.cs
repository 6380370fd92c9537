/*
 * Swings local Z rotation back and forth between angleStart and angleFinish. Each cycle waits
 * delay seconds, then swings over timer seconds shaped by the curve, then reverses direction for
 * the next swing. X and Y keep their starting values.
 */
using UnityEngine;
public class TrapAxeAuto : MonoBehaviour {
    public float delay = 3;
    public float timer = 2;
    public AnimationCurve anima;
    Vector3 startEuler;
    float _delay;
    float _timerMax;
    float _timer;
    bool attack;
    public float angleStart;
    public float angleFinish;
    bool revert;
    // Use this for initialization
    void Start () {
        startEuler = transform.localRotation.eulerAngles;
        _timer = timer;
        _timerMax = timer;
        _delay = delay;
    }

    // Update is called once per frame
    void Update () {
        if (_delay >= 0) {
            _delay -= Time.deltaTime;
            // Once below zero, _delay is skipped until the swing ends and resets it.
            if (_delay < 0) { attack = true; }
        }
        if (attack && _timer >= 0) {
            _timer -= Time.deltaTime;
            float value;
            if (!revert) {
                // Progress runs from 0 to 1 before the curve is applied. For example, with timer 2
                // and 0.5 seconds left, the curve is read at 0.75.
                value = Mathf.Lerp (angleStart, angleFinish, anima.Evaluate (1 - (_timer / _timerMax)));
            } else {
                value = Mathf.Lerp (angleFinish, angleStart, anima.Evaluate (1 - (_timer / _timerMax)));
            }
            transform.localRotation = Quaternion.Euler (new Vector3 (startEuler.x, startEuler.y, value));
            if (_timer <= 0) {
                _timer = timer;
                _delay = delay;
                attack = false;
                // Flipping the direction makes the next swing return to the start angle.
                revert = !revert;
            }
        }
    }
}
