using System;
using LuaInterface;

public class LQSceneWrap
{
	/// <summary>
	/// Binds LQScene as a Lua class. Each RegFunction name is what scripts call, and each RegVar
	/// pairs a getter with a setter for one field. Every registration must stay between BeginClass
	/// and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LQScene), typeof(System.Object), null);
		L.RegFunction("RemoveGameObject", new LuaCSFunction(LQSceneWrap.RemoveGameObject));
		L.RegFunction("RemoveCurrentPickObj", new LuaCSFunction(LQSceneWrap.RemoveCurrentPickObj));
		L.RegFunction("RemoveAll", new LuaCSFunction(LQSceneWrap.RemoveAll));
		L.RegFunction("AddGameObject", new LuaCSFunction(LQSceneWrap.AddGameObject));
		L.RegFunction("AddGameObjectDelegateLua", new LuaCSFunction(LQSceneWrap.AddGameObjectDelegateLua));
		L.RegFunction("AddSceneStaticObject", new LuaCSFunction(LQSceneWrap.AddSceneStaticObject));
		L.RegFunction("GetSceneObject", new LuaCSFunction(LQSceneWrap.GetSceneObject));
		L.RegFunction("ReplacePickObjectTexture", new LuaCSFunction(LQSceneWrap.ReplacePickObjectTexture));
		L.RegFunction("AddCombineObject", new LuaCSFunction(LQSceneWrap.AddCombineObject));
		L.RegFunction("AddPickObjectLua", new LuaCSFunction(LQSceneWrap.AddPickObjectLua));
		L.RegFunction("AddPickObject", new LuaCSFunction(LQSceneWrap.AddPickObject));
		L.RegFunction("ParseSceneJson", new LuaCSFunction(LQSceneWrap.ParseSceneJson));
		L.RegFunction("AddLoadedObject", new LuaCSFunction(LQSceneWrap.AddLoadedObject));
		L.RegFunction("AddAllCombineObject", new LuaCSFunction(LQSceneWrap.AddAllCombineObject));
		L.RegFunction("Load", new LuaCSFunction(LQSceneWrap.Load));
		L.RegFunction("Save", new LuaCSFunction(LQSceneWrap.Save));
		L.RegFunction("ChangeCamera", new LuaCSFunction(LQSceneWrap.ChangeCamera));
		// Scripts build a scene with LQScene.New(name). The name maps to _CreateLQScene rather
		// than to a method of the same name.
		L.RegFunction("New", new LuaCSFunction(LQSceneWrap._CreateLQScene));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("_mainCamera", new LuaCSFunction(LQSceneWrap.get__mainCamera), new LuaCSFunction(LQSceneWrap.set__mainCamera));
		L.RegVar("ObjList", new LuaCSFunction(LQSceneWrap.get_ObjList), new LuaCSFunction(LQSceneWrap.set_ObjList));
		L.RegVar("m_id", new LuaCSFunction(LQSceneWrap.get_m_id), new LuaCSFunction(LQSceneWrap.set_m_id));
		L.RegVar("sceneJsonStr", new LuaCSFunction(LQSceneWrap.get_sceneJsonStr), new LuaCSFunction(LQSceneWrap.set_sceneJsonStr));
		L.RegVar("Name", new LuaCSFunction(LQSceneWrap.get_Name), new LuaCSFunction(LQSceneWrap.set_Name));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua call this static method when the build is compiled ahead of
	/// time. Every callback in this class carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateLQScene(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only the one-argument form is accepted. Any other count raises a Lua error instead
			// of falling through to a default constructor.
			if (num == 1)
			{
				string sceneName = ToLua.CheckString(L, 1);
				LQScene obj = new LQScene(sceneName);
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LQScene.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveGameObject(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Overloads are picked by the runtime type of the second argument. A string selects
			// removal by name, and a GameObject selects removal of that instance. Anything else
			// falls to the error branch.
			if (num == 2 && TypeChecker.CheckTypes(L, 1, typeof(LQScene), typeof(string)))
			{
				LQScene lQScene = (LQScene)ToLua.ToObject(L, 1);
				string objName = ToLua.ToString(L, 2);
				lQScene.RemoveGameObject(objName);
				result = 0;
			}
			else if (num == 2 && TypeChecker.CheckTypes(L, 1, typeof(LQScene), typeof(UnityEngine.GameObject)))
			{
				LQScene lQScene2 = (LQScene)ToLua.ToObject(L, 1);
				UnityEngine.GameObject pickTargetObj = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				lQScene2.RemoveGameObject(pickTargetObj);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LQScene.RemoveGameObject");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveCurrentPickObj(IntPtr L)
	{
		int result;
		try
		{
			// The count includes the scene itself as argument 1. So 1 here means the script passed
			// no extra arguments.
			ToLua.CheckArgsCount(L, 1);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			lQScene.RemoveCurrentPickObj();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAll(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			lQScene.RemoveAll();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddGameObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string text = ToLua.CheckString(L, 2);
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 3);
			UnityEngine.Quaternion rot = ToLua.ToQuaternion(L, 4);
			lQScene.AddGameObject(text, pos, rot);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddGameObjectDelegateLua(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string objName = ToLua.CheckString(L, 2);
			lQScene.AddGameObjectDelegateLua(objName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddSceneStaticObject(IntPtr L)
	{
		int result;
		try
		{
			// The count of 9 is the scene plus eight parameters. Lua numbers are doubles, so the
			// cast on the order value below truncates toward zero: 3.9 becomes 3.
			ToLua.CheckArgsCount(L, 9);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string assetName = ToLua.CheckString(L, 2);
			UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Transform));
			TargetPlane planeInfo = (TargetPlane)ToLua.CheckObject(L, 4, typeof(TargetPlane));
			UnityEngine.Vector3 vector = ToLua.ToVector3(L, 5);
			UnityEngine.Vector3 vector2 = ToLua.ToVector3(L, 6);
			UnityEngine.Quaternion q = ToLua.ToQuaternion(L, 7);
			int num = (int)LuaDLL.luaL_checknumber(L, 8);
			bool useLowPoly = LuaDLL.luaL_checkboolean(L, 9);
			lQScene.AddSceneStaticObject(assetName, parent, planeInfo, vector, vector2, q, num, useLowPoly);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSceneObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			UnityEngine.GameObject pickGameObj = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			SceneObj sceneObject = lQScene.GetSceneObject(pickGameObj);
			// Pushes the value returned for the picked GameObject. The result is always 1 value,
			// whatever the lookup found.
			ToLua.PushObject(L, sceneObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReplacePickObjectTexture(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string texturePath = ToLua.CheckString(L, 2);
			lQScene.ReplacePickObjectTexture(texturePath);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCombineObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string gameObjName = ToLua.CheckString(L, 2);
			bool isCombineMaterialAndTexture = LuaDLL.luaL_checkboolean(L, 3);
			lQScene.AddCombineObject(gameObjName, isCombineMaterialAndTexture);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPickObjectLua(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string pickTargetName = ToLua.CheckString(L, 2);
			UnityEngine.Vector3 pickPos = ToLua.ToVector3(L, 3);
			lQScene.AddPickObjectLua(pickTargetName, pickPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPickObject(IntPtr L)
	{
		int result;
		try
		{
			// The count of 11 is the scene plus ten parameters, read from stack slots 2 through 11
			// in the same order the C# method takes them. Reordering the arguments on the Lua side
			// silently shifts every value.
			ToLua.CheckArgsCount(L, 11);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string assetName = ToLua.CheckString(L, 2);
			UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 vector = ToLua.ToVector3(L, 4);
			UnityEngine.Vector3 vector2 = ToLua.ToVector3(L, 5);
			UnityEngine.Quaternion q = ToLua.ToQuaternion(L, 6);
			bool isCombineModel = LuaDLL.luaL_checkboolean(L, 7);
			string text = ToLua.CheckString(L, 8);
			TargetPlane parentPlane = (TargetPlane)ToLua.CheckObject(L, 9, typeof(TargetPlane));
			// Truncated toward zero like every other number read from Lua. A fractional id such as
			// 12.7 arrives as 12.
			int instanceID = (int)LuaDLL.luaL_checknumber(L, 10);
			bool isReplaceable = LuaDLL.luaL_checkboolean(L, 11);
			lQScene.AddPickObject(assetName, parent, vector, vector2, q, isCombineModel, text, parentPlane, instanceID, isReplaceable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ParseSceneJson(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string sceneJsonStr = ToLua.CheckString(L, 2);
			lQScene.ParseSceneJson(sceneJsonStr);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddLoadedObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string itemName = ToLua.CheckString(L, 2);
			bool flag = LuaDLL.luaL_checkboolean(L, 3);
			lQScene.AddLoadedObject(itemName, flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddAllCombineObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			lQScene.AddAllCombineObject();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Load(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string path = ToLua.CheckString(L, 2);
			lQScene.Load(path);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Save(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			lQScene.Save();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeCamera(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LQScene lQScene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			lQScene.ChangeCamera();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Field getters take the object from slot 1 without a type check. The catch below tells a nil
	/// receiver apart from other failures.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__mainCamera(IntPtr L)
	{
		// The variable is declared outside the try so the catch can see whether the receiver was
		// nil. If it was, the error reads like Lua's own nil-index message. Otherwise the
		// exception's message is kept, for example for a failed cast to LQScene.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			UnityEngine.Camera mainCamera = lQScene._mainCamera;
			ToLua.Push(L, mainCamera);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _mainCamera on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ObjList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			System.Collections.Generic.List<SceneObj> objList = lQScene.ObjList;
			// The list is a reference type, so scripts receive the scene's own list. Adding to or
			// removing from it in Lua changes ObjList directly.
			ToLua.PushObject(L, objList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ObjList on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			int m_id = lQScene.m_id;
			// m_id is sent to Lua as an integer, so scripts read it back without a fractional
			// part.
			LuaDLL.lua_pushinteger(L, m_id);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_id on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sceneJsonStr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			string sceneJsonStr = lQScene.sceneJsonStr;
			LuaDLL.lua_pushstring(L, sceneJsonStr);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index sceneJsonStr on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			string name = lQScene.Name;
			LuaDLL.lua_pushstring(L, name);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Name on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__mainCamera(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			// The value must be a Camera. Any other value in slot 2 raises a Lua error and leaves
			// _mainCamera unchanged.
			UnityEngine.Camera _mainCamera = (UnityEngine.Camera)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Camera));
			lQScene._mainCamera = _mainCamera;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _mainCamera on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ObjList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			// Replaces the whole list reference. Anything still holding the old list no longer
			// sees the scene's objects.
			System.Collections.Generic.List<SceneObj> objList = (System.Collections.Generic.List<SceneObj>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SceneObj>));
			lQScene.ObjList = objList;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ObjList on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			// Read as a double and truncated on assignment: -2.7 is stored as -2.
			System.Double num = LuaDLL.luaL_checknumber(L, 2);
			lQScene.m_id = (int)num;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_id on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sceneJsonStr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			// Only strings are accepted. A non-string value raises a Lua error before the field is
			// touched.
			string sceneJsonStr = ToLua.CheckString(L, 2);
			lQScene.sceneJsonStr = sceneJsonStr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index sceneJsonStr on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene lQScene = (LQScene)obj;
			string name = ToLua.CheckString(L, 2);
			lQScene.Name = name;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Name on a nil value" : e.Message);
		}
		return result;
	}
}
