/*
 * Gives each subclass one shared instance: Instance finds an existing component of type T or
 * creates a new GameObject named after T, and Awake destroys any other copy together with its
 * GameObject.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T Instance {
        get {

            if (_instance == null) {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null) {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }

            return _instance;
        }
    }

    private GameObject _gameObject;
    /// <summary>
    /// Cached lookups of the component's own GameObject and Transform.
    /// </summary>
    protected GameObject GameObject {
        get {
            if (_gameObject == null) {
                _gameObject = gameObject;
            }
            return _gameObject;
        }
    }

    private Transform _transform;
    protected Transform Transform {
        get {
            if (_transform == null) {
                _transform = transform;
            }
            return _transform;
        }
    }

    // apply this method to Unity's Awake()
    protected virtual void Awake() {
        // Subclasses overriding Awake must call this base method for duplicates to be removed.
        if (this != Instance) {
            GameObject oThis = gameObject;
            Destroy(this);
            Destroy(oThis);
            return;
        }
    }
}
