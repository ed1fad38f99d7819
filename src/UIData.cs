using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A model's UI data: the textures it can change to.
/// </summary>
public class ModelData
{
    public List<object> texDatas = new List<object>();
}

/// <summary>
/// The UI's data of the models, by icon name, from the content's UIData.json:
/// {"models": [{"iconName": "Icon_sofa", "texDatas": ["oak", "walnut"]}]}.
/// </summary>
public class UIData
{
    [System.Serializable]
    class Entry
    {
        public string iconName;
        public List<string> texDatas = new List<string>();
    }

    [System.Serializable]
    class Entries
    {
        public List<Entry> models = new List<Entry>();
    }

    private static UIData _instance;
    private readonly Dictionary<string, ModelData> modelDatas = new Dictionary<string, ModelData>();
    private readonly string contentPath = LuaFramework.Util.AppContentsPath;

    UIData()
    {
        string json = Helper.ReadJson("UIData");
        if (string.IsNullOrEmpty(json))
        {
            return;
        }
        foreach (Entry e in JsonUtility.FromJson<Entries>(json).models)
        {
            modelDatas[e.iconName] = new ModelData { texDatas = e.texDatas.ConvertAll(t => (object)t) };
        }
    }

    public static UIData Instance
    {
        get
        {
            // Each scene's content has its own data.
            if (_instance == null || _instance.contentPath != LuaFramework.Util.AppContentsPath)
            {
                _instance = new UIData();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The model's data; a model without any has no textures.
    /// </summary>
    public ModelData GetModelData(string iconName)
    {
        ModelData data;
        return modelDatas.TryGetValue(iconName, out data) ? data : new ModelData();
    }
}

public enum CameraVisibility
{
    Visible,
    PartlyVisible,
    Invisible
}

/// <summary>
/// Tells how much of a placed model the main camera sees.
/// </summary>
public class PlaceModelManager
{
    private static PlaceModelManager _instance;

    public static PlaceModelManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlaceModelManager();
            }
            return _instance;
        }
    }

    public CameraVisibility IsInCamera(Bounds bounds)
    {
        int inside = 0;
        for (int i = 0; i < 8; i++)
        {
            Vector3 corner = bounds.center + Vector3.Scale(bounds.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
            Vector3 p = Camera.main.WorldToViewportPoint(corner);
            if (p.z > 0 && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1)
            {
                inside++;
            }
        }
        return inside == 8 ? CameraVisibility.Visible : inside > 0 ? CameraVisibility.PartlyVisible : CameraVisibility.Invisible;
    }
}

/// <summary>
/// The tracked marker; the scene's content stands around its centre.
/// </summary>
public class Marker : SingletonMonoBehaviour<Marker>
{
    public Vector3 MarkerCenterPos
    {
        get { return transform.position; }
    }
}
