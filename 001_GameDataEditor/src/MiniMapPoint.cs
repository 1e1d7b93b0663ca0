/*
 * Registers this object with the MiniMap singleton while enabled and removes it when disabled,
 * holding the sprite, colour, size and visibility settings for its marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPoint : MonoBehaviour
{
    public Sprite pointSptite;
    public Image inMiniMapUI;

    public MiniPointType type = MiniPointType.Other;
    
    [Space]
    public Color uiColor = Color.white;
    public bool alwaysShow = true;
    public float width = 32;
    public float height = 32;

    public enum MiniPointType
    {
        Player,
        Other
    }

    void Start()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
            Debug.Log("add point ");
        }
    }

    void OnEnable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }

    /// <summary>
    /// Pairs with OnEnable so a disabled object leaves the map; nothing happens without a MiniMap
    /// instance.
    /// </summary>
    void OnDisable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.RemovePoint(this);
        }
    }
}
