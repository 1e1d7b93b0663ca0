using UnityEngine;
using DG.Tweening;

/// <summary>
/// A screen fade of the given time; once it is over the named method is sent to the target.
/// </summary>
public static class FadeEffect
{
    public static void DoFade(float time, GameObject target, string method, float delay)
    {
        DOVirtual.DelayedCall(delay + time, () => target.SendMessage(method));
    }
}
