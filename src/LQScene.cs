using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object placed in an LQ scene.
/// </summary>
public class SceneObj {
    public string name;
    public GameObject gameObject;
}

/// <summary>
/// A scene of placed objects that Lua edits.
/// </summary>
public class LQScene {
    public string Name;
    public List<SceneObj> ObjList = new List<SceneObj>();

    public LQScene(string sceneName) {
        Name = sceneName;
    }

    public void RemoveAll() {
        foreach (SceneObj obj in ObjList) {
            if (obj.gameObject != null) {
                Object.Destroy(obj.gameObject);
            }
        }
        ObjList.Clear();
    }
}

/// <summary>
/// Holds the LQ scene being edited.
/// </summary>
public class LQSceneManager {
    private static LQSceneManager _instance;
    private LQScene currentScene;

    public static LQSceneManager Instance {
        get {
            if (_instance == null) {
                _instance = new LQSceneManager();
            }
            return _instance;
        }
    }

    public LQScene GetCurrentScene() {
        if (currentScene == null) {
            currentScene = new LQScene(Scenes.main.ToString());
        }
        return currentScene;
    }
}
