/*
 * Per-model settings; modelSize scales the attached BoxCollider's size by modelsizeScale on every
 * read.
 */
using UnityEngine;

public class ModelInfoConfig : MonoBehaviour {
    public TargetPlane plane;
    public TargetPlane curPlane;
    public int m_iLayer;
    public float modelsizeScale = 100;

    public bool IsCanAdditive = true;

    public Vector3 modelSize {
        get {
            BoxCollider collider = GetComponent<BoxCollider>();
            return collider.size * modelsizeScale;
        }
    }
}
