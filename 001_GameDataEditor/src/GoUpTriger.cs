/*
 * Lets the V and C keys switch riding of the linked car. Each key starts a fade that names DoRide
 * or DoUnRide and plays a sound; those methods set the car's VehicleController.isCanUse and post
 * RideCar or UnRideCar with this trigger under RideCar. havePeople tracks colliders entering and
 * leaving.
 */
using System.Collections;
using UnityEngine;

public class GoUpTriger : MonoBehaviour
{
    public GameObject car;
    public bool havePeople;
    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, this.gameObject, "DoRide", 0);
            MasterAudio.PlaySound("Ride");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, this.gameObject, "DoUnRide", 0);
            MasterAudio.PlaySound("Ride");
        }
    }
    void DoUnRide()
    {
        Hashtable temht = new Hashtable();
        temht.Add("RideCar", this);
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", temht);
    }
    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable temht = new Hashtable();
        temht.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", temht);
    }
    void OnTriggerEnter(Collider other)
    {
        // Any collider sets it, and any exit clears it, even if another collider is still inside.
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
