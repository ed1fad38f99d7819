/// <summary>
/// Exposes InsightARCaptureRecordManager to Lua: the scene's Lua UI starts a recording and stops it
/// with the function to call once the video is saved.
/// </summary>
public class SeldeRa_InsightAR_InsightARCaptureRecordManagerWrap
{
	/// <summary>
	/// Registers the recorder type under its base class MonoBehaviour with three methods, a
	/// tostring and two properties whose setters are null, so Instance and IsRecording can only be
	/// read from Lua.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SeldeRa.InsightAR.InsightARCaptureRecordManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("StartRecording", StartRecording);
		L.RegFunction("StopRecording", StopRecording);
		L.RegFunction("GetVideoPath", GetVideoPath);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("IsRecording", get_IsRecording, null);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StartRecording(System.IntPtr L)
	{
		try
		{
			// 1 is the recorder alone; 2 adds appRecord.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// CheckObject raises a Lua error unless argument 1 is a recorder, so a call made with
			// a dot instead of a colon fails here.
			SeldeRa.InsightAR.InsightARCaptureRecordManager recorder = (SeldeRa.InsightAR.InsightARCaptureRecordManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(SeldeRa.InsightAR.InsightARCaptureRecordManager));
			if (count == 1)
			{
				recorder.StartRecording();
				return 0;
			}
			if (count == 2)
			{
				// luaL_checkboolean requires argument 2 to be a Lua boolean and chooses the
				// overload that takes it.
				recorder.StartRecording(LuaInterface.LuaDLL.luaL_checkboolean(L, 2));
				return 0;
			}
			// Any other argument count is an error; no overload is guessed.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SeldeRa.InsightAR.InsightARCaptureRecordManager.StartRecording");
		}
		catch (System.Exception ex)
		{
			// C# exceptions are turned into Lua errors here instead of propagating out of the
			// callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopRecording(System.IntPtr L)
	{
		try
		{
			// 1 is the recorder alone; 2 adds the function called once the video is saved.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			SeldeRa.InsightAR.InsightARCaptureRecordManager recorder = (SeldeRa.InsightAR.InsightARCaptureRecordManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(SeldeRa.InsightAR.InsightARCaptureRecordManager));
			if (count == 1)
			{
				recorder.StopRecording();
				return 0;
			}
			if (count == 2)
			{
				// CheckLuaFunction converts argument 2 into the LuaFunction passed to the
				// overload.
				recorder.StopRecording(LuaInterface.ToLua.CheckLuaFunction(L, 2));
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SeldeRa.InsightAR.InsightARCaptureRecordManager.StopRecording");
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetVideoPath(System.IntPtr L)
	{
		try
		{
			// Exactly one argument, the recorder, is accepted; the return value 1 is the number of
			// results pushed, here the path string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SeldeRa.InsightAR.InsightARCaptureRecordManager recorder = (SeldeRa.InsightAR.InsightARCaptureRecordManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(SeldeRa.InsightAR.InsightARCaptureRecordManager));
			string path = recorder.GetVideoPath();
			LuaInterface.LuaDLL.lua_pushstring(L, path);
			return 1;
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
			// A static property, so no arguments are read; whatever Instance returns is pushed.
			LuaInterface.ToLua.Push(L, SeldeRa.InsightAR.InsightARCaptureRecordManager.Instance);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsRecording(System.IntPtr L)
	{
		object target = null;
		try
		{
			// ToObject does no type check, so a wrong object fails at the cast and a nil one fails
			// on reading IsRecording, and both reach the catch.
			target = LuaInterface.ToLua.ToObject(L, 1);
			SeldeRa.InsightAR.InsightARCaptureRecordManager recorder = (SeldeRa.InsightAR.InsightARCaptureRecordManager)target;
			LuaInterface.LuaDLL.lua_pushboolean(L, recorder.IsRecording);
			return 1;
		}
		catch (System.Exception ex)
		{
			// When argument 1 was nil, the message names the property that was indexed; otherwise
			// the exception's own message is kept.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index IsRecording on a nil value" : ex.Message);
		}
	}
}
