/*
 * Holds the settings of the two preview templates, each filled from JSON by JsonUtility.FromJson,
 * which matches JSON keys to the public field names. Keys the JSON leaves out keep the field
 * initializers, so the three enabled flags default to 1 and shadowDistance to 150, while every
 * other value defaults to zero. The enabled and mode values are ints, not bools, and each Get
 * method returns its field unchanged, with no conversion or range check.
 */
using System;
using UnityEngine;

/// <summary>
/// The preview's first template (template1.json): a model that reacts to touches.
/// </summary>
[Serializable]
public class ImuModel
{
    public float instanceDuration;
    public float instanceLookAtCamera;
    public float modelMoveSpeed;
    public float modelRotateSpeed;
    public float acceleration;
    /// <summary>
    /// A template turns move, scale or rotate off by setting the key to 0; nothing here limits the
    /// value to 0 or 1.
    /// </summary>
    public int translateEnabled = 1;
    public int scaleEnabled = 1;
    public int rotateEnabled = 1;
    public float shadowDistance = 150f;
    public int clickScreenAction;
    public int disableAutoScale;

    /// <summary>
    /// Builds a new instance on each call; because keys are matched to field names, renaming a
    /// field makes that key fall back to its default.
    /// </summary>
    public static ImuModel CreateFromJSON(string json)
    {
        return JsonUtility.FromJson<ImuModel>(json);
    }

    public float GetInstanceDuration() { return instanceDuration; }
    public float GetInstanceLookAtCamera() { return instanceLookAtCamera; }
    public float GetModelMoveSpeed() { return modelMoveSpeed; }
    public float GetModelRotateSpeed() { return modelRotateSpeed; }
    public float GetAcceleration() { return acceleration; }
    public int GetTranslateEnabled() { return translateEnabled; }
    public int GetScaleEnabled() { return scaleEnabled; }
    public int GetRotateEnabled() { return rotateEnabled; }
    public float GetShadowDistance() { return shadowDistance; }
    public int GetClickScreenAction() { return clickScreenAction; }
    public int GetDisableAutoScale() { return disableAutoScale; }
}

/// <summary>
/// The preview's second template (template2.json): an environment of objects.
/// </summary>
[Serializable]
public class EnvModel
{
    public float groundDistance;
    public float instanceDuration;
    public float instanceLookAtCamera;
    public float cameraDistance;
    /// <summary>
    /// Same defaults as ImuModel: 1 for the three enabled flags and 150 for shadowDistance, so an
    /// empty object still enables all three.
    /// </summary>
    public int translateEnabled = 1;
    public int scaleEnabled = 1;
    public int rotateEnabled = 1;
    public float shadowDistance = 150f;
    public int animTriggerMode;
    public int disableAutoScale;

    public static EnvModel CreateFromJSON(string json)
    {
        return JsonUtility.FromJson<EnvModel>(json);
    }

    public float GetGroundDistance() { return groundDistance; }
    public float GetInstanceDuration() { return instanceDuration; }
    public float GetInstanceLookAtCamera() { return instanceLookAtCamera; }
    public float GetCameraDistance() { return cameraDistance; }
    public int GetTranslateEnabled() { return translateEnabled; }
    public int GetScaleEnabled() { return scaleEnabled; }
    public int GetRotateEnabled() { return rotateEnabled; }
    public float GetShadowDistance() { return shadowDistance; }
    public int GetAnimTriggerMode() { return animTriggerMode; }
    public int GetDisableAutoScale() { return disableAutoScale; }
}
