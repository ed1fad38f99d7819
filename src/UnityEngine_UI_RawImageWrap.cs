/// <summary>
/// Every binding returns how many values it pushed onto the Lua stack; exceptions become Lua errors
/// through toluaL_exception instead of leaving the callback.
/// </summary>
public class UnityEngine_UI_RawImageWrap
{
	public UnityEngine_UI_RawImageWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// Exposed to scripts as RawImage with MaskableGraphic as its base. mainTexture gets no
		// setter, so it is read-only from Lua.
		L.BeginClass(typeof(UnityEngine.UI.RawImage), typeof(UnityEngine.UI.MaskableGraphic), null);
		L.RegFunction("SetNativeSize", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.SetNativeSize);
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.RegVar("mainTexture", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.get_mainTexture, null);
		L.RegVar("texture", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.get_texture, (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.set_texture);
		L.RegVar("uvRect", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.get_uvRect, (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.set_uvRect);
		L.RegFunction("SetSize", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.SetSize);
		L.RegFunction("GetSize", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.GetSize);
		L.RegFunction("SetPosition", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.SetPosition);
		// Scripts reach GetPosition under the name "GetPostion".
		L.RegFunction("GetPostion", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.GetPosition);
		L.RegFunction("SetTexture", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.SetTexture);
		L.RegVar("color", (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.get_color, (LuaInterface.LuaCSFunction)UnityEngine_UI_RawImageWrap.set_color);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSize(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. A wrong type fails at the cast and nil fails at the
			// gameObject access; both surface as Lua errors.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Vector2 v = LuaInterface.ToLua.ToVector2(L, 2);
			// Size is scaled by ui_screen_rate: (100, 50) at rate 1.5 becomes (150, 75). GetSize
			// then returns (150, 75), not the value passed in.
			rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().sizeDelta = v * UISystemCreator.Instance.ui_screen_rate;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSize(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			// Returned as stored, without dividing out ui_screen_rate.
			UnityEngine.Vector2 sizeDelta = rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().sizeDelta;
			LuaInterface.ToLua.Push(L, sizeDelta);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosition(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Vector2 v = LuaInterface.ToLua.ToVector2(L, 2);
			// Same scaling as SetSize; GetPosition reads back the scaled anchoredPosition.
			rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().anchoredPosition = v * UISystemCreator.Instance.ui_screen_rate;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPosition(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Vector2 anchoredPosition = rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
			LuaInterface.ToLua.Push(L, anchoredPosition);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_color(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Unlike most getters here, this one type-checks the argument.
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.UI.RawImage));
			UnityEngine.Color o = rawImage.color;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_color(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.UI.RawImage));
			UnityEngine.Color color = LuaInterface.ToLua.ToColor(L, 2);
			rawImage.color = color;
			result = 0;
		}
		catch (System.Exception arg)
		{
			// A nil self gets an "index on nil" message instead of the raw exception text.
			string extraInfo = (obj != null) ? arg.Message : "attempt to index color on a nil value";
			result = LuaInterface.LuaDLL.toluaL_exception(L, arg, extraInfo);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetNativeSize(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var arg0 = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.UI.RawImage));
			arg0.SetNativeSize();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The static type UnityEngine.Object selects Unity's == overload, so a destroyed
			// object compares equal to nil and to another destroyed object.
			bool b = lhs == rhs;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mainTexture(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Texture o = rawImage.mainTexture;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception arg)
		{
			string extraInfo = (obj != null) ? arg.Message : "attempt to index mainTexture on a nil value";
			result = LuaInterface.LuaDLL.toluaL_exception(L, arg, extraInfo);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_texture(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Texture value = rawImage.texture;
			LuaInterface.ToLua.Push(L, value);
			result = 1;
		}
		catch (System.Exception arg)
		{
			string extraInfo = (obj != null) ? arg.Message : "attempt to index texture on a nil value";
			result = LuaInterface.LuaDLL.toluaL_exception(L, arg, extraInfo);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uvRect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Rect value = rawImage.uvRect;
			// Rect is a struct, so it is pushed by value.
			LuaInterface.ToLua.PushValue(L, value);
			result = 1;
		}
		catch (System.Exception arg)
		{
			string extraInfo = (obj != null) ? arg.Message : "attempt to index uvRect on a nil value";
			result = LuaInterface.LuaDLL.toluaL_exception(L, arg, extraInfo);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_texture(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			// A value of another type raises a Lua error and leaves the current texture unchanged.
			var texture = (UnityEngine.Texture)(UnityEngine.Object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture));
			rawImage.texture = texture;
			result = 0;
		}
		catch (System.Exception arg)
		{
			string extraInfo = (obj != null) ? arg.Message : "attempt to index texture on a nil value";
			result = LuaInterface.LuaDLL.toluaL_exception(L, arg, extraInfo);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uvRect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			var uvRect = (UnityEngine.Rect)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rect));
			rawImage.uvRect = uvRect;
			result = 0;
		}
		catch (System.Exception arg)
		{
			string extraInfo = (obj != null) ? arg.Message : "attempt to index uvRect on a nil value";
			result = LuaInterface.LuaDLL.toluaL_exception(L, arg, extraInfo);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetTexture(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// No argument count is checked here.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			string text = LuaInterface.ToLua.ToString(L, 2);
			string assetPath = LuaInterface.ToLua.ToString(L, 3);
			var x = AssetManager.Instance.LoadAsset<UnityEngine.Texture>(text, assetPath);
			// Unity's == null also catches a destroyed texture. Either way the "BaseTexture/green"
			// texture from Resources stands in. If that load fails too, the image ends up with a
			// null texture.
			if (x == null)
			{
				x = (UnityEngine.Resources.Load("BaseTexture/green", typeof(UnityEngine.Texture)) as UnityEngine.Texture);
			}
			rawImage.texture = x;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
