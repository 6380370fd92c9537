/*
 * Only holds a target object, original and optimized meshes and materials, and a Y cut position.
 */
using UnityEngine;

public class MeshFaceOptimizationYSlice : MonoBehaviour
{
    public GameObject go;
    public Mesh originalMesh;
    public Mesh optimizedMesh;
    public float cutYPos;
    public Material[] matOriginal;
    public Material[] matOptimized;

}
