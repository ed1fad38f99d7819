using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The app's one asset loader. A path naming an asset-bundle file loads from that bundle (kept open
/// for later loads); any other path is a Resources path.
/// </summary>
public class AssetManager : SingletonMonoBehaviour<AssetManager>
{
    private readonly Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();

    private AssetBundle GetBundle(string path)
    {
        AssetBundle bundle;
        if (!_bundles.TryGetValue(path, out bundle) || bundle == null)
        {
            bundle = File.Exists(path) ? AssetBundle.LoadFromFile(path) : null;
            _bundles[path] = bundle;
        }
        return bundle;
    }

    /// <summary>
    /// The assets of type T in the bundle at path: the one named assetName, or all of them when it is
    /// null. A path that is no bundle file gives the Resources asset at that path.
    /// </summary>
    private Object[] Load<T>(string path, string assetName) where T : Object
    {
        AssetBundle bundle = GetBundle(path);
        if (bundle == null)
        {
            T resource = Resources.Load<T>(path);
            return resource == null ? new Object[0] : new Object[] { resource };
        }
        if (assetName == null)
        {
            return bundle.LoadAllAssets(typeof(T));
        }
        Object asset = bundle.LoadAsset(assetName, typeof(T));
        return asset == null ? new Object[0] : new Object[] { asset };
    }

    public T LoadAsset<T>(string path) where T : Object
    {
        Object[] assets = Load<T>(path, null);
        return assets.Length > 0 ? (T)assets[0] : null;
    }

    /// <summary>
    /// The asset of that name from a bundle of the scene's content folder (Util.AppContentsPath).
    /// </summary>
    public T LoadAsset<T>(string bundleName, string assetName) where T : Object
    {
        Object[] assets = Load<T>(LuaFramework.Util.AppContentsPath + bundleName, assetName);
        return assets.Length > 0 ? (T)assets[0] : null;
    }

    public void LoadAsset<T>(string path, string assetName, Action<Object[]> callback) where T : Object
    {
        callback(Load<T>(path, assetName));
    }

    /// <summary>
    /// As LoadAsset, with the callback on a later frame, as a bundle loads in the background.
    /// </summary>
    public void LoadAssetAsync<T>(string path, string assetName, Action<Object[]> callback) where T : Object
    {
        StartCoroutine(LoadLater<T>(path, assetName, callback));
    }

    private IEnumerator LoadLater<T>(string path, string assetName, Action<Object[]> callback) where T : Object
    {
        yield return null;
        callback(Load<T>(path, assetName));
    }

    public T LoadResources<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
