/*
 * Exposes LQScene to Lua scripts through ToLua. Register declares the class to the Lua state,
 * binds each Lua-visible method name to a static callback here, and pairs five fields with getter
 * and setter callbacks. Every callback reads its arguments from the Lua stack by position, with
 * slot 1 holding the scene instance for methods and accessors. It then calls the matching LQScene
 * member, pushes any result, and returns how many values it pushed. Exceptions inside a callback
 * are caught and passed to toluaL_exception, so scripts see a Lua error instead of an exception
 * crossing the native call boundary.
 */
using System;
using LuaInterface;

public class LQSceneWrap
{
	/// <summary>
	/// The string given to each RegFunction or RegVar is the name Lua scripts use, so renaming a
	/// string changes the script API while the C# callback name does not matter. Every registration
	/// must sit between BeginClass and EndClass, which opens and closes this class's table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LQScene), typeof(System.Object), null);
		L.RegFunction("RemoveGameObject", RemoveGameObject);
		L.RegFunction("RemoveCurrentPickObj", RemoveCurrentPickObj);
		L.RegFunction("RemoveAll", RemoveAll);
		L.RegFunction("AddGameObject", AddGameObject);
		L.RegFunction("AddGameObjectDelegateLua", AddGameObjectDelegateLua);
		L.RegFunction("AddSceneStaticObject", AddSceneStaticObject);
		L.RegFunction("GetSceneObject", GetSceneObject);
		L.RegFunction("ReplacePickObjectTexture", ReplacePickObjectTexture);
		L.RegFunction("AddCombineObject", AddCombineObject);
		L.RegFunction("AddPickObjectLua", AddPickObjectLua);
		L.RegFunction("AddPickObject", AddPickObject);
		L.RegFunction("ParseSceneJson", ParseSceneJson);
		L.RegFunction("AddLoadedObject", AddLoadedObject);
		L.RegFunction("AddAllCombineObject", AddAllCombineObject);
		L.RegFunction("Load", Load);
		L.RegFunction("Save", Save);
		L.RegFunction("ChangeCamera", ChangeCamera);
		// Construction from Lua goes through LQScene.New(name), which has no instance in slot 1.
		L.RegFunction("New", _CreateLQScene);
		// Makes tostring(scene) in Lua go through ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Field reads and writes from Lua route through these pairs; for example, scene.m_id = 5
		// calls set_m_id with the scene in slot 1 and 5 in slot 2.
		L.RegVar("_mainCamera", get__mainCamera, set__mainCamera);
		L.RegVar("ObjList", get_ObjList, set_ObjList);
		L.RegVar("m_id", get_m_id, set_m_id);
		L.RegVar("sceneJsonStr", get_sceneJsonStr, set_sceneJsonStr);
		L.RegVar("Name", get_Name, set_Name);
		L.EndClass();
	}

	/// <summary>
	/// Lets ahead-of-time compiled builds call this static method as a native Lua C function; each
	/// callback in the class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateLQScene(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Only exactly one argument is accepted; New() or New("a", "b") reaches the throw
			// below.
			if (count == 1)
			{
				string sceneName = ToLua.CheckString(L, 1);
				LQScene obj = new LQScene(sceneName);
				// Pushes the new scene and reports one return value to Lua.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LQScene.New");
			}
		}
		catch (Exception e)
		{
			// Turns any C# exception, such as a failed CheckString, into a Lua error.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveGameObject(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// The overload is chosen by the type of slot 2, and the string form is tested first.
			// Any other pair, or a count other than 2, raises the error below.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(LQScene), typeof(string)))
			{
				LQScene scene = (LQScene)ToLua.ToObject(L, 1);
				string objName = ToLua.ToString(L, 2);
				scene.RemoveGameObject(objName);
				// Returning 0 tells Lua the call yields no values; the same holds for every void
				// wrapper here.
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(LQScene), typeof(UnityEngine.GameObject)))
			{
				LQScene scene = (LQScene)ToLua.ToObject(L, 1);
				UnityEngine.GameObject pickTargetObj = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				scene.RemoveGameObject(pickTargetObj);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LQScene.RemoveGameObject");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveCurrentPickObj(IntPtr L)
	{
		try
		{
			// Exactly one argument is required: the scene itself, as passed by
			// scene:RemoveCurrentPickObj() colon syntax.
			ToLua.CheckArgsCount(L, 1);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			scene.RemoveCurrentPickObj();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAll(IntPtr L)
	{
		try
		{
			// No argument besides the scene is accepted, so extra arguments raise an error rather
			// than being ignored.
			ToLua.CheckArgsCount(L, 1);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			scene.RemoveAll();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddGameObject(IntPtr L)
	{
		try
		{
			// Four slots: the scene, a name, a position and a rotation, in that order.
			ToLua.CheckArgsCount(L, 4);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string name = ToLua.CheckString(L, 2);
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 3);
			UnityEngine.Quaternion rot = ToLua.ToQuaternion(L, 4);
			scene.AddGameObject(name, pos, rot);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddGameObjectDelegateLua(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string objName = ToLua.CheckString(L, 2);
			scene.AddGameObjectDelegateLua(objName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddSceneStaticObject(IntPtr L)
	{
		try
		{
			// The count of 9 is the scene plus eight parameters. Lua numbers are doubles, so the
			// cast on the id below truncates toward zero: 3.9 becomes 3.
			ToLua.CheckArgsCount(L, 9);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string assetName = ToLua.CheckString(L, 2);
			// Unity objects such as the parent Transform are read with CheckUnityObject, while the
			// plain TargetPlane type uses CheckObject.
			UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Transform));
			TargetPlane planeInfo = (TargetPlane)ToLua.CheckObject(L, 4, typeof(TargetPlane));
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 5);
			UnityEngine.Vector3 scale = ToLua.ToVector3(L, 6);
			UnityEngine.Quaternion q = ToLua.ToQuaternion(L, 7);
			int id = (int)LuaDLL.luaL_checknumber(L, 8);
			bool useLowPoly = LuaDLL.luaL_checkboolean(L, 9);
			scene.AddSceneStaticObject(assetName, parent, planeInfo, pos, scale, q, id, useLowPoly);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSceneObject(IntPtr L)
	{
		try
		{
			// Slot 2 must be a GameObject; the scene looks up its matching SceneObj.
			ToLua.CheckArgsCount(L, 2);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			UnityEngine.GameObject pickGameObj = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			SceneObj sceneObject = scene.GetSceneObject(pickGameObj);
			ToLua.PushObject(L, sceneObject);
			// One value, the looked-up SceneObj, is returned to Lua.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReplacePickObjectTexture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string texturePath = ToLua.CheckString(L, 2);
			scene.ReplacePickObjectTexture(texturePath);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCombineObject(IntPtr L)
	{
		try
		{
			// Slot 3 must be a Lua boolean; luaL_checkboolean raises an error for other types.
			ToLua.CheckArgsCount(L, 3);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string gameObjName = ToLua.CheckString(L, 2);
			bool isCombineMaterialAndTexture = LuaDLL.luaL_checkboolean(L, 3);
			scene.AddCombineObject(gameObjName, isCombineMaterialAndTexture);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPickObjectLua(IntPtr L)
	{
		try
		{
			// Three slots: the scene, the target name and a pick position.
			ToLua.CheckArgsCount(L, 3);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string pickTargetName = ToLua.CheckString(L, 2);
			UnityEngine.Vector3 pickPos = ToLua.ToVector3(L, 3);
			scene.AddPickObjectLua(pickTargetName, pickPos);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddPickObject(IntPtr L)
	{
		try
		{
			// Eleven slots are the scene plus ten parameters. Lua must pass them in exactly the
			// order of AddPickObject's C# parameters, since they are read purely by position.
			ToLua.CheckArgsCount(L, 11);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string assetName = ToLua.CheckString(L, 2);
			UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Transform));
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 4);
			UnityEngine.Vector3 scale = ToLua.ToVector3(L, 5);
			UnityEngine.Quaternion q = ToLua.ToQuaternion(L, 6);
			bool isCombineModel = LuaDLL.luaL_checkboolean(L, 7);
			string text = ToLua.CheckString(L, 8);
			TargetPlane parentPlane = (TargetPlane)ToLua.CheckObject(L, 9, typeof(TargetPlane));
			// Truncates like the id in AddSceneStaticObject; for example, 12.7 becomes 12 and -2.5
			// becomes -2.
			int instanceID = (int)LuaDLL.luaL_checknumber(L, 10);
			bool isReplaceable = LuaDLL.luaL_checkboolean(L, 11);
			scene.AddPickObject(assetName, parent, pos, scale, q, isCombineModel, text, parentPlane, instanceID, isReplaceable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ParseSceneJson(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			// The JSON text is handed over unchanged; parsing is done by LQScene.ParseSceneJson.
			string sceneJsonStr = ToLua.CheckString(L, 2);
			scene.ParseSceneJson(sceneJsonStr);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddLoadedObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			string itemName = ToLua.CheckString(L, 2);
			// The flag is passed straight through with the item name.
			bool pickable = LuaDLL.luaL_checkboolean(L, 3);
			scene.AddLoadedObject(itemName, pickable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddAllCombineObject(IntPtr L)
	{
		try
		{
			// Takes only the scene; all work is done by LQScene.AddAllCombineObject.
			ToLua.CheckArgsCount(L, 1);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			scene.AddAllCombineObject();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Load(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			// The path string is passed unchanged to LQScene.Load.
			string path = ToLua.CheckString(L, 2);
			scene.Load(path);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Save(IntPtr L)
	{
		try
		{
			// Save takes no argument besides the scene.
			ToLua.CheckArgsCount(L, 1);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			scene.Save();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeCamera(IntPtr L)
	{
		try
		{
			// ChangeCamera takes no argument besides the scene.
			ToLua.CheckArgsCount(L, 1);
			LQScene scene = (LQScene)ToLua.CheckObject(L, 1, typeof(LQScene));
			scene.ChangeCamera();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__mainCamera(IntPtr L)
	{
		// Declared outside the try so the catch can tell whether slot 1 was resolved. If it is
		// still null, the error reads as indexing a nil value; otherwise the exception's own
		// message is used.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// A non-LQScene in slot 1 makes this cast throw, which the catch reports with
			// e.Message.
			LQScene scene = (LQScene)obj;
			UnityEngine.Camera mainCamera = scene._mainCamera;
			// Uses the Push overload for Unity objects and returns the one value.
			ToLua.Push(L, mainCamera);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _mainCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ObjList(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			System.Collections.Generic.List<SceneObj> objList = scene.ObjList;
			// A List is a reference type, so Lua gets the scene's own list object rather than a
			// snapshot.
			ToLua.PushObject(L, objList);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ObjList on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_id(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			int m_id = scene.m_id;
			// m_id is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, m_id);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sceneJsonStr(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			string sceneJsonStr = scene.sceneJsonStr;
			// The stored JSON string is returned as a Lua string.
			LuaDLL.lua_pushstring(L, sceneJsonStr);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index sceneJsonStr on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Name(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			string name = scene.Name;
			// Returns the scene's Name as a Lua string.
			LuaDLL.lua_pushstring(L, name);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__mainCamera(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			// Slot 2 must be a Camera; CheckUnityObject raises an error for other types.
			UnityEngine.Camera _mainCamera = (UnityEngine.Camera)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Camera));
			scene._mainCamera = _mainCamera;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _mainCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ObjList(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			// Slot 2 must already be a List<SceneObj> object; CheckObject raises an error for
			// other types.
			System.Collections.Generic.List<SceneObj> objList = (System.Collections.Generic.List<SceneObj>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SceneObj>));
			scene.ObjList = objList;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ObjList on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_id(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			double id = LuaDLL.luaL_checknumber(L, 2);
			// The Lua number is truncated toward zero; for example, 7.8 is stored as 7.
			scene.m_id = (int)id;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sceneJsonStr(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			// Slot 2 must be a string, so assigning another type from Lua raises an error.
			string sceneJsonStr = ToLua.CheckString(L, 2);
			scene.sceneJsonStr = sceneJsonStr;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index sceneJsonStr on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Name(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LQScene scene = (LQScene)obj;
			// CheckString rejects non-string values before the name is assigned.
			string name = ToLua.CheckString(L, 2);
			scene.Name = name;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Name on a nil value" : e.Message);
		}
	}
}
