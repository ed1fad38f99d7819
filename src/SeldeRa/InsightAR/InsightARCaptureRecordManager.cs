/*
 * Records the rendered output of the main camera to an mp4 through the native plugin, using flags
 * polled in Update. StartRecording sizes the textures, builds a timestamped path in the plugin's
 * video directory, subscribes RecordCallback and asks the plugin to initialise. The plugin's
 * reports only land in m_recordResult, and Update acts on them. An init success starts recording,
 * each frame then pushes a frame with the logo, and a save success after StopRecording runs the
 * Lua callback and, for app-driven sessions, saves to the album. DonotStart or a denied
 * authorization resets everything. ResetRecording clears the flags, releases the textures and
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using SeldeRa.InsightAR;
using UnityEngine;
using System.IO;
using LuaInterface;

namespace SeldeRa.InsightAR
{
public class InsightARCaptureRecordManager : MonoBehaviour
{
    /// <summary>
    /// Percent scales the camera size by m_resolutionPercent. Pixels fits the longer side to
    /// m_resolutionWidth and keeps the aspect ratio.
    /// </summary>
    public enum ResolutionUnit
    {
        Percent,
        Pixels,
    }
    //录制缩放单位
    [SerializeField]
    protected ResolutionUnit m_resolution = ResolutionUnit.Pixels;
    //录制缩放比例
    [SerializeField, Range(1, 100)]
    protected int m_resolutionPercent = 100;
    //录制分辨率的宽度
    [SerializeField]
    protected int m_resolutionWidth = 1280;
    //录制的视频路径
    private string m_recordPath;
    //录制结果
    // SaveSuccess while idle: only the plugin's report of init success starts a session.
    private InsightARCaptureRecordResult m_recordResult = InsightARCaptureRecordResult.InsightARRecordSaveSuccess;
    //是否正在录制
    private bool m_recording;
    //是否保存结束
    private bool m_recordSaving;
    //录制初始化
    private bool m_recordInitialized;
    //录制视频的宽
    private int m_videoWidth = 640;
    //录制视频的高
    private int m_videoHeight = 480;
    //录制视频的格式
    private TextureFormat m_videoFormat = TextureFormat.RGBA32;
    //录制logo 左边距
    private int m_leftMargin = 11;
    //视频底部边距
    private int m_bottomMargin = 10;
    //渲染目标视频纹理
    private RenderTexture m_videoRenderTexture;
    //录制的视频纹理
    private Texture2D m_videoTexture;
    //录制spr纹理
    private Texture2D m_logoTexture;
    //录制完成后保存回调
    private LuaFunction m_recordSaveFunc;
    //是否通过Api端控制录制
    private bool m_appRecordService;

    private static InsightARCaptureRecordManager _instance = null;
    /// <summary>
    /// The lazy getter adds the component to the object tagged MainCamera. AddComponent runs Awake
    /// at once, so the new component registers itself before the assignment.
    /// </summary>
    public static InsightARCaptureRecordManager Instance
    {
        get
        {
            if (_instance == null)
            {
                //只挂在相机上面，这样的话，录制的时候，只能录制游戏的背景部分内容
                _instance = GameObject.FindGameObjectWithTag("MainCamera").AddComponent<InsightARCaptureRecordManager>();
            }
            return _instance;
        }
    }

    public bool IsRecording
    {
        get { return m_recording; }
    }

    public InsightARCaptureRecordResult RecordResultState
    {
        get { return m_recordResult; }
    }


    void Awake()
    {
        // A later instance destroys the whole GameObject it sits on.
        if (_instance != null)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        _instance = this;

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // m_recordInitialized makes this a one-shot step: recording starts once per init success
        // report.
        if(m_recordInitialized && m_recordResult == InsightARCaptureRecordResult.InsightARRecordInitSuccess)
        {
            m_recordInitialized = false;
            StartRecordingSuccess();
        }
        if (m_recording)
        {
            // Unscaled time keeps timestamps advancing even when Time.timeScale is 0.
            double ts = Time.unscaledTime;
            AddFrame(ts);
        }

        // Runs once per stop, because ResetRecording clears m_recordSaving. The Lua callback runs
        // before the album save.
        if (m_recordSaving && m_recordResult == InsightARCaptureRecordResult.InsightARRecordSaveSuccess )
        {
            if(m_recordSaveFunc != null) { m_recordSaveFunc.Call(); }

            if (m_appRecordService) { SaveVideoToPath(); }
            ResetRecording();
        }
        // Either result resets the manager, even in the middle of a session.
        if(m_recordResult == InsightARCaptureRecordResult.InsightARRecordDonotStart ||
            m_recordResult == InsightARCaptureRecordResult.InsightARRecordAuthorizationStatusDenied)
        {
            ResetRecording();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {

        Debug.Log("Unity Call On Application Pause" +(pauseStatus + "  " + m_recording));

        // When pausing mid-recording, app-driven sessions stop directly. Otherwise the current
        // scene's Lua UI, named by GetSceneUIName, is asked to run StopRecordHandler.
        if (pauseStatus && m_recording)
        {
           if(m_appRecordService){ StopRecording();}
           else
           {
                string sceneName = ARSceneManager.Instance.CurrentScene.GetSceneUIName();
                LuaFramework.Util.CallMethod(sceneName, "StopRecordHandler");

           }
        }
    }

    void OnDestroy()
    {
        // StopRecording returns at once when not recording, so destroying an idle manager only
        // unsubscribes.
        StopRecording();
        InsightARPluginFunctions.InsightARCaptureRecordEvent -= RecordCallback;
    }

    void InitRecording()
    {
        //如果按照默认按照屏幕大小，目前后续会超出屏幕
        m_videoWidth = Camera.main.pixelWidth;
        m_videoHeight = Camera.main.pixelHeight;

        GetCaptureResolution(ref m_videoWidth,ref m_videoHeight);

        //strangely, needs to be divisible by 10
        m_videoWidth = ((m_videoWidth + 2) / 10) * 10;
        m_videoHeight = ((m_videoHeight + 2) / 10) * 10;

        // The textures are created only when absent. ResetRecording nulls them, so each session
        // gets new ones sized for that session.
        if (m_videoRenderTexture == null)
        {
            m_videoRenderTexture = new RenderTexture(m_videoWidth, m_videoHeight, 24);
            m_videoRenderTexture.wrapMode = TextureWrapMode.Repeat;
            m_videoRenderTexture.Create();
        }
        if (m_videoTexture == null)
        {
            m_videoTexture = new Texture2D(m_videoRenderTexture.width, m_videoRenderTexture.height, m_videoFormat,false);
        }
        
        if (m_logoTexture == null)
        {
            //用户标识
            m_logoTexture = AssetManager.Instance.LoadResources<Texture2D>("Texture/rec_insight_logo_93x20");
            // The logo is loaded once and kept across sessions; ResetRecording does not release
            // it.
            m_logoTexture.wrapMode = TextureWrapMode.Repeat;
        }

        string directory = String.Empty;
    
        //获取存储视频的路径
        directory = Callback.getVideoDirectory();
 
        // One trailing slash is trimmed so that joining with "/" does not double it.
        if (directory.EndsWith("/"))
        {
            directory = directory.Substring(0, directory.Length - 1);
        }
        //没有的时候，会创建目录
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        // The name is precise to the second, on a 24-hour clock.
        m_recordPath = directory + "/insight_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".mp4";

        //注册当前录制发生事件回调
        InsightARPluginFunctions.InsightARCaptureRecordEvent += RecordCallback;

        //初始化录制
        InsightARPluginFunctions.InitRecording(m_recordPath,m_videoWidth,m_videoHeight);
    }

    /// <summary>
    /// Only prepares state and asks for init. Recording actually begins in Update once the plugin
    /// reports init success.
    /// </summary>
    public void StartRecording(bool appRecord = false)
    {
        if (m_recording) return;
        InitRecording();
        m_recordInitialized = true;

        m_appRecordService = appRecord;
    }

    /// <summary>
    /// 检测录制是否可用
    /// </summary>
    /// <returns></returns>
    public bool RecordAvailable()
    {
        // Always returns true; nothing is checked.
        return true;
    }
    
    private void StartRecordingSuccess()
    {
        m_recording = true;
        InsightARPluginFunctions.StartRecording();
    }


    private void AddFrame(double timestamp)
    {
		// Frames are pushed only while the plugin reports Start. Between init and that report, the
		// calls from Update do nothing.
		if (m_recordResult == InsightARCaptureRecordResult.InsightARRecordStart) {
			InsightARPluginFunctions.AddFrame (m_videoRenderTexture, m_videoTexture, m_logoTexture, m_leftMargin, m_bottomMargin, m_videoFormat, timestamp);
		}
    }

    /// <summary>
    /// 停止录制
    /// </summary>
    /// <param name="func">保存视频完成后回调</param>
    public void StopRecording(LuaFunction func = null)
    {
        // The callback is stored and runs from Update once the plugin reports that the save is
        // done.
        if (!m_recording) return;
        InsightARPluginFunctions.StopRecording();
        
        m_recording = false;
        m_recordSaving = true;
        m_recordSaveFunc = func;
    }


    /// <summary>
    /// Only stores the result; every reaction to it happens in Update.
    /// </summary>
    private void RecordCallback(InsightARCaptureRecordResult result)
    {
        m_recordResult = result;
    }

    private void ResetRecording()
    {
        m_recording = false;
		m_recordInitialized = false;
        m_recordSaving = false;
        m_recordSaveFunc = null;
        m_appRecordService = false;
		
        if (m_videoRenderTexture != null)
        {
            m_videoRenderTexture.Release();
            m_videoRenderTexture = null;
        }
        if (m_videoTexture != null)
        {
            GameObject.Destroy(m_videoTexture);
            m_videoTexture = null;
        }

        // Back to the idle result, so the next session waits for the plugin's own init success.
        m_recordResult = InsightARCaptureRecordResult.InsightARRecordSaveSuccess;

        InsightARPluginFunctions.InsightARCaptureRecordEvent -= RecordCallback;


    }

    private string GetRecordingPath()
    {
        return m_recordPath;
    }

    /// <summary>
    /// Builds the companion .mov path. For example, ".../insight_x.mp4" becomes
    /// ".../insight_x_mix.mov".
    /// </summary>
    private string GetRecordingMovPath()
    {
        string[] spliteArray = m_recordPath.Split(new char[] { '/' });
        string filename = String.Empty;
        string movName = String.Empty;
        if (spliteArray.Length > 0)
        {
            filename = spliteArray[spliteArray.Length - 1];
            if (filename.EndsWith(".mp4"))
            {
                movName = filename.Remove(filename.Length - 4);
                movName += "_mix.mov";
            }
        }
        return m_recordPath.Replace(filename, movName);
    }

    /// <summary>
    /// 获取视频的路径
    /// </summary>
    /// <returns></returns>
    public string GetVideoPath()
    {
        string path = string.Empty;
        // Reads through Instance, so it returns the singleton's path even when called on another
        // component.
        path = Instance.GetRecordingPath();
        return path;
    }

    /// <summary>
    ///  获取录制缩放比例
    /// </summary>
    /// <param name="w"></param>
    /// <param name="h"></param>
    private void GetCaptureResolution(ref int w, ref int h)
    {
        //目前存在问题，当视屏录制过大的，播放视频会不正常，所以这个先写死
        m_resolutionWidth = 640;
        if (m_resolution == ResolutionUnit.Percent)
        {
            // Example: at 50%, 1920x1080 becomes 960x540.
            float scale = m_resolutionPercent * 0.01f;
            w = (int)(w * scale);
            h = (int)(h * scale);
        }
        else
        {
            // Example: 1920x1080 gives scale 0.5625, so 640x360. A square size takes the else
            // branch and ends at 640x640.
            if (w > h)
            {
                float scale = (float)h / w;
                w = m_resolutionWidth;
                h = (int)(m_resolutionWidth * scale);
            }
            else
            {
                float scale = (float)w / h;
                h = m_resolutionWidth;
                w = (int)(m_resolutionWidth * scale);
            }
        }
    }

    //保存视频
    //将视频保存到相册里面
    private void SaveVideoToPath()
    {
        // The saved file is copied to the album and its path is passed to the preview callback.
        string videoPath = this.GetVideoPath();
        //save to album
        InsightARPluginFunctions.ScreenShotToAlbum(videoPath);
        Callback.UnityVideoPreviewCallback(videoPath);
    }
}
}
