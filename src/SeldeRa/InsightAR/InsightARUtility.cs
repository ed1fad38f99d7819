using UnityEngine;

namespace SeldeRa.InsightAR
{
    /// <summary>
    /// Shows the planes the device detects: one object per anchor, made from the plane prefab,
    /// placed by the anchor's transform and sized by its extent.
    /// </summary>
    public static class InsightARUtility
    {
        private static GameObject planePrefab;

        public static void InitializePlanePrefab(GameObject go)
        {
            planePrefab = go;
        }

        public static GameObject CreatePlaneInScene(InsightARPlaneAnchor arPlaneAnchor)
        {
            GameObject plane = planePrefab != null ? Object.Instantiate(planePrefab) : new GameObject();
            plane.name = arPlaneAnchor.identifier;
            UpdatePlaneWithAnchorTransform(plane, arPlaneAnchor);
            return plane;
        }

        /// <summary>
        /// The anchor's transform is in the tracker's frame and is mirrored into Unity's; the
        /// plane sits at the anchor's centre and spans its extent in x and z.
        /// </summary>
        public static void UpdatePlaneWithAnchorTransform(GameObject plane, InsightARPlaneAnchor arPlaneAnchor)
        {
            plane.transform.position = InsightARMatrixUtility.GetPosition(arPlaneAnchor.transform);
            plane.transform.rotation = InsightARMatrixUtility.GetRotation(arPlaneAnchor.transform);
            Vector3 center = arPlaneAnchor.center;
            plane.transform.position += plane.transform.rotation * new Vector3(center.x, center.y, -center.z);
            plane.transform.localScale = new Vector3(arPlaneAnchor.extent.x, 1f, arPlaneAnchor.extent.z);
        }
    }

    public static class InsightARUtilityStatic
    {
        public static CameraParas GetCameraParasFromTrackResult(InsightARCameraParam param)
        {
            CameraParas paras = new CameraParas();
            if (param.fov != null && param.fov.Length > 1)
            {
                paras.fovX = param.fov[0];
                paras.fovY = param.fov[1];
            }
            return paras;
        }

        /// <summary>
        /// The pose in Unity's frame as position x, y, z then rotation x, y, z, w: z is mirrored,
        /// as InsightARMatrixUtility does for matrices.
        /// </summary>
        public static float[] GetCameraMatrixFromTrackResult(InsightARCameraPose camera)
        {
            return new float[]
            {
                camera.position.x, camera.position.y, -camera.position.z,
                camera.rotation.x, camera.rotation.y, -camera.rotation.z, -camera.rotation.w
            };
        }

        /// <summary>
        /// The state the scene UI understands: 0 not tracking yet, 1 tracking, 2 tracking limited,
        /// 3 lost, -1 failed.
        /// </summary>
        public static int SlamStateToSlam3DState(InsightARState state)
        {
            switch (state)
            {
                case InsightARState.InsightARState_Tracking:
                    return 1;
                case InsightARState.InsightARState_Track_Limited:
                    return 2;
                case InsightARState.InsightARState_Track_Lost:
                    return 3;
                case InsightARState.InsightARState_Init_Fail:
                case InsightARState.InsightARState_Track_Fail:
                    return -1;
                default:
                    return 0;
            }
        }
    }
}
