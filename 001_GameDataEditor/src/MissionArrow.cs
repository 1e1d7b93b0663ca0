/*
 * An empty component with no fields and no behaviour, so adding it changes nothing.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour
{
}
