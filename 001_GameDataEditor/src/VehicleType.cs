using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A vehicle the player can take over (a car, or a crane truck with its crane); every live one is
/// registered so the game rule can find and switch between them.
/// </summary>
public class VehicleType : MonoBehaviour
{
    public static List<VehicleType> vehicles = new List<VehicleType>();

    // The id the game passes around to name this vehicle: the component itself.
    public VehicleType vehicleTypeId;
    public bool canControl;
    public CraneControl targetCrane;
    // The driven body; it carries the Rigidbody.
    public GameObject targetVehicle;

    void Awake()
    {
        vehicleTypeId = this;
        vehicles.Add(this);
    }

    void OnDestroy()
    {
        vehicles.Remove(this);
    }

    public static VehicleType GetVehicle(VehicleType vehicle, bool activeOnly)
    {
        foreach (VehicleType v in vehicles)
        {
            if (v.vehicleTypeId == vehicle && (!activeOnly || v.gameObject.activeInHierarchy))
                return v;
        }
        return null;
    }

    public static void ClosedAllVehicle()
    {
        foreach (VehicleType v in vehicles)
            v.ToggleVehicleType(false, false);
    }

    public Transform CameraTarget(bool isCrane)
    {
        return isCrane && targetCrane != null ? targetCrane.transform : targetVehicle.transform;
    }

    public void ToggleVehicleControl(bool on)
    {
        canControl = on;
    }

    public void ToggleVehicleType(bool vehicleControl, bool craneControl)
    {
        ToggleVehicleControl(vehicleControl);
        if (targetCrane != null)
            targetCrane.canControl = craneControl;
    }
}
