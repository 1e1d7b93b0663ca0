using UnityEngine;

/// <summary>
/// A point in the level that hands the player another vehicle (or its crane).
/// </summary>
public class ChangeVehicleNode : MonoBehaviour
{
    public VehicleType vehicle;
    public bool isCrane;

    public void MissionStart()
    {
        CarParkGameRule.Instance.ChangeVehicle(vehicle, isCrane, 0);
    }
}
