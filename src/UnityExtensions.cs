/// <summary>
/// Helpers the scripts share.
/// </summary>
public static class UnityExtensions {
    /// <summary>
    /// The numbers joined by commas, e.g. "1,0,1", for logging and messages.
    /// </summary>
    public static string GetStringsFromArray(int[] array) {
        return string.Join(",", array);
    }
}
