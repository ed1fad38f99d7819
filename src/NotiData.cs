/// <summary>
/// A notification handed to Lua: its name and its parameter.
/// </summary>
public class NotiData {
    public string evName;
    public object evParam;
}
