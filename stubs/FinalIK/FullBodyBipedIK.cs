// Stand-in for Final IK (RootMotion.FinalIK): the full-body biped IK's effector and chain settings as plain state.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
        /// <summary>
        /// Here the solver only holds values; Final IK's component solves the body each frame.
        /// </summary>
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    [Serializable]
    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
        public FBIKChain leftArmChain = new FBIKChain();
        public FBIKChain rightArmChain = new FBIKChain();
    }

    [Serializable]
    public class IKEffector
    {
        public Transform target;
        public Vector3 position;
        public float positionWeight;
        public float rotationWeight;
        public float maintainRelativePositionWeight;
    }

    [Serializable]
    public class FBIKChain
    {
        public float pull = 1;
        public float reach;
    }
}
