/// <summary>
/// Each added item is a pooled-free instance of the "BaseUI/RadioItem" prefab, parented under the
/// group object and joined to its ToggleGroup.
/// </summary>
public class UnityEngine_UI_RadioGroupWrap
{
	public UnityEngine_UI_RadioGroupWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine_UI_RadioGroupWrap), typeof(object), null);
		L.RegFunction("AddRadioItem", (LuaInterface.LuaCSFunction)UnityEngine_UI_RadioGroupWrap.AddRadioItem);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddRadioItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			var prefab_ = UnityEngine.Resources.Load("BaseUI/RadioItem", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab_, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, arg0.transform);
			// The parent's childCount already includes the new item, so items stack 50 units apart
			// from -50: the third child sits at y = -150. Other children of the parent count too.
			gameObject.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0f, (float)(-(float)(50 * arg0.transform.childCount)));
			// Only the first child starts switched on.
			if (arg0.transform.childCount == 1)
			{
				gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}
			else
			{
				gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			}
			gameObject.GetComponent<UnityEngine.UI.Toggle>().group = arg0.GetComponent<UnityEngine.UI.ToggleGroup>();
			LuaInterface.ToLua.PushObject(L, gameObject);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
