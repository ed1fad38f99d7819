using System.IO;
using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// Owns the Lua state: binds the wraps and the delegate factory, and runs the content's chunks
    /// from Util.AppContentsPath.
    /// </summary>
    public class LuaManager : Manager
    {
        private LuaState lua;

        public LuaState State
        {
            get { return lua; }
        }

        void Awake()
        {
            lua = new LuaState();
            LuaBinder.Bind(lua);
            DelegateFactory.Register();
        }

        /// <summary>
        /// Runs the chunk of that name ("UIDemo/ButtonDemo" is UIDemo/ButtonDemo.lua in the content
        /// folder) and returns its results.
        /// </summary>
        public object[] DoFile(string filename)
        {
            string path = Util.AppContentsPath + filename + ".lua";
            if (!File.Exists(path))
            {
                throw new LuaException("cannot open " + filename + ".lua in " + Util.AppContentsPath);
            }
            return DoFile(filename, File.ReadAllText(path));
        }

        public object[] DoFile(string filename, string content)
        {
            lua.DoString("package.path = [[" + Util.AppContentsPath + "?.lua]]", "path");
            return lua.DoString(content, filename);
        }

        public object[] CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua.GetFunction(funcName);
            if (func == null)
            {
                return null;
            }
            try
            {
                return func.Call(args);
            }
            finally
            {
                func.Dispose();
            }
        }

        public void LuaGC()
        {
            lua.DoString("collectgarbage('collect')", "gc");
        }

        void LateUpdate()
        {
            lua.Collect();
        }

        void OnDestroy()
        {
            lua.Dispose();
        }
    }
}
