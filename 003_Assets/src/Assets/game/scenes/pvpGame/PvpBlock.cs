/*
 * Returns the PvpBlock already in the scene, or instantiates the Resources prefab at the
 * StartPoint position. Open deactivates the block's GameObject and Close activates it.
 */
using UnityEngine;

namespace Assets.game.scenes.pvpGame {

public class PvpBlock : MonoBehaviour {
  #region API

  public static PvpBlock Load() {
    var block = FindObjectOfType<PvpBlock>();
    if (block != null) return block;

    var start = FindObjectOfType<StartPoint>();

    var prefab = Resources.Load<PvpBlock>("PvpBlock");
    block = Instantiate(prefab,
        start.transform.position,
        Quaternion.identity);

    return block;
  }

  public void Open() {
    gameObject.SetActive(false);
  }

  public void Close() {
    gameObject.SetActive(true);
  }

  #endregion
}

}
