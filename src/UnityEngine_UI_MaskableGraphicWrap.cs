/// <summary>
/// Exposes UnityEngine.UI.MaskableGraphic to Lua, the base that the RawImage wrap names; its
/// members come from Component.
/// </summary>
public class UnityEngine_UI_MaskableGraphicWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.Component), null);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
}
