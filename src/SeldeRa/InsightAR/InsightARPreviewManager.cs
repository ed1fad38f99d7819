/*
 * A Unity component that runs an AR preview session through InsightARPluginFunctions, with one
 * instance kept per scene. StartAR subscribes FrameUpdate to the plugin's frame event and starts
 * the plugin with the current scene's algorithm path. FrameUpdate stores each incoming result in
 * trackResult, and UpdateAR reads it once per frame. On the first positive state, UpdateAR sets up
 * the environment and camera and tells the native client that preview has started; while tracking,
 * it copies the camera pose; on the first Tracking state, it loads the scene's resources behind a
 * loading UI. StopAR and ResetAR reset these one-time flags so the sequence can run again.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;
using System;

namespace SeldeRa.InsightAR
{
    public class InsightARPreviewManager : BaseManager
    {
        #region instance
        static InsightARPreviewManager _instance;
        public InsightARPreviewManager() { }
        /// <summary>
        /// Lazily looked up with FindObjectOfType when unset, so it returns null if no instance
        /// exists in the scene.
        /// </summary>
        public static InsightARPreviewManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(InsightARPreviewManager)) as InsightARPreviewManager;

                }
                return _instance;
            }
        }
        #endregion
        void Awake()
        {
            // The first instance to wake wins; any later duplicate destroys its own GameObject.
            if (_instance != null && _instance != this)   //如果实例存在，则粗暴的销毁重复的
            {
                Destroy(gameObject);
                return;
            }
            _instance = this;
        }

        void Start()
        {
            InitAR();
        }

        void OnApplicationPause(bool paused)
        {
        }

        void Update()
        {
            if (Application.isPlaying)
            {
                UpdateAR();
            }
        }

        void OnApplicationQuit()
        {
        }

        void OnDisable()
        {
        }

        void OnDestroy()
        {
            StopAR();
        }

        public override void StartAR()
        {
            // Repeated calls do nothing while running, so the handler is never subscribed twice.
            if (_running)
            {
                return;
            }

            // Cleared so the next positive state reconfigures the camera from fresh parameters.
            _sceneConfiguredForVideo = false;
            _running = true;
            m_algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath(); 
            InsightARPluginFunctions.InsightARFrameUpdatedEvent += FrameUpdate;
            InsightARPluginFunctions.InitAR(m_algPath);
        }

        public override void UpdateAR()
        {
            if (!_running)
            {
                return;
            }

            // The state comes from the last result FrameUpdate stored. Zero or negative states,
            // including the 0 that StopAR writes, skip all work below.
            InsightARState state = (InsightARState)trackResult.state;

            int sType = trackResult.sceneType;
            bool isSceneType_11_12 = (sType == 11 || sType == 12);

            if ((int)state <= 0)
            {
                return;
            }

            // After ResetAR, frames are used up without any camera update until the state is one
            // of the four detect/init states or the counter reaches maxSuccessCount. For example,
            // with a maximum of 3 and the state stuck in Tracking, the third positive frame clears
            // the flag, but that frame still returns.
            if (m_resetARing)
            {
                if ((state == InsightARState.InsightARState_Detecting) ||
                    (state == InsightARState.InsightARState_Initing) ||
                    (state == InsightARState.InsightARState_Init_OK) ||
                    (state == InsightARState.InsightARState_Detect_OK)
                    )
                {
                    m_resetARing = false;
                }

                if (++currentSuccessCount >= maxSuccessCount)
                {
                    m_resetARing = false;
                }

                return;
            }


            // Runs once per start or reset. The second fov entry, together with the frame width
            // and height, sets up the virtual camera.
            if ((int)state > 0 && !_sceneConfiguredForVideo)
            {
                EnvironmentManager.Instance.InitEnvironmentParameters(InsightARUtilityStatic.GetCameraParasFromTrackResult(trackResult.param));

                _videoWidth0 = trackResult.param.width;
                _videoHeight0 = trackResult.param.height;

                float virtualFOV = trackResult.param.fov[1];

                InsightARCamera.Instance.SetUpCamera(virtualFOV, _videoWidth0, _videoHeight0);
                _sceneConfiguredForVideo = true;
                //通知客户端已开启预览功能
                NativeMessageCtrl.Instance.UnityFinishPreviewCallback();
            }
            // Copy the camera transforms to the 3D objects
            float[] cameraMatrixRaw = InsightARUtilityStatic.GetCameraMatrixFromTrackResult(trackResult.camera);
            // The pose is applied only in Tracking or Track_Limited.
            if (state == InsightARState.InsightARState_Tracking || state == InsightARState.InsightARState_Track_Limited)
            {
                InsightARCamera.Instance.ApplyCameraTracking(cameraMatrixRaw);
            }

            //开启预览的环境，首次Tracking*成功，显示模型*
            if (state == InsightARState.InsightARState_Tracking && m_firstShowModel)
            {
                // Cleared before loading so the resources load only once per session.
                m_firstShowModel = false;

                //新建sceneType = 12，算法返回类型为11的时候，调用此初始点确定模型位置
                Vector3 vInit = isSceneType_11_12 ? InsightARPluginFunctions.GetLastHitPoint(0.5f, 0.5f) : Vector3.zero;
                string uiName = ARSceneManager.Instance.CurrentScene.GetSceneUIName();

                //加载Loading界面
                Util.CallMethod(uiName, "StartLoading");
                if (ARSceneManager.Instance.CurrentScene != null)
                {
                    // The callback swaps the loading UI for the scene UI once resources have
                    // loaded.
                    ARSceneManager.Instance.CurrentScene.LoadResources(vInit, sType, () =>
                    {
                        //隐藏Loading界面
                        Util.CallMethod(uiName, "StartUI");
                    });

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
            // Zeroing the state makes UpdateAR idle until a new result arrives.
            trackResult.state = 0;
            m_firstShowModel = true;
            currentSuccessCount = 0;
        }

        /// <summary>
        /// Unlike StartAR, this does not check _running, and it sets m_resetARing so UpdateAR waits
        /// for the plugin to settle.
        /// </summary>
        public override void ResetAR()
        {
            Debug.Log("Unity Call Reset AR");
            m_algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
            InsightARPluginFunctions.ResetAR(m_algPath);
            m_firstShowModel = true;
            _sceneConfiguredForVideo = false;
            m_resetARing = true;
            currentSuccessCount = 0;
        }

        public void FrameUpdate(InsightARResult insightResult, IntPtr pHandler)
        {
            // Only the latest result is kept, so UpdateAR sees at most one result per Unity frame.
            trackResult = insightResult;
        }
    }
}
