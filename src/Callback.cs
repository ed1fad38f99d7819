/*
 * Forwards calls from Unity to Java methods on the current Android activity through the JNI
 * bridge, and builds analytics events on top of those calls. Each wrapper looks up
 * UnityPlayer.currentActivity again and invokes one named method, so the activity must define
 * every called method with matching argument types. Most callbacks further down fill a string
 * dictionary with uid, companyid and an optime timestamp and pass it to UnityCall_BuryPoint. That
 * method turns the dictionary into a java.util.HashMap through dicToMap before calling trackEvent.
 * No state is held between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Callback
{
    #region ANDROID原生方法
    /// <summary>
    /// Sends one string to the activity's unityCallButtonPressEvent; within this class,
    /// UnityExitCallback fills it with serialized JSON.
    /// </summary>
    public static void UnityCall_Event(string str)
    {
        // The activity is looked up on every call and not cached, so each wrapper reads whichever
        // activity UnityPlayer holds at that moment.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("unityCallButtonPressEvent", str);
    }
    /// <summary>
    /// Analytics entry point shared by the callbacks below: eventId names the event, category and
    /// label pass through as given, and attrs becomes a Java map.
    /// </summary>
    public static void UnityCall_BuryPoint(string eventId, string category, string label, Dictionary<string, string> attrs)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // A null or empty attrs gives a null map, so trackEvent then receives null as its fourth
        // argument.
        AndroidJavaObject map = dicToMap(attrs);
        jo.Call("trackEvent", eventId, category, label, map);
    }
    public static void screenshotWriteToAlbum(string filePath)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("scanFile", filePath);
    }
    /// <summary>
    /// The int from the Java getOrientation call is returned unchanged; no mapping to a Unity enum
    /// happens here.
    /// </summary>
    public static int getDeviceOrientation()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<int>("getOrientation");
    }

    public static string getVideoDirectory()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<string>("getVideoStoragePath");
    }

    /// <summary>
    /// Shows a short Android toast with the given text on top of the Unity view.
    /// </summary>
    public static void showAndroidToastMessage(string message)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject unityActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // If no activity is obtained, the method returns without showing anything.
        if (unityActivity != null)
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
            // Creating and showing the toast is posted to the Android UI thread with
            // runOnUiThread, because Unity scripts run on a different thread and a Toast needs a
            // thread with a looper.
            unityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                // The 0 passed as the duration is Toast.LENGTH_SHORT, the short display time.
                AndroidJavaObject toastObject = toastClass.CallStatic<AndroidJavaObject>("makeText", unityActivity, message, 0);
                toastObject.Call("show");
            }));
        }
    }

    public static bool isMeizuDevice()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<bool>("isMeizuDevice");
    }

    /// <summary>
    /// Copies a C# string dictionary into a new java.util.HashMap so it can cross the JNI boundary
    /// as a single argument.
    /// </summary>
    public static AndroidJavaObject dicToMap(Dictionary<string, string> dictionary)
    {
        // Both null and empty input return null and never an empty HashMap, so every caller must
        // accept a null map.
        if (dictionary == null || dictionary.Count <= 0)
        {
            return null;
        }
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
        foreach (string key in dictionary.Keys)
        {
            // Dictionary keys are unique, so each key is put once; the three entries uid,
            // companyid and optime become three HashMap entries.
            map.Call<string>("put", key, dictionary[key]);
        }
        return map;
    }
    //解析资源的真实地址
    public static string parseURL(string path)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<string>("parseResourcePath", path);
    }

    #region 视频录制

    /// <summary>
    /// The recording wrappers only forward their arguments, and this class keeps no recording
    /// state, so nothing here checks that InitRecording runs before StartRecording, CaptureFrame or
    /// StopRecording.
    /// </summary>
    public static void InitRecording(string videoPath, int videoWidth, int videoHeight)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("initCapturing", videoPath, videoWidth, videoHeight);
    }

    public static void StartRecording()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("startCapturing");
    }

    /// <summary>
    /// The texture identifier crosses JNI as a plain int, so the Java captureFrame must take an int
    /// parameter.
    /// </summary>
    public static void CaptureFrame(int textureID)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("captureFrame", textureID);
    }

    public static void StopRecording()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("stopCapturing");
    }
    #endregion
    #endregion

    #region 分享
    public static void isAppInstalled(int shareType)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("isAppInstalled");
    }

    public static void photoShareCallback(int type,String title,String desc,String imgpath)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("sendSharingMessage", type, desc,title,imgpath);
    }
    #endregion

    #region 进入后台
    /// <summary>
    /// Each lifecycle callback from here down builds the same three attributes and differs only in
    /// the event id, plus a category in UnityExitCallback.
    /// </summary>
    static public void UnityEnterCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        // optime is local time with an underscore between every field and a four-digit year first,
        // so the text has no spaces or colons and sorts in time order.
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("first_page", string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 目标丢失
    static public void UnityTrackLostCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("track_lost", string.Empty, string.Empty, attrs);
    }

    #endregion

    #region 目标跟踪
    static public void UnityTrackSuccessCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("track_sucess", string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 调用相机权限
    static public void UnityCameraRequestCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("camera_request_1", string.Empty, string.Empty, attrs);
    }

    static public void UnityCameraAllowCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("camera_request_1_ok", string.Empty, string.Empty, attrs);
    }

    static public void UnityCameraDenyCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("camera_request_1_no", string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 调用相册权限
    static public void UnityAlbumRequestCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("album_request_1", string.Empty, string.Empty, attrs);
    }

    static public void UnityAlbumAllowCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("album_request_ok", string.Empty, string.Empty, attrs);
    }

    static public void UnityAlbumDenyCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("album_request_no", string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 调用录音权限
    static public void UnityAudioRequestCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("audio_request_1", string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 截图回掉
    /// <summary>
    /// Reads the current AR camera's lens aperture, exposure duration and ISO, stores them under
    /// the keys n, t and iso, and sends them with the image path to algorithmRequest.
    /// </summary>
    static public void UnityScreenShotCallback(string jpgPath, CameraParas cameraParas)
    {
        SeldeRa.InsightAR.InsightARCameraParam cameraParam = SeldeRa.InsightAR.InsightARPluginFunctions.GetARCameraParam();
        // Unlike the analytics callbacks, this map carries no uid, companyid or optime entries.
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("n", cameraParam.lensAperture.ToString());
        attrs.Add("t", cameraParam.exposureDuration.ToString());
        attrs.Add("iso", cameraParam.iso.ToString());

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject map = dicToMap(attrs);
        jo.Call("algorithmRequest", jpgPath, map);
    }
    #endregion

    #region 按钮点击回调
    /// <summary>
    /// The caller's string becomes the event id itself, so one method covers every button and the
    /// caller chooses the event name.
    /// </summary>
    static public void UnityButtonClickCallback(string use)
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint(use, string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 退出至基础浏览
    static public void UnityExitCallback()
    {
        // Builds the button event, wraps it in a UnityCallEvent and serializes it with
        // UnityCallEvent.JSONTOString, then sends the JSON through UnityCall_Event.
        UnityButtonEvent unityButtonEvent = new UnityButtonEvent(1, 0, "exit", string.Empty, null, 0, string.Empty, string.Empty, "模型运行", null);
        UnityCallEvent unityCallEvent = new UnityCallEvent(0, unityButtonEvent);
        UnityCall_Event(UnityCallEvent.JSONTOString(unityCallEvent));

        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        // This is the only analytics call in this class that passes a non-empty category.
        UnityCall_BuryPoint("back_cartoon", "AR浏览", string.Empty, attrs);
    }
    #endregion

    #region 文件加载异常回调
    static public void UnityFileErrorCallback()
    {
        Dictionary<string, string> attrs = new Dictionary<string, string>();
        attrs.Add("uid", "123");
        attrs.Add("companyid", "zenvalor");
        attrs.Add("optime", System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
        UnityCall_BuryPoint("file_error", string.Empty, string.Empty, attrs);
    }
    #endregion

    #region 图片预览回调
    /// <summary>
    /// Forwards the preview image path to the activity's imagePreviewCallback.
    /// </summary>
    static public void UnityImagePreviewCallback(string jpgPath)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("imagePreviewCallback", jpgPath);
    }
    #endregion

    #region 视频预览回调
    /// <summary>
    /// JNI looks up methods by exact, case-sensitive name, so SaveVideoPath must keep this
    /// capitalisation on the Java side.
    /// </summary>
    static public void UnityVideoPreviewCallback(string videoPath)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("SaveVideoPath", videoPath);
    }
    #endregion

    #region 加载回调
    /// <summary>
    /// Tells the activity that Unity has finished loading by calling UnityFinishLoad with no
    /// arguments.
    /// </summary>
    static public void UnityLoadFinishCallback()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("UnityFinishLoad");
    }
    #endregion

    #region go设置
    static public void goSetting()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("goSetting");
    }
    #endregion

    #region result浏览器
    /// <summary>
    /// Passes the url unchanged to the activity's goBrowser method.
    /// </summary>
    static public void goWebBrowser(string url)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("goBrowser", url);
    }
    #endregion
}
