/*
 * Moves an arrow in a straight line between two points at 75 units per second. Init sets the path
 * and starts the flight. A hit on the player kills them, and the arrow then sticks to them and is
 * destroyed after 3 seconds.
 */
using UnityEngine;
public class TrapArrowFly : MonoBehaviour {
    public Vector3 pointStart;
    public Vector3 pointEnd;
    float timer;
    float _timer;
    bool active;
    bool autoDestroy;
    [Header("Spawn Point")]
    public GameObject spawn;
    float timerDestroy = 3;
    public void Init (Vector3 _pointStart, Vector3 _pointEnd, Vector3 _direction) {
        pointStart = _pointStart;
        pointEnd = _pointEnd;
        active = true;
        // The flight time is the distance divided by 75; for example, 150 units takes 2 seconds.
        timer = Vector3.Distance (pointStart, pointEnd) / 75;
        _timer = timer;
        var direction = pointEnd - pointStart;
        transform.rotation = Quaternion.LookRotation (direction);
    }
    void Update () {
        if (active && _timer > 0) {
            _timer -= Time.deltaTime;
            // t rises from 0 to 1 as _timer counts down. On the last frame t can pass 1, and Lerp
            // clamps it to pointEnd.
            float t = 1 - (_timer / timer);
            transform.position = Vector3.Lerp (pointStart, pointEnd, t);
        }
        if (autoDestroy) {
            timerDestroy -= Time.deltaTime;
            if (timerDestroy <= 0) {
                Destroy (gameObject);
            }
        }
    }
    private void OnTriggerEnter (Collider other) {
        if (other.CompareTag ("Player")) {
            other.GetComponentInChildren<CharacterDeath> ().Kill (spawn.transform);
            active = false;
            autoDestroy = true;
            // Parenting to the player keeps the arrow stuck in them during the countdown to
            // destruction.
            transform.parent = other.transform;
            GetComponent<Collider> ().enabled = false;
            transform.GetChild (0).GetComponent<TrailRenderer> ().enabled = false;
        } else if (other.tag != "Chest" && other.tag != "Hammer" && other.tag != "coin") {
            active = false;
            GetComponent<Collider> ().enabled = false;
            transform.GetChild (0).GetComponent<TrailRenderer> ().enabled = false;
        }
    }
}
