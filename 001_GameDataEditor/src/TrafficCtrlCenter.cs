using UnityEngine;

public class TrafficCtrlCenter : MonoBehaviour
{
    // The vehicle the player drives now.
    public Transform playerTarget;
}
