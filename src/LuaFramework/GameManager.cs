namespace LuaFramework
{
    /// <summary>
    /// Enters the content's Lua: runs Main.lua and calls Main.Init. Each call enters it afresh.
    /// </summary>
    public class GameManager : Manager
    {
        public void Init()
        {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            luaMgr.DoFile("Main");
            Util.CallMethod("Main", "Init");
        }
    }
}
