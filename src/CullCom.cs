/*
 * Works out which vertices of a mesh can be seen from a camera. Init supplies the camera, the
 * tested object and an optional pose array. UpdateVisiblePoints places the object from the pose,
 * builds a deduplicated vertex index list sorted by distance on the first call only, and logs a 0
 * or 1 flag for each index. A vertex counts as visible when it projects inside the viewport in
 * front of the camera and the first raycast hit toward it lies within 0.5 units of it, or nothing
 * is hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CullCom : MonoBehaviour
{
    float[] cameraMatrix;
    Camera cullCamera;
    GameObject objForTest;
    Vector3[] vertices;
    public void Init(Camera _cullCamera, GameObject _objForTest, float[] _cameraMatrix)
    {
        cullCamera = _cullCamera;
        objForTest = _objForTest;
        cameraMatrix = _cameraMatrix;
    }
    /// <summary>
    /// Length of the occlusion ray, and the largest allowed gap between the hit point and the
    /// vertex.
    /// </summary>
    float maxRaycastDist = 5000f;
    float maxPointDist = 0.5f;
    public void UpdateVisiblePoints()
    {
        InitCameraPose();
        GetVerticesPoints();
        Debug.Log("Unity Call " + UnityExtensions.GetStringsFromArray(GetVisibleVertices()));
    }
    List<Vector3> lstVect = new List<Vector3>();
    List<int> lstVertIndex = new List<int>();
    bool isInitVertices;

    /// <summary>
    /// Runs its setup once, guarded by isInitVertices, so the distance order reflects the camera
    /// pose at the first call.
    /// </summary>
    public void GetVerticesPoints()
    {
        if (isInitVertices == false)
        {
            var mesh = objForTest.gameObject.GetComponentInChildren<MeshFilter>();
            var me = mesh.sharedMesh;
            vertices = me.vertices;
            lstVect.AddRange(vertices);
            // Walking backward, IndexOf finds the earliest equal vertex, so later duplicates are
            // removed. Entries before i are untouched, so i is still the index into vertices; for
            // A, B, A the kept indices are 1 and 0.
            for (int i = lstVect.Count - 1; i >= 0; i--)
            {
                if (lstVect.IndexOf(lstVect[i]) != i)
                {
                    lstVect.RemoveAt(i);
                }
                else
                {
                    lstVertIndex.Add(i);
                }
            }
            // Sorts the kept indices from nearest to farthest world position relative to the
            // camera.
            lstVertIndex.Sort((a, b) =>
            {
                float vectDist = 
                    Vector3.Distance(cullCamera.transform.position, objForTest.gameObject.transform.TransformPoint(vertices[a])) -
                    Vector3.Distance(cullCamera.transform.position, objForTest.gameObject.transform.TransformPoint(vertices[b]));
                if (vectDist > 0)
                    return 1;
                else if (vectDist == 0)
                    return 0;
                else
                    return -1;
            });
            isInitVertices = true;

            // Creates one inactive cube per kept vertex at its world position; nothing else here
            // refers to them.
            lstVertIndex.ForEach(p =>
            {
                var g = GameObject.CreatePrimitive(PrimitiveType.Cube);
                g.name = "cube " + p.ToString();
                g.transform.position = objForTest.gameObject.transform.TransformPoint(vertices[p]);
                g.SetActive(false);
            });
        }
    }

    public void InitCameraPose()
    {
        if (cameraMatrix == null)
        {
            return;
        }
        objForTest.transform.localPosition = ARUtil.GetCameraPosFromArray(cameraMatrix);
        objForTest.transform.localRotation = ARUtil.GetCameraRotFromArray(cameraMatrix);
    }

    public bool bRenderObjectVisible(Vector3 vertVect)
    {
        var v = objForTest.gameObject.transform.TransformPoint(vertVect);
        Vector3 p = cullCamera.WorldToViewportPoint(v);
        // Outside the 0 to 1 viewport range, or with z at or below 0 (behind the camera), the
        // vertex is hidden.
        if (p.x < 0f || p.x > 1f || p.y < 0f || p.y > 1f || p.z <= 0f)
        {
            return false;
        }
        Ray ray = new Ray(cullCamera.transform.position, v - cullCamera.transform.position);
        RaycastHit raycastHit;
        // A first hit more than maxPointDist from the vertex means other geometry blocks it; no
        // hit within maxRaycastDist counts as visible.
        if (Physics.Raycast(ray, out raycastHit, maxRaycastDist))
        {
            float fPointDistance = Vector3.Distance(v, raycastHit.point);
            if (fPointDistance > maxPointDist)
            {
                return false;
            }
        }
        return true;
    }

    public int[] GetVisibleVertices()
    {
        List<int> vertVisibleList = new List<int>();

        // Flag k belongs to vertex lstVertIndex[k], and the result is empty until
        // GetVerticesPoints has run.
        for (int k = 0; k < lstVertIndex.Count; k++)
        {
            int visibleFlag = 0;
            if (bRenderObjectVisible(vertices[lstVertIndex[k]]))
            {
                visibleFlag = 1;
            }
            vertVisibleList.Add(visibleFlag);
        }

        return vertVisibleList.ToArray();
    }
}
