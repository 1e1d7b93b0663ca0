using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public string ThrottleAxisName = "Vertical";
    public Rigidbody rigibody;
    // Off while nobody rides the vehicle.
    public bool isCanUse;
}
