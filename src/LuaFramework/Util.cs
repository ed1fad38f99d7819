using System;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>
        /// The folder of the scene's content (its Lua and bundles), ending in a slash.
        /// </summary>
        public static string AppContentsPath { get; set; }

        /// <summary>
        /// Calls module.func in Lua with the arguments; null while Lua is not running or the
        /// function does not exist.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (luaMgr == null)
            {
                return null;
            }
            return luaMgr.CallFunction(module + "." + func, args);
        }

        public static void ClearMemory()
        {
            GC.Collect();
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (luaMgr != null)
            {
                luaMgr.LuaGC();
            }
        }
    }
}
