/// <summary>
/// A notification handed to Lua (the type of DelegateFactory's Action&lt;NotiData&gt;).
/// </summary>
public class NotiData
{
}
