/*
 * Runs single-face AR through the native plugin. Its frame and face callbacks overwrite the cached
 * tracking result and the parsed face result, and each Update reads those cached values. The first
 * result above None sizes the AR camera. After that, frames with a tracked face move and turn the
 * current model, give its FaceMask materials the camera texture and eye points, and send mouth and
 * blink values to the model's Lua UI. The model loads once per session, and every frame reports a
 * mapped state to the scene UI. StartAR and StopAR must pair, because only StopAR detaches the
 * callbacks.
 */
using DJ;
using LuaFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SeldeRa.InsightAR
{
  /// <summary>
  /// 单脸追踪
  /// </summary>
  public class InsightARFaceManager : BaseManager
  {
    #region 字段
    /// <summary>
    /// Set by Awake for the first instance; any later copy destroys its own GameObject.
    /// </summary>
    private static InsightARFaceManager _instance = null;
    /// <summary>
    /// 面具播放材质数组
    /// </summary>
    private Material[] m_faceMaterials;
    /// <summary>
    /// 三角形绘制
    /// </summary>
    private GameObject m_triangleModel;
    /// <summary>
    /// 平面绘制
    /// </summary>
    private GameObject m_quadModel;
    /// <summary>
    /// 顶点Shader材质
    /// </summary>
    private Material m_lineMaterial;
    /// <summary>
    /// These three hold the previous frame's nose and eye world points, and DrawTriangles averages
    /// each new point with them. On the first call they are still zero, so each vertex lands
    /// halfway between the new point and the world origin.
    /// </summary>
    private Vector3 lastnosWorldPos = Vector3.zero;
    private Vector3 lastleftEyeWorldPos = Vector3.zero;
    private Vector3 lastrightEyeWorldPos = Vector3.zero;
    //设置人脸丢失回调函数
    private static Action ftw;
    #endregion 字段

    #region 公共属性
    /// <summary>
    /// ARFace Manager 的实例化接口
    /// </summary>
    public static InsightARFaceManager Instance
    {
      // Searches the scene when accessed before Awake has stored an instance, and returns null if
      // there is none.
      get
      {
        if (_instance == null)
        {
          _instance = FindObjectOfType(typeof(InsightARFaceManager)) as InsightARFaceManager;
        }

        return _instance;
      }
    }
    #endregion 公共属性

    #region Mono Behaviour
    private void Awake()
    {
      // Keeps one manager: a second copy removes its whole GameObject, not just this component.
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
      // Stopping here removes this object's handlers from the static plugin events, which would
      // otherwise keep referencing it after destruction.
      StopAR();
    }
    #endregion Mono Behaviour

    #region Public Function
    public override void InitAR()
    {
      StartCoroutine(CoStart());
    }

    IEnumerator CoStart()
    {
      // Waits until the frame has rendered before checking camera access. The session starts only
      // when the check returns 0, and nothing here retries otherwise.
      yield return new WaitForEndOfFrame();
      if (InsightARNativePluginStatic.getCameraAccessAndroid() == 0)
      {
        StartAR();
      }
    }

    public override void StartAR()
    {
      // Without this guard a second call would add the handlers again, and each callback would
      // then run twice per frame.
      if (_running)
      {
        return;
      }

      // Cleared so that the first valid result after this start configures the AR camera again.
      _sceneConfiguredForVideo = false;

      _running = true;
      string algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      // Handlers are attached before InitAR so that any result raised during initialisation is
      // already received.
      InsightARPluginFunctions.InsightARFaceUpdatedEvent += FaceUpdate;
      InsightARPluginFunctions.InsightARFrameUpdatedEvent += FrameUpdate;
      InsightARPluginFunctions.InitAR(algPath);
    }

    public override void UpdateAR()
    {
      if (!_running)
      {
        return;
      }

      // Reads the result most recently stored by FrameUpdate. States at or below None mean there
      // is nothing usable yet, so the frame ends without reporting to the UI.
      InsightARState algState = (InsightARState)trackResult.state;
      int reason = trackResult.reason;
      if (algState <= InsightARState.InsightARState_None)
      {
        return;
      }

      //设置相机参数
      if (algState > InsightARState.InsightARState_None && !_sceneConfiguredForVideo)
      {
        // Runs once per start. The video size and fov[1] go to the AR camera, and the sizes are
        // kept for the UV and rect conversions below.
        _videoWidth0 = trackResult.param.width;
        _videoHeight0 = trackResult.param.height;
        float verticalFov = trackResult.param.fov[1];

        InsightARCamera.Instance.SetUpCamera(verticalFov, _videoWidth0, _videoHeight0);
        _sceneConfiguredForVideo = true;
      }

      //单脸追踪失败逻辑处理
      if (faceResult == null || faceResult.GetStatus() < 0 || faceResult.GetFaceNum() < 1)
      {
        // A missing face overrides the plugin state, so the UI sees Track_Lost even while the
        // camera itself is still tracking.
        algState = InsightARState.InsightARState_Track_Lost;
      }
      else
      {
        // Only Tracking and Track_Limited move the model; in other states it stays where it was
        // and only the state is reported.
        if (algState == InsightARState.InsightARState_Tracking || algState == InsightARState.InsightARState_Track_Limited)
        {
          if (faceResult == null || faceResult.GetStatus() < 0)
          {
            return;
          }
          //更新模型位置和朝向
          UdpateModelPosAndRot();
          //更新人脸UV值
          UpdateFaceUV();
          //更新张嘴和眨眼程度
          UpdateMouthAndEyeOpen();

          ///显示模型
          if (m_firstShowModel)
          {
            //显示模型
            if (ARSceneManager.Instance.CurrentScene != null)
            {
              // The model and its UI load once per session, because m_firstShowModel becomes true
              // again only through StopAR or ResetAR.
              ARSceneManager.Instance.CurrentScene.LoadResources(Vector3.zero, 0, () =>
              {
                string modelUIName = ARSceneManager.Instance.CurrentScene.GetModelUIName();
                PanelManager.Instance.CreateUI(modelUIName);
              });
            }
            // Emptying the material cache after the load request makes UpdateFaceUV collect the
            // FaceMask materials again on a later frame.
            m_firstShowModel = false;
            // The new model brings its own face mask materials.
            m_faceMaterials = null;
          }
        }
      }

      // Maps the possibly overridden state to the 3D state code used by the scene UI, and sends it
      // with the plugin's reason code.
      int slam3DState = InsightARUtilityStatic.SlamStateToSlam3DState(algState);
      PanelManager.Instance.UpdateTrackState(ARSceneManager.Instance.CurrentScene.GetSceneUIName(), slam3DState, reason);
    }

    public override void StopAR()
    {
      Debug.Log("Unity Call Stop Face AR");
      if (!_running)
      {
        return;
      }

      _running = false;
      m_firstShowModel = true;

      // Clears the cached state so the stopped session's last result is not kept.
      trackResult.state = 0;
      InsightARPluginFunctions.StopAR();
      InsightARPluginFunctions.InsightARFaceUpdatedEvent -= FaceUpdate;
      InsightARPluginFunctions.InsightARFrameUpdatedEvent -= FrameUpdate;
    }

    public override void ResetAR()
    {
      string algPath = ARSceneManager.Instance.CurrentScene.GetAlgPath();
      // Restarts the plugin with the current scene's algorithm path. The handlers and camera setup
      // stay as they are, and only the first-load flag is re-armed, so the model loads again on
      // the next tracked face.
      InsightARPluginFunctions.ResetAR(algPath);

      m_firstShowModel = true;
    }
    #endregion Public Function

    #region Private Function

    private void FrameUpdate(InsightARResult result, IntPtr pHandler)
    {
      // Stores the whole result; UpdateAR reads it on the next Update.
      trackResult = result;
    }

    private void FaceUpdate(string strFaceResult, IntPtr pHandler)
    {
      // Parses the plugin's JSON face string on every callback and replaces the previous result.
      faceResult = FaceCallback.CreateFromJSON(strFaceResult);
    }

    /// <summary>
    /// 更新嘴巴和眼睛的张开程度
    /// </summary>
    private void UpdateMouthAndEyeOpen()
    {
      ObjectCom currentObj = CreatureModel.Instance.GetCurrentObjCom();
      if (currentObj == null)
      {
        return;
      }
      // Mouth opening is limited to 0–80 and blink to 0 or 1 before the Lua call, so a mouth value
      // of 95 is sent as 80 and a blink of -1 as 0.
      int mouthOpen = faceResult.GetMaxAreaFaceMouthOpen();
      mouthOpen = Mathf.Clamp(mouthOpen, 0, 80);
      int eyeOpen = faceResult.GetMaxAreaFaceBlink();
      eyeOpen = Mathf.Clamp(eyeOpen, 0, 1);
      Util.CallMethod(ARSceneManager.Instance.CurrentScene.GetModelUIName(), "UpdateMouthAndEyeOpen", new object[] { mouthOpen, eyeOpen });
    }

    private void UpdateTestModel()
    {
      // Draws outlines of the largest face: the eye-and-nose triangle, then its rectangle.
      DrawTriangles();
      DrawQuads();
    }

    /// <summary>
    /// 画所有面中，最大的人脸不包含矩形框的三角形
    /// </summary>
    void DrawTriangles()
    {
      List<Vector3> vec3s = new List<Vector3>();

      // Eye points are packed with the left eye in x,y and the right eye in z,w. They are used as
      // 0–1 screen fractions, since they are multiplied by Screen.width and Screen.height.
      Vector4 leftEyeUVNormalised2Screen = faceResult.GetMaxAreaFaceEyesUVs(_videoHeight0, _videoWidth0);
      Camera cameraMain = Camera.main;
      Vector2 noseUVNormalised2Screen = faceResult.GetMaxAreaFaceNoseUVs(_videoHeight0, _videoWidth0);
      // Each point is unprojected 0.6 units past the near clip plane, the same depth
      // UdpateModelPosAndRot uses for the model.
      Vector3 nosWorldPos = cameraMain.ScreenToWorldPoint(new Vector3(noseUVNormalised2Screen.x * Screen.width, noseUVNormalised2Screen.y * Screen.height, cameraMain.nearClipPlane + 0.6f));
      Vector3 leftEyeWorldPos = cameraMain.ScreenToWorldPoint(new Vector3(leftEyeUVNormalised2Screen.x * Screen.width, leftEyeUVNormalised2Screen.y * Screen.height, cameraMain.nearClipPlane + 0.6f));
      Vector3 rightEyeWorldPos = cameraMain.ScreenToWorldPoint(new Vector3(leftEyeUVNormalised2Screen.z * Screen.width, leftEyeUVNormalised2Screen.w * Screen.height, cameraMain.nearClipPlane + 0.6f));
      // Each vertex averages this frame's point with the last one; a nose x of 1.0 following 0.6
      // is drawn at 0.8.
      vec3s.Add(0.5f * nosWorldPos + 0.5f * lastnosWorldPos);
      vec3s.Add(0.5f * leftEyeWorldPos + 0.5f * lastleftEyeWorldPos);
      vec3s.Add(0.5f * rightEyeWorldPos + 0.5f * lastrightEyeWorldPos);
      Vector3[] f = vec3s.ToArray();
      if (m_triangleModel == null)
      {
        m_triangleModel = new GameObject("m_triangleModel");
        m_triangleModel.transform.localRotation = Quaternion.identity;
      }
      MeshFilter meshFilter = m_triangleModel.AddMissingComponent<MeshFilter>();
      MeshRenderer meshRenderer = m_triangleModel.AddMissingComponent<MeshRenderer>();
      // A new mesh is built on every call and assigned to the filter.
      Mesh _instanceMesh = new Mesh();
      _instanceMesh.Clear();
      _instanceMesh.vertices = f;
      // The index pairs 0-1, 1-2 and 2-0 with Lines topology draw the triangle's outline, not a
      // filled face.
      int[] mIndices = new int[6] { 0, 1, 1, 2, 2, 0 };
      _instanceMesh.SetIndices(mIndices, MeshTopology.Lines, 0);
      _instanceMesh.RecalculateBounds();
      meshFilter.mesh = _instanceMesh;
      // material
      meshRenderer.material = m_lineMaterial;
      // Reading .material gives this renderer its own material instance, so this colour affects
      // only this outline.
      meshRenderer.material.SetColor("_Color", new Color(0.333f, 1.0f, 0.992f));

      // The new points become the history only after drawing, so the next call averages against
      // them.
      lastnosWorldPos = nosWorldPos;
      lastleftEyeWorldPos = leftEyeWorldPos;
      lastrightEyeWorldPos = rightEyeWorldPos;
    }

    /// <summary>
    /// 仅画最大的人脸矩形区域
    /// </summary>
    void DrawQuads()
    {
      List<Vector3> vec3s = new List<Vector3>();

      Vector4 rect = faceResult.GetMaxAreaFaceRect();
      Camera cameraMain = Camera.main;
      // Rect x and z are divided by the video height, and y and w by the video width, so the video
      // axes are swapped against the screen; y is also flipped. With a 640×480 video, rect.x 240
      // maps to 240/480 = 0.5 of the screen width, and rect.y 160 maps to 1 − 160/640 = 0.75 of
      // the screen height.
      Vector3 pos1 = cameraMain.ScreenToWorldPoint(new Vector3((rect.x / _videoHeight0) * Screen.width, (1 - (rect.y / _videoWidth0)) * Screen.height, cameraMain.nearClipPlane + 0.6f));
      Vector3 pos3 = cameraMain.ScreenToWorldPoint(new Vector3((rect.x / _videoHeight0) * Screen.width, (1 - (rect.y + rect.w) / _videoWidth0) * Screen.height, cameraMain.nearClipPlane + 0.6f));
      Vector3 pos2 = cameraMain.ScreenToWorldPoint(new Vector3(((rect.x + rect.z) / _videoHeight0) * Screen.width, (1 - (rect.y / _videoWidth0)) * Screen.height, cameraMain.nearClipPlane + 0.6f));
      Vector3 pos4 = cameraMain.ScreenToWorldPoint(new Vector3(((rect.x + rect.z) / _videoHeight0) * Screen.width, (1 - ((rect.y + rect.w) / _videoWidth0)) * Screen.height, cameraMain.nearClipPlane + 0.6f));
      // Corners are added as (x, y), (x+z, y), (x+z, y+w), (x, y+w). This walks round the
      // rectangle, so the four index pairs below close it without crossing lines.
      vec3s.Add(pos1);
      vec3s.Add(pos2);
      vec3s.Add(pos4);
      vec3s.Add(pos3);
      Vector3[] f = vec3s.ToArray();
      if (m_quadModel == null)
      {
        m_quadModel = new GameObject("m_quadModel");
        m_quadModel.transform.localRotation = Quaternion.identity;
      }
      MeshFilter meshFilter = m_quadModel.AddMissingComponent<MeshFilter>();
      MeshRenderer meshRenderer = m_quadModel.AddMissingComponent<MeshRenderer>();
      Mesh _instanceMesh = new Mesh();
      _instanceMesh.Clear();
      _instanceMesh.vertices = f;
      int[] mIndices = new int[8] { 0, 1, 1, 2, 2, 3, 3, 0 };
      _instanceMesh.SetIndices(mIndices, MeshTopology.Lines, 0);
      _instanceMesh.RecalculateBounds();
      meshFilter.mesh = _instanceMesh;

      // 材质
      meshRenderer.material = m_lineMaterial;
      meshRenderer.material.SetColor("_Color", new Color(0.8f, 0.2f, 0.2f));
    }

    /// <summary>
    /// 更新模型的位置和朝向
    /// </summary>
    private void UdpateModelPosAndRot()
    {
      ObjectCom currentObj = CreatureModel.Instance.GetCurrentObjCom();
      if (currentObj == null)
      {
        return;
      }

      Vector4 leftEyeUVNormalised2Screen = faceResult.GetMaxAreaFaceEyesUVs(_videoHeight0, _videoWidth0);
      Camera cameraMain = Camera.main;
      Vector2 noseUVNormalised2Screen = faceResult.GetMaxAreaFaceNoseUVs(_videoHeight0, _videoWidth0);
      // The anchor is the centroid of both eyes and the nose. Eyes at (0.4, 0.6) and (0.6, 0.6)
      // with the nose at (0.5, 0.45) give (0.5, 0.55).
      Vector2 centerUVNormalised2Screen = new Vector2((leftEyeUVNormalised2Screen.z + leftEyeUVNormalised2Screen.x + noseUVNormalised2Screen.x) / 3, (leftEyeUVNormalised2Screen.w + leftEyeUVNormalised2Screen.y + noseUVNormalised2Screen.y) / 3);
      Vector2 centerWorldPos = new Vector2(centerUVNormalised2Screen.x * Screen.width, centerUVNormalised2Screen.y * Screen.height);
      Vector3 targetScreenPos = cameraMain.ScreenToWorldPoint(new Vector3(centerWorldPos.x, centerWorldPos.y, cameraMain.nearClipPlane + 0.6f));
      Quaternion rotation = faceResult.GetMaxAreaFaceRotation();

      // 无缩放安全区，注意！！使用facemanager时，FaceMaskCtrl的eyePosRotCenter节点必须将position信息归0，否则则会漂移。
      Vector4 rect = faceResult.GetMaxAreaFaceRect();

      // Position, rotation and face rect go to the model UI's Lua UpdateModelPos in one call, and
      // the model is placed there.
      Util.CallMethod(ARSceneManager.Instance.CurrentScene.GetModelUIName(), "UpdateModelPos", new object[] { currentObj.gameObject, targetScreenPos, rotation, rect });
    }

    /// <summary>
    /// 更新人脸的UV坐标系
    /// </summary>
    private void UpdateFaceUV()
    {
      ObjectCom currentObj = CreatureModel.Instance.GetCurrentObjCom();
      if (currentObj == null)
      {
        return;
      }

      RenderTexture InsightARRenderTexture = InsightARCamera.Instance.CameraRenderTexture;
      Vector4 leftEyeUVNormalised2Screen = faceResult.GetMaxAreaFaceEyesUVs(_videoHeight0, _videoWidth0);
      // The cache is filled only while it is empty; it is emptied when the model is loaded again.
      if (m_faceMaterials == null || m_faceMaterials.Length == 0)
      {
        m_faceMaterials = GetFaceMaskMaterials();
      }
      // Stays empty when the model has no FaceMask renderer. The loop is then skipped and the
      // search repeats on every frame.
      if (m_faceMaterials == null || m_faceMaterials.Length == 0)
      {
        return;
      }

      // Each FaceMask material gets the AR camera texture as _MainTex and the packed eye points as
      // _EyePosition on every frame.
      for (int i = 0; i < m_faceMaterials.Length; ++i)
      {
        m_faceMaterials[i].SetTexture("_MainTex", InsightARRenderTexture);
        m_faceMaterials[i].SetVector("_EyePosition", leftEyeUVNormalised2Screen);
      }
    }

    private Material[] GetFaceMaskMaterials()
    {
      ObjectCom currentObj = CreatureModel.Instance.GetCurrentObjCom();
      if (currentObj == null)
      {
        return null;
      }
      // Only active renderers are found, because GetComponentsInChildren skips inactive children
      // by default.
      MeshRenderer[] meshRenderers = currentObj.transform.gameObject.GetComponentsInChildren<MeshRenderer>();
      List<Material> materials = new List<Material>();
      for (int i = 0; i < meshRenderers.Length; i++)
      {
        MeshRenderer meshRenderer = meshRenderers[i];
        if (meshRenderer != null)
        {
          // .material returns this renderer's own instance, so textures set later affect only this
          // model.
          Material material = meshRenderer.material;
          if (material != null)
          {
            // Only materials whose shader name is exactly "Unlit/FaceMask" are kept.
            if (material.shader.name == "Unlit/FaceMask")
            {
              materials.Add(material);
            }
          }
        }
      }
      return materials.ToArray();
    }

    void CreateLineMaterial()
    {
      // Creates the material once; Unity's object check also treats a destroyed material as
      // missing.
      if (!m_lineMaterial)
      {
        m_lineMaterial = new Material(Shader.Find("Unlit/Line"));
      }
    }
    #endregion Private Function
  }
}
