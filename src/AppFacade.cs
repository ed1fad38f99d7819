using LuaFramework;

/// <summary>
/// 整个游戏开始的接口
/// </summary>
public class AppFacade : Facade
{

    #region 定义外观(门面)单一实例 ===========================================
    private static AppFacade _instance;           //定义 游戏门面
    public static AppFacade Instance             //属性进行访问
    {
        get
        {
            // First access creates the facade. After Dispose clears it, the next access builds a
            // new one.
            if (_instance == null)                //实例化 门面
            {
                _instance = new AppFacade();    
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }
    #endregion


    /// <summary>
    /// 初始化框架
    /// </summary>
    protected override void InitFramework()
    {
        base.InitFramework();
        RegisterCommand("StartUp", typeof(StartUpCommand));         //指定 控制器 StartUpCommand 处理 启动 LuaFramework 游戏框架事件
    }

    /// <summary>
    /// 启动框架
    /// </summary>
    public void StartUp()
    {
        SendMessageCommand("StartUp", null);          //发送 启动 LuaFramework 游戏框架事件
        // The StartUp command is unregistered right after it is sent, so a later StartUp call
        // finds no handler unless it is registered again.
        RemoveMultiCommand("StartUp");                              //删除启动事件
    }

    public override void Dispose()
    {
        base.Dispose();
        _instance = null;
    }
}
