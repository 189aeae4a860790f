/// <summary>
/// Declares discharge and recharge operations, each taking a float time value.
/// </summary>
public interface IRechargable
{
    void Discharge(float dischargeTime);
    void Recharge(float rechargeTime);
}
