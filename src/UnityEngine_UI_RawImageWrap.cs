/// <summary>
/// Binds UnityEngine.UI.RawImage into Lua as a class derived from MaskableGraphic, with property
/// accessors, an equality metamethod and helper functions. Each callback reads its receiver from
/// stack slot 1, works on the RawImage or its RectTransform, pushes any result and returns the
/// number of values pushed. Exceptions become Lua errors through toluaL_exception. SetSize and
/// SetPosition scale incoming vectors by UISystemCreator.Instance.ui_screen_rate, while GetSize and
/// GetPosition return the stored values unscaled. SetTexture loads from AssetManager and falls back
/// to a Resources texture when the load yields null.
/// </summary>
public class UnityEngine_UI_RawImageWrap
{
	public UnityEngine_UI_RawImageWrap()
	{
	}

	/// <summary>
	/// Maps Lua names to callbacks; a null setter makes mainTexture read-only from Lua. The Lua
	/// name GetPostion is bound to GetPosition, so Lua scripts must use that spelling.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.RawImage), typeof(UnityEngine.UI.MaskableGraphic), null);
		L.RegFunction("SetNativeSize", SetNativeSize);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("mainTexture", get_mainTexture, null);
		L.RegVar("texture", get_texture, set_texture);
		L.RegVar("uvRect", get_uvRect, set_uvRect);
		L.RegFunction("SetSize", SetSize);
		L.RegFunction("GetSize", GetSize);
		L.RegFunction("SetPosition", SetPosition);
		L.RegFunction("GetPostion", GetPosition);
		L.RegFunction("SetTexture", SetTexture);
		L.RegVar("color", get_color, set_color);
		L.EndClass();
	}

	/// <summary>
	/// Expects the RawImage and a Vector2. The size is multiplied by ui_screen_rate before it is
	/// written to sizeDelta, so with a rate of 2 a Lua size of (100, 40) becomes (200, 80).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSize(System.IntPtr L)
	{
		object obj = null;
		try
		{
			// CheckArgsCount raises a Lua error unless exactly two arguments were passed, the
			// receiver included.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Vector2 v = LuaInterface.ToLua.ToVector2(L, 2);
			rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().sizeDelta = v * UISystemCreator.Instance.ui_screen_rate;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSize(System.IntPtr L)
	{
		object obj = null;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			// Returns sizeDelta as stored, without dividing by ui_screen_rate, so after
			// SetSize((100, 40)) at rate 2 this yields (200, 80).
			UnityEngine.Vector2 sizeDelta = rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().sizeDelta;
			LuaInterface.ToLua.Push(L, sizeDelta);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosition(System.IntPtr L)
	{
		object obj = null;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Vector2 v = LuaInterface.ToLua.ToVector2(L, 2);
			// Scaled the same way as SetSize: at rate 2, a Lua position of (10, -20) becomes
			// anchoredPosition (20, -40), and GetPosition reads it back as (20, -40).
			rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().anchoredPosition = v * UISystemCreator.Instance.ui_screen_rate;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPosition(System.IntPtr L)
	{
		object obj = null;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Vector2 anchoredPosition = rawImage.gameObject.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
			LuaInterface.ToLua.Push(L, anchoredPosition);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_color(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Slot 1 is read again through tolua's type-checked CheckObject, which checks it as a
			// RawImage.
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.UI.RawImage));
			UnityEngine.Color color = rawImage.color;
			LuaInterface.ToLua.Push(L, color);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_color(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.UI.RawImage));
			UnityEngine.Color color = LuaInterface.ToLua.ToColor(L, 2);
			rawImage.color = color;
			return 0;
		}
		catch (System.Exception e)
		{
			// A null obj means slot 1 held nil, so the error reads as indexing a nil value;
			// otherwise the exception's own message is passed on.
			string extraInfo = (obj != null) ? e.Message : "attempt to index color on a nil value";
			return LuaInterface.LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetNativeSize(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var rawImage = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.UI.RawImage));
			// Unlike SetSize, no ui_screen_rate factor is applied here.
			rawImage.SetNativeSize();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
			// null instead of being compared by plain reference.
			bool equal = lhs == rhs;
			LuaInterface.LuaDLL.lua_pushboolean(L, equal);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mainTexture(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Texture mainTexture = rawImage.mainTexture;
			LuaInterface.ToLua.Push(L, mainTexture);
			return 1;
		}
		catch (System.Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index mainTexture on a nil value";
			return LuaInterface.LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_texture(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Texture texture = rawImage.texture;
			LuaInterface.ToLua.Push(L, texture);
			return 1;
		}
		catch (System.Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index texture on a nil value";
			return LuaInterface.LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uvRect(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			UnityEngine.Rect uvRect = rawImage.uvRect;
			// Rect is a struct, so Lua receives a copy. Changing it in Lua has no effect on the
			// image until it is assigned back through uvRect.
			LuaInterface.ToLua.PushValue(L, uvRect);
			return 1;
		}
		catch (System.Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index uvRect on a nil value";
			return LuaInterface.LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_texture(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			// CheckUnityObject checks slot 2 as a Texture before it is assigned.
			var texture = (UnityEngine.Texture)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture));
			rawImage.texture = texture;
			return 0;
		}
		catch (System.Exception e)
		{
			// Reuses the getter's nil message, since both index the same texture property.
			string extraInfo = (obj != null) ? e.Message : "attempt to index texture on a nil value";
			return LuaInterface.LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uvRect(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			var uvRect = (UnityEngine.Rect)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rect));
			rawImage.uvRect = uvRect;
			return 0;
		}
		catch (System.Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index uvRect on a nil value";
			return LuaInterface.LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetTexture(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.RawImage rawImage = (UnityEngine.UI.RawImage)obj;
			// Slots 2 and 3 hold the asset bundle name and the asset path passed to
			// AssetManager.LoadAsset.
			string bundleName = LuaInterface.ToLua.ToString(L, 2);
			string assetPath = LuaInterface.ToLua.ToString(L, 3);
			var texture = AssetManager.Instance.LoadAsset<UnityEngine.Texture>(bundleName, assetPath);
			// When the load yields null, the RawImage gets the Resources texture BaseTexture/green
			// instead. The texture is left null only if that asset cannot be loaded either.
			if (texture == null)
			{
				texture = UnityEngine.Resources.Load("BaseTexture/green", typeof(UnityEngine.Texture)) as UnityEngine.Texture;
			}
			rawImage.texture = texture;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
