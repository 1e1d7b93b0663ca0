/*
 * A component that only holds an IsAnimate flag, true by default.
 */
using UnityEngine;

public class WatchAdGetRewardButtonEffect : MonoBehaviour
{
    public bool IsAnimate = true;
}
