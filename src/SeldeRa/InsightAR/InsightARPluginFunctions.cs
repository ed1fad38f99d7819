/*
 * Bridges the native AR engine and Unity. InitAR hands native code a fixed set of static
 * callbacks; those convert native anchor data into Unity types and re-raise everything as static
 * C# events, which scene code such as InsightARPlaneManager subscribes to. The remaining wrappers
 * forward session control, camera textures, hit tests and permission queries to
 * InsightARNativePluginStatic, sometimes remapping the result. For recording, each AddFrame
 * renders the scene cameras, reads the pixels back, blends an optional logo and passes the pinned
 * bytes with a timestamp to the native recorder.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using AOT;

namespace SeldeRa.InsightAR
{
    public static class InsightARPluginFunctions
    {
        #region 命名空间 为  InsightARPluginFunctions 的 的  所有的 delegete 申明

        /// <summary>
        /// Delegates whose names start with internal_ receive raw InsightARAnchorData from native
        /// code; the matching public ones carry the converted InsightARPlaneAnchor.
        /// </summary>
        public delegate void InsightARFrameUpdate(InsightARResult result, System.IntPtr pHandler);
        public delegate void internal_ARAnchorAdded(InsightARAnchorData anchorData, System.IntPtr pHandler);
        public delegate void InsightARAnchorAdded(InsightARPlaneAnchor anchorData, System.IntPtr pHandler);
        public delegate void internal_ARAnchorUpdated(InsightARAnchorData anchorData, System.IntPtr pHandler);
        public delegate void InsightARAnchorUpdated(InsightARPlaneAnchor anchorData, System.IntPtr pHandler);
        public delegate void internal_ARAnchorRemoved(InsightARAnchorData anchorData, System.IntPtr pHandler);
        public delegate void InsightARAnchorRemoved(InsightARPlaneAnchor anchorData, System.IntPtr pHandler);
        public delegate void InsightARFaceUpdate(string faceResult, System.IntPtr pHandler);

        public delegate void InsightARCaptureRecordCallback(InsightARCaptureRecordResult result);

        public delegate void InsightARCaptureRecordNativeCallback(InsightARCaptureRecordResult result, System.IntPtr pHandler);


        public delegate void InsightARTakePictureCallback(int result, System.IntPtr pHandler);


        /// <summary>
        /// Scene code subscribes to these; each is raised only from the matching static callback
        /// below and only when it has subscribers.
        /// </summary>
        public static event InsightARFrameUpdate InsightARFrameUpdatedEvent;
        public static event InsightARAnchorAdded InsightARAnchorAddedEvent;
        public static event InsightARAnchorUpdated InsightARAnchorUpdatedEvent;
        public static event InsightARAnchorRemoved InsightARAnchorRemovedEvent;

        public static event InsightARFaceUpdate InsightARFaceUpdatedEvent;

        public static event InsightARCaptureRecordCallback InsightARCaptureRecordEvent;

        public static event InsightARCaptureRecordNativeCallback InsightARCaptureRecordNativeEvent;

        public static event InsightARTakePictureCallback InsightARTakePictureEvent;


        /// <summary>
        /// MonoPInvokeCallback lets ahead-of-time builds such as IL2CPP expose this static method
        /// to native code as a function pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(InsightARFrameUpdate))]
        static void FrameUpdate(InsightARResult insightResult, System.IntPtr pHandler)
        {
            if (InsightARFrameUpdatedEvent != null)
                InsightARFrameUpdatedEvent(insightResult, pHandler);
        }


        [MonoPInvokeCallback(typeof(internal_ARAnchorAdded))]
        static void AnchorAdded(InsightARAnchorData anchor, System.IntPtr pHandler)
        {
            // The anchor is converted only when someone listens, and every subscriber receives the
            // same converted instance.
            if (InsightARAnchorAddedEvent != null)
            {
                InsightARPlaneAnchor anchorData = GetPlaneAnchorFromAnchorData(anchor);
                InsightARAnchorAddedEvent(anchorData, pHandler);
            }
        }

        [MonoPInvokeCallback(typeof(internal_ARAnchorUpdated))]
        static void AnchorUpdated(InsightARAnchorData anchor, System.IntPtr pHandler)
        {
            if (InsightARAnchorUpdatedEvent != null)
            {
                InsightARPlaneAnchor anchorData = GetPlaneAnchorFromAnchorData(anchor);
                InsightARAnchorUpdatedEvent(anchorData, pHandler);
            }
        }

        [MonoPInvokeCallback(typeof(internal_ARAnchorRemoved))]
        static void AnchorRemoved(InsightARAnchorData anchor, System.IntPtr pHandler)
        {

            if (InsightARAnchorRemovedEvent != null)
            {
                InsightARPlaneAnchor anchorData = GetPlaneAnchorFromAnchorData(anchor);
                InsightARAnchorRemovedEvent(anchorData, pHandler);
            }
        }

        [MonoPInvokeCallback(typeof(InsightARFaceUpdate))]
        static void FaceUpdated(string faceResult, System.IntPtr pHandler)
        {
            if (InsightARFaceUpdatedEvent != null)
                InsightARFaceUpdatedEvent(faceResult, pHandler);
        }

        [MonoPInvokeCallback(typeof(InsightARCaptureRecordCallback))]
        static void RecordUpdated(InsightARCaptureRecordResult result)
        {
            if (InsightARCaptureRecordEvent != null)
                InsightARCaptureRecordEvent(result);
        }

        [MonoPInvokeCallback(typeof(InsightARCaptureRecordNativeCallback))]
        static void RecordNativeUpdated(InsightARCaptureRecordResult result, System.IntPtr pHandler)
        {
            if (InsightARCaptureRecordNativeEvent != null)
                InsightARCaptureRecordNativeEvent(result, pHandler);
        }

        [MonoPInvokeCallback(typeof(InsightARTakePictureCallback))]
        static void TakePictureCallback(int result, System.IntPtr pHandler)
        {
            if (InsightARTakePictureEvent != null)
                InsightARTakePictureEvent(result, pHandler);
        }


        /// <summary>
        /// Builds a plane anchor from native data: the identifier string is read from the native
        /// pointer and the four transform columns are copied unchanged into a Unity matrix, without
        /// the z mirroring of InsightARMatrixUtility. Alignment and isValid are not set here, so
        /// they keep their defaults.
        /// </summary>
        static InsightARPlaneAnchor GetPlaneAnchorFromAnchorData(InsightARAnchorData anchor)
        {

            var anchorData = new InsightARPlaneAnchor();
            anchorData.identifier = Marshal.PtrToStringAuto(anchor.identifier);
            var rotateMatrix = new Matrix4x4();
            rotateMatrix.SetColumn(0, new Vector4(anchor.transform.column0.x, anchor.transform.column0.y, anchor.transform.column0.z, anchor.transform.column0.w));
            rotateMatrix.SetColumn(1, new Vector4(anchor.transform.column1.x, anchor.transform.column1.y, anchor.transform.column1.z, anchor.transform.column1.w));
            rotateMatrix.SetColumn(2, new Vector4(anchor.transform.column2.x, anchor.transform.column2.y, anchor.transform.column2.z, anchor.transform.column2.w));
            rotateMatrix.SetColumn(3, new Vector4(anchor.transform.column3.x, anchor.transform.column3.y, anchor.transform.column3.z, anchor.transform.column3.w));

            anchorData.transform = rotateMatrix;
            anchorData.center = new Vector3(anchor.center.x, anchor.center.y, anchor.center.z);
            anchorData.extent = new Vector3(anchor.extent.x, anchor.extent.y, anchor.extent.z);
            return anchorData;
        }

        /// <summary>
        /// Only the position is taken from the transform, from the x, y and z of its translation
        /// column; the identifier is read only when its pointer is non-zero, and isValid is copied
        /// as is, with callers treating 1 as a hit.
        /// </summary>
        static InsightARUserHitAnchor GetUserHitAnchorFromAnchorData(InsightARAnchorData anchor)
        {
            InsightARUserHitAnchor anchorData = new InsightARUserHitAnchor();
            if (anchor.identifier != System.IntPtr.Zero)
            {
                anchorData.identifier = Marshal.PtrToStringAuto(anchor.identifier);
            }
            anchorData.position = new Vector3(anchor.transform.column3.x, anchor.transform.column3.y, anchor.transform.column3.z);
            anchorData.isValid = anchor.isValid;
            return anchorData;
        }

        #endregion


        #region  for ar  
        public static void RegisterAppKey(string key, string secret)
        {
            InsightARNativePluginStatic.iarRegisterAppKey(key, secret);
        }


        public static bool IsARKit()
        {
            return InsightARNativePluginStatic.iarIsARKIT();
        }
        public static void InitAR(string algPath)
        {
            // Hands native code the delegates held in the static readonly fields below, not new
            // ones, together with a zero handler pointer.
            InsightARNativePluginStatic.iarInit(algPath,
                s_frameUpdate, s_anchorAdded,
                s_anchorUpdated, s_anchorRemoved,
                s_faceUpdated, System.IntPtr.Zero);
        }

        // The device keeps these callbacks, so they are held here for as long as it may call them.
        static readonly InsightARFrameUpdate s_frameUpdate = FrameUpdate;
        static readonly internal_ARAnchorAdded s_anchorAdded = AnchorAdded;
        static readonly internal_ARAnchorUpdated s_anchorUpdated = AnchorUpdated;
        static readonly internal_ARAnchorRemoved s_anchorRemoved = AnchorRemoved;
        static readonly InsightARFaceUpdate s_faceUpdated = FaceUpdated;
        /// <summary>
        /// Used by InitRecording for recorder results.
        /// </summary>
        static readonly InsightARCaptureRecordCallback s_recordUpdated = RecordUpdated;

        public static void StopAR()
        {
            InsightARNativePluginStatic.iarStop();
        }

        public static void ResetAR(string path)
        {
            InsightARNativePluginStatic.iarReset(path);
        }

        public static InsightARTextureHandles GetARVideoTextureHandles()
        {
            return InsightARNativePluginStatic.iarGetVideoTextureHandles();
        }

        public static System.IntPtr UpdateVideoTexture()
        {
            return InsightARNativePluginStatic.iarUpdateCameraTexture();
        }

        public static InsightARLightEstimateResult GetLightEstimateResult()
        {
            return InsightARNativePluginStatic.iarGetLightEstimate();
        }


        public static void SetTorchMode(AR_CAMERA_TORCH torchStatus)
        {

        }

        public static void SwitchCameras()
        {
            InsightARNativePluginStatic.iarSwitchCameras();
        }

        /// <summary>
        /// Converts the native result with GetUserHitAnchorFromAnchorData, so only identifier,
        /// position and isValid reach the caller.
        /// </summary>
        public static InsightARUserHitAnchor iarGetLastHitTestResult(InsightARPoint point)
        {
            var anchor = InsightARNativePluginStatic.iarGetLastHitTestResult(point);
            return GetUserHitAnchorFromAnchorData(anchor);
        }

        /// <summary>
        /// With the default point (0.5, 0.5), a valid hit returns its position; otherwise the value
        /// comes from Helper.GetNearestPoint(1f), and the caller cannot tell the two cases apart
        /// from the returned Vector3.
        /// </summary>
        public static Vector3 GetLastHitPoint(float x = 0.5f, float y = 0.5f)
        {
            var anchor = iarGetLastHitTestResult(new InsightARPoint() { x = x, y = y });
            Debug.Log("Unity Call Get Hit Point valid == " + anchor.isValid + " position == " + anchor.position);
            if (anchor.isValid == 1)
            {
                return anchor.position;
            }
            else
            {
                return Helper.GetNearestPoint(1f);
            }
        }

        /// <summary>
        /// Unlike the overload above, the fallback comes from Helper.GetLastHitPoint(1f), and the
        /// return value tells whether vect holds a real hit.
        /// </summary>
        public static bool GetLastHitPoint(ref Vector3 vect, float x, float y)
        {
            var anchor = iarGetLastHitTestResult(new InsightARPoint() { x = x, y = y });
            if (anchor.isValid == 1)
            {
                vect = anchor.position;
                return true;
            }
            else
            {
                vect = Helper.GetLastHitPoint(1f);
                return false;
            }
        }

        public static bool GetLastHitPoint(ref Vector3 vect, int sceneType, float x, float y)
        {
            var anchor = iarGetLastHitTestResult(new InsightARPoint() { x = x, y = y });
            if (anchor.isValid == 1)
            {
                // For scene types 11 and 12 a valid hit still returns true but vect comes from
                // Helper.GetLastHitPoint(1f) instead of the hit position; an invalid hit gives
                // Vector3.zero and false.
                if (sceneType == 11 || sceneType == 12)
                {
                    vect = Helper.GetLastHitPoint(1f);
                }
                else
                    vect = anchor.position;

                return true;
            }
            else
            {
                vect = Vector3.zero;
                return false;
            }
        }


        public static InsightARCameraParam GetARCameraParam()
        {
            return InsightARNativePluginStatic.iarGetCameraParam();
        }

        public static void RequestCamera()
        {
        }

        public static void RequestAlbum()
        {
        }

        public static void RequestAudio()
        {
        }

        #endregion


        #region
        public static int GetCameraAccess()
        {
            // Remaps the native result: 0 becomes 3 and any other value becomes 1, so a native 2
            // returns 1.
            return (InsightARNativePluginStatic.getCameraAccessAndroid() == 0) ? 3 : 1;
        }

        public static int GetAlbumAccess()
        {
            // Returns the fixed 0 that InsightARNativePluginStatic.getAlbumAccessAndroid gives;
            // GetAudioAccess likewise returns the fixed 3 from its counterpart.
            return InsightARNativePluginStatic.getAlbumAccessAndroid();
        }

        public static int GetAudioAccess()
        {
            return InsightARNativePluginStatic.getAudioAccessAndroid();
        }

        public static void ScreenShotToAlbum(string filePath)
        {
            Callback.screenshotWriteToAlbum(filePath);
        }

        #endregion

        #region for video record 
        public static void InitRecording(string path, int width, int height)
        {
            // Passes the static s_recordUpdated delegate, so recorder results arrive through
            // InsightARCaptureRecordEvent.
            InsightARNativePluginStatic.iarInitRecord(path, width, height, s_recordUpdated);
        }

        public static void StartRecording()
        {
            InsightARNativePluginStatic.iarStartRecording();
        }

        public static void StopRecording()
        {
            InsightARNativePluginStatic.iarStopRecording();
        }

        /// <summary>
        /// Renders the cameras into src, copies it into tex, overlays the logo and sends the raw
        /// bytes of tex to the native recorder with the given timestamp. The size of tex sets how
        /// much of src, from its bottom-left corner, is captured.
        /// </summary>
        public static void AddFrame(RenderTexture src, Texture2D tex, Texture2D logotxt, int leftmargin, int bottommargin, TextureFormat fmt, double timestamp)
        {
            // ReadPixels below reads from the active render texture, so src stays active through
            // the camera passes.
            RenderTexture.active = src;

            //main camera
            //should be render all all cameras
            for (int i = 0; i < Camera.allCamerasCount; ++i)
            {
                var cam = Camera.allCameras[i];
                // Cameras with a ShadowTextureRenderer are skipped. MainCamera-tagged cameras draw
                // into src; every other camera renders to its own target, and its targetTexture is
                // then set to null.
                if (cam != null && cam.gameObject.GetComponent<DynamicShadowProjector.ShadowTextureRenderer>() == null)
                {
                    if (cam.gameObject.tag == "MainCamera")//for multi-camera 
                    {
                        cam.targetTexture = src;
                        cam.Render();
                        cam.targetTexture = null;
                    }
                    else
                    {
                        cam.Render();
                        cam.targetTexture = null;
                    }

                }

            }
            //visible camera
            if (ARSceneManager.Instance.CurrentScene.GetSceneName() == Scenes.Face.ToString())
            {
                // In the Face scene a second pass renders the cameras again, this time drawing
                // VisibleCamera-tagged cameras into src, so src also receives their output.
                for (int i = 0; i < Camera.allCamerasCount; ++i)
                {
                    var cam = Camera.allCameras[i];
                    if (cam != null && cam.gameObject.GetComponent<DynamicShadowProjector.ShadowTextureRenderer>() == null)
                    {
                        if (cam.gameObject.tag == "VisibleCamera")//for multi-camera 
                        {
                            cam.targetTexture = src;
                            cam.Render();
                            cam.targetTexture = null;
                        }
                        else
                        {
                            cam.Render();
                            cam.targetTexture = null;
                        }
                    }

                }
            }
            // Copies from the active src into tex at (0,0) without mipmaps, then Apply uploads it;
            // the active render texture is reset to null afterwards.
            tex.ReadPixels(new UnityEngine.Rect(0, 0, tex.width, tex.height), 0, 0, false);
            tex.Apply(false);
            RenderTexture.active = null;

            if (logotxt != null)
            {
                int leftmargintmp = leftmargin;
                int bottommargintmp = bottommargin;
                // Blends the logo into the rectangle whose bottom-left corner is at (leftmargin,
                // bottommargin), using the logo pixel's alpha as the mix: alpha 1 replaces the
                // frame pixel, 0 keeps it, and 0.5 averages the two.
                for (int i = leftmargintmp; i < leftmargintmp + logotxt.width; ++i)
                {
                    for (int j = bottommargintmp; j < bottommargintmp + logotxt.height; ++j)
                    {
                        var src_c = tex.GetPixel(i, j);
                        var pixel_logo = logotxt.GetPixel(i - leftmargintmp, j - bottommargintmp);
                        var new_c = Color.Lerp(src_c, pixel_logo, pixel_logo.a / 1.0f);
                        tex.SetPixel(i, j, new_c);
                    }
                }
                // Uploads the blended pixels before their raw data is read.
                tex.Apply(false);
            }


            // Raw data is in the texture's own format and size; a 1280x720 RGBA32 texture without
            // mipmaps gives 1280*720*4 = 3,686,400 bytes.
            var bytes = tex.GetRawTextureData();
            int size = bytes.Length;
            // The array is pinned so the garbage collector cannot move it during the native call;
            // it is freed right after, so native code must be done with the pointer once
            // iarWriteBytePixels returns.
            GCHandle pinnedArray = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            System.IntPtr pointer = pinnedArray.AddrOfPinnedObject();
            InsightARNativePluginStatic.iarWriteBytePixels(pointer, size, timestamp);
            pinnedArray.Free();
        }

        #endregion
        public static void StartNativeRecord(string path)
        {
            // Passes RecordNativeUpdated, which forwards to InsightARCaptureRecordNativeEvent.
            InsightARNativePluginStatic.iarRecordStart(path, (InsightARCaptureRecordNativeCallback)InsightARPluginFunctions.RecordNativeUpdated);
        }

        public static void StopNativeRecord()
        {
            InsightARNativePluginStatic.iarRecordStop();
        }

        public static void TakeScreenPicture(byte[] bytes, int width, int height)
        {
            // Passes TakePictureCallback, which forwards the int result to
            // InsightARTakePictureEvent.
            InsightARNativePluginStatic.iarTakePicture(bytes, width, height, (InsightARTakePictureCallback)InsightARPluginFunctions.TakePictureCallback);
        }

        public static void UnityCallApplicationSetting()
        {
            Callback.goSetting();
        }
        public static void UnityCallWebBrowser(string url)
        {
            Callback.goWebBrowser(url);
        }
    }
}
