/*
 * Shows a loading screen suited to the device orientation while the scene named by
 * LoadingSceneManager.lastSceneName loads in the background. Start runs two coroutines side by
 * side: one chooses the icon and canvas scaling from the current AR scene's orientation, and the
 * other starts the asynchronous load one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadingSceneCtrl : MonoBehaviour {
    /// <summary>
    /// The first access searches the loaded scenes and caches the result; it returns null when no
    /// instance exists.
    /// </summary>
    public static LoadingSceneCtrl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LoadingSceneCtrl)) as LoadingSceneCtrl;
            }
            return _instance;
        }
    }
    private static LoadingSceneCtrl _instance = null;
    AsyncOperation ayncOperation;
    public GameObject icon1, icon2;
    void Start()
    {

        StartCoroutine(ISetScreenLogo());
        //开启异步任务进行异步加载指定的场景
        StartCoroutine(ILoadingSceneAsync(LoadingSceneManager.lastSceneName, LoadingSceneManager.evDone));
    }

    void Update()
    {

    }

    private void OnGUI()
    {


    }

    IEnumerator ISetScreenLogo()
    {
        MMUnityDeviceOrientaion orientation = ARSceneManager.Instance.CurrentScene.GetOrientation();
        yield return new WaitForEndOfFrame();
        // In portrait, the UI uses a 1080x1920 reference with matchWidthOrHeight 1, so it scales
        // by screen height; other orientations keep the scaler's existing settings.
        if (orientation == MMUnityDeviceOrientaion.UIDeviceOrientationPortrait)
        {
            CanvasScaler scaler = this.transform.GetComponentInParent<CanvasScaler>();
            if (scaler != null)
            {
                scaler.referenceResolution = new Vector2(1080, 1920);
                scaler.matchWidthOrHeight = 1f;
            }
            icon1.SetActive(true);
            icon2.SetActive(false);
            Canvas.ForceUpdateCanvases();
        }
        else
        {
            icon1.SetActive(false);
            icon2.SetActive(true);
        }
    }

    IEnumerator ILoadingSceneAsync(string name, System.Action ev = null)
    {
        // Waiting until the end of the frame lets the loading screen draw once before the load
        // begins.
        yield return new WaitForEndOfFrame();
        // LoadSceneAsync's default single mode replaces the loaded scenes, so this object is
        // unloaded once loading completes.
        ayncOperation = SceneManager.LoadSceneAsync(name);
        yield return ayncOperation;

    }
}
