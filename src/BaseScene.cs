using System;
using System.Collections.Generic;
using System.IO;
using LuaFramework;
using SeldeRa.InsightAR;
using UnityEngine;

/// <summary>
/// The activity's scene message: the scenes it offers, the one to open and the device orientation.
/// </summary>
[Serializable]
public class ResourcePathsJSONiOS
{
    public int index;
    public int orientation;
    public List<SceneInfo> scenes = new List<SceneInfo>();
}

/// <summary>
/// One scene of the message: where its content lies and how it runs.
/// </summary>
[Serializable]
public class SceneInfo
{
    public string sceneName;
    public string uiPath;
    public string renderPath;
    public string algPath;
    public string globalConfigPath;
    public int sceneAlg;
    public int luaMode;
    public string sceneUIName;
    public string modelUIName;
    public float animTime;
    public float shadowDistance = 150f;
    public bool touchEnabled;
    public bool touchMove;
    public bool touchEnlarge;
    public bool touchRotate;
    public List<ModelInfo> models = new List<ModelInfo>();

    public string GetSceneUIName()
    {
        return sceneUIName;
    }
}

/// <summary>
/// A model of the scene: its bundle and where it stands.
/// </summary>
[Serializable]
public class ModelInfo
{
    public string path;
    public string assetName;
    public string modelID;
    public string name;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 size = Vector3.one;
    public string authoringToolData;

    public string GetPath() { return path; }
    public Vector3 GetPosition() { return position; }
    public Vector3 GetRotation() { return rotation; }
    public Vector3 GetSize() { return size; }
    public string GetAssetName() { return assetName; }
    public string GetModelID() { return modelID; }
    public string GetName() { return name; }
    public string GetAuthoringToolData() { return authoringToolData; }
}

public enum MMUnityDeviceOrientaion
{
    UIDeviceOrientationPortrait = 1,
    UIDeviceOrientationPortraitUpsideDown = 2,
    UIDeviceOrientationLandscapeLeft = 3,
    UIDeviceOrientationLandscapeRight = 4,
    UIDeviceOrientationLandscape = 5
}

/// <summary>
/// Scene names with their own AR manager; any other name is a marker scene.
/// </summary>
public enum Scenes
{
    main,
    Face,
    UnderWater,
    Storm,
    Preview,
    Eldavel
}

/// <summary>
/// The scene's touch settings (1 on, 0 off): one-finger rotate, two-finger move and rotate.
/// </summary>
[Serializable]
public class GlobalConfig
{
    public int oneFingerR = 1;
    public int twoFingerM = 1;
    public int twoFingerR = 1;

    public static GlobalConfig CreateFromJSON(string json)
    {
        return JsonUtility.FromJson<GlobalConfig>(json);
    }
}

/// <summary>
/// An opened scene: its message's settings, its models and its UI.
/// </summary>
public abstract class BaseScene
{
    public GlobalConfig m_globalConfig;
    public string m_globalConfigPath;
    public string m_uiPath;
    public SceneInfo m_sceneInfo;
    protected MMUnityDeviceOrientaion m_orientation;

    public void InitScenePaths(ResourcePathsJSONiOS path, int index, MMUnityDeviceOrientaion orientation)
    {
        m_sceneInfo = path.scenes[index];
        m_uiPath = m_sceneInfo.uiPath;
        m_globalConfigPath = m_sceneInfo.globalConfigPath;
        m_orientation = orientation;
    }

    public abstract void InitScene(ResourcePathsJSONiOS path, int index, MMUnityDeviceOrientaion orientation);

    public abstract void CloseScene();

    public abstract int GetDiableAutoScale();

    /// <summary>
    /// The AR manager that runs this scene, as InsightARCamera chooses it.
    /// </summary>
    protected BaseManager GetARManager()
    {
        string sceneName = GetSceneName();
        if (sceneName == Scenes.Face.ToString())
        {
            return InsightARFaceManager.Instance;
        }
        if (sceneName == Scenes.UnderWater.ToString() || sceneName == Scenes.Storm.ToString())
        {
            return InsightARKitManager.Instance;
        }
        if (sceneName == Scenes.main.ToString())
        {
            return InsightARLQManager.Instance;
        }
        if (sceneName == Scenes.Preview.ToString())
        {
            return InsightARPreviewManager.Instance;
        }
        return InsightARManager.Instance;
    }

    /// <summary>
    /// The scene's render settings: its environment lighting.
    /// </summary>
    public void LoadSceneAssetBundles()
    {
        EnvironmentManager.Instance.SetEnvironmentLighting(GetRenderPath());
    }

    public void DestroyScenePrefabs()
    {
        CreatureModel.Instance.DestroyModels();
    }

    public void CloseSceneData()
    {
        DestroyScenePrefabs();
        m_globalConfig = null;
    }

    public virtual void SetQualitySettings()
    {
        QualitySettings.shadowDistance = m_sceneInfo.shadowDistance;
    }

    public virtual string GetSceneUIName()
    {
        return m_sceneInfo.GetSceneUIName();
    }

    public virtual void ResetScene()
    {
        DestroyScenePrefabs();
    }

    /// <summary>
    /// Enters the scene's Lua and UI again and restarts tracking.
    /// </summary>
    public virtual void ReEnterScene()
    {
        EnterUI();
        GetARManager().ResetAR();
    }

    public void EnterUI()
    {
        CtrlMgr.Instance.uiManager.SetContentPath(GetUIPath());
        CtrlMgr.Instance.uiManager.Init();
        if (!string.IsNullOrEmpty(GetUIPath()))
        {
            PanelManager.Instance.CreateUI(GetSceneUIName());
        }
    }

    public virtual void StopScene()
    {
        ResetScene();
        GetARManager().StopAR();
    }

    public virtual GlobalConfig GetGlobalConfig()
    {
        string configJsonPath = m_globalConfigPath + "/" + "globalConfig.json";
        if (File.Exists(configJsonPath))
        {
            return GlobalConfig.CreateFromJSON(File.ReadAllText(configJsonPath));
        }
        return new GlobalConfig();
    }

    public string GetSceneName() { return m_sceneInfo.sceneName; }
    public string GetUIPath() { return m_sceneInfo.uiPath; }
    public string GetRenderPath() { return m_sceneInfo.renderPath; }
    public string GetAlgPath() { return m_sceneInfo.algPath; }
    public int GetSceneAlg() { return m_sceneInfo.sceneAlg; }
    public int GetLuaMode() { return m_sceneInfo.luaMode; }
    public string GetModelUIName() { return m_sceneInfo.modelUIName; }
    public float GetAnimTime() { return m_sceneInfo.animTime; }
    public MMUnityDeviceOrientaion GetOrientation() { return m_orientation; }
    public bool GetTouchEnabled() { return m_sceneInfo.touchEnabled; }
    public bool GetTouchMoveType() { return m_sceneInfo.touchMove; }
    public bool GetTouchEnlargeType() { return m_sceneInfo.touchEnlarge; }
    public bool GetTouchRotateType() { return m_sceneInfo.touchRotate; }

    /// <summary>
    /// Loads the scene's models; ev runs once the first one is placed.
    /// </summary>
    public void LoadResources(Vector3 pos, int sceneType, Action ev)
    {
        CreatureModel.Instance.InitModels(m_sceneInfo.models, pos, sceneType, ev);
    }

    public void ShowModelAndUI(bool show)
    {
        if (show)
        {
            CreatureModel.Instance.Show();
            PanelManager.Instance.CreateUI(GetModelUIName());
        }
        else
        {
            CreatureModel.Instance.Hide();
            PanelManager.Instance.CloseUI(GetModelUIName());
        }
    }
}
