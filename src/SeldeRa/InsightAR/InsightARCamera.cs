/*
 * Draws the native AR camera feed behind the scene and moves the camera to the tracked pose. Each
 * OnPreRender checks that the manager matching the current scene name is running. It then has the
 * plugin update the video texture, wraps the native handle in an external Texture2D, and gives the
 * video material a rotation and texture-coordinate scales taken from the device orientation and
 * the aspect ratios. On first use it builds a command buffer that draws the video before opaque
 * geometry and copies the result into a render texture, published as the global _VideoTexture.
 * SetUpCamera stores the video size and field of view that the aspect math and CalculateFov use,
 * and OnDestroy releases the buffer and textures.
 */
using System;

using System.Collections;

using System.Collections.Generic;


using SeldeRa.InsightAR;


using UnityEngine;

using UnityEngine.Rendering;



namespace SeldeRa.InsightAR
{
public class InsightARCamera : MonoBehaviour {

    private Camera mainCamera;

    private Texture2D _videoTextureY;

    private Texture2D _videoTextureCbCr;

    /// <summary>
    /// Refreshed from the plugin on every OnPreRender that gets past the running checks.
    /// </summary>
    private InsightARTextureHandles handles;	

    /// <summary>
    /// Stays at 640x480 until SetUpCamera replaces it, together with _videoHeight0. The pair gives
    /// the video aspect used for cropping and in CalculateFov.
    /// </summary>
    private int m_videoWith = 640;

    private int _videoHeight0 = 480;

    private IntPtr m_textureHandlerY = IntPtr.Zero;

    private int m_textureHanlderCbCr = 0;    

    public Material _videoMaterial0;

    /// <summary>
    /// Reset in Start and set at the end of InitializeCommandBuffer, so the buffer is built once
    /// per component.
    /// </summary>
    private bool bCommandBufferInitialized;

    private CommandBuffer m_VideoCommandBuffer;

	private RenderTexture m_cam_renderTexture;

    private string m_sceneName;

    private static InsightARCamera _instance = null;

    public static InsightARCamera Instance
    {
        get {
            // The instance is found lazily in the scene when Awake has not registered one yet.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InsightARCamera)) as InsightARCamera;
            }
            return _instance;
        }
    }

    public RenderTexture CameraRenderTexture
    {
        get { return m_cam_renderTexture; }
    }

    void Awake() 
    {        
        // A second instance destroys its whole GameObject, not only this component.
        if (_instance != null && _instance != this)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        _instance = this;
        mainCamera = GetComponent<Camera>();
    }

    void Start()
    {
        bCommandBufferInitialized = false;
        // The scene name is read only once. If no scene is current at Start it stays null, and
        // OnPreRender then returns at once every frame.
        if (ARSceneManager.Instance.CurrentScene != null)
        {
            m_sceneName = ARSceneManager.Instance.CurrentScene.GetSceneName();
        }
    }

    void Update() 
    {

    }

    public void OnPreRender()
    {


        if (string.IsNullOrEmpty(m_sceneName)) { return; }

        // The scene name decides whose StartRunning gates the frame: Face, UnderWater or Storm,
        // main, and Preview each have their own manager, and any other name falls back to
        // InsightARManager.
        if (m_sceneName.Equals(Scenes.Face.ToString()))
        {
            if (!InsightARFaceManager.Instance.StartRunning)
            {
                return;
            }

        }
        else if (m_sceneName.Equals(Scenes.UnderWater.ToString()) || m_sceneName.Equals(Scenes.Storm.ToString()))
        {
            if (!InsightARKitManager.Instance.StartRunning)
            {
                return;
            }
        }
        else if (m_sceneName.Equals(Scenes.main.ToString()))
        {
            if (!InsightARLQManager.Instance.StartRunning)
            {
                return;
            }

        }else if(m_sceneName.Equals(Scenes.Preview.ToString()))
        {
            if (!InsightARPreviewManager.Instance.StartRunning)
            {
                return;
            }
        }
            
        else
        {
           
            if (!InsightARManager.Instance.StartRunning)
            {
 
                return;
            }
        }

		// The plugin event runs on the render thread and asks the plugin to refresh the video
		// before the handles are read.
		GL.IssuePluginEvent(InsightARPluginFunctions.UpdateVideoTexture(), 1);	
		
		handles = InsightARPluginFunctions.GetARVideoTextureHandles();


        // With no native handle nothing is updated this frame, and the material keeps whatever
        // texture it had.
        if (handles.textureY == System.IntPtr.Zero) {
            return;
        }

        // The wrapper size comes from the screen resolution, not from the video size.
        Resolution _currentResolution = Screen.currentResolution;

        // The external texture is rebuilt only when the native handle changes, and the old wrapper
        // is destroyed. Otherwise the same wrapper is repointed below. Its size comes from the
        // screen resolution.
        if (_videoTextureY == null || m_textureHandlerY != handles.textureY)
 
        {
            if (_videoTextureY != null)
                GameObject.Destroy(_videoTextureY);
            _videoTextureY = Texture2D.CreateExternalTexture(_currentResolution.width, _currentResolution.height, TextureFormat.RGBA32, false, false,handles.textureY);
            _videoTextureY.hideFlags = HideFlags.DontSaveInBuild | HideFlags.DontUnloadUnusedAsset |HideFlags.HideAndDontSave;

            _videoTextureY.filterMode = FilterMode.Bilinear;

            _videoTextureY.wrapMode = TextureWrapMode.Repeat;

            _videoTextureY.anisoLevel = 0;

        }

  

        // Runs after the texture exists, because the buffer draws with _videoMaterial0.
        if (!bCommandBufferInitialized)
        {
            InitializeCommandBuffer();
        }

        // Remembered so that next frame's comparison can detect a changed native handle.
        m_textureHandlerY = handles.textureY;


        _videoTextureY.UpdateExternalTexture(handles.textureY);

        _videoMaterial0.SetTexture("_MainTex", _videoTextureY);


        //旋转角度

        int isRotate = 0;
        float angle = 0;


        // Portrait rotates by -90 and upside-down by 90, with isRotate 1. Landscape left uses -180
        // and right uses 0. Plain Landscape and any other value keep angle 0, unrotated.
        MMUnityDeviceOrientaion currentDeviceOrient = ARSceneManager.Instance.CurrentScene.GetOrientation();
        if(currentDeviceOrient == MMUnityDeviceOrientaion.UIDeviceOrientationPortrait)
        {
            angle = -90;
            isRotate = 1;
        }
        else if(currentDeviceOrient == MMUnityDeviceOrientaion.UIDeviceOrientationPortraitUpsideDown) 
        {
            angle = 90;
            isRotate = 1;
        }
        else if (currentDeviceOrient == MMUnityDeviceOrientaion.UIDeviceOrientationLandscapeLeft) 
        {
            isRotate = 0;
            angle = -180;
        }
        else if (currentDeviceOrient == MMUnityDeviceOrientaion.UIDeviceOrientationLandscapeRight) 
        {
            isRotate = 0;
            angle = 0;
        }
        else if (currentDeviceOrient == MMUnityDeviceOrientaion.UIDeviceOrientationLandscape) 
        {
            isRotate = 0;
        }

        // Example: a 640x480 video gives 1.333. A 1920x1080 screen has ratio 1.778, which is above
        // 1, so finalValue is 1.333/1.778 = 0.75. A 1080x1920 screen gives 1.333*0.5625, also
        // 0.75.
        float proportionValue = (float)m_videoWith / (float)_videoHeight0;
        float ratio = (float)_currentResolution.width / (float)_currentResolution.height;
        float finalValue = ratio > 1.0f ? proportionValue / ratio : proportionValue * ratio;

        float texCoordScaleX = 1f;
        float texCoordScaleY = 1f;
        // When rotated, the axes swap, so a finalValue below 1 shrinks X instead of Y. In the
        // 1080x1920 portrait example, texCoordScaleX becomes 0.75. A finalValue of exactly 1
        // leaves both scales at 1.
        if (isRotate == 1)
        {
            if (finalValue < 1f)
            {
                texCoordScaleX = finalValue;
            }
            else if (finalValue > 1)
            {
                texCoordScaleY = 1 / finalValue;
            }
        }
        else if (isRotate == 0)
        {
            if (finalValue < 1f)
            {
                texCoordScaleY = finalValue;
            }
            else if (finalValue > 1f)
            {
                texCoordScaleX = 1 / finalValue;
            }

        }

        //旋转材质
        Matrix4x4 rotationMat = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), Vector3.one);

        _videoMaterial0.SetMatrix("_TextureRotation", rotationMat);
        _videoMaterial0.SetFloat("_texCoordScaleX", texCoordScaleX);
        _videoMaterial0.SetFloat("_texCoordScaleY", texCoordScaleY);
        // Set to 1 on every frame, replacing the 0 written while the command buffer was built.
        _videoMaterial0.SetInt("_isWhite", 1);
    }




	  
	
	/// <summary>
	/// Issues the same video-update plugin event as OnPreRender, but only after the frame has
	/// finished rendering.
	/// </summary>
	IEnumerator updateVideoAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		GL.IssuePluginEvent(InsightARPluginFunctions.UpdateVideoTexture(), 1);
	}
	

    /// <summary>
    /// The command buffer, once built, is detached and released before the textures it draws with.
    /// </summary>
    void OnDestroy() 
    {

		if(GetComponent<Camera>() != null && m_VideoCommandBuffer != null){
			GetComponent<Camera>().RemoveCommandBuffer(CameraEvent.BeforeForwardOpaque, m_VideoCommandBuffer);
			m_VideoCommandBuffer.Release();
		}
		if (m_cam_renderTexture != null) {
			m_cam_renderTexture.Release();
			m_cam_renderTexture = null;
		}		
        if (null != _videoTextureCbCr)
        {
            GameObject.Destroy(_videoTextureCbCr);
            _videoTextureCbCr = null;
        }

        if (null != _videoTextureY)
        {
            GameObject.Destroy(_videoTextureY);
            _videoTextureY = null;
        }
    }

	
    private void InitializeCommandBuffer() 
    {
		m_VideoCommandBuffer = new CommandBuffer();
        // The material's shader is swapped for one found by name before the buffer records its
        // draws.
        _videoMaterial0.shader = Shader.Find("VideoPlaneNoLight");


        _videoMaterial0.SetInt("_isWhite", 0);

        // A Blit with a null source draws the material full-screen into the current target, so the
        // video becomes the background before opaque geometry.
        m_VideoCommandBuffer.Blit(null, BuiltinRenderTextureType.CurrentActive, _videoMaterial0);

		// Sized once from Camera.main's pixel size, and not resized if the screen changes later.
		if (m_cam_renderTexture == null)
		{
			int camWidth = Camera.main.pixelWidth;
			int camHeight = Camera.main.pixelHeight;
			m_cam_renderTexture = new RenderTexture(camWidth, camHeight, 0);
			m_cam_renderTexture.wrapMode = TextureWrapMode.Repeat;
			m_cam_renderTexture.Create();
		}

		// The source is whatever target is active when the buffer runs, the video just drawn.
		m_VideoCommandBuffer.Blit(BuiltinRenderTextureType.CurrentActive, m_cam_renderTexture);
		// Published globally so that any shader can sample the copied camera background.
		Shader.SetGlobalTexture("_VideoTexture", m_cam_renderTexture);
		RenderTexture.active = null;
        GetComponent<Camera>().AddCommandBuffer(CameraEvent.BeforeForwardOpaque, m_VideoCommandBuffer);

        bCommandBufferInitialized = true;
    }

    public void SetUpCamera(float fov, int width, int height)
    {
        // A zero or negative fov is ignored, and then the video size is not updated either.
        if (mainCamera == null || fov <= 0) {
            return;
        }
        m_videoWith = width;
        _videoHeight0 = height;
        mainCamera.fieldOfView = fov;
       
    }

    /// <summary>
    /// m must hold at least seven values: position x, y, z, then the quaternion x, y, z, w. Nothing
    /// is applied while no scene is current.
    /// </summary>
    public void ApplyCameraTracking(float[] m)
    {
        if (ARSceneManager.Instance.CurrentScene != null)
        {
            transform.localPosition = new Vector3(m[0], m[1], m[2]);
            transform.localRotation = new Quaternion(m[3], m[4], m[5], m[6]);
        }
    }

    public void ApplyCameraTracking(Vector3 pos,Quaternion q)
    {
        transform.localPosition = pos;
        transform.localRotation = q;
    }

    /// <summary>
    /// Treats fieldOfView as the angle across the video width and returns the angle across the same
    /// width divided by the screen aspect. Example: fov 60 with a 640x480 video gives distance
    /// 320/tan30 = 554.3. On a 16:9 screen heightRendered is 360, so the result is
    /// 2*atan(180/554.3), about 36 degrees.
    /// </summary>
    public float CalculateFov(float fieldOfView)
    {
        float distance = 0.5f / Mathf.Tan(fieldOfView / 2 * Mathf.PI / 180) * m_videoWith;
        float hozFOV = Mathf.Atan(0.5f / distance * _videoHeight0) * 2 / Mathf.PI * 180;
        float aspect = (float)Screen.width / (float)Screen.height;
        float heightRendered = m_videoWith / aspect;
        return 2.0f * Mathf.Atan(heightRendered * Mathf.Tan(0.5f * hozFOV * Mathf.PI / 180.0f) / _videoHeight0) * 180.0f
                / Mathf.PI;

    }
	

    
}
}
