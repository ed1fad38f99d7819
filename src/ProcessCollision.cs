using UnityEngine;

/// <summary>
/// Keeps a model's world-space bound (all its box colliders merged) and the sphere around it, for
/// the room's containment and placement tests. UpdateSphereAndBound refreshes both after a move.
/// </summary>
public class ProcessCollision : MonoBehaviour
{
    private Bounds _bound;
    private MySphere _sphere = new MySphere(Vector3.zero, 0);

    public Bounds Bound
    {
        get { return _bound; }
    }

    public MySphere Sphere
    {
        get { return _sphere; }
    }

    void Awake()
    {
        UpdateSphereAndBound();
    }

    public void UpdateSphereAndBound()
    {
        Bounds bound = new Bounds(transform.position, Vector3.zero);
        foreach (BoxCollider box in GetComponentsInChildren<BoxCollider>())
        {
            bound = MathHelper.MergeBounds(bound, box.bounds);
        }
        _bound = bound;
        _sphere = new MySphere(bound.center, bound.extents.magnitude);
    }
}
