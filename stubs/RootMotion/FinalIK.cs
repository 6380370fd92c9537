// Stand-in for RootMotion FinalIK: the IK components and their solver weights, nothing solved.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    [Serializable]
    public class IKSolver
    {
        [Range(0f, 1f)] public float IKPositionWeight = 1f;
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolver solver = new IKSolver();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolver solver = new IKSolver();
    }
}
