/*
 * Turns a held hammer loose by showing the handle object, hiding both hand objects and adding a
 * Rigidbody limited to the XY plane and to rotation about Z.
 */
using UnityEngine;

/// <summary>
/// Отвечает за отрисовку и управление молотком
/// </summary>
public class HammerGO : MonoBehaviour 
{
	public GameObject hammerPalka;
	public GameObject handL;
	public GameObject handR;
	public void SetFree()
    {
        hammerPalka.SetActive(true);
        handL.SetActive(false);
        handR.SetActive(false);
        gameObject.AddComponent<Rigidbody>();
        RigidbodyConstraints constr = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        gameObject.GetComponent<Rigidbody>().constraints = constr;
    }
}
