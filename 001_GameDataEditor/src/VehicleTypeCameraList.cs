using UnityEngine;

/// <summary>
/// Camera view names by index, one list for driving and one for the crane; the three-argument
/// GetCameraName picks the list for a vehicle, the one-argument form reads the picked list.
/// </summary>
public class VehicleTypeCameraList : MonoBehaviour
{
    public string[] vehicleCameras = { "Camera0", "Camera1" };
    public string[] craneCameras = { "CraneCamera0", "CraneCamera1" };
    public bool isCrane;

    public string GetCameraName(int i)
    {
        return (isCrane ? craneCameras : vehicleCameras)[i];
    }

    public string GetCameraName(int i, VehicleType vehicle, bool isCrane)
    {
        this.isCrane = isCrane && vehicle.targetCrane != null;
        return GetCameraName(i);
    }

    // The crane looks far over the city, so distance culling is only on while driving.
    public void CheckCameraCullConf(CameraCullByDistanceWithLayer cull)
    {
        if (cull != null)
            cull.enabled = !isCrane;
    }
}
