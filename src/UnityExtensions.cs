using UnityEngine;

/// <summary>
/// Helpers the scripts share.
/// </summary>
public static class UnityExtensions {
    /// <summary>
    /// go.Destroy() destroys the object at the end of the frame, as Object.Destroy does.
    /// </summary>
    public static void Destroy(this GameObject go) {
        Object.Destroy(go);
    }

    /// <summary>
    /// The numbers joined by commas, e.g. "1,0,1", for logging and messages.
    /// </summary>
    public static string GetStringsFromArray(int[] array) {
        return string.Join(",", array);
    }
}
