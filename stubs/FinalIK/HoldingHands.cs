// Stand-in for Final IK's HoldingHands demo (RootMotion.Demos): joins one character's right hand with another's left hand.
using RootMotion.FinalIK;
using UnityEngine;

namespace RootMotion.Demos
{
    public class HoldingHands : MonoBehaviour
    {
        public FullBodyBipedIK rightHandChar;
        public FullBodyBipedIK leftHandChar;
        public Transform rightHandTarget;
        public Transform leftHandTarget;
        public float crossFade;

        // A null argument keeps that side as it is.
        public void SetNewTargets(FullBodyBipedIK rightHandChar, FullBodyBipedIK leftHandChar)
        {
            if (rightHandChar != null) this.rightHandChar = rightHandChar;
            if (leftHandChar != null) this.leftHandChar = leftHandChar;
        }

        public void RemoveTargets()
        {
            rightHandChar = null;
            leftHandChar = null;
        }

        // The meeting point lies between the two hand bones (crossFade 0: at the right hand, 1: at the left hand);
        // the rig eases toward it (a rig its owner moves drifts back); each hand moves to it by its effector's
        // position weight while its IK is enabled.
        private void LateUpdate()
        {
            if (rightHandChar == null || leftHandChar == null) return;
            Transform right = FindBone(rightHandChar.transform, "R Hand");
            Transform left = FindBone(leftHandChar.transform, "L Hand");
            if (right == null || left == null) return;
            Vector3 point = Vector3.LerpUnclamped(right.position, left.position, crossFade);
            transform.position = Vector3.Lerp(transform.position, point, Time.deltaTime * 10f);
            if (rightHandTarget != null) rightHandTarget.position = point;
            if (leftHandTarget != null) leftHandTarget.position = point;
            Reach(rightHandChar, rightHandChar.solver.rightHandEffector, right, point);
            Reach(leftHandChar, leftHandChar.solver.leftHandEffector, left, point);
        }

        private static void Reach(FullBodyBipedIK ik, IKEffector effector, Transform hand, Vector3 point)
        {
            effector.position = point;
            if (ik.enabled) hand.position = Vector3.LerpUnclamped(hand.position, point, effector.positionWeight);
        }

        private static Transform FindBone(Transform root, string suffix)
        {
            foreach (Transform child in root)
            {
                if (child.name.EndsWith(suffix)) return child;
                Transform found = FindBone(child, suffix);
                if (found != null) return found;
            }
            return null;
        }
    }
}
