/*
 * Runs image-recognition tracking and turns plugin states into scene loads, UI calls and native
 * callbacks. FrameUpdate stores the latest result. UpdateAR configures the camera and environment
 * once, poses the camera each frame, and tracks state changes through oldAlgState. Success fires
 * once when Tracking follows Detecting, and loss fires once when Track_Lost follows Tracking. The
 * first gated Tracking frame loads the scene's resources and opens its model UI, with extra
 * handling for a few named UIs. After ResetAR, frames are skipped until the plugin reports a
 * detect or init state, or until a frame limit is reached.
 */
using DJ;
using LuaFramework;
using System;
using UnityEngine;

namespace SeldeRa.InsightAR
{
  /// <summary>
  /// 单目追踪
  /// </summary>
  public class InsightARManager : BaseManager
  {
    //动画
    [NonSerialized]
    public string m_lastAnimName = string.Empty;

    //UI显示标志位
    ///<summary>
    ///第一次检测成功
    ///</summary>
    private bool m_firstTrackingSuccess = false;
    ///<summary>
    ///追踪状态更改标志位
    ///</summary>
    private bool m_firstSuccesToLost = false;
    ///<summary>
    ///扫到目标后，选择释放水花的scene
    ///控制三指点击才开始追踪的效果，目前只有5类
    ///</summary>
    private int m_startTracking = 0;
    #region 字段
    private static InsightARManager _instance;

    /// <summary>
    /// Holds only Detecting, Tracking or Track_Lost, so other states in between do not break the
    /// Detecting-to-Tracking and Tracking-to-Lost checks.
    /// </summary>
    private InsightARState oldAlgState;
    #endregion 字段

    #region 公共属性
    /// <summary>
    /// slam manager 的实例化接口
    /// </summary>
    public static InsightARManager Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = FindObjectOfType(typeof(InsightARManager)) as InsightARManager;
        }

        return _instance;
      }
    }
    /// <summary>
    /// 扫到目标后，开始释放水花的scene
    /// 控制三指点击才开始追踪的效果，目前只有5类
    /// </summary>
    public int StartTracking
    {
      // Set from outside. A value of 1 opens the tracking gate for RecognitionImuCtrl scenes, and
      // StopAR and ResetAR return it to 0.
      get { return m_startTracking; }
      set { m_startTracking = value; }
    }
    /// <summary>
    /// 是否首次检测成功
    /// </summary>
    public bool FirstDetectSuccess
    {
      // True from the first Detecting-to-Tracking change until StopAR; ResetAR does not clear it.
      get { return m_firstTrackingSuccess; }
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

    private void OnApplicationQuit()
    {
      StopAR();
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
      StopAR();
    }
    #endregion Mono Behaviour

    #region Slam调用接口
    public override void StartAR()
    {
      if (_running)
      {
        return;
      }

      _sceneConfiguredForVideo = false;
      _running = true;
      m_algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      // The algorithm type is cached here; in non-Lua scenes it decides whether the camera mask
      // receives state updates.
      m_algType = ARSceneManager.Instance.CurrentScene.GetSceneAlg();
      InsightARPluginFunctions.InsightARFrameUpdatedEvent += FrameUpdate;

      InsightARPluginFunctions.InitAR(m_algPath);
    }

    public void FrameUpdate(InsightARResult insightResult, IntPtr pHandler)
    {
      trackResult = insightResult;
    }

    public override void UpdateAR()
    {
      if (!_running)
      {
        return;
      }

      InsightARState algState = (InsightARState)trackResult.state;
      int reason = trackResult.reason;
      int sceneType = trackResult.sceneType;
      // Scene types 11 and 12 place the loaded resources at the plugin's hit point for the screen
      // centre instead of the origin.
      bool bSpecialScene = sceneType == 11 || sceneType == 12;
      if (algState <= InsightARState.InsightARState_None)
      {
        return;
      }

      //重置AR后，清空Slam状态（设置默认状态）
      if (m_resetARing)
      {
        // While a reset is pending, every frame returns early. The wait ends on a detect or init
        // state, or when the pre-incremented counter reaches maxSuccessCount. With a limit of 3
        // and no such state, frames 1 and 2 are skipped, and frame 3 ends the wait but is skipped
        // as well.
        if (algState == InsightARState.InsightARState_Detecting || algState == InsightARState.InsightARState_Initing || algState == InsightARState.InsightARState_Init_OK || algState == InsightARState.InsightARState_Detect_OK)
        {
          m_resetARing = false;
        }
        if (++currentSuccessCount >= maxSuccessCount)
        {
          m_resetARing = false;
        }

        return;
      }

      //设置相机参数
      if (algState > InsightARState.InsightARState_None && !_sceneConfiguredForVideo)
      {
        // Environment parameters come from the same first valid result that sizes the camera.
        EnvironmentManager.Instance.InitEnvironmentParameters(InsightARUtilityStatic.GetCameraParasFromTrackResult(trackResult.param));
        //因为GetCameraParasFromTrackResult没有获取宽高参数，需要另外赋值.
        _videoWidth0 = trackResult.param.width;
        _videoHeight0 = trackResult.param.height;
        float verticalFov = trackResult.param.fov[1];

        InsightARCamera.Instance.SetUpCamera(verticalFov, _videoWidth0, _videoHeight0);
        _sceneConfiguredForVideo = true;
      }
      //赋值ARKit相机矩阵

      float[] cameraMatrix = InsightARUtilityStatic.GetCameraMatrixFromTrackResult(trackResult.camera);
      // Here the camera is posed on every frame above None, whatever the state.
      InsightARCamera.Instance.ApplyCameraTracking(cameraMatrix);
      //识别成功  播放本场景的动画及声音
      if (algState == InsightARState.InsightARState_Detecting)
      {
        oldAlgState = InsightARState.InsightARState_Detecting;
      }
      else if (algState == InsightARState.InsightARState_Tracking)
      {
        //添加第三类三指才开始追踪的逻辑，param代表状态值，0代表未追踪成功，1代表追踪成功
        if ((ARSceneManager.Instance.CurrentScene.GetSceneUIName() == "RecognitionImuCtrl" && StartTracking == 1) || ARSceneManager.Instance.CurrentScene.GetSceneUIName() != "RecognitionImuCtrl")
        {
          // Reached for every scene except RecognitionImuCtrl, which waits until StartTracking is
          // 1. oldAlgState below becomes Tracking either way.
          int luaMode = ARSceneManager.Instance.CurrentScene.GetLuaMode();

          //日志分析
          if (!m_firstTrackingSuccess && oldAlgState == InsightARState.InsightARState_Detecting)
          {
            // Only the first Detecting-to-Tracking change in a session reports success.
            m_firstTrackingSuccess = true;
            Callback.UnityTrackSuccessCallback();
          }

          string modelUIName = ARSceneManager.Instance.CurrentScene.GetModelUIName();
          if (modelUIName == "ChuangyiCtrl")
          {
            // The match score refreshes on every gated Tracking frame, while its Init runs once in
            // the load callback.
            CtrlMgr.Instance.matchScoreManager.UpdateMatchScore();
          }
          //第二类动画 每次识别出来的第一次播放动画  先置空
          if (modelUIName == "PineappleCtrl")
          {
            // Cleared on every gated Tracking frame for this model, not just the first.
            m_lastAnimName = string.Empty;
          }

          if (m_firstShowModel)
          {
            if (luaMode == 0)
            {
              // The exit item is hidden while resources load and shown again in the load callback.
              CtrlMgr.Instance.cameraMaskManager.maskItem.bExitItemActive = false;
            }
            m_firstShowModel = false;
            Vector3 vPos = Vector3.zero;
            if (bSpecialScene)
            {
              // Screen-centre hit point, used only for the special scene types.
              vPos = InsightARPluginFunctions.GetLastHitPoint(0.5f, 0.5f);
            }

            if (ARSceneManager.Instance.CurrentScene != null)
            {
              ARSceneManager.Instance.CurrentScene.LoadResources(vPos, sceneType, () =>
              {
                if (luaMode == 0)
                {
                  CtrlMgr.Instance.cameraMaskManager.maskItem.bExitItemActive = true;
                }

                //十一国庆 没有模型
                if (modelUIName != "CarCtrl")
                {
                  // CarCtrl's UI is opened later, after its intro animation in the branch below.
                  PanelManager.Instance.CreateUI(modelUIName);
                }

                //创意物理
                if (modelUIName == "ChuangyiCtrl")
                {
                  CtrlMgr.Instance.matchScoreManager.Init();
                  PanelManager.Instance.PlayAnim("huanxing_anim");
                }

                //第一类动画 扫出来播放动画 然后播放模型入场动画
                if (modelUIName == "CarCtrl")
                {
                  // The UI opens when car_anim_1 finishes, and a timer closes it after the scene's
                  // animation time.
                  PanelManager.Instance.PlayAnim("car_anim_1", () =>
                  {
                    PanelManager.Instance.CreateUI(modelUIName);

                    float len = ARSceneManager.Instance.CurrentScene.GetAnimTime();
                    CtrlMgr.Instance.timerManager.AddTimer(new TimerManager.Timer(1, len, 1, false, () =>
                    {
                      PanelManager.Instance.CloseUI(modelUIName);
                    }));
                  });
                }

                //第二类动画  白萝卜  扫出来播放动画 模型点击播动画
                if (modelUIName == "PineappleCtrl")
                {
                  string test = string.Empty;
                  PanelManager.Instance.FirstShowModel(modelUIName, test);
                  m_lastAnimName = test;
                }
              });
            }
          }
        }
        oldAlgState = InsightARState.InsightARState_Tracking;
      }
      else if (algState == InsightARState.InsightARState_Track_Lost)
      {
        if (oldAlgState == InsightARState.InsightARState_Tracking)
        {
          // The lost callback fires once per session, but oldAlgState still becomes Track_Lost on
          // each later loss that directly follows Tracking.
          if (!m_firstSuccesToLost)
          {
            m_firstSuccesToLost = true;
            Callback.UnityTrackLostCallback();
          }
          oldAlgState = InsightARState.InsightARState_Track_Lost;
        }
      }

      // Lua-mode scenes receive the mapped state and the scene type, with the camera matrix passed
      // for all three matrix arguments. Other scenes forward the raw state only to the camera
      // mask, and only for algorithm types 0 and 4.
      if (ARSceneManager.Instance.CurrentScene.GetLuaMode() == 1)
      {
        string sceneUIName = ARSceneManager.Instance.CurrentScene.GetSceneUIName();
        int slam3DState = InsightARUtilityStatic.SlamStateToSlam3DState(algState);
        PanelManager.Instance.UpdateTrackState(sceneUIName, slam3DState, reason);
        PanelManager.Instance.UpdateTrackPos(sceneUIName, cameraMatrix, cameraMatrix, cameraMatrix, trackResult.sceneType);
      }
      else
      {
        if (CtrlMgr.Instance.cameraMaskManager.maskItem != null)
        {
          if (m_algType == 0 || m_algType == 4) //人脸
          {
            CtrlMgr.Instance.cameraMaskManager.maskItem.CameraStateHandler(algState);
          }
        }

      }
    }

    public override void StopAR()
    {
      if (!_running)
      {
        return;
      }

      _running = false;

      InsightARPluginFunctions.StopAR();
      InsightARPluginFunctions.InsightARFrameUpdatedEvent -= FrameUpdate;
      trackResult.state = 0;
      // Clears the per-session flags, so the next start reloads the model and can report success
      // and loss again.
      m_firstShowModel = true;
      //日志分析
      m_firstTrackingSuccess = false;
      m_firstSuccesToLost = false;
      m_startTracking = 0;
      currentSuccessCount = 0;
    }

    public override void ResetAR()
    {
      // Unlike StopAR, this keeps the plugin callback attached and leaves the success and loss
      // flags set, so those callbacks do not fire again after a reset.
      m_algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      m_algType = ARSceneManager.Instance.CurrentScene.GetSceneAlg();
      trackResult.state = 0;

      InsightARPluginFunctions.ResetAR(m_algPath);

      m_firstShowModel = true;
      m_startTracking = 0;
      // Starts the post-reset wait in UpdateAR with the counter at 0, and forces the camera setup
      // to run again.
      m_resetARing = true;
      _sceneConfiguredForVideo = false;
      currentSuccessCount = 0;
    }
  }
  #endregion

}
