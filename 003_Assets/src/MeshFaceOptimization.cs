using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Data holder only. It has no Unity callbacks, so nothing here runs on its own.
/// </summary>
public class MeshFaceOptimization : MonoBehaviour
{
    public List<GameObject> cameras;                // Cameras that will be used for the culling
    public List<GameObject> camerasNotProcessed;    // For Not Processing a specified camera
    public MFOArrayOfArray trisToDel;
    public GameObject go;
    public Mesh originalMesh;
    public Mesh optimizedMesh;
    public int textureSize = 1024;


    public MeshFaceOptimization()
    {
    }

}
