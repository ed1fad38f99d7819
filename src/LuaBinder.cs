using LuaInterface;

/// <summary>
/// Registers the wraps with a Lua state.
/// </summary>
public static class LuaBinder {
    public static void Bind(LuaState L) {
        UnityEngine_UI_RawImageWrap.Register(L);
        UnityEngine_UI_RadioGroupWrap.Register(L);
        ScrollComWrap.Register(L);
        EasyJoystickWrap.Register(L);
        PickObjectWrap.Register(L);
        PickModelManagerWrap.Register(L);
        LQSceneWrap.Register(L);
    }
}
