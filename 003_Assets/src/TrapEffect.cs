/*
 * Spawns particle effects when objects enter a trap's trigger, chosen by trap mode. Water places a
 * big splash for the player and a small one for a hammer at the top of the trap's collider. Thorns
 * place an effect at the collider's top or bottom edge according to the anchor. A flame thrower
 * attaches a fire effect to the player. Effects use the entering object's X and a fixed Z of 2.1.
 */
using UnityEngine;
using TMPro;
public class TrapEffect : MonoBehaviour {
    public TrapMode trapEffect;
    public GameObject particleSystemEffectBig;
    public GameObject particleSystemEffectSmall;
    public AnchorMode trapAnchor;
    /// <summary>
    /// getFire is set after the first ignition and is never cleared here, so each flame-thrower
    /// trap sets the player on fire once.
    /// </summary>
    bool getFire;

    public enum TrapMode {
        Water,
        Thorns,
        FlameThrower
    }
    public enum AnchorMode {
        Top,
        Down
    }

    private void OnTriggerEnter (Collider other) {
        switch (trapEffect) {
            case TrapMode.Water:
                if (other.tag == "Player") {
                    // The effect's Y is the top of this trap's world-space collider bounds, not
                    // the player's height.
                    GameObject effectD = Instantiate (particleSystemEffectBig);
                    effectD.transform.position = new Vector3 (other.transform.position.x,
                        GetComponent<Collider> ().bounds.max.y,
                        2.1f);
                    // A copy of an inactive template starts inactive, so it is switched on
                    // explicitly.
                    effectD.SetActive (true);
                }
                if (other.tag == "Hammer") {
                    GameObject effectD = Instantiate (particleSystemEffectSmall);
                    effectD.transform.position = new Vector3 (other.transform.position.x,                           
                             GetComponent<Collider> ().bounds.max.y,
                        2.1f);
                    effectD.SetActive (true);
                }
                break;
            case TrapMode.Thorns:
                if (other.tag == "Player") {
                    GameObject effectD = Instantiate (particleSystemEffectBig);
                    // Top uses bounds.max.y and Down uses bounds.min.y, putting the effect on the
                    // collider edge picked by trapAnchor.
                    switch (trapAnchor) {
                        case AnchorMode.Top:
                            effectD.transform.position = new Vector3 (other.transform.position.x,
                                  GetComponent<Collider> ().bounds.max.y,
                                2.1f);
                            break;
                        case AnchorMode.Down:
                            effectD.transform.position = new Vector3 (other.transform.position.x,
                                GetComponent<Collider> ().bounds.min.y,
                                2.1f);
                            break;
                    }
                    effectD.SetActive (true);
                }
                break;
            case TrapMode.FlameThrower:
                if (other.tag == "Player" && !getFire) {
                    GameObject effectD = Instantiate (particleSystemEffectBig);
                    effectD.name = "fire_trap";
                    // Parenting makes the fire follow the player. CharacterDeath keeps a reference
                    // to it, and it sits 0.05 above the player's pivot.
                    effectD.transform.parent = other.transform;
                    other.GetComponent<CharacterDeath> ().EffectTrap = effectD;
                    effectD.transform.position = new Vector3 (other.transform.position.x,
                        other.transform.position.y + 0.05f,
                        2.1f);
                    effectD.SetActive (true);
                    getFire = true;
                }
                break;
        }
    }

    private void OnTriggerExit (Collider other) {
    }
}
