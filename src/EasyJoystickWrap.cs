/*
 * Exposes the EasyJoystick component to Lua through the tolua binding layer. Register maps each
 * Lua name to a static callback that reads its arguments from the Lua stack behind L and returns
 * how many values it pushed. Property getters take the instance from stack slot 1 and push one
 * member value. Setters also convert slot 2 and store it, pushing nothing, and both kinds route
 * failures through IndexError. The seven static events are read as fresh EventObject markers and
 * written through UpdateEvent, which adds or removes delegates wrapping Lua functions, while
 * CreateHandler lets Lua build such delegates directly.
 */
using System;
using LuaInterface;

public class EasyJoystickWrap
{
    /// <summary>
    /// Binds every Lua-visible name for EasyJoystick on the given state. Each RegVar pairs a getter
    /// with a setter, and a null setter leaves the name readable but not assignable from Lua.
    /// Register has to run on a LuaState before any Lua code touches these names, because the
    /// callbacks below are reachable only through the table it fills.
    /// </summary>
    public static void Register(LuaState L)
    {
        // Opens the class table for EasyJoystick with MonoBehaviour as its base type, so every
        // RegFunction and RegVar up to EndClass attaches to this table; the third argument is
        // passed as null.
        L.BeginClass(typeof(EasyJoystick), typeof(UnityEngine.MonoBehaviour), null);
        // Lua's == on two userdata goes through __eq, so this routes the comparison to
        // op_Equality, which applies UnityEngine.Object equality instead of comparing the raw
        // userdata.
        L.RegFunction("__eq", op_Equality);
        // __tostring lets Lua's tostring and print render the object through the library's shared
        // ToLua.op_ToString, since this class registers no formatter of its own.
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each pair from here is a plain pass-through to the EasyJoystick member of the same name.
        // No ranges or relations between values are checked here, so whatever Lua assigns reaches
        // the component after type conversion alone.
        L.RegVar("enable", get_enable, set_enable);
        L.RegVar("isActivated", get_isActivated, set_isActivated);
        L.RegVar("showDebugRadius", get_showDebugRadius, set_showDebugRadius);
        L.RegVar("useFixedUpdate", get_useFixedUpdate, set_useFixedUpdate);
        L.RegVar("isUseGuiLayout", get_isUseGuiLayout, set_isUseGuiLayout);
        L.RegVar("area", get_area, set_area);
        L.RegVar("deadZone", get_deadZone, set_deadZone);
        L.RegVar("resetFingerExit", get_resetFingerExit, set_resetFingerExit);
        L.RegVar("useBroadcast", get_useBroadcast, set_useBroadcast);
        L.RegVar("messageMode", get_messageMode, set_messageMode);
        L.RegVar("receiverGameObject", get_receiverGameObject, set_receiverGameObject);
        // speed, smoothing, inertia, JoystickTouch, JoystickPositionOffset, Smoothing and Inertia
        // are read back as Vector2 by their setters, so Lua must assign a Vector2 value to any of
        // them.
        L.RegVar("speed", get_speed, set_speed);
        L.RegVar("enableXaxis", get_enableXaxis, set_enableXaxis);
        L.RegVar("xAxisCharacterController", get_xAxisCharacterController, set_xAxisCharacterController);
        L.RegVar("xAxisGravity", get_xAxisGravity, set_xAxisGravity);
        L.RegVar("xAI", get_xAI, set_xAI);
        L.RegVar("inverseXAxis", get_inverseXAxis, set_inverseXAxis);
        L.RegVar("enableXClamp", get_enableXClamp, set_enableXClamp);
        L.RegVar("clampXMax", get_clampXMax, set_clampXMax);
        L.RegVar("clampXMin", get_clampXMin, set_clampXMin);
        L.RegVar("enableXAutoStab", get_enableXAutoStab, set_enableXAutoStab);
        L.RegVar("enableYaxis", get_enableYaxis, set_enableYaxis);
        L.RegVar("yAxisCharacterController", get_yAxisCharacterController, set_yAxisCharacterController);
        L.RegVar("yAxisGravity", get_yAxisGravity, set_yAxisGravity);
        L.RegVar("yAI", get_yAI, set_yAI);
        L.RegVar("inverseYAxis", get_inverseYAxis, set_inverseYAxis);
        L.RegVar("enableYClamp", get_enableYClamp, set_enableYClamp);
        L.RegVar("clampYMax", get_clampYMax, set_clampYMax);
        L.RegVar("clampYMin", get_clampYMin, set_clampYMin);
        L.RegVar("enableYAutoStab", get_enableYAutoStab, set_enableYAutoStab);
        L.RegVar("enableSmoothing", get_enableSmoothing, set_enableSmoothing);
        // smoothing here and Smoothing further down are separate keys, because Lua table keys are
        // case-sensitive, and they bind two distinct EasyJoystick members; inertia and Inertia are
        // split the same way, so a Lua script that changes the case switches to the other member.
        L.RegVar("smoothing", get_smoothing, set_smoothing);
        L.RegVar("enableInertia", get_enableInertia, set_enableInertia);
        L.RegVar("inertia", get_inertia, set_inertia);
        L.RegVar("guiDepth", get_guiDepth, set_guiDepth);
        L.RegVar("showZone", get_showZone, set_showZone);
        L.RegVar("showTouch", get_showTouch, set_showTouch);
        L.RegVar("showDeadZone", get_showDeadZone, set_showDeadZone);
        L.RegVar("areaTexture", get_areaTexture, set_areaTexture);
        L.RegVar("areaColor", get_areaColor, set_areaColor);
        L.RegVar("touchTexture", get_touchTexture, set_touchTexture);
        L.RegVar("touchColor", get_touchColor, set_touchColor);
        L.RegVar("deadTexture", get_deadTexture, set_deadTexture);
        L.RegVar("showProperties", get_showProperties, set_showProperties);
        L.RegVar("showInteraction", get_showInteraction, set_showInteraction);
        L.RegVar("showAppearance", get_showAppearance, set_showAppearance);
        L.RegVar("showPosition", get_showPosition, set_showPosition);
        // JoystickAxis is given null as its setter, so an assignment from Lua is refused by the
        // binding and never reaches the component; JoystickValue two lines down is treated the
        // same way.
        L.RegVar("JoystickAxis", get_JoystickAxis, null);
        // Unlike JoystickAxis, JoystickTouch is writable, and set_JoystickTouch reads the new
        // value as a Vector2.
        L.RegVar("JoystickTouch", get_JoystickTouch, set_JoystickTouch);
        L.RegVar("JoystickValue", get_JoystickValue, null);
        L.RegVar("DynamicJoystick", get_DynamicJoystick, set_DynamicJoystick);
        L.RegVar("JoyAnchor", get_JoyAnchor, set_JoyAnchor);
        L.RegVar("JoystickPositionOffset", get_JoystickPositionOffset, set_JoystickPositionOffset);
        L.RegVar("ZoneRadius", get_ZoneRadius, set_ZoneRadius);
        L.RegVar("TouchSize", get_TouchSize, set_TouchSize);
        L.RegVar("RestrictArea", get_RestrictArea, set_RestrictArea);
        L.RegVar("Interaction", get_Interaction, set_Interaction);
        L.RegVar("XAxisTransform", get_XAxisTransform, set_XAxisTransform);
        L.RegVar("XTI", get_XTI, set_XTI);
        L.RegVar("ThresholdX", get_ThresholdX, set_ThresholdX);
        L.RegVar("StabSpeedX", get_StabSpeedX, set_StabSpeedX);
        L.RegVar("YAxisTransform", get_YAxisTransform, set_YAxisTransform);
        L.RegVar("YTI", get_YTI, set_YTI);
        L.RegVar("ThresholdY", get_ThresholdY, set_ThresholdY);
        L.RegVar("StabSpeedY", get_StabSpeedY, set_StabSpeedY);
        L.RegVar("Smoothing", get_Smoothing, set_Smoothing);
        L.RegVar("Inertia", get_Inertia, set_Inertia);
        // These seven names are static events on EasyJoystick. Reading one yields only a marker
        // object, never the subscriber list. Writing one must supply an EventObject, which
        // UpdateEvent turns into a subscribe or unsubscribe.
        L.RegVar("On_JoystickMoveStart", get_On_JoystickMoveStart, set_On_JoystickMoveStart);
        L.RegVar("On_JoystickMove", get_On_JoystickMove, set_On_JoystickMove);
        L.RegVar("On_JoystickMoveEnd", get_On_JoystickMoveEnd, set_On_JoystickMoveEnd);
        L.RegVar("On_JoystickTouchStart", get_On_JoystickTouchStart, set_On_JoystickTouchStart);
        L.RegVar("On_JoystickTap", get_On_JoystickTap, set_On_JoystickTap);
        L.RegVar("On_JoystickDoubleTap", get_On_JoystickDoubleTap, set_On_JoystickDoubleTap);
        L.RegVar("On_JoystickTouchUp", get_On_JoystickTouchUp, set_On_JoystickTouchUp);
        // These functions let Lua build a delegate of the named handler type from a Lua function,
        // with an optional self table; all seven forward to CreateHandler and differ only in the
        // delegate type.
        L.RegFunction("JoystickTouchUpHandler", EasyJoystick_JoystickTouchUpHandler);
        L.RegFunction("JoystickDoubleTapHandler", EasyJoystick_JoystickDoubleTapHandler);
        L.RegFunction("JoystickTapHandler", EasyJoystick_JoystickTapHandler);
        L.RegFunction("JoystickTouchStartHandler", EasyJoystick_JoystickTouchStartHandler);
        L.RegFunction("JoystickMoveEndHandler", EasyJoystick_JoystickMoveEndHandler);
        L.RegFunction("JoystickMoveHandler", EasyJoystick_JoystickMoveHandler);
        L.RegFunction("JoystickMoveStartHandler", EasyJoystick_JoystickMoveStartHandler);
        // Closes the class table; RegVar or RegFunction calls made after this no longer attach to
        // EasyJoystick.
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int op_Equality(IntPtr L)
    {
        // Any exception below, including a failed cast, is turned into a Lua error by
        // toluaL_exception instead of unwinding through the native Lua call.
        try {
            // Exactly two arguments are required, the two operands of the comparison.
            ToLua.CheckArgsCount(L, 2);
            // Both operands are cast to UnityEngine.Object, so comparing against userdata that
            // holds some other type throws InvalidCastException, which the catch reports as a Lua
            // error.
            UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Unity's overloaded == on UnityEngine.Object treats a destroyed object as equal to
            // null, so the result can differ from a plain reference comparison.
            LuaDLL.lua_pushboolean(L, left == right);
            // One boolean was pushed, so Lua receives one result.
            return 1;
        } catch (Exception e) {
            // The null third argument means no extra message is added to the exception's own text.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    // Getters

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enable(IntPtr L)
    {
        // obj starts as null so that, if the instance in slot 1 is nil or cannot be read,
        // IndexError can tell a missing instance from any other failure.
        object obj = null;
        try {
            // Slot 1 holds the object being indexed. A nil there leaves obj null, the cast on the
            // next line throws NullReferenceException, and the catch reports "attempt to index
            // enable on a nil value".
            obj = ToLua.ToObject(L, 1);
            // Booleans go straight to lua_pushboolean. Every boolean getter below has this same
            // shape and differs only in the member it reads.
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enable);
            // Returns 1 because exactly one value, the member's current value, sits on top of the
            // stack for Lua to receive.
            return 1;
        } catch (Exception e) {
            // The member name is used only in the nil-instance message. Any other failure, such as
            // slot 1 holding another component, keeps the exception's own text.
            return IndexError(L, e, obj, "enable");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isActivated(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Same boolean path as get_enable; a wrong type in slot 1 fails at the cast and
            // reaches IndexError with obj set, so the message is the cast exception's text.
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).isActivated);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "isActivated");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showDebugRadius(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showDebugRadius);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showDebugRadius");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_useFixedUpdate(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).useFixedUpdate);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "useFixedUpdate");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isUseGuiLayout(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).isUseGuiLayout);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "isUseGuiLayout");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_area(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // The cast to Enum picks the Push overload for enum values rather than the general
            // object one. messageMode, xAI, yAI, JoyAnchor, Interaction, XTI and YTI are pushed
            // the same way.
            ToLua.Push(L, (Enum)((EasyJoystick)obj).area);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "area");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_deadZone(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // lua_pushnumber widens the float to a Lua number, so Lua sees float precision: a
            // stored 0.1f reads back as about 0.100000001.
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).deadZone);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "deadZone");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_resetFingerExit(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).resetFingerExit);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "resetFingerExit");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_useBroadcast(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).useBroadcast);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "useBroadcast");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_messageMode(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (Enum)((EasyJoystick)obj).messageMode);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "messageMode");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_receiverGameObject(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // The cast to UnityEngine.Object picks the Push overload for Unity objects. The
            // character controllers, textures and axis transforms read below use the same route.
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).receiverGameObject);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "receiverGameObject");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_speed(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // No cast is needed: the Vector2 overload of Push is chosen from the member's declared
            // type.
            ToLua.Push(L, ((EasyJoystick)obj).speed);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "speed");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableXaxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableXaxis);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableXaxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_xAxisCharacterController(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Same Unity-object route as receiverGameObject, and set_xAxisCharacterController
            // accepts only a CharacterController in return.
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).xAxisCharacterController);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "xAxisCharacterController");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_xAxisGravity(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Same float-to-number widening as deadZone; xAxisGravity and yAxisGravity are
            // independent values, each with its own getter and setter.
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).xAxisGravity);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "xAxisGravity");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_xAI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Pushed as an enum like area; set_xAI accepts only an EasyJoystick.AxisInfluenced
            // value, the same type yAI uses.
            ToLua.Push(L, (Enum)((EasyJoystick)obj).xAI);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "xAI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_inverseXAxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).inverseXAxis);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "inverseXAxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableXClamp(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableXClamp);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableXClamp");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_clampXMax(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // clampXMax and clampXMin are read and written separately, and nothing here relates
            // one to the other.
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).clampXMax);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampXMax");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_clampXMin(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).clampXMin);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampXMin");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableXAutoStab(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableXAutoStab);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableXAutoStab");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableYaxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableYaxis);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableYaxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_yAxisCharacterController(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).yAxisCharacterController);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "yAxisCharacterController");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_yAxisGravity(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).yAxisGravity);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "yAxisGravity");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_yAI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (Enum)((EasyJoystick)obj).yAI);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "yAI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_inverseYAxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).inverseYAxis);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "inverseYAxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableYClamp(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableYClamp);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableYClamp");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_clampYMax(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).clampYMax);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampYMax");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_clampYMin(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).clampYMin);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampYMin");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableYAutoStab(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableYAutoStab);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableYAutoStab");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableSmoothing(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableSmoothing);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableSmoothing");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_smoothing(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, ((EasyJoystick)obj).smoothing);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "smoothing");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_enableInertia(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).enableInertia);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableInertia");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_inertia(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, ((EasyJoystick)obj).inertia);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "inertia");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_guiDepth(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // This is the only getter that uses lua_pushinteger, which matches set_guiDepth
            // storing an int truncated from the Lua number.
            LuaDLL.lua_pushinteger(L, ((EasyJoystick)obj).guiDepth);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "guiDepth");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showZone(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showZone);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showZone");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showTouch(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showTouch);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showTouch");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showDeadZone(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showDeadZone);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showDeadZone");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_areaTexture(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).areaTexture);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "areaTexture");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_areaColor(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Color goes through its own Push overload, and set_areaColor reads it back with
            // ToColor; touchColor follows the same pair.
            ToLua.Push(L, ((EasyJoystick)obj).areaColor);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "areaColor");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_touchTexture(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).touchTexture);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "touchTexture");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_touchColor(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, ((EasyJoystick)obj).touchColor);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "touchColor");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_deadTexture(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).deadTexture);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "deadTexture");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showProperties(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showProperties);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showProperties");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showInteraction(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showInteraction);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showInteraction");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showAppearance(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showAppearance);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showAppearance");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_showPosition(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).showPosition);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showPosition");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_JoystickAxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // The Push overload comes from the declared type of JoystickAxis. This is one of the
            // two names registered with no setter, so Lua can read it but not assign it.
            ToLua.Push(L, ((EasyJoystick)obj).JoystickAxis);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoystickAxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_JoystickTouch(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // The getter half of a read-write pair; set_JoystickTouch stores a Vector2 converted
            // from slot 2.
            ToLua.Push(L, ((EasyJoystick)obj).JoystickTouch);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoystickTouch");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_JoystickValue(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Read-only from Lua, like JoystickAxis, because Register passes null as its setter.
            ToLua.Push(L, ((EasyJoystick)obj).JoystickValue);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoystickValue");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DynamicJoystick(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).DynamicJoystick);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "DynamicJoystick");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_JoyAnchor(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Pushed as an enum; set_JoyAnchor accepts only an EasyJoystick.JoystickAnchor value.
            ToLua.Push(L, (Enum)((EasyJoystick)obj).JoyAnchor);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoyAnchor");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_JoystickPositionOffset(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, ((EasyJoystick)obj).JoystickPositionOffset);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoystickPositionOffset");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ZoneRadius(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).ZoneRadius);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "ZoneRadius");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_TouchSize(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).TouchSize);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "TouchSize");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_RestrictArea(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushboolean(L, ((EasyJoystick)obj).RestrictArea);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "RestrictArea");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Interaction(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Pushed as an enum; set_Interaction accepts only an EasyJoystick.InteractionType
            // value.
            ToLua.Push(L, (Enum)((EasyJoystick)obj).Interaction);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "Interaction");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_XAxisTransform(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).XAxisTransform);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "XAxisTransform");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_XTI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // XTI and YTI share the enum type EasyJoystick.PropertiesInfluenced in their setters,
            // so a value read from one can be assigned to the other.
            ToLua.Push(L, (Enum)((EasyJoystick)obj).XTI);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "XTI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ThresholdX(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).ThresholdX);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "ThresholdX");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_StabSpeedX(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).StabSpeedX);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "StabSpeedX");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_YAxisTransform(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (UnityEngine.Object)((EasyJoystick)obj).YAxisTransform);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "YAxisTransform");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_YTI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, (Enum)((EasyJoystick)obj).YTI);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "YTI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ThresholdY(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).ThresholdY);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "ThresholdY");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_StabSpeedY(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            LuaDLL.lua_pushnumber(L, ((EasyJoystick)obj).StabSpeedY);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "StabSpeedY");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Smoothing(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            // Capital-S Smoothing, a different member from the smoothing read by get_smoothing,
            // though both travel as Vector2.
            ToLua.Push(L, ((EasyJoystick)obj).Smoothing);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "Smoothing");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Inertia(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ToLua.Push(L, ((EasyJoystick)obj).Inertia);
            return 1;
        } catch (Exception e) {
            return IndexError(L, e, obj, "Inertia");
        }
    }

    // Event getters

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickMoveStart(IntPtr L)
    {
        // No instance is read and nothing here can fail, so there is no try block. Each read
        // allocates a new EventObject labelled with the event's full name. UpdateEvent expects to
        // receive such an object back on assignment, carrying an operation and a Lua function.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickMoveStart"));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickMove(IntPtr L)
    {
        // Same marker pattern. The label string is not what UpdateEvent uses to find the event;
        // set_On_JoystickMove passes the event name separately.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickMove"));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickMoveEnd(IntPtr L)
    {
        // Same marker pattern for On_JoystickMoveEnd; every read returns a new, unrelated
        // EventObject.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickMoveEnd"));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickTouchStart(IntPtr L)
    {
        // Same marker pattern for On_JoystickTouchStart.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickTouchStart"));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickTap(IntPtr L)
    {
        // Same marker pattern for On_JoystickTap.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickTap"));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickDoubleTap(IntPtr L)
    {
        // Same marker pattern for On_JoystickDoubleTap.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickDoubleTap"));
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_On_JoystickTouchUp(IntPtr L)
    {
        // Same marker pattern for On_JoystickTouchUp, the last of the seven events.
        ToLua.Push(L, new EventObject("EasyJoystick.On_JoystickTouchUp"));
        return 1;
    }

    // Setters

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enable(IntPtr L)
    {
        // Same nil tracking as the getters. Slot 1 is the object being assigned to and slot 2 is
        // the new value.
        object obj = null;
        try {
            // The assignment after this reads slot 2 with luaL_checkboolean, which checks for a
            // real boolean instead of applying Lua truthiness, so nil or a number is not quietly
            // stored as false.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enable = LuaDLL.luaL_checkboolean(L, 2);
            // Returns 0 because an assignment pushes nothing back to Lua.
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enable");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isActivated(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).isActivated = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "isActivated");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showDebugRadius(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showDebugRadius = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showDebugRadius");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_useFixedUpdate(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).useFixedUpdate = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "useFixedUpdate");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isUseGuiLayout(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).isUseGuiLayout = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "isUseGuiLayout");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_area(IntPtr L)
    {
        object obj = null;
        try {
            // The assignment after this calls CheckObject, which verifies that slot 2 holds an
            // EasyJoystick.DynamicArea before the unboxing cast. messageMode, xAI, yAI, JoyAnchor,
            // Interaction, XTI and YTI are set the same way, each with its own enum type.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).area = (EasyJoystick.DynamicArea)ToLua.CheckObject(L, 2, typeof(EasyJoystick.DynamicArea));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "area");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_deadZone(IntPtr L)
    {
        object obj = null;
        try {
            // Lua numbers are doubles, so the (float) cast narrows the value: 0.1 assigned from
            // Lua is stored as 0.1f, and get_deadZone then returns about 0.100000001.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).deadZone = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "deadZone");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_resetFingerExit(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).resetFingerExit = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "resetFingerExit");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_useBroadcast(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).useBroadcast = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "useBroadcast");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_messageMode(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).messageMode = (EasyJoystick.Broadcast)ToLua.CheckObject(L, 2, typeof(EasyJoystick.Broadcast));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "messageMode");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_receiverGameObject(IntPtr L)
    {
        object obj = null;
        try {
            // CheckUnityObject checks that slot 2 is a GameObject before the cast, so assigning a
            // component or other Unity object here is refused as the wrong type.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).receiverGameObject = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "receiverGameObject");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_speed(IntPtr L)
    {
        object obj = null;
        try {
            // Slot 2 is converted with ToLua.ToVector2 into the Vector2 that speed holds.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).speed = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "speed");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableXaxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableXaxis = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableXaxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_xAxisCharacterController(IntPtr L)
    {
        object obj = null;
        try {
            // CheckUnityObject requires a CharacterController in slot 2;
            // set_yAxisCharacterController applies the same requirement for the y axis.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).xAxisCharacterController = (UnityEngine.CharacterController)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.CharacterController));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "xAxisCharacterController");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_xAxisGravity(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).xAxisGravity = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "xAxisGravity");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_xAI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).xAI = (EasyJoystick.AxisInfluenced)ToLua.CheckObject(L, 2, typeof(EasyJoystick.AxisInfluenced));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "xAI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_inverseXAxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).inverseXAxis = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "inverseXAxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableXClamp(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableXClamp = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableXClamp");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_clampXMax(IntPtr L)
    {
        object obj = null;
        try {
            // Stores the number narrowed to float. No comparison with clampXMin happens here, so
            // the two bounds are set in any order.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).clampXMax = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampXMax");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_clampXMin(IntPtr L)
    {
        object obj = null;
        try {
            // The counterpart of set_clampXMax, narrowed to float the same way and stored
            // independently.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).clampXMin = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampXMin");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableXAutoStab(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableXAutoStab = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableXAutoStab");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableYaxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableYaxis = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableYaxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_yAxisCharacterController(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).yAxisCharacterController = (UnityEngine.CharacterController)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.CharacterController));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "yAxisCharacterController");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_yAxisGravity(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).yAxisGravity = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "yAxisGravity");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_yAI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).yAI = (EasyJoystick.AxisInfluenced)ToLua.CheckObject(L, 2, typeof(EasyJoystick.AxisInfluenced));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "yAI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_inverseYAxis(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).inverseYAxis = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "inverseYAxis");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableYClamp(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableYClamp = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableYClamp");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_clampYMax(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).clampYMax = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampYMax");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_clampYMin(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).clampYMin = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "clampYMin");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableYAutoStab(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableYAutoStab = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableYAutoStab");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableSmoothing(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableSmoothing = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableSmoothing");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_smoothing(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).smoothing = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "smoothing");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_enableInertia(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).enableInertia = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "enableInertia");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_inertia(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).inertia = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "inertia");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_guiDepth(IntPtr L)
    {
        object obj = null;
        try {
            // The (int) cast truncates toward zero: 2.9 from Lua becomes 2 and -2.9 becomes -2,
            // and get_guiDepth then returns that integer.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).guiDepth = (int)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "guiDepth");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showZone(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showZone = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showZone");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showTouch(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showTouch = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showTouch");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showDeadZone(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showDeadZone = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showDeadZone");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_areaTexture(IntPtr L)
    {
        object obj = null;
        try {
            // CheckUnityObject requires a Texture in slot 2; touchTexture and deadTexture use the
            // same check.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).areaTexture = (UnityEngine.Texture)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "areaTexture");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_areaColor(IntPtr L)
    {
        object obj = null;
        try {
            // ToColor converts slot 2 into the Color stored in areaColor; set_touchColor does the
            // same for touchColor.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).areaColor = ToLua.ToColor(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "areaColor");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_touchTexture(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).touchTexture = (UnityEngine.Texture)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "touchTexture");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_touchColor(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).touchColor = ToLua.ToColor(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "touchColor");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_deadTexture(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).deadTexture = (UnityEngine.Texture)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Texture));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "deadTexture");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showProperties(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showProperties = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showProperties");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showInteraction(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showInteraction = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showInteraction");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showAppearance(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showAppearance = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showAppearance");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_showPosition(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).showPosition = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "showPosition");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_JoystickTouch(IntPtr L)
    {
        object obj = null;
        try {
            // This is the writable counterpart of get_JoystickTouch; slot 2 is converted with
            // ToVector2.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).JoystickTouch = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoystickTouch");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DynamicJoystick(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).DynamicJoystick = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "DynamicJoystick");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_JoyAnchor(IntPtr L)
    {
        object obj = null;
        try {
            // CheckObject requires an EasyJoystick.JoystickAnchor in slot 2 before the cast.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).JoyAnchor = (EasyJoystick.JoystickAnchor)ToLua.CheckObject(L, 2, typeof(EasyJoystick.JoystickAnchor));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoyAnchor");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_JoystickPositionOffset(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).JoystickPositionOffset = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "JoystickPositionOffset");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ZoneRadius(IntPtr L)
    {
        object obj = null;
        try {
            // ZoneRadius and TouchSize are both narrowed from double to float like the other float
            // members.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).ZoneRadius = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "ZoneRadius");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_TouchSize(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).TouchSize = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "TouchSize");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_RestrictArea(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).RestrictArea = LuaDLL.luaL_checkboolean(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "RestrictArea");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Interaction(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).Interaction = (EasyJoystick.InteractionType)ToLua.CheckObject(L, 2, typeof(EasyJoystick.InteractionType));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "Interaction");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_XAxisTransform(IntPtr L)
    {
        object obj = null;
        try {
            // CheckUnityObject requires a Transform in slot 2; set_YAxisTransform uses the same
            // check.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).XAxisTransform = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "XAxisTransform");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_XTI(IntPtr L)
    {
        object obj = null;
        try {
            // CheckObject requires an EasyJoystick.PropertiesInfluenced in slot 2; set_YTI accepts
            // the same type.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).XTI = (EasyJoystick.PropertiesInfluenced)ToLua.CheckObject(L, 2, typeof(EasyJoystick.PropertiesInfluenced));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "XTI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ThresholdX(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).ThresholdX = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "ThresholdX");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_StabSpeedX(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).StabSpeedX = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "StabSpeedX");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_YAxisTransform(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).YAxisTransform = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "YAxisTransform");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_YTI(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).YTI = (EasyJoystick.PropertiesInfluenced)ToLua.CheckObject(L, 2, typeof(EasyJoystick.PropertiesInfluenced));
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "YTI");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ThresholdY(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).ThresholdY = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "ThresholdY");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_StabSpeedY(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).StabSpeedY = (float)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "StabSpeedY");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Smoothing(IntPtr L)
    {
        object obj = null;
        try {
            // Sets capital-S Smoothing, not the lowercase smoothing member.
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).Smoothing = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "Smoothing");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Inertia(IntPtr L)
    {
        object obj = null;
        try {
            obj = ToLua.ToObject(L, 1);
            ((EasyJoystick)obj).Inertia = ToLua.ToVector2(L, 2);
            return 0;
        } catch (Exception e) {
            return IndexError(L, e, obj, "Inertia");
        }
    }

    // Event setters

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickMoveStart(IntPtr L)
    {
        // Hands the whole subscribe or unsubscribe to UpdateEvent, giving it lambdas that attach
        // to and detach from the static event, because a generic helper cannot name one specific
        // event. The name string must match the event member, since UpdateEvent uses it to look up
        // the current handlers on removal.
        return UpdateEvent<EasyJoystick.JoystickMoveStartHandler>(L, "On_JoystickMoveStart",
            handler => EasyJoystick.On_JoystickMoveStart += handler,
            handler => EasyJoystick.On_JoystickMoveStart -= handler);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickMove(IntPtr L)
    {
        // Same as On_JoystickMoveStart, but the delegate type is JoystickMoveHandler and the
        // lookup name is On_JoystickMove.
        return UpdateEvent<EasyJoystick.JoystickMoveHandler>(L, "On_JoystickMove",
            handler => EasyJoystick.On_JoystickMove += handler,
            handler => EasyJoystick.On_JoystickMove -= handler);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickMoveEnd(IntPtr L)
    {
        // Delegate type JoystickMoveEndHandler, lookup name On_JoystickMoveEnd.
        return UpdateEvent<EasyJoystick.JoystickMoveEndHandler>(L, "On_JoystickMoveEnd",
            handler => EasyJoystick.On_JoystickMoveEnd += handler,
            handler => EasyJoystick.On_JoystickMoveEnd -= handler);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickTouchStart(IntPtr L)
    {
        // Delegate type JoystickTouchStartHandler, lookup name On_JoystickTouchStart.
        return UpdateEvent<EasyJoystick.JoystickTouchStartHandler>(L, "On_JoystickTouchStart",
            handler => EasyJoystick.On_JoystickTouchStart += handler,
            handler => EasyJoystick.On_JoystickTouchStart -= handler);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickTap(IntPtr L)
    {
        // Delegate type JoystickTapHandler, lookup name On_JoystickTap.
        return UpdateEvent<EasyJoystick.JoystickTapHandler>(L, "On_JoystickTap",
            handler => EasyJoystick.On_JoystickTap += handler,
            handler => EasyJoystick.On_JoystickTap -= handler);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickDoubleTap(IntPtr L)
    {
        // Delegate type JoystickDoubleTapHandler, lookup name On_JoystickDoubleTap.
        return UpdateEvent<EasyJoystick.JoystickDoubleTapHandler>(L, "On_JoystickDoubleTap",
            handler => EasyJoystick.On_JoystickDoubleTap += handler,
            handler => EasyJoystick.On_JoystickDoubleTap -= handler);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_On_JoystickTouchUp(IntPtr L)
    {
        // Delegate type JoystickTouchUpHandler, lookup name On_JoystickTouchUp.
        return UpdateEvent<EasyJoystick.JoystickTouchUpHandler>(L, "On_JoystickTouchUp",
            handler => EasyJoystick.On_JoystickTouchUp += handler,
            handler => EasyJoystick.On_JoystickTouchUp -= handler);
    }

    // Delegate constructors

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickTouchUpHandler(IntPtr L)
    {
        // Lua calls this as JoystickTouchUpHandler(func) or JoystickTouchUpHandler(func, self).
        // This wrapper only fixes the delegate type, and CreateHandler does the argument checks
        // and the push.
        return CreateHandler(L, typeof(EasyJoystick.JoystickTouchUpHandler));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickDoubleTapHandler(IntPtr L)
    {
        // Same constructor wrapper, fixed to JoystickDoubleTapHandler.
        return CreateHandler(L, typeof(EasyJoystick.JoystickDoubleTapHandler));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickTapHandler(IntPtr L)
    {
        // Same constructor wrapper, fixed to JoystickTapHandler.
        return CreateHandler(L, typeof(EasyJoystick.JoystickTapHandler));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickTouchStartHandler(IntPtr L)
    {
        // Same constructor wrapper, fixed to JoystickTouchStartHandler.
        return CreateHandler(L, typeof(EasyJoystick.JoystickTouchStartHandler));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickMoveEndHandler(IntPtr L)
    {
        // Same constructor wrapper, fixed to JoystickMoveEndHandler.
        return CreateHandler(L, typeof(EasyJoystick.JoystickMoveEndHandler));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickMoveHandler(IntPtr L)
    {
        // Same constructor wrapper, fixed to JoystickMoveHandler.
        return CreateHandler(L, typeof(EasyJoystick.JoystickMoveHandler));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int EasyJoystick_JoystickMoveStartHandler(IntPtr L)
    {
        // Same constructor wrapper, fixed to JoystickMoveStartHandler.
        return CreateHandler(L, typeof(EasyJoystick.JoystickMoveStartHandler));
    }

    // Helpers

    private static int IndexError(IntPtr L, Exception e, object obj, string member)
    {
        // Converts a getter or setter failure into a Lua error. A null obj means slot 1 never
        // yielded an instance, so reading enable on nil reports "attempt to index enable on a nil
        // value". If obj was set, for example slot 1 held another component and the cast failed,
        // the exception's own message is used instead.
        return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index " + member + " on a nil value" : e.Message);
    }

    /// <summary>
    /// Applies one event assignment coming from Lua. T is the event's delegate type, and add and
    /// remove are the caller's lambdas bound to the specific static event.
    /// </summary>
    private static int UpdateEvent<T>(IntPtr L, string eventName, Action<T> add, Action<T> remove) where T : class
    {
        // Every failure, including a bad cast of slot 2 or a failing delegate factory, ends in the
        // catch and becomes a Lua error.
        try {
            EventObject arg = null;
            // Slot 2 is the assigned value. Only userdata is accepted, so a plain function, nil or
            // a table means Lua tried to assign the event directly, and that is refused.
            if (LuaDLL.lua_isuserdata(L, 2) != 0) {
                // The cast assumes the userdata is an EventObject; any other userdata throws
                // InvalidCastException, which the catch reports.
                arg = (EventObject)ToLua.ToObject(L, 2);
            } else {
                // luaL_throw raises the error with this message, so no assignment happens.
                return LuaDLL.luaL_throw(L, "The event 'EasyJoystick." + eventName + "' can only appear on the left hand side of += or -= when used outside of the type 'EasyJoystick'");
            }
            // For Add, a new delegate of type T wrapping arg.func is built and subscribed. The
            // double cast through object is needed because T is constrained only to class, so
            // Delegate cannot be cast to it directly.
            if (arg.op == EventOp.Add) {
                add((T)(object)DelegateFactory.CreateDelegate(typeof(T), arg.func));
            } else if (arg.op == EventOp.Sub) {
                // A "-=" can't rebuild the stored handler from the Lua function, because a freshly
                // made delegate would not match the one held by the event. So the current
                // invocation list, empty when nothing is subscribed, is searched for the handler
                // that wraps the same Lua function.
                // The instance argument is null because the event is static.
                Delegate current = LuaMisc.GetEventHandler(null, typeof(EasyJoystick), eventName);
                // An event with no subscribers gives an empty array, so the search below does
                // nothing and the -= has no effect.
                Delegate[] handlers = current == null ? new Delegate[0] : current.GetInvocationList();
                // The LuaState behind L is needed to schedule disposal of the matched delegate's
                // function.
                LuaState state = LuaState.Get(L);
                // Handlers are scanned in invocation-list order, so if several match, the earliest
                // is the one removed.
                for (int i = 0; i < handlers.Length; i++) {
                    // Subscribers whose target is not a LuaDelegate, such as handlers added from
                    // C#, give null here and are skipped.
                    LuaDelegate luaDelegate = handlers[i].Target as LuaDelegate;
                    // A handler matches when the function it wraps compares equal to the one
                    // carried by the EventObject.
                    if (luaDelegate != null && luaDelegate.func == arg.func) {
                        // Removes the stored delegate instance itself, the one the event actually
                        // holds.
                        remove((T)(object)handlers[i]);
                        // The matched delegate's Lua function is handed to DelayDispose rather
                        // than released on the spot.
                        state.DelayDispose(luaDelegate.func);
                        // Stops at the first match, so one -= removes a single subscription even
                        // if the same Lua function was added twice.
                        break;
                    }
                }
                // arg.func served only as the search key on this path, so it is released whether
                // or not a match was found; on the Add path it is kept, wrapped inside the new
                // delegate.
                arg.func.Dispose();
            }
            // An op that is neither Add nor Sub falls through both branches and changes nothing;
            // in every case no value is pushed.
            return 0;
        } catch (Exception e) {
            // The null message leaves the exception's own text as the Lua error.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    /// <summary>
    /// Builds a delegate of delegateType from Lua arguments and pushes it as the single result.
    /// </summary>
    private static int CreateHandler(IntPtr L, Type delegateType)
    {
        try {
            // The argument count decides whether a self table was passed.
            int count = LuaDLL.lua_gettop(L);
            // Slot 1 must be a Lua function; a call with no arguments or a non-function first
            // argument fails here and becomes a Lua error.
            LuaFunction func = ToLua.CheckLuaFunction(L, 1);
            // Example: MoveHandler(f) gives count 1 and a delegate that calls f alone, while
            // MoveHandler(f, t) gives count 2 and a delegate bound to t as self.
            if (count == 1) {
                Delegate handler = DelegateFactory.CreateDelegate(delegateType, func);
                ToLua.Push(L, handler);
            } else {
                // With two or more arguments, slot 2 must be a table; anything past slot 2 is
                // never read.
                LuaTable self = ToLua.CheckLuaTable(L, 2);
                // The factory receives self as well, so the delegate carries both the function and
                // its table.
                Delegate handler = DelegateFactory.CreateDelegate(delegateType, func, self);
                ToLua.Push(L, handler);
            }
            // Both branches push exactly one delegate, so the result count is 1.
            return 1;
        } catch (Exception e) {
            // Failures from the argument checks or the factory return as a Lua error carrying the
            // exception's text.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
