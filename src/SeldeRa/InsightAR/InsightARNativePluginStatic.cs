using System.Runtime.InteropServices;
using UnityEngine;
namespace SeldeRa.InsightAR
{
	public static class InsightARNativePluginStatic
	{
#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern void iarRegisterAppKey(string key, string secret);

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern void iarInit(string path,
			InsightARPluginFunctions.InsightARFrameUpdate frameUpdate,
			InsightARPluginFunctions.internal_ARAnchorAdded anchorAdded,
			InsightARPluginFunctions.internal_ARAnchorUpdated anchorUpdated,
			InsightARPluginFunctions.internal_ARAnchorRemoved anchorRemoved,
			InsightARPluginFunctions.InsightARFaceUpdate faceUpdated,
			System.IntPtr pHandler);

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern void iarReset(string configFilePath = "");

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern void iarStop();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern InsightARTextureHandles iarGetVideoTextureHandles();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern System.IntPtr iarUpdateCameraTexture();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern int getCameraAccessAndroid();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern int iarSwitchCameras();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern InsightARAnchorData iarGetLastHitTestResult(InsightARPoint point);

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("AREngine", CharSet = CharSet.Auto)]

#endif
		public static extern InsightARCameraParam iarGetCameraParam();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("recorderNative", CharSet = CharSet.Auto)]

#endif
		public static extern void iarInitRecord(string mp4path, int width, int height, InsightARPluginFunctions.InsightARCaptureRecordCallback recordCallback);

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("recorderNative", CharSet = CharSet.Auto)]

#endif
		public static extern void iarStartRecording();

#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("recorderNative", CharSet = CharSet.Auto)]

#endif
		public static extern void iarStopRecording();
#if UNITY_IOS
         [DllImport("__Internal", CharSet = CharSet.Auto)]

#else
        [DllImport("recorderNative", CharSet = CharSet.Auto)]

#endif
		public static extern void iarWriteBytePixels(System.IntPtr address, int size, double timestamp);

		public static InsightARLightEstimateResult iarGetLightEstimate()
		{
			return new InsightARLightEstimateResult()
			{ illuminIntensity = 1000, illuminColor = new double[] { 1, 1, 1 } };
		}


		public static int getAlbumAccessAndroid()
		{
			return 0;
		}

		public static int getAudioAccessAndroid()
		{
			return 3;
		}


		public static void iarRecordStart(string mp4Path, InsightARPluginFunctions.InsightARCaptureRecordNativeCallback recordCallback)
		{

		}

		public static void iarRecordStop()
		{

		}

		public static bool iarIsARKIT()
		{
			return false;
		}

		public static void iarTakePicture(byte[] pUnityScreenBytes, int width, int height,
			InsightARPluginFunctions.InsightARTakePictureCallback takePicture)
		{
		}

	}
}
