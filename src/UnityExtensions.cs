using UnityEngine;

/// <summary>
/// Helpers the scripts share.
/// </summary>
public static class UnityExtensions
{
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Gives a root without a collider a box collider around its children's colliders and
    /// meshes, in its own space.
    /// </summary>
    public static void AddBoxColliderWhenRootColliderNone(this Transform t)
    {
        if (t.GetComponent<Collider>() != null)
        {
            return;
        }
        Bounds local = new Bounds();
        Matrix4x4 toLocal = t.worldToLocalMatrix;
        foreach (BoxCollider box in t.GetComponentsInChildren<BoxCollider>())
        {
            Bounds b = box.bounds;
            local = MathHelper.MergeBounds(local, new Bounds(toLocal.MultiplyPoint3x4(b.center), toLocal.MultiplyVector(b.size)));
        }
        foreach (MeshFilter filter in t.GetComponentsInChildren<MeshFilter>())
        {
            if (filter.sharedMesh == null)
            {
                continue;
            }
            Bounds m = filter.sharedMesh.bounds;
            Matrix4x4 meshToLocal = toLocal * filter.transform.localToWorldMatrix;
            local = MathHelper.MergeBounds(local, new Bounds(meshToLocal.MultiplyPoint3x4(m.center), meshToLocal.MultiplyVector(m.size)));
        }
        BoxCollider collider = t.gameObject.AddComponent<BoxCollider>();
        if (local.size != Vector3.zero)
        {
            collider.center = local.center;
            collider.size = new Vector3(Mathf.Abs(local.size.x), Mathf.Abs(local.size.y), Mathf.Abs(local.size.z));
        }
    }

    /// <summary>
    /// Turns the object about the vertical axis to face the main camera.
    /// </summary>
    public static void LookAtMainCamera(this GameObject go)
    {
        Vector3 toCamera = Camera.main.transform.position - go.transform.position;
        toCamera.y = 0;
        if (toCamera.sqrMagnitude > 0)
        {
            go.transform.rotation = Quaternion.LookRotation(toCamera, Vector3.up);
        }
    }

    /// <summary>
    /// The top of the hierarchy a hit part belongs to.
    /// </summary>
    public static GameObject FindRootByChild(this GameObject go)
    {
        return go.transform.root.gameObject;
    }

    /// <summary>
    /// go.Destroy() destroys the object at the end of the frame, as Object.Destroy does.
    /// </summary>
    public static void Destroy(this GameObject go)
    {
        Object.Destroy(go);
    }

    /// <summary>
    /// The numbers joined by commas, e.g. "1,0,1", for logging and messages.
    /// </summary>
    public static string GetStringsFromArray(int[] array)
    {
        return string.Join(",", array);
    }
}
