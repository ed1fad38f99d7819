using UnityEngine;

/// <summary>
/// One face of the Room's box: its plane, its extent in the two axes it spans (rect), and its
/// coordinate on the third axis (dis).
/// </summary>
public class RoomPlane
{
    public TargetPlane planeType;
    public Plane plane;
    public Rect rect;
    public float dis;
}
