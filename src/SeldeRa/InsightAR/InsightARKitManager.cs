/*
 * Runs SLAM tracking through the native plugin. StartAR attaches a frame callback that stores each
 * result, and Update reads it to size the AR camera once and then pose it from the tracked camera
 * matrix. On Android and iOS players, tracking or limited tracking poses the camera, the first
 * such frame opens the model UI, and every frame reports a mapped state to the scene UI. Other
 * platforms only get the camera setup.
 */
using DJ;
using LuaFramework;
using UnityEngine;

namespace SeldeRa.InsightAR
{
  /// <summary>
  /// Slam追踪
  /// </summary>
  public class InsightARKitManager : BaseManager
  {
    #region 字段
    private static InsightARKitManager _instance = null;
    #endregion 字段

    #region 公共属性
    /// <summary>
    /// ARKit Manager 的实例化接口
    /// </summary>
    public static InsightARKitManager Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = FindObjectOfType(typeof(InsightARKitManager)) as InsightARKitManager;
        }

        return _instance;
      }
    }
    #endregion 公共属性

    #region Mono Behaviour
    private void Awake()
    {
      // Keeps one manager: a later copy removes its whole GameObject, and Instance searches the
      // scene if Awake has not yet run.
      if (_instance != null && _instance != this)
      {
        Destroy(gameObject);
        return;
      }

      _instance = this;
    }

    private void Start()
    {
      InitAR();
    }

    private void OnApplicationPause(bool paused)
    {
    }

    private void Update()
    {
      if (Application.isPlaying)
      {
        UpdateAR();
      }
    }

    private void OnDestroy()
    {
      StopAR();
    }
    #endregion Mono Behaviour

    #region Public Function

    public override void StartAR()
    {
      // Prevents FrameUpdate from being attached twice, which would store each result twice.
      if (_running)
      {
        return;
      }

      _running = true;
      // Cleared so that the first valid result after this start configures the camera again.
      _sceneConfiguredForVideo = false;
      string algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      InsightARPluginFunctions.InsightARFrameUpdatedEvent += FrameUpdate;
      InsightARPluginFunctions.InitAR(algPath);
    }

    public override void UpdateAR()
    {
      if (!_running)
      {
        return;
      }

      InsightARState algState = (InsightARState)trackResult.state;
      int reason = trackResult.reason;
      if (algState <= InsightARState.InsightARState_None)
      {
        return;
      }

      //设置相机参数
      if (algState > InsightARState.InsightARState_None && !_sceneConfiguredForVideo)
      {
        _videoWidth0 = trackResult.param.width;
        _videoHeight0 = trackResult.param.height;
        float verticalFov = trackResult.param.fov[1];

        InsightARCamera.Instance.SetUpCamera(verticalFov, _videoWidth0, _videoHeight0);
        _sceneConfiguredForVideo = true;
      }
      //赋值ARKit相机矩阵
      float[] cameraMatrix = InsightARUtilityStatic.GetCameraMatrixFromTrackResult(trackResult.camera);
      // Camera poses and UI updates happen only in device players, so in the editor the camera
      // keeps its initial setup.
      if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
      {
        if (algState == InsightARState.InsightARState_Tracking || algState == InsightARState.InsightARState_Track_Limited)
        {
          InsightARCamera.Instance.ApplyCameraTracking(cameraMatrix);

          // Opens the model UI only on the first tracked frame after a start or reset.
          if (m_firstShowModel)
          {
            string modelUIName = ARSceneManager.Instance.CurrentScene.GetModelUIName();
            PanelManager.Instance.CreateUI(modelUIName);
            m_firstShowModel = false;
          }
        }

        int slam3DState = InsightARUtilityStatic.SlamStateToSlam3DState(algState);
        PanelManager.Instance.UpdateTrackState(ARSceneManager.Instance.CurrentScene.GetSceneUIName(), slam3DState, reason);
      }
    }

    public override void StopAR()
    {
      if (!_running)
      {
        return;
      }

      _running = false;
      m_firstShowModel = true;

      // Clears the cached state so the stopped session's last result is not kept.
      trackResult.state = 0;
      InsightARPluginFunctions.StopAR();
      InsightARPluginFunctions.InsightARFrameUpdatedEvent -= FrameUpdate;
    }

    public override void ResetAR()
    {
      string algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      // Restarts the plugin for the current scene's algorithm path and re-arms the model UI. The
      // camera setup and the callback stay as they are.
      InsightARPluginFunctions.ResetAR(algPath);

      m_firstShowModel = true;
    }
    #endregion Public Function

    #region Private Function

    private void FrameUpdate(InsightARResult result, System.IntPtr pHandler)
    {
      trackResult = result;
    }
    #endregion Private Function
  }
}
