using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A component that shows and hides the scene's models.
/// </summary>
public abstract class BaseModel : MonoBehaviour
{
    public abstract void Show();
    public abstract void Hide();
}

/// <summary>
/// What a loaded model is: its id, name and bundle path.
/// </summary>
public class ObjectModel
{
    public string modelID;
    public string name;
    public string path;

    public ObjectModel(string modelID, string name, string path)
    {
        this.modelID = modelID;
        this.name = name;
        this.path = path;
    }
}

/// <summary>
/// Marks a loaded model; Init readies its animated parts for AnimCom.
/// </summary>
public class ObjectCom : MonoBehaviour
{
    public ObjectModel objectModel;

    public void Init()
    {
        foreach (Animator animator in GetComponentsInChildren<Animator>())
        {
            animator.gameObject.AddMissingComponent<AnimCom>();
        }
    }
}

/// <summary>
/// Plays a named animation on the object's animator and calls back when it has played.
/// </summary>
public class AnimCom : MonoBehaviour
{
    /// <summary>
    /// Seconds one animation lasts at speed 1.
    /// </summary>
    public float animLength = 1f;

    public void PlayAnim(string animName, float speed, bool loop, Action ev)
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.speed = speed;
            animator.Play(animName);
        }
        StopAllCoroutines();
        if (!loop)
        {
            StartCoroutine(EndAnim(animLength / Mathf.Max(speed, 0.0001f), ev));
        }
    }

    IEnumerator EndAnim(float seconds, Action ev)
    {
        yield return new WaitForSeconds(seconds);
        if (ev != null)
        {
            ev();
        }
    }
}

/// <summary>
/// The authoring tool's settings for a model, as JSON: the local position, rotation (Euler) and
/// scale it gives replace the model's.
/// </summary>
public static class AuthorToolAPIData
{
    [Serializable]
    class Settings
    {
        public float[] position;
        public float[] rotation;
        public float[] scale;
    }

    static Vector3 ToVector(float[] v)
    {
        return new Vector3(v[0], v[1], v[2]);
    }

    public static void ParseAPIJson(GameObject model, string json)
    {
        Settings settings = JsonUtility.FromJson<Settings>(json);
        if (settings.position != null)
        {
            model.transform.localPosition = ToVector(settings.position);
        }
        if (settings.rotation != null)
        {
            model.transform.localEulerAngles = ToVector(settings.rotation);
        }
        if (settings.scale != null)
        {
            model.transform.localScale = ToVector(settings.scale);
        }
    }
}
