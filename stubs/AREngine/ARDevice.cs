// The host's side of the AR device stand-in (libAREngine.so, librecorderNative.so): what the
// camera sees, pushed into the device, which hands it to the app's callbacks. Written for this
// project; not the SDK's code.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine.StandIn
{
    public static class ARDevice
    {
        [DllImport("AREngine")] static extern void arHostPushFrame(int state, int reason, int sceneType, int width, int height, float fovX, float fovY,
            float aperture, float exposure, float iso, float[] position, float[] rotation);
        [DllImport("AREngine")] static extern void arHostPushAnchor(int kind, string identifier, float[] matrix, float[] center, float[] extent);
        [DllImport("AREngine")] static extern void arHostPushFace(string json);
        [DllImport("AREngine")] static extern void arHostSetHit(float x, float y, float z, int isValid, string identifier);
        [DllImport("AREngine")] static extern void arHostSetCameraAccess(int access);
        [DllImport("AREngine")] static extern int arHostIsRunning();
        [DllImport("AREngine")] static extern int arHostRenderEvents();
        [DllImport("AREngine")] static extern void arHostReset();
        [DllImport("recorderNative")] static extern int recHostFrames();

        /// <summary>
        /// One tracking frame: the state, the video's size, field of view and exposure, and the camera's
        /// pose in the tracker's right-handed frame.
        /// </summary>
        public static void PushFrame(int state, Vector3 position, Quaternion rotation, int reason = 0, int sceneType = 0,
            int width = 640, int height = 480, float fovX = 60, float fovY = 45, float aperture = 0, float exposure = 0, float iso = 0) =>
            arHostPushFrame(state, reason, sceneType, width, height, fovX, fovY, aperture, exposure, iso,
                new[] { position.x, position.y, position.z }, new[] { rotation.x, rotation.y, rotation.z, rotation.w });

        public enum AnchorEvent { Added = 0, Updated = 1, Removed = 2 }

        public static void PushAnchor(AnchorEvent kind, string identifier, Matrix4x4 transform, Vector3 center, Vector3 extent)
        {
            var m = new float[16];
            for (int i = 0; i < 16; i++) m[i] = transform[i];
            arHostPushAnchor((int)kind, identifier, m, new[] { center.x, center.y, center.z }, new[] { extent.x, extent.y, extent.z });
        }

        public static void PushFace(string json) => arHostPushFace(json);
        public static void SetHit(Vector3 position, bool valid, string identifier = null) =>
            arHostSetHit(position.x, position.y, position.z, valid ? 1 : 0, identifier);
        /// <summary>0 grants the camera (the default); any other value denies it.</summary>
        public static void SetCameraAccess(int access) => arHostSetCameraAccess(access);
        public static bool Running => arHostIsRunning() != 0;
        public static int RenderEvents => arHostRenderEvents();
        public static int RecordedFrames => recHostFrames();
        public static void Reset() => arHostReset();
    }
}
