using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the scene the activity asks for, through the loading scene, and leaves, resets or
/// re-enters it.
/// </summary>
public class ARSceneManager
{
    private static ARSceneManager _instance;

    public static ARSceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ARSceneManager();
            }
            return _instance;
        }
    }

    public BaseScene CurrentScene { get; private set; }

    public void EnterScene(ResourcePathsJSONiOS paths)
    {
        if (CurrentScene != null)
        {
            CurrentScene.CloseScene();
        }
        MMUnityDeviceOrientaion orientation = (MMUnityDeviceOrientaion)paths.orientation;
        string sceneName = paths.scenes[paths.index].sceneName;
        if (sceneName == Scenes.Preview.ToString())
        {
            CurrentScene = new ARPreviewScene(paths, paths.index, orientation);
        }
        else
        {
            CurrentScene = new ARScene(paths, paths.index, orientation);
        }
        LoadingSceneManager.lastSceneName = sceneName;
        LoadingSceneManager.evDone = Callback.UnityLoadFinishCallback;
        SceneManager.LoadSceneAsync(LoadingSceneManager.loadingSceneName);
    }

    public void Exit()
    {
        if (CurrentScene == null)
        {
            return;
        }
        CurrentScene.StopScene();
        CurrentScene.CloseScene();
        Callback.UnityExitCallback();
    }

    public void ResetScene()
    {
        CurrentScene.ResetScene();
    }

    public void ReEnterScene()
    {
        CurrentScene.ReEnterScene();
    }
}

/// <summary>
/// What the loading scene loads next, and what runs once that scene has started.
/// </summary>
public static class LoadingSceneManager
{
    public const string loadingSceneName = "Loading";
    public static string lastSceneName;
    public static Action evDone;
}

/// <summary>
/// Receives the activity's messages (sent to this object by name) and answers it.
/// </summary>
public class NativeMessageCtrl : SingletonMonoBehaviour<NativeMessageCtrl>
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The scene message: a ResourcePathsJSONiOS in JSON.
    /// </summary>
    public void OpenScene(string json)
    {
        ARSceneManager.Instance.EnterScene(JsonUtility.FromJson<ResourcePathsJSONiOS>(json));
    }

    public void UnityFinishPreviewCallback()
    {
        Callback.UnityLoadFinishCallback();
    }

    /// <summary>
    /// The activity's recording: saved into its video folder, then handed back to it.
    /// </summary>
    public void StartRecording(string message)
    {
        SeldeRa.InsightAR.InsightARCaptureRecordManager.Instance.StartRecording(true);
    }

    public void StopRecording(string message)
    {
        SeldeRa.InsightAR.InsightARCaptureRecordManager.Instance.StopRecording();
    }
}
