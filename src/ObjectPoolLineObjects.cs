/*
 * Pool variant that attaches KillBehindDeathWall, linked to DeathWall, to each newly created
 * object. On every hand-out it resets the tag and rotation and stops the Rigidbody, making it
 * kinematic with ConstantSpeed disabled.
 */
using UnityEngine;

public class ObjectPoolLineObjects : ObjectPool {
    [Header("CUSTOM")] public GameObject DeathWall;

    protected override void ModifyNewObject(GameObject obj) {
        base.ModifyNewObject(obj);

        var temp = obj.AddComponent<KillBehindDeathWall>();
        temp.DeathWall = DeathWall.transform;

    }

    protected override void ModifyGetObject(GameObject obj) {
        base.ModifyGetObject(obj);
        obj.tag = TagsAndNamesHolder.DEFAULT;
        obj.transform.rotation = Quaternion.identity;

        var temp = obj.GetComponent<Rigidbody>();
        temp.isKinematic = true;
        temp.freezeRotation = false;

        obj.GetComponent<ConstantSpeed>().enabled = false;

        temp.velocity = Vector3.zero;
        temp.angularVelocity = Vector3.zero;
    }
}
