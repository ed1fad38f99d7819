using System;
using System.Collections.Generic;
using UnityEngine;

public enum PickState
{
    Normal,
    Selected,
    Moving,
    Rotating
}

/// <summary>
/// A model that can be picked, with its base plate (dipan) and its id.
/// </summary>
public class PickObject
{
    public int modelID;
    public GameObject GameObjectPick;
    public GameObject GameObjectDipan;
    public PickState State = PickState.Normal;

    public PickObject(GameObject pick)
    {
        GameObjectPick = pick;
    }

    public PickObject(GameObject pick, GameObject dipan)
    {
        GameObjectPick = pick;
        GameObjectDipan = dipan;
    }
}

/// <summary>
/// The models that can be picked, and the one picked now.
/// </summary>
public class PickModelManager
{
    private static PickModelManager _instance;

    public static PickModelManager Instance
    {
        get
        {
            if (_instance == null)
            {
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

    public PickObject CurrentPickObject
    {
        get { return currentPickObject; }
        set
        {
            if (value != currentPickObject)
            {
                HideInfo();
            }
            if (currentPickObject != null)
            {
                currentPickObject.State = PickState.Normal;
            }
            currentPickObject = value;
            if (currentPickObject != null)
            {
                currentPickObject.State = PickState.Selected;
            }
        }
    }

    private void Add(PickObject pick)
    {
        if (FindPickObject(pick.GameObjectPick) == null)
        {
            pickObjectList.Add(pick);
        }
    }

    public void AddPickObject(GameObject pick)
    {
        Add(new PickObject(pick));
    }

    public void AddPickObject(GameObject pick, int modelID)
    {
        Add(new PickObject(pick) { modelID = modelID });
    }

    public void AddPickObject(GameObject pick, GameObject dipan)
    {
        Add(new PickObject(pick, dipan));
    }

    public void AddPickObject(GameObject pick, GameObject dipan, int modelID)
    {
        Add(new PickObject(pick, dipan) { modelID = modelID });
    }

    public PickObject FindPickObject(GameObject go)
    {
        return pickObjectList.Find(p => p.GameObjectPick == go);
    }

    public void RemovePickObject(GameObject go)
    {
        PickObject pick = FindPickObject(go);
        if (pick == null)
        {
            return;
        }
        if (pick == currentPickObject)
        {
            CurrentPickObject = null;
        }
        pickObjectList.Remove(pick);
    }

    public void Init()
    {
        Reset();
        EnableTouchMove = EnableTouchEnlarge = EnableTouchRotate = true;
    }

    public void Reset()
    {
        CurrentPickObject = null;
        pickObjectList.Clear();
    }

    /// <summary>
    /// Degrees the pick turns for each pixel the finger moves sideways.
    /// </summary>
    public float rotateSpeed = 0.5f;
    private Vector2 lastTouch;

    static Vector2 TouchPosition
    {
        get { return Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition; }
    }

    /// <summary>
    /// A press starts: where it is, and the model under it, if any, becomes the pick.
    /// </summary>
    public void TouchBegin(object sender, EventArgs args)
    {
        lastTouch = TouchPosition;
        PickObject pick = Helper.PickModel(lastTouch);
        if (pick != null)
        {
            CurrentPickObject = pick;
        }
    }

    /// <summary>
    /// After a hold: picks the model under the finger and shows its info, or lets the pick go.
    /// </summary>
    public void DelayPickModel(object sender, EventArgs args)
    {
        PickObject pick = Helper.PickModel(TouchPosition);
        CurrentPickObject = pick;
        if (pick != null)
        {
            ShowInfo();
        }
    }

    /// <summary>
    /// Moves the pick on its floor (the plane at its height) to where the finger points.
    /// </summary>
    public void MovePick(object sender, EventArgs args)
    {
        if (currentPickObject == null || !EnableTouchMove)
        {
            return;
        }
        Transform t = currentPickObject.GameObjectPick.transform;
        currentPickObject.State = PickState.Moving;
        t.position = Helper.GetHitTerrainWorldPos(t.position, TouchPosition, t.position.y, Camera.main.nearClipPlane);
        ProcessCollision collision = t.GetComponent<ProcessCollision>();
        if (collision != null)
        {
            collision.UpdateSphereAndBound();
        }
    }

    /// <summary>
    /// Turns the pick about the vertical by the finger's sideways movement.
    /// </summary>
    public void RotPick(object sender, EventArgs args)
    {
        Vector2 touch = TouchPosition;
        if (currentPickObject != null && EnableTouchRotate)
        {
            currentPickObject.State = PickState.Rotating;
            currentPickObject.GameObjectPick.transform.Rotate(0, -(touch.x - lastTouch.x) * rotateSpeed, 0);
        }
        lastTouch = touch;
    }

    /// <summary>
    /// The pick's size labels and its info panel.
    /// </summary>
    public void ShowInfo()
    {
        if (currentPickObject == null)
        {
            return;
        }
        GameObject go = currentPickObject.GameObjectPick;
        foreach (SizeFont label in go.GetComponentsInChildren<SizeFont>())
        {
            label.SetFontPos();
        }
        Unity2Ios.ShowModelInfo(go.name, Helper.GetPickObjectScreenPosition(go), Helper.GetPickObjectChangeTextureUIButtonScreenPosition(go));
    }

    public void HideInfo()
    {
        if (currentPickObject == null || currentPickObject.GameObjectPick == null)
        {
            return;
        }
        foreach (SizeFont label in currentPickObject.GameObjectPick.GetComponentsInChildren<SizeFont>())
        {
            label.Reset();
        }
    }
}

/// <summary>
/// Shows the model's base plate while the model is the current pick.
/// </summary>
public class PickModelShow : MonoBehaviour
{
    void Update()
    {
        PickObject pick = PickModelManager.Instance.FindPickObject(gameObject);
        if (pick != null && pick.GameObjectDipan != null)
        {
            pick.GameObjectDipan.SetActive(pick == PickModelManager.Instance.CurrentPickObject);
        }
    }
}

/// <summary>
/// The corners of the model's box collider, for its size labels. Corner 0 is the minimum and 4 the
/// maximum; 0 to 3 lie on the near (minimum z) face and 4 to 7 on the far one, as in Room.
/// </summary>
public class PickSizeShow : MonoBehaviour
{
    public Vector3[] GetCorners()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        Vector3 min = box.center - box.size * 0.5f;
        Vector3 max = box.center + box.size * 0.5f;
        return new Vector3[]
        {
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
    public Vector3 GetNewCorners(int index)
    {
        return transform.TransformPoint(GetCorners()[index]);
    }
}
