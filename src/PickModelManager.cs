using System.Collections.Generic;
using UnityEngine;

public enum PickState {
    Normal,
    Selected,
    Moving,
    Rotating
}

/// <summary>
/// A model that can be picked, with its base plate (dipan) and its id.
/// </summary>
public class PickObject {
    public int modelID;
    public GameObject GameObjectPick;
    public GameObject GameObjectDipan;
    public PickState State = PickState.Normal;

    public PickObject(GameObject pick) {
        GameObjectPick = pick;
    }

    public PickObject(GameObject pick, GameObject dipan) {
        GameObjectPick = pick;
        GameObjectDipan = dipan;
    }
}

/// <summary>
/// The models that can be picked, and the one picked now.
/// </summary>
public class PickModelManager {
    private static PickModelManager _instance;

    public static PickModelManager Instance {
        get {
            if (_instance == null) {
                _instance = new PickModelManager();
            }
            return _instance;
        }
    }

    public List<PickObject> pickObjectList = new List<PickObject>();
    public bool EnableTouchMove { get; set; }
    public bool EnableTouchEnlarge { get; set; }
    public bool EnableTouchRotate { get; set; }

    private PickObject currentPickObject;

    public PickObject CurrentPickObject {
        get { return currentPickObject; }
        set {
            if (currentPickObject != null) {
                currentPickObject.State = PickState.Normal;
            }
            currentPickObject = value;
            if (currentPickObject != null) {
                currentPickObject.State = PickState.Selected;
            }
        }
    }

    private void Add(PickObject pick) {
        if (FindPickObject(pick.GameObjectPick) == null) {
            pickObjectList.Add(pick);
        }
    }

    public void AddPickObject(GameObject pick) {
        Add(new PickObject(pick));
    }

    public void AddPickObject(GameObject pick, int modelID) {
        Add(new PickObject(pick) { modelID = modelID });
    }

    public void AddPickObject(GameObject pick, GameObject dipan) {
        Add(new PickObject(pick, dipan));
    }

    public void AddPickObject(GameObject pick, GameObject dipan, int modelID) {
        Add(new PickObject(pick, dipan) { modelID = modelID });
    }

    public PickObject FindPickObject(GameObject go) {
        return pickObjectList.Find(p => p.GameObjectPick == go);
    }
}

/// <summary>
/// Shows the model's base plate while the model is the current pick.
/// </summary>
public class PickModelShow : MonoBehaviour {
    void Update() {
        PickObject pick = PickModelManager.Instance.FindPickObject(gameObject);
        if (pick != null && pick.GameObjectDipan != null) {
            pick.GameObjectDipan.SetActive(pick == PickModelManager.Instance.CurrentPickObject);
        }
    }
}

/// <summary>
/// The corners of the model's box collider, for its size labels. Corner 0 is the minimum and 4 the
/// maximum; 0 to 3 lie on the near (minimum z) face and 4 to 7 on the far one, as in Room.
/// </summary>
public class PickSizeShow : MonoBehaviour {
    public Vector3[] GetCorners() {
        BoxCollider box = GetComponent<BoxCollider>();
        Vector3 min = box.center - box.size * 0.5f;
        Vector3 max = box.center + box.size * 0.5f;
        return new Vector3[] {
            min,
            new Vector3(min.x, max.y, min.z),
            new Vector3(max.x, max.y, min.z),
            new Vector3(max.x, min.y, min.z),
            max,
            new Vector3(min.x, max.y, max.z),
            new Vector3(min.x, min.y, max.z),
            new Vector3(max.x, min.y, max.z)
        };
    }

    /// <summary>
    /// Corner index in world space, where the model stands now.
    /// </summary>
    public Vector3 GetNewCorners(int index) {
        return transform.TransformPoint(GetCorners()[index]);
    }
}
