/*
 * Keeps the objects of an editable scene in ObjList and mirrors them in the engine. Every add path
 * goes through Place or AddLoadedObject, which instantiate or find the object, put pickable ones
 * on layer 11 with PickModelManager, and record a SceneObj. Remove, Combine and Save then work
 * only on ObjList, so an object made outside these methods is unknown to them. ParseSceneJson
 * rebuilds objects from JSON, and Save writes their current transforms back. Constructing an
 * LQScene makes it LQSceneManager's current scene, so only the latest one is reached through the
 * manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// An object placed in an LQ scene, as the scene's JSON keeps it.
/// </summary>
[Serializable]
public class SceneObj
{
    public string name;
    public string assetName;
    public int id;
    public TargetPlane plane;
    public bool isStatic;
    public bool isCombine;
    public bool isReplaceable;
    public string text;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale = Vector3.one;
    /// <summary>
    /// Set at run time and kept out of the JSON; Remove, Save and the lookups all match on it.
    /// </summary>
    [NonSerialized]
    public GameObject gameObject;
}

/// <summary>
/// A scene of placed objects that Lua edits. Objects come from the content's bundles, one a name
/// (name.unity3d holding the asset name); pickable ones join PickModelManager on layer 11. Save
/// writes the scene's JSON as Name.json into the streaming assets.
/// </summary>
public class LQScene
{
    [Serializable]
    class SceneJson
    {
        public List<SceneObj> objects = new List<SceneObj>();
    }

    public const int PickLayer = 11;
    public Camera _mainCamera;
    /// <summary>
    /// Holds every placed, loaded or combine-group record in insertion order; combine groups are in
    /// it, but Save leaves them out.
    /// </summary>
    public List<SceneObj> ObjList = new List<SceneObj>();
    /// <summary>
    /// The next free id. Place raises it past any id it receives, and AddLoadedObject and Combine
    /// take it and then increment it, so fresh ids stay above those loaded from JSON.
    /// </summary>
    public int m_id;
    public string sceneJsonStr;
    public string Name;

    public LQScene(string sceneName)
    {
        Name = sceneName;
        _mainCamera = Camera.main;
        // The newest scene replaces any earlier one as the manager's current scene.
        LQSceneManager.Instance.currentScene = this;
    }

    static GameObject LoadAsset(string assetName)
    {
        // Each asset lives in a bundle named after it plus .unity3d, so "chair" loads from
        // chair.unity3d.
        return AssetManager.Instance.LoadAsset<GameObject>(assetName + ".unity3d", assetName);
    }

    /// <summary>
    /// Shared by every add path. pos, rot and scale are local to parent, or world when parent is
    /// null. A missing prefab logs an error and returns null with nothing added, so callers must
    /// check for null.
    /// </summary>
    SceneObj Place(string assetName, Transform parent, Vector3 pos, Vector3 scale, Quaternion rot, TargetPlane plane, int id, bool pickable)
    {
        GameObject prefab = LoadAsset(assetName);
        if (prefab == null)
        {
            Debug.LogError(assetName + " is not in the content");
            return null;
        }
        GameObject go = Object.Instantiate(prefab, parent);
        go.name = assetName;
        go.transform.localPosition = pos;
        go.transform.localRotation = rot;
        go.transform.localScale = scale;
        go.transform.AddBoxColliderWhenRootColliderNone();
        ModelInfoConfig config = go.AddMissingComponent<ModelInfoConfig>();
        // The plane and the current plane both start as the given plane.
        config.plane = config.curPlane = plane;
        go.AddMissingComponent<ProcessCollision>().UpdateSphereAndBound();
        if (pickable)
        {
            // Only pickable objects go on layer 11 and to PickModelManager; static ones keep the
            // prefab's layer.
            go.layer = PickLayer;
            go.AddMissingComponent<PickSizeShow>();
            PickModelManager.Instance.AddPickObject(go, id);
        }
        SceneObj obj = new SceneObj { name = assetName, assetName = assetName, id = id, plane = plane, isStatic = !pickable, gameObject = go };
        ObjList.Add(obj);
        // Keeps ids unique past loaded ones: with m_id 5 and an incoming id 9, m_id becomes 10;
        // with id 3 it stays 5.
        m_id = Math.Max(m_id, id + 1);
        return obj;
    }

    public void AddGameObject(string name, Vector3 pos, Quaternion rot)
    {
        Place(name, null, pos, Vector3.one, rot, TargetPlane.Ground, m_id, true);
    }

    /// <summary>
    /// Adds the object where the camera looks, on the room's plane it looks at.
    /// </summary>
    public void AddGameObjectDelegateLua(string objName)
    {
        SceneObj obj = Place(objName, null, Vector3.zero, Vector3.one, Quaternion.identity, TargetPlane.Ground, m_id, true);
        if (obj != null)
        {
            // The object is placed at the origin, then handed to the helper; only the Key of the
            // helper's result is kept here, as the record's plane.
            obj.plane = Helper.GetCameraViewPos(obj.gameObject).Key;
        }
    }

    public void AddPickObjectLua(string pickTargetName, Vector3 pickPos)
    {
        Place(pickTargetName, null, pickPos, Vector3.one, Quaternion.identity, TargetPlane.Ground, m_id, true);
    }

    public void AddSceneStaticObject(string assetName, Transform parent, TargetPlane planeInfo, Vector3 pos, Vector3 scale, Quaternion rot, int id, bool useLowPoly)
    {
        // The low-poly variant is used only when its bundle loads; otherwise the full asset is
        // placed. The check loads the prefab once, and Place loads it again.
        if (useLowPoly && LoadAsset(assetName + "_low") != null)
        {
            assetName += "_low";
        }
        Place(assetName, parent, pos, scale, rot, planeInfo, id, false);
    }

    public void AddPickObject(string assetName, Transform parent, Vector3 pos, Vector3 scale, Quaternion rot, bool isCombineModel, string text, TargetPlane parentPlane, int instanceID, bool isReplaceable)
    {
        SceneObj obj = Place(assetName, parent, pos, scale, rot, parentPlane, instanceID, true);
        if (obj != null)
        {
            obj.isCombine = isCombineModel;
            obj.text = text;
            obj.isReplaceable = isReplaceable;
        }
    }

    /// <summary>
    /// Makes an object already in the scene one of its objects, one that can be picked if pickable.
    /// </summary>
    public void AddLoadedObject(string itemName, bool pickable)
    {
        // GameObject.Find matches by name among active objects only, so an inactive or absent
        // object adds nothing.
        GameObject go = GameObject.Find(itemName);
        if (go == null)
        {
            return;
        }
        if (pickable)
        {
            go.layer = PickLayer;
            PickModelManager.Instance.AddPickObject(go, m_id);
        }
        // The same id goes to PickModelManager and to the record; the increment comes afterward so
        // the next object gets a new id.
        ObjList.Add(new SceneObj { name = itemName, assetName = itemName, id = m_id++, isStatic = !pickable, gameObject = go });
    }

    public SceneObj GetSceneObject(GameObject pickGameObj)
    {
        // Returns the first record whose object is this one, or null.
        return ObjList.Find(o => o.gameObject == pickGameObj);
    }

    public void RemoveGameObject(string objName)
    {
        // Matches only the first record with that name; any others with the same name stay.
        SceneObj obj = ObjList.Find(o => o.name == objName);
        if (obj != null)
        {
            Remove(obj);
        }
    }

    public void RemoveGameObject(GameObject pickTargetObj)
    {
        SceneObj obj = GetSceneObject(pickTargetObj);
        if (obj != null)
        {
            Remove(obj);
        }
    }

    public void RemoveCurrentPickObj()
    {
        PickObject pick = PickModelManager.Instance.CurrentPickObject;
        if (pick != null)
        {
            RemoveGameObject(pick.GameObjectPick);
        }
    }

    void Remove(SceneObj obj)
    {
        // The record leaves the list even when its object is already destroyed. Unregistering from
        // picking and destroying happen only for a live object.
        ObjList.Remove(obj);
        if (obj.gameObject != null)
        {
            PickModelManager.Instance.RemovePickObject(obj.gameObject);
            Object.Destroy(obj.gameObject);
        }
    }

    public void RemoveAll()
    {
        // Iterates a copy because Remove takes entries out of ObjList.
        foreach (SceneObj obj in ObjList.ToArray())
        {
            Remove(obj);
        }
    }

    /// <summary>
    /// The picked object shows the texture of the image file.
    /// </summary>
    public void ReplacePickObjectTexture(string texturePath)
    {
        PickObject pick = PickModelManager.Instance.CurrentPickObject;
        if (pick == null || !File.Exists(texturePath))
        {
            return;
        }
        Texture2D texture = Helper.GetTexture(texturePath);
        foreach (Renderer r in pick.GameObjectPick.GetComponentsInChildren<Renderer>())
        {
            if (r.sharedMaterial != null)
            {
                // Renderer.material gives each renderer its own material instance, so other
                // objects sharing the asset's material keep their texture. Renderers with no
                // material are skipped.
                r.material.mainTexture = texture;
            }
        }
    }

    /// <summary>
    /// Moves the picked object into the combine group of that name (tagged "Combine"), whose box
    /// then holds all its parts; with isCombineMaterialAndTexture the parts share the group's first
    /// part's material.
    /// </summary>
    public void AddCombineObject(string gameObjName, bool isCombineMaterialAndTexture)
    {
        PickObject pick = PickModelManager.Instance.CurrentPickObject;
        if (pick != null)
        {
            Combine(gameObjName, new[] { pick.GameObjectPick }, isCombineMaterialAndTexture);
        }
    }

    public void AddAllCombineObject()
    {
        // The parts are every pickable record that still has a live object.
        List<GameObject> parts = ObjList.FindAll(o => !o.isStatic && o.gameObject != null).ConvertAll(o => o.gameObject);
        Combine(Name + "_Combine", parts, false);
    }

    void Combine(string groupName, IList<GameObject> parts, bool shareMaterial)
    {
        // A group is found by name among combine records. Otherwise an empty one is made on layer
        // 11, tagged Combine, given the next id and registered for picking.
        SceneObj group = ObjList.Find(o => o.name == groupName && o.isCombine);
        if (group == null)
        {
            GameObject go = new GameObject(groupName) { tag = "Combine", layer = PickLayer };
            group = new SceneObj { name = groupName, assetName = groupName, id = m_id++, isCombine = true, gameObject = go };
            ObjList.Add(group);
            PickModelManager.Instance.AddPickObject(go, group.id);
        }
        // A new group has no renderer yet, so shared starts as null. The first part with a
        // renderer then keeps its own material and lends it to the later parts. With parts A, B
        // and C and shareMaterial set, B and C take A's material.
        Renderer first = group.gameObject.GetComponentInChildren<Renderer>();
        Material shared = first != null ? first.sharedMaterial : null;
        foreach (GameObject part in parts)
        {
            // Reparenting keeps world position by default, so parts stay where they were, but
            // their local transforms now refer to the group.
            part.transform.SetParent(group.gameObject.transform);
            Renderer r = part.GetComponentInChildren<Renderer>();
            if (shareMaterial && r != null)
            {
                if (shared == null)
                {
                    shared = r.sharedMaterial;
                }
                else
                {
                    r.sharedMaterial = shared;
                }
            }
        }
        BoxCollider box = group.gameObject.GetComponent<BoxCollider>();
        if (box != null)
        {
            // The box is destroyed at once rather than at frame end, so the next call no longer
            // sees the old box on the group.
            Object.DestroyImmediate(box);
        }
        group.gameObject.transform.AddBoxColliderWhenRootColliderNone();
        group.gameObject.AddMissingComponent<PickSizeShow>();
    }

    /// <summary>
    /// Places the objects of a scene JSON: {"objects": [SceneObj...]}.
    /// </summary>
    public void ParseSceneJson(string sceneJsonStr)
    {
        // The text is kept so that sceneJsonStr shows what was loaded until Save replaces it.
        this.sceneJsonStr = sceneJsonStr;
        foreach (SceneObj o in JsonUtility.FromJson<SceneJson>(sceneJsonStr).objects)
        {
            // The JSON keeps euler angles, the form Save writes them in.
            Quaternion rot = Quaternion.Euler(o.rotation);
            if (o.isStatic)
            {
                // Static objects are loaded without the low-poly swap.
                AddSceneStaticObject(o.assetName, null, o.plane, o.position, o.scale, rot, o.id, false);
            }
            else
            {
                AddPickObject(o.assetName, null, o.position, o.scale, rot, o.isCombine, o.text, o.plane, o.id, o.isReplaceable);
            }
        }
    }

    public void Load(string path)
    {
        // Reads the whole file; File.ReadAllText throws if the file is missing.
        ParseSceneJson(File.ReadAllText(path));
    }

    public void Save()
    {
        SceneJson json = new SceneJson();
        foreach (SceneObj o in ObjList)
        {
            if (o.gameObject != null)
            {
                // Current local transforms are copied into the records first, so the JSON holds
                // where the objects are now.
                o.position = o.gameObject.transform.localPosition;
                o.rotation = o.gameObject.transform.localEulerAngles;
                o.scale = o.gameObject.transform.localScale;
            }
            // Combine groups are skipped; their parts, which keep their own records, are written.
            if (!o.isCombine)
            {
                json.objects.Add(o);
            }
        }
        sceneJsonStr = JsonUtility.ToJson(json);
        Helper.WriteJson(sceneJsonStr, Name);
    }

    /// <summary>
    /// Makes the scene's next camera the main one.
    /// </summary>
    public void ChangeCamera()
    {
        Object[] cameras = Object.FindObjectsOfType(typeof(Camera));
        // With fewer than two cameras there is nothing to switch to.
        if (cameras.Length < 2)
        {
            return;
        }
        // Cycles to the next camera. With three cameras and the main one at index 2, next is (2 +
        // 1) % 3 = 0. If the main one is not found, IndexOf gives -1 and next is 0.
        int next = (Array.IndexOf(cameras, _mainCamera) + 1) % cameras.Length;
        foreach (Camera cam in cameras)
        {
            cam.enabled = false;
            // All cameras are disabled and untagged first, so only the chosen one ends up enabled
            // and tagged MainCamera, the tag Camera.main looks up.
            cam.tag = "Untagged";
        }
        _mainCamera = (Camera)cameras[next];
        _mainCamera.enabled = true;
        _mainCamera.tag = "MainCamera";
    }
}

/// <summary>
/// Holds the LQ scene being edited: the one made last.
/// </summary>
public class LQSceneManager
{
    private static LQSceneManager _instance;
    internal LQScene currentScene;

    public static LQSceneManager Instance
    {
        get
        {
            // Made on first use; every caller then shares this one instance.
            if (_instance == null)
            {
                _instance = new LQSceneManager();
            }
            return _instance;
        }
    }

    public LQScene GetCurrentScene()
    {
        return currentScene;
    }
}
