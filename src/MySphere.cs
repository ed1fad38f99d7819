using UnityEngine;

/// <summary>
/// A bounding sphere: its center in world space and its radius.
/// </summary>
public class MySphere
{
    public Vector3 center;
    public float radius;

    public MySphere(Vector3 center, float radius)
    {
        this.center = center;
        this.radius = radius;
    }
}
