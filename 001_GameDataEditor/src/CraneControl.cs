/*
 * A component holding one public flag, canControl, and no behaviour of its own.
 */
using UnityEngine;

public class CraneControl : MonoBehaviour
{
    public bool canControl;
}
