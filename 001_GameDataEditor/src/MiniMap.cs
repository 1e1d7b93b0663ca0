/*
 * Holds the last instance to awake in single, plus the list of map points. AddPoint skips a point
 * already listed, and RemovePoint of an unlisted point does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMap : MonoBehaviour
{
    public static MiniMap single;
    // The points shown on the map, each once.
    public List<MiniMapPoint> points = new List<MiniMapPoint>();

    void Awake()
    {
        single = this;
    }

    public void AddPoint(MiniMapPoint point)
    {
        if (!points.Contains(point))
            points.Add(point);
    }

    public void RemovePoint(MiniMapPoint point)
    {
        points.Remove(point);
    }
}
