/// <summary>
/// Exposes one Lua function, AddRadioItem. It instantiates the BaseUI/RadioItem prefab from
/// Resources as a child of a given GameObject, stacks it vertically by child count, switches on
/// only the first item, joins it to the parent's ToggleGroup and returns the new item to Lua.
/// Register must run on a LuaState before Lua can call it.
/// </summary>
public class UnityEngine_UI_RadioGroupWrap
{
	public UnityEngine_UI_RadioGroupWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine_UI_RadioGroupWrap), typeof(object), null);
		L.RegFunction("AddRadioItem", AddRadioItem);
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as a native callback so Lua can invoke it through a function pointer
	/// on AOT platforms.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddRadioItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var group = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			var prefab = UnityEngine.Resources.Load("BaseUI/RadioItem", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
			UnityEngine.GameObject item = UnityEngine.Object.Instantiate(prefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, group.transform);
			// childCount already includes the item instantiated above, so the first item sits at y
			// = -50, the second at -100, and so on.
			item.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0f, -50 * group.transform.childCount);
			if (group.transform.childCount == 1)
			{
				item.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}
			else
			{
				item.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			}
			item.GetComponent<UnityEngine.UI.Toggle>().group = group.GetComponent<UnityEngine.UI.ToggleGroup>();
			LuaInterface.ToLua.PushObject(L, item);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
