/*
 * Runs the plugin for scan-then-place scenes. Starting clears the current scene's models and shows
 * the scan UI, and the first Tracking frame swaps the scan panel for the scene UI. Each frame
 * poses the AR camera from the tracked matrix, and LateUpdate then sends the picked model's name,
 * id and screen positions to the native iOS side. A pause stops a running session and resuming
 * restarts it.
 */
using LuaFramework;
using UnityEngine;

namespace SeldeRa.InsightAR
{
  public class InsightARLQManager : BaseManager
  {
    #region 字段
    private static InsightARLQManager _instance = null;

    /// <summary>
    /// Set only when a pause stopped a running session, so resuming restarts only a session the
    /// pause ended.
    /// </summary>
    private bool _runOnUnpause;

    private bool QuitOnEscOrBack = true;
    private bool AutoStartAR = true;
    #endregion 字段

    #region 公共属性
    /// <summary>
    /// slam manager 的实例化接口
    /// </summary>
    public static InsightARLQManager Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = FindObjectOfType(typeof(InsightARLQManager)) as InsightARLQManager;
        }

        return _instance;
      }
    }
    #endregion 公共属性

    #region Mono Behaviour
    private void Awake()
    {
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

    public void FrameUpdate(InsightARResult insightResult, System.IntPtr pHandler)
    {
      trackResult = insightResult;
    }

    private void OnApplicationPause(bool paused)
    {
      if (paused)
      {
        if (_running)
        {
          StopAR();
          _runOnUnpause = true;
        }
      }
      else
      {
        if (_runOnUnpause)
        {
          StartAR();
          _runOnUnpause = false;
        }
      }
    }

    private void Update()
    {
      if (Application.isPlaying)
      {
        // In Unity the Android back button also arrives as Escape, so either one quits when this
        // flag is set.
        if (QuitOnEscOrBack && Input.GetKeyDown(KeyCode.Escape))
        {
          Application.Quit();
        }

        UpdateAR();
      }
    }

    public void LateUpdate()
    {
      if (Application.isPlaying)
      {
        PickObject pickObject = PickModelManager.Instance.CurrentPickObject;
        if (pickObject != null)
        {
          // Runs in LateUpdate, so the reported positions reflect this frame's Update work,
          // including the camera pose.
          Unity2Ios.MoveModelInfo(pickObject.GameObjectPick.name, pickObject.modelID, Helper.GetPickObjectScreenPosition(pickObject.GameObjectPick), Helper.GetPickObjectChangeTextureUIButtonScreenPosition(pickObject.GameObjectPick));
        }
      }
    }

    private void OnApplicationQuit()
    {
      StopAR();
    }

    private void OnDestroy()
    {
      // This calls the plugin's stop whether or not _running is set, and detaches the frame
      // handler.
      InsightARPluginFunctions.StopAR();
      InsightARPluginFunctions.InsightARFrameUpdatedEvent -= FrameUpdate;
    }
    #endregion Mono Behaviour

    #region Public Function
    #region 单目基础功能
    public override void StartAR()
    {
      if (LQSceneManager.Instance.GetCurrentScene() != null)
      {
        LQSceneManager.Instance.GetCurrentScene().RemoveAll();
      }
      // Stops showing the scene and returns to the scan screen before the plugin starts.
      PanelManager.Instance.ClosePanel("ScenePanel");
      PanelManager.Instance.CreateUI("ScanImageCtrl");

      // The scene UI reopens on the first Tracking frame, and the camera is configured again on
      // the first valid result.
      m_firstShowModel = true;
      _sceneConfiguredForVideo = false;
      {
        _running = true;
        string algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
        InsightARPluginFunctions.InsightARFrameUpdatedEvent += FrameUpdate;
        InsightARPluginFunctions.InitAR(algPath);
      }
    }

    public override void UpdateAR()
    {
      if (!_running)
      {
        return;
      }

      InsightARState algState = (InsightARState)trackResult.state;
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
      // Only full Tracking poses the camera here; other states leave it where it was.
      if (algState == InsightARState.InsightARState_Tracking)
      {
        InsightARCamera.Instance.ApplyCameraTracking(cameraMatrix);
        if (m_firstShowModel)
        {
          m_firstShowModel = false;
          PanelManager.Instance.ClosePanel("ScanImagePanel");
          PanelManager.Instance.CreateUI("SceneCtrl");
        }
      }
    }

    public override void StopAR()
    {
      if (!_running)
      {
        return;
      }
      // Stopping returns the UI to the scan screen, the same state StartAR sets up.
      if (LQSceneManager.Instance.GetCurrentScene() != null)
      {
        LQSceneManager.Instance.GetCurrentScene().RemoveAll();
      }
      PanelManager.Instance.ClosePanel("ScenePanel");
      PanelManager.Instance.CreateUI("ScanImageCtrl");
      Debug.Log("delete all models 2");

      trackResult.state = 0;
      InsightARPluginFunctions.StopAR();
      InsightARPluginFunctions.InsightARFrameUpdatedEvent -= FrameUpdate;
      _running = false;
    }

    public override void ResetAR()
    {
      // Reinitialises the plugin for the current scene's algorithm path. The scene UI is not
      // reopened because m_firstShowModel is unchanged.
      m_algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      trackResult.state = 0;

      InsightARPluginFunctions.ResetAR(m_algPath);

      // Makes the next valid result set up the camera again.
      _sceneConfiguredForVideo = false;
    }
    #endregion
    #endregion Public Function
  }
}
