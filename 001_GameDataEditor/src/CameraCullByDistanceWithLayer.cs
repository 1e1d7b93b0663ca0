/*
 * An empty component with no fields and no behaviour, so attaching it changes nothing.
 */
using UnityEngine;

public class CameraCullByDistanceWithLayer : MonoBehaviour
{
}
