/*
 * Keeps reusable instances per prefab on a pool object that survives scene loads. GetGameObject
 * hands back an inactive instance of the prefab or instantiates, parents and records a new one;
 * ReleaseGameObject and DelayReleaseGameObect deactivate an instance so a later request reuses it,
 * or destroy it. Reset destroys every recorded instance and forgets all prefabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GameObject池，随用随取，避免使用Destroy()，用ReleaseGameObject()/DelayReleaseGameObect代替
/// </summary>
public class PreLoadObjectPool : SingletonMonoBehaviour<PreLoadObjectPool> {
    // use list for fast indexing when iterating all pooled objects
    private readonly List<int> _pooledKeyList = new List<int>();
    // pooled object lists, the key is the prefab's instanceID
    private readonly Dictionary<int, List<GameObject>> _pooledGoDic = new Dictionary<int, List<GameObject>>();

    void Start() {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The Object overloads cast with as, so a non-GameObject prefab becomes null and the call
    /// returns null.
    /// </summary>
    public GameObject GetGameObject(Object prefab) {
        bool instantiated = false;
        return GetGameObject(prefab as GameObject, Vector3.zero, Quaternion.identity, ref instantiated, false);
    }

    public GameObject GetGameObject(GameObject prefab) {
        bool instantiated = false;
        return GetGameObject(prefab, Vector3.zero, Quaternion.identity, ref instantiated, false);
    }

    public GameObject GetGameObject(Object prefab, Vector3 position, Quaternion rotation) {
        bool instantiated = false;
        return GetGameObject(prefab as GameObject, position, rotation, ref instantiated, false);
    }

    public GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation) {
        bool instantiated = false;
        return GetGameObject(prefab, position, rotation, ref instantiated, false);
    }

    /// <summary>
    /// get a gameObject from the pool
    /// </summary>
    /// <param name="forceInstantiate">always instantiate(not from the pool)</param>
    public GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation, ref bool instantiated, bool forceInstantiate = false) {
        if (prefab == null)
            return null;

        // Pools are keyed by the prefab's instance ID, so different prefabs never share instances.
        int key = prefab.GetInstanceID();
        if (!_pooledKeyList.Contains(key) && !_pooledGoDic.ContainsKey(key)) {
            _pooledKeyList.Add(key);
            _pooledGoDic.Add(key, new List<GameObject>());
        }

        List<GameObject> _pooledList = _pooledGoDic[key];

        GameObject spawnedGo = null;
        if (!forceInstantiate) {
            // Scans from the last entry down, dropping destroyed entries; the first inactive
            // instance found is moved to the requested pose, activated and returned with
            // instantiated set false.
            for (int i = _pooledList.Count - 1; i >= 0; i--) {
                spawnedGo = _pooledList[i];
                if (spawnedGo == null) {
                    _pooledList.Remove(spawnedGo);
                } else if (!spawnedGo.activeInHierarchy) {
                    Transform spawnedGoTransform = spawnedGo.transform;

                    spawnedGoTransform.position = position;
                    spawnedGoTransform.rotation = rotation;

                    spawnedGo.SetActive(true);

                    instantiated = false;

                    return spawnedGo;
                }
            }
        }

        // Reached with forceInstantiate or when no inactive instance exists; the new object is
        // still recorded, so it can be reused after release.
        spawnedGo = GameObject.Instantiate(prefab, position, rotation);
        spawnedGo.transform.parent = Transform;
        _pooledList.Add(spawnedGo);

        instantiated = true;

        return spawnedGo;
    }

    /// <summary>
    /// Deactivating keeps the instance available for reuse; a destroyed entry stays listed until a
    /// later scan drops it.
    /// </summary>
    public void ReleaseGameObject(GameObject go, bool destroy = false) {
        if (destroy) {
            Destroy(go);
        } else {
            go.SetActive(false);
        }
    }

    public void Reset() {

        // Destroys every recorded instance, active or not, including objects callers still hold.
        foreach (KeyValuePair<int, List<GameObject>> workingPair in _pooledGoDic) {
            List<GameObject> _pooledList = workingPair.Value;
            for (int i = 0; i < _pooledList.Count; i++) {
                Destroy(_pooledList[i]);
            }
        }

        _pooledGoDic.Clear();
        _pooledKeyList.Clear();
    }

    public void DelayReleaseGameObect(GameObject go, float time, bool destroy = false) {
        StartCoroutine(ReleaseGameObject(go, time, destroy));
    }

    /// <summary>
    /// Waits time seconds, then destroys or deactivates; the null check skips an object already
    /// destroyed.
    /// </summary>
    IEnumerator ReleaseGameObject(GameObject go, float time, bool destroy = false) {
        yield return new WaitForSeconds(time);
        if (destroy) {
            Destroy(go);
            yield return null;
        }
        if (go != null) {
            go.SetActive(false);
        }
    }

    public int GetActivePooledObjectCount() {
        int count = 0;

        // Counts instances active in the hierarchy across all prefabs, skipping destroyed entries.
        for (int i = 0; i < _pooledKeyList.Count; i++) {
            int key = _pooledKeyList[i];
            List<GameObject> _pooledList = _pooledGoDic[key];

            for (int j = 0; j < _pooledList.Count; j++) {
                GameObject go = _pooledList[j];

                if (go != null && go.activeInHierarchy) {
                    count++;
                }
            }
        }

        return count;
    }
}
