// Stand-in for the Google Analytics V4 plugin: no instance unless something sets one.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;
}
