using UnityEngine;

// Base of the components that SDKManager calls back after a purchase or a reward ad.
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }

    public virtual void OnRewardAdCompleted() { }
}
