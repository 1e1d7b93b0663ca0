using UnityEngine;

// Lets the player turn the show car by touch while canRota is set (no touch input here).
public class CarTouchRota : MonoBehaviour
{
    public bool canRota;
}
