using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The two grandma-chain scenes: a robot with grandmas holding hands on both sides.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildController()
        {
            var controller = new GameObject("Controller").AddComponent<Controller>();
            (controller.GrandmaPrefab, controller.HandsTargetPrefab) = ChainPrefabs();
            var robot = ChainRobot();
            controller.Robot = robot.transform;
            controller.PanelGAmeOver = new GameObject("PanelGameOver");
            controller.PanelGAmeOver.SetActive(false);
            // A slide right moves the chain toward -x, as the right arrow does in the other scenes.
            controller.slideAndShotMovementSpeedAndDirection = new Vector3(-1f, 0f, 0f);
            Player.SetField(robot.AddComponent<PullPushIK>(), "gameController", controller.gameObject);
            // The robot's hand effectors follow its own hand bones.
            var effector = robot.AddComponent<GrandmaChildEffector>();
            effector.leftHandTarget = robot.transform.Find(HandBones[0]);
            effector.rightHandTarget = robot.transform.Find(HandBones[1]);
        }

        static void BuildBrivilio()
        {
            var brivilio = new GameObject("BrivilioController").AddComponent<BrivilioController>();
            (brivilio.GrandmaPrefab, brivilio.HandsTargetPrefab) = ChainPrefabs();
            brivilio.Robot = ChainRobot().transform;
            Player.SetField(brivilio, "grandmaKids", new GameObject("GrandmaKids"));
            new GameObject("PanelArrows").AddComponent<DisableArrowsPanel>();
        }

        static readonly string[] HandBones = { "Bip002 L Hand", "Bip002 R Hand" };

        static (GameObject grandma, GameObject handsTarget) ChainPrefabs()
        {
            var grandma = Player.MakePrefab("Grandma");
            Character(grandma, true);
            var handsTarget = Player.MakePrefab("HandsTarget");
            WithHands<HoldingHands>(handsTarget, true);
            return (grandma, handsTarget);
        }

        static GameObject ChainRobot()
        {
            var robot = new GameObject("Robot");
            Character(robot, false);
            return robot;
        }

        // Both hands hold until the chain code frees one.
        static void Character(GameObject body, bool prefab)
        {
            var ik = WithHands<FullBodyBipedIK>(body, prefab);
            ik.solver.leftHandEffector.positionWeight = ik.solver.rightHandEffector.positionWeight = 1f;
        }

        // The hand bones, named as the code finds them; a prefab's stay outside the scene with it.
        static T WithHands<T>(GameObject body, bool prefab) where T : Component
        {
            foreach (var bone in HandBones)
                (prefab ? Player.MakePrefab(bone) : new GameObject(bone)).transform.SetParent(body.transform, false);
            return body.AddComponent<T>();
        }
    }
}
