/*
 * Only holds a target object and two option flags, with no methods.
 */
using UnityEngine;


public class MeshFaceOptimizationCombine : MonoBehaviour
{
    public GameObject go;

    public bool isDelEmptyGO = true;
    public bool isSaveHierarchy = true;

    public MeshFaceOptimizationCombine()
    {
    }

}
