using LuaInterface;

/// <summary>
/// Registers the wraps with a Lua state. The engine's come first: a class joins its base only
/// once the base is registered.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        UnityEngine_ComponentWrap.Register(L);
        UnityEngine_TransformWrap.Register(L);
        UnityEngine_GameObjectWrap.Register(L);
        UnityEngine_MonoBehaviourWrap.Register(L);
        UnityEngine_UI_MaskableGraphicWrap.Register(L);
        UnityEngine_UI_RawImageWrap.Register(L);
        UnityEngine_UI_RadioGroupWrap.Register(L);
        ScrollComWrap.Register(L);
        EasyJoystickWrap.Register(L);
        PickObjectWrap.Register(L);
        PickModelManagerWrap.Register(L);
        LQSceneWrap.Register(L);
        LuaFramework_LuaBehaviourWrap.Register(L);
        UISystemCreatorWrap.Register(L);
        SeldeRa_InsightAR_InsightARCaptureRecordManagerWrap.Register(L);
        SeldeRa_InsightAR_InsightARPlaneManagerWrap.Register(L);
    }
}
