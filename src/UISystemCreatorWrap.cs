/// <summary>
/// Exposes UISystemCreator to Lua: the UIDemo scripts and the scenes' Lua build their widgets with
/// it. Every create function returns the widget's GameObject.
/// </summary>
public class UISystemCreatorWrap
{
	/// <summary>
	/// Registers UISystemCreator with object as its base; each registered function takes the
	/// creator as its first argument, Instance is read-only through its null setter, and
	/// ui_screen_rate can be read and set.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UISystemCreator), typeof(object), null);
		L.RegFunction("createPanel", createPanel);
		L.RegFunction("createButton", createButton);
		L.RegFunction("createSwitch", createSwitch);
		L.RegFunction("createText", createText);
		L.RegFunction("createScrollView", createScrollView);
		L.RegFunction("createSlider", createSlider);
		L.RegFunction("createSlider2", createSlider2);
		L.RegFunction("createToggle", createToggle);
		L.RegFunction("createSpriteImage", createSpriteImage);
		L.RegFunction("createRawImage", createRawImage);
		L.RegFunction("createInputField", createInputField);
		L.RegFunction("createRadioGroup", createRadioGroup);
		L.RegFunction("createDropdown", createDropdown);
		L.RegFunction("createToggleGroup", createToggleGroup);
		L.RegFunction("DestroyUIPanel", DestroyUIPanel);
		L.RegFunction("ShowDemo", ShowDemo);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("ui_screen_rate", get_ui_screen_rate, set_ui_screen_rate);
		L.EndClass();
	}
	/// <summary>
	/// The creator at 1, then nothing, a position, or a position and a size; createSized is null
	/// for a create function without that form.
	/// </summary>
	private static int Create(System.IntPtr L, string name, System.Func<UISystemCreator, UnityEngine.GameObject> create,
		System.Func<UISystemCreator, UnityEngine.Vector2, UnityEngine.GameObject> createAt,
		System.Func<UISystemCreator, UnityEngine.Vector2, UnityEngine.Vector2, UnityEngine.GameObject> createSized)
	{
		// Chooses the overload by argument count, self included: creator:createButton() gives 1
		// and calls create, creator:createButton(pos) gives 2 and calls createAt, and
		// creator:createButton(pos, size) gives 3 and calls createSized when that is not null.
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// CheckObject rejects an index 1 that is not a UISystemCreator, as when the function
			// is called with a dot and a position instead of a colon.
			UISystemCreator creator = (UISystemCreator)LuaInterface.ToLua.CheckObject(L, 1, typeof(UISystemCreator));
			UnityEngine.GameObject widget;
			if (count == 1)
			{
				widget = create(creator);
			}
			else if (count == 2)
			{
				// CheckObject returns the Vector2 boxed and the cast unboxes it; an argument that
				// is not a Vector2 is rejected by CheckObject first.
				widget = createAt(creator, (UnityEngine.Vector2)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Vector2)));
			}
			else if (count == 3 && createSized != null)
			{
				UnityEngine.Vector2 pos = (UnityEngine.Vector2)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Vector2));
				widget = createSized(creator, pos, (UnityEngine.Vector2)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.Vector2)));
			}
			else
			{
				// Reached with 0 arguments, with 4 or more, or with 3 for createToggleGroup, whose
				// createSized is null; the message names the function Lua called.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UISystemCreator." + name);
			}
			// One result: the widget from whichever overload ran.
			LuaInterface.ToLua.Push(L, widget);
			return 1;
		}
		catch (System.Exception ex)
		{
			// Exceptions thrown by the creator's methods become a Lua error here.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createButton(System.IntPtr L)
	{
		// Each lambda binds one argument count to the matching overload, so all three call forms
		// reach createButton; every create function below follows the same pattern.
		return Create(L, "createButton", creator => creator.createButton(), (creator, pos) => creator.createButton(pos), (creator, pos, size) => creator.createButton(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createSwitch(System.IntPtr L)
	{
		return Create(L, "createSwitch", creator => creator.createSwitch(), (creator, pos) => creator.createSwitch(pos), (creator, pos, size) => creator.createSwitch(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createText(System.IntPtr L)
	{
		return Create(L, "createText", creator => creator.createText(), (creator, pos) => creator.createText(pos), (creator, pos, size) => creator.createText(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createScrollView(System.IntPtr L)
	{
		return Create(L, "createScrollView", creator => creator.createScrollView(), (creator, pos) => creator.createScrollView(pos), (creator, pos, size) => creator.createScrollView(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createSlider(System.IntPtr L)
	{
		return Create(L, "createSlider", creator => creator.createSlider(), (creator, pos) => creator.createSlider(pos), (creator, pos, size) => creator.createSlider(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createSlider2(System.IntPtr L)
	{
		return Create(L, "createSlider2", creator => creator.createSlider2(), (creator, pos) => creator.createSlider2(pos), (creator, pos, size) => creator.createSlider2(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createToggle(System.IntPtr L)
	{
		return Create(L, "createToggle", creator => creator.createToggle(), (creator, pos) => creator.createToggle(pos), (creator, pos, size) => creator.createToggle(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createSpriteImage(System.IntPtr L)
	{
		return Create(L, "createSpriteImage", creator => creator.createSpriteImage(), (creator, pos) => creator.createSpriteImage(pos), (creator, pos, size) => creator.createSpriteImage(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createRawImage(System.IntPtr L)
	{
		return Create(L, "createRawImage", creator => creator.createRawImage(), (creator, pos) => creator.createRawImage(pos), (creator, pos, size) => creator.createRawImage(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createInputField(System.IntPtr L)
	{
		return Create(L, "createInputField", creator => creator.createInputField(), (creator, pos) => creator.createInputField(pos), (creator, pos, size) => creator.createInputField(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createRadioGroup(System.IntPtr L)
	{
		return Create(L, "createRadioGroup", creator => creator.createRadioGroup(), (creator, pos) => creator.createRadioGroup(pos), (creator, pos, size) => creator.createRadioGroup(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createDropdown(System.IntPtr L)
	{
		return Create(L, "createDropdown", creator => creator.createDropdown(), (creator, pos) => creator.createDropdown(pos), (creator, pos, size) => creator.createDropdown(pos, size));
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createToggleGroup(System.IntPtr L)
	{
		// Passing null for createSized limits createToggleGroup to the no-argument and
		// position-only forms.
		return Create(L, "createToggleGroup", creator => creator.createToggleGroup(), (creator, pos) => creator.createToggleGroup(pos), null);
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createPanel(System.IntPtr L)
	{
		try
		{
			// Exactly one argument, the creator; unlike the create functions, nothing is handed
			// back to Lua, so it returns 0 results.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UISystemCreator creator = (UISystemCreator)LuaInterface.ToLua.CheckObject(L, 1, typeof(UISystemCreator));
			creator.createPanel();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DestroyUIPanel(System.IntPtr L)
	{
		try
		{
			// Same shape as createPanel: only the creator, and no results.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UISystemCreator creator = (UISystemCreator)LuaInterface.ToLua.CheckObject(L, 1, typeof(UISystemCreator));
			creator.DestroyUIPanel();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ShowDemo(System.IntPtr L)
	{
		try
		{
			// Exactly two arguments: the creator and one number that picks the demo.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UISystemCreator creator = (UISystemCreator)LuaInterface.ToLua.CheckObject(L, 1, typeof(UISystemCreator));
			// luaL_checknumber yields a double and the cast truncates toward zero, so 2.9 becomes
			// 2 and -1.5 becomes -1.
			int demo = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			creator.ShowDemo(demo);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
		try
		{
			// No argument is read; the creator goes out through PushObject, in line with the
			// object base it is registered under.
			LuaInterface.ToLua.PushObject(L, UISystemCreator.Instance);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ui_screen_rate(System.IntPtr L)
	{
		object target = null;
		try
		{
			// Index 1 is the creator the field is read on; a nil there leaves target null, so the
			// catch reports indexing ui_screen_rate on a nil value instead of the exception's
			// message.
			target = LuaInterface.ToLua.ToObject(L, 1);
			UISystemCreator creator = (UISystemCreator)target;
			// The float is widened to a Lua number, so 1.5f reads as 1.5.
			LuaInterface.LuaDLL.lua_pushnumber(L, creator.ui_screen_rate);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index ui_screen_rate on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ui_screen_rate(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			UISystemCreator creator = (UISystemCreator)target;
			// The double from Lua is narrowed to float: 0.75 stays 0.75, and a value beyond
			// float's range becomes infinity.
			creator.ui_screen_rate = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception ex)
		{
			// target is set from index 1 before anything else can throw, so this check only tells
			// whether the object itself was missing.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index ui_screen_rate on a nil value" : ex.Message);
		}
	}
}
