/*
 * Holds the string keys under which the facade registers and finds managers, such as
 * GetManager<LuaManager>(ManagerName.Lua) in LuaRunner and the RemoveManager calls in
 * ShutDownCommand.
 */
namespace LuaFramework {

    /// <summary>
    /// 所以定义的管理器名字
    /// </summary>
    public class ManagerName {
        public const string Lua = "LuaManager";
        public const string Game = "GameManager";
        public const string Timer = "TimeManager";
        public const string Sound = "SoundManager";
        public const string Panel = "PanelManager";
        public const string Network = "NetworkManager";
        public const string Resource = "ResourceManager";
        public const string Thread = "ThreadManager";
        public const string ObjectPool = "ObjectPoolManager";
        public const string Button = "ButtonManager";
    }
}
