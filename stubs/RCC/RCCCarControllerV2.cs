// Stand-in for Realistic Car Controller's RCCCarControllerV2: a plain component type.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}
