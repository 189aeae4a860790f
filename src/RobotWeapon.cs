/*
 * Stores a weapon ID and broadcasts it through EventManager whenever the component is enabled or a
 * positive ID is assigned; zero or negative values are ignored.
 */
using UnityEngine;

public class RobotWeapon : MonoBehaviour
{
    [SerializeField] private int weaponID;
    public int WeaponID
    {
        get { return weaponID; }
        set {
            if(value > 0)
            {
                weaponID = value;
                EventManager.RaiseEventWeaponIDAssigned(weaponID);
            }
        }
    }

    private void OnEnable()
    {
        EventManager.RaiseEventWeaponIDAssigned(weaponID);
    }
}
