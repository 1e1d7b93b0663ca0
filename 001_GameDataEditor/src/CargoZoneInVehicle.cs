using UnityEngine;
using System.Collections.Generic;

public class CargoZoneInVehicle : MonoBehaviour
{
    // The cargo zones of the trucks now enabled.
    public static List<CargoZoneInVehicle> truckCargoZoneList = new List<CargoZoneInVehicle>();

    void OnEnable()
    {
        truckCargoZoneList.Add(this);
    }

    void OnDisable()
    {
        truckCargoZoneList.Remove(this);
    }
}
