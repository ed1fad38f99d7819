using System.IO;
using UnityEngine;

/// <summary>
/// The camera's field of view, as the tracker reports it.
/// </summary>
public class CameraParas
{
    public float fovX;
    public float fovY;
}

/// <summary>
/// The scene's environment: the environment cubemap of the scene's render folder, lit onto the
/// models. The camera parameters the tracker reports are handed in and not kept: nothing reads them.
/// </summary>
public class EnvironmentManager : SingletonMonoBehaviour<EnvironmentManager>
{
    private Texture2D cubeMap;

    public void InitEnvironmentParameters(CameraParas paras)
    {
    }

    /// <summary>
    /// Loads renderPath/EnvCubemap.png, when there, as the global environment map.
    /// </summary>
    public void SetEnvironmentLighting(string renderPath)
    {
        string file = renderPath + "/" + AppStatic.strCubeMap + ".png";
        if (string.IsNullOrEmpty(renderPath) || !File.Exists(file))
        {
            return;
        }
        cubeMap = new Texture2D(1, 1);
        cubeMap.LoadImage(File.ReadAllBytes(file));
        Shader.SetGlobalTexture(AppStatic.strCubeMap, cubeMap);
    }

    public void SetModelCubeMap(Transform model)
    {
        if (cubeMap == null)
        {
            return;
        }
        foreach (Renderer r in model.GetComponentsInChildren<Renderer>())
        {
            if (r.sharedMaterial != null)
            {
                r.material.SetTexture(AppStatic.strModelCubeMap, cubeMap);
            }
        }
    }

    public void Reset()
    {
        cubeMap = null;
        Shader.SetGlobalTexture(AppStatic.strCubeMap, null);
    }
}

/// <summary>
/// The scene's post effects, when the scene has them: on while the scene runs, off once reset.
/// </summary>
public class PostProcessingCtrl : MonoBehaviour
{
    public static PostProcessingCtrl Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void ResetPostEffect()
    {
        enabled = false;
    }

    public void UpdatePostEffect()
    {
        enabled = true;
    }
}

/// <summary>
/// The scene's runtime profiler. It keeps no figures here, so a reset has nothing to clear.
/// </summary>
public class RuntimeProfiler : SingletonMonoBehaviour<RuntimeProfiler>
{
    public static RuntimeProfiler instance
    {
        get { return Instance; }
    }

    public void Reset()
    {
    }
}
