/*
 * Builds CLR delegates that run a Lua function when invoked, so Lua code can be passed to C# and
 * engine APIs that expect a callback of a fixed delegate type. Register fills dict with one
 * factory per supported delegate type. CreateDelegate looks the type up, then either rebinds to a
 * wrapper the function's LuaState already holds for the same function (and self) or calls the
 * factory and records the new wrapper with that state. Each factory wraps the function in a nested
 * LuaDelegate subclass whose Call or CallWithSelf pushes the CLR arguments, runs the function and,
 * for getters, converts its result back. RemoveDelegate takes a subscription back out by finding
 * the matching wrapper in an invocation list and passing its Lua references to the state's
 * DelayDispose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine.Video;
using DG.Tweening;
using DG.Tweening.Core;

/// <summary>
/// Auto generated static class, do not modify
/// </summary>
public static class DelegateFactory {
    /// <summary>
    /// Shape shared by every factory below: flag false wires the wrapper's Call, flag true wires
    /// CallWithSelf, which also pushes self; a null func yields a do-nothing delegate of the right
    /// type instead of a wrapper.
    /// </summary>
    public delegate Delegate DelegateValue(LuaFunction func, LuaTable self, bool flag);
    /// <summary>
    /// Keyed by the exact delegate Type, so a lookup for DOGetter&lt;float&gt; finds nothing under
    /// DOGetter&lt;double&gt;, and any type missing here makes both CreateDelegate overloads throw
    /// LuaException. Because Register starts with Clear, entries added to this public dictionary
    /// from outside last only until Register runs again.
    /// </summary>
    public static Dictionary<Type, DelegateValue> dict = new Dictionary<Type, DelegateValue>();
    /// <summary>
    /// An explicit static constructor runs once, before the first access to any static member, so
    /// dict is filled before CreateDelegate or RemoveDelegate can use it.
    /// </summary>
    static DelegateFactory() {
        Register();
    }
    [NoToLua]
    public static void Register() {
        // Dictionary.Add throws ArgumentException for a key that is already present, so clearing
        // first lets Register be called again after the static constructor has run it, without
        // failing on the entries from the first run.
        dict.Clear();
        // Each entry pairs a closed delegate type with the factory that builds it; the method
        // group converts to DelegateValue, so every factory must keep the (LuaFunction, LuaTable,
        // bool) parameter list.
        dict.Add(typeof(System.Action),System_Action);
        dict.Add(typeof(UnityEngine.Events.UnityAction),UnityEngine_Events_UnityAction);
        dict.Add(typeof(DG.Tweening.TweenCallback),DG_Tweening_TweenCallback);
        // DOTween getter and setter types are registered once per closed generic argument; a
        // DOGetter<T> or DOSetter<T> for a T not listed here, such as byte, has no factory and
        // CreateDelegate throws for it.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Single>),DG_Tweening_Core_DOGetter_float);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Single>),DG_Tweening_Core_DOSetter_float);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Double>),DG_Tweening_Core_DOGetter_double);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Double>),DG_Tweening_Core_DOSetter_double);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Int32>),DG_Tweening_Core_DOGetter_int);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Int32>),DG_Tweening_Core_DOSetter_int);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.UInt32>),DG_Tweening_Core_DOGetter_uint);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.UInt32>),DG_Tweening_Core_DOSetter_uint);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Int64>),DG_Tweening_Core_DOGetter_long);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Int64>),DG_Tweening_Core_DOSetter_long);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.UInt64>),DG_Tweening_Core_DOGetter_ulong);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.UInt64>),DG_Tweening_Core_DOSetter_ulong);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.String>),DG_Tweening_Core_DOGetter_string);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.String>),DG_Tweening_Core_DOSetter_string);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>),DG_Tweening_Core_DOGetter_UnityEngine_Vector2);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>),DG_Tweening_Core_DOSetter_UnityEngine_Vector2);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>),DG_Tweening_Core_DOGetter_UnityEngine_Vector3);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>),DG_Tweening_Core_DOSetter_UnityEngine_Vector3);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>),DG_Tweening_Core_DOGetter_UnityEngine_Vector4);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>),DG_Tweening_Core_DOSetter_UnityEngine_Vector4);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>),DG_Tweening_Core_DOGetter_UnityEngine_Quaternion);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>),DG_Tweening_Core_DOSetter_UnityEngine_Quaternion);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>),DG_Tweening_Core_DOGetter_UnityEngine_Color);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>),DG_Tweening_Core_DOSetter_UnityEngine_Color);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>),DG_Tweening_Core_DOGetter_UnityEngine_Rect);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>),DG_Tweening_Core_DOSetter_UnityEngine_Rect);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>),DG_Tweening_Core_DOGetter_UnityEngine_RectOffset);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>),DG_Tweening_Core_DOSetter_UnityEngine_RectOffset);
        // Engine callback types follow; their wrappers push arguments to Lua in the order the
        // delegate declares them.
        dict.Add(typeof(UnityEngine.Camera.CameraCallback),UnityEngine_Camera_CameraCallback);
        dict.Add(typeof(UnityEngine.Application.LowMemoryCallback),UnityEngine_Application_LowMemoryCallback);
        dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback),UnityEngine_Application_AdvertisingIdentifierCallback);
        dict.Add(typeof(UnityEngine.Application.LogCallback),UnityEngine_Application_LogCallback);
        dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback),UnityEngine_AudioClip_PCMReaderCallback);
        dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback),UnityEngine_AudioClip_PCMSetPositionCallback);
        dict.Add(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties),UnityEngine_RectTransform_ReapplyDrivenProperties);
        // Generic Action instantiations are separate keys: the entry for Action<NotiData> does not
        // cover the plain Action registered first or an Action with any other type argument.
        dict.Add(typeof(System.Action<NotiData>),System_Action_NotiData);
        dict.Add(typeof(System.Action<UnityEngine.Object[]>),System_Action_UnityEngine_Objects);
        dict.Add(typeof(System.EventHandler),System_EventHandler);
        dict.Add(typeof(DynamicDownloadAssetManager.GiveOutProgress),DynamicDownloadAssetManager_GiveOutProgress);
        dict.Add(typeof(UnityEngine.Canvas.WillRenderCanvases),UnityEngine_Canvas_WillRenderCanvases);
        // Each joystick handler type gets its own entry even though the wrappers have the same
        // shape, because the lookup is by exact delegate type and these are distinct types.
        dict.Add(typeof(EasyJoystick.JoystickMoveStartHandler),EasyJoystick_JoystickMoveStartHandler);
        dict.Add(typeof(EasyJoystick.JoystickMoveHandler),EasyJoystick_JoystickMoveHandler);
        dict.Add(typeof(EasyJoystick.JoystickMoveEndHandler),EasyJoystick_JoystickMoveEndHandler);
        dict.Add(typeof(EasyJoystick.JoystickTouchStartHandler),EasyJoystick_JoystickTouchStartHandler);
        dict.Add(typeof(EasyJoystick.JoystickTapHandler),EasyJoystick_JoystickTapHandler);
        dict.Add(typeof(EasyJoystick.JoystickDoubleTapHandler),EasyJoystick_JoystickDoubleTapHandler);
        dict.Add(typeof(EasyJoystick.JoystickTouchUpHandler),EasyJoystick_JoystickTouchUpHandler);
        // The three VideoPlayer delegate types differ in their second parameter, so each needs its
        // own wrapper and entry.
        dict.Add(typeof(UnityEngine.Video.VideoPlayer.EventHandler),UnityEngine_Video_VideoPlayer_EventHandler);
        dict.Add(typeof(UnityEngine.Video.VideoPlayer.ErrorEventHandler),UnityEngine_Video_VideoPlayer_ErrorEventHandler);
        dict.Add(typeof(UnityEngine.Video.VideoPlayer.FrameReadyEventHandler),UnityEngine_Video_VideoPlayer_FrameReadyEventHandler);
    }

    [NoToLua]
    public static System.Delegate CreateDelegate(Type t, LuaFunction func = null) {
        DelegateValue d = null;

        // An unregistered type fails here before func is used at all; the message names the type
        // through LuaMisc.GetTypeName.
        if (!dict.TryGetValue(t, out d)) {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
        }

        if (func != null) {
            // The cache used below belongs to the LuaState that func reports, so the lookup and
            // the later AddLuaDelegate both go to that same state.
            LuaState state = func.GetLuaState();            
            // Asks the state for a wrapper already recorded for func; a non-null result means this
            // function went through the factory path before.
            LuaDelegate target = state.GetLuaDelegate(func);            
            if (target != null) {
                // Delegate.CreateDelegate binds a new delegate of type t to the existing wrapper
                // instance and the MethodInfo that the factory stored in its method field, so the
                // old and new delegates run the same Call or CallWithSelf on one object.
                return Delegate.CreateDelegate(t, target, target.method);
            }

            // flag false makes the factory build a wrapper without self and bind its Call method.
            Delegate ret = d(func, null, false);
            // The factory bound the delegate to an instance method of the wrapper, so Target is
            // that wrapper and the as-cast recovers it.
            target = ret.Target as LuaDelegate;
            // Recording the wrapper makes the next CreateDelegate for the same func take the
            // rebind branch above instead of the factory.
            state.AddLuaDelegate(target, func);
            return ret;
        }

        // Reached only when func is null: the factory returns its no-op delegate and nothing is
        // recorded in any state.
        return d(func, null, false);
    }

    [NoToLua]
    public static System.Delegate CreateDelegate(System.Type t, LuaFunction func, LuaTable self) {
        DelegateValue d = null;

        if (!dict.TryGetValue(t, out d)) {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
        }

        if (func != null) {
            LuaState state = func.GetLuaState();
            // The lookup receives self as well as func; a wrapper is reused only if the state
            // returns one for this pair.
            LuaDelegate target = state.GetLuaDelegate(func, self);
            if (target != null) {
                return Delegate.CreateDelegate(t, target, target.method);
            }

            // flag true makes the factory construct the wrapper with self and bind CallWithSelf,
            // whose MethodInfo becomes the stored method.
            Delegate ret = d(func, self, true);
            target = ret.Target as LuaDelegate;
            // The wrapper is recorded with both func and self, matching the lookup above so a
            // later call with the same pair takes the rebind branch.
            state.AddLuaDelegate(target, func, self);
            return ret;
        }

        // func is null here, so self is passed but unused: every factory returns its no-op
        // delegate before reading self.
        return d(func, self, true);
    }

    [NoToLua]
    public static System.Delegate RemoveDelegate(Delegate obj, LuaFunction func) {
        // func supplies the state whose DelayDispose receives the matched function.
        LuaState state = func.GetLuaState();
        // GetInvocationList is called on obj directly, so obj must be non-null; a single-cast
        // delegate gives a one-element array.
        Delegate[] ds = obj.GetInvocationList();

        for (int i = 0; i < ds.Length; i++) {
            // Entries built from ordinary C# methods have a different target, or none for static
            // methods, so the cast yields null and they are skipped.
            LuaDelegate ld = ds[i].Target as LuaDelegate;

            // Matching compares the wrapper's stored function with func using ==, so a self-bound
            // wrapper of the same function also matches here.
            if (ld != null && ld.func == func) {
                // Delegate.Remove returns a new delegate without that entry, or null once nothing
                // is left, so callers must accept a null result.
                obj = Delegate.Remove(obj, ds[i]);
                // Only ld.func goes to DelayDispose here, whereas the wrapper-based overload below
                // also passes ld.self.
                state.DelayDispose(ld.func);
                // Stopping at the first match leaves any other subscriptions of the same function
                // in place.
                break;
            }
        }

        return obj;
    }

    [NoToLua]
    public static System.Delegate RemoveDelegate(Delegate obj, Delegate dg) {
        LuaDelegate target = dg.Target as LuaDelegate;

        // A dg not built around a LuaDelegate is removed with plain Delegate.Remove and nothing is
        // disposed; Remove returns null if obj held only dg.
        if (target == null) {
            obj = Delegate.Remove(obj, dg);
            return obj;
        }

        // The state comes from the wrapper's function; factories create wrappers only for non-null
        // functions, so target.func is set for any delegate they built.
        LuaState state = target.func.GetLuaState();
        // As in the other overload, obj must be non-null because its invocation list is read
        // directly.
        Delegate[] ds = obj.GetInvocationList();

        for (int i = 0; i < ds.Length; i++) {
            LuaDelegate ld = ds[i].Target as LuaDelegate;

            // Matching is against dg's wrapper with ==, not against the function alone as in the
            // func overload.
            if (ld != null && ld == target) {
                obj = Delegate.Remove(obj, ds[i]);
                state.DelayDispose(ld.func);
                // self is passed to DelayDispose whether or not the wrapper was built with one.
                state.DelayDispose(ld.self);
                break;
            }
        }

        // obj is unchanged when no entry matched, or null when the removal emptied the list.
        return obj;
    }

    /// <summary>
    /// Wrapper that Action delegates point at; the base constructors store the Lua function and,
    /// for the second one, the table that CallWithSelf pushes.
    /// </summary>
    class System_Action_Event : LuaDelegate {
        public System_Action_Event(LuaFunction func) : base(func) { }
        public System_Action_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call() {
            // func.Call() runs the function with no arguments; it serves only the no-self path,
            // where there is nothing to push.
            func.Call();
        }

        public void CallWithSelf() {
            // With self, the explicit Begin, Push, PCall, End sequence is used so self can be
            // pushed as the only argument.
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives an empty Action, so invoking the result does nothing and needs no null check
    /// by the caller.
    /// </summary>
    public static System.Delegate System_Action(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            Action ret = delegate  { };
            return ret;
        }

        if(!flag) {
            var fn = new System_Action_Event(func);
            // Binding to fn.Call makes fn the delegate's Target, which CreateDelegate relies on to
            // recover and record the wrapper.
            var d = new Action(fn.Call);
            // Storing the MethodInfo lets CreateDelegate later rebuild a delegate bound to this
            // same wrapper without calling the factory again.
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new System_Action_Event(func, self);
            // Here CallWithSelf is bound and its MethodInfo stored, so a rebuilt delegate also
            // passes self.
            var d_self = new Action(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// UnityAction takes no arguments and returns void, so this wrapper has the same shape as the
    /// Action one: Call uses func.Call() and CallWithSelf pushes only self.
    /// </summary>
    class UnityEngine_Events_UnityAction_Event : LuaDelegate {
        public UnityEngine_Events_UnityAction_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Events_UnityAction_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call() {
            func.Call();
        }

        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Returns a no-op UnityAction for null func, otherwise a UnityAction bound to a new wrapper
    /// whose method field holds the bound MethodInfo for CreateDelegate's rebind path.
    /// </summary>
    public static System.Delegate UnityEngine_Events_UnityAction(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Events.UnityAction ret = delegate  { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Events_UnityAction_Event(func);
            var d = new UnityEngine.Events.UnityAction(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Events_UnityAction_Event(func, self);
            var d_self = new UnityEngine.Events.UnityAction(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// TweenCallback is parameterless and void, so Call runs the function directly and CallWithSelf
    /// pushes self as the sole argument.
    /// </summary>
    class DG_Tweening_TweenCallback_Event : LuaDelegate {
        public DG_Tweening_TweenCallback_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_TweenCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call() {
            func.Call();
        }

        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a TweenCallback that does nothing; otherwise the Call or CallWithSelf choice
    /// follows flag as in the other factories.
    /// </summary>
    public static System.Delegate DG_Tweening_TweenCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            DG.Tweening.TweenCallback ret = delegate  { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_TweenCallback_Event(func);
            var d = new DG.Tweening.TweenCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_TweenCallback_Event(func, self);
            var d_self = new DG.Tweening.TweenCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;float&gt;: the Lua result is read as a number and narrowed with a cast,
    /// e.g. 0.1 becomes 0.1f, and a result above float's range, such as 1e39, becomes positive
    /// infinity.
    /// </summary>
    class DG_Tweening_Core_DOGetter_float_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.Single Call() {
            func.BeginPCall();
            func.PCall();
            // CheckNumber reads the value the Lua function returned, so it must follow PCall;
            // every getter here reads its result before EndPCall.
            System.Single __o = (System.Single)func.CheckNumber();         
            func.EndPCall();
            return __o;
        }

        public System.Single CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.Single __o = (System.Single)func.CheckNumber();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_float(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns 0f.
            DG.Tweening.Core.DOGetter<System.Single> ret = delegate  { return default(System.Single); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_float_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.Single>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_float_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.Single>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;float&gt;: the float is widened to double before pushing, which is exact,
    /// e.g. 0.1f reaches Lua as 0.100000001490116.
    /// </summary>
    class DG_Tweening_Core_DOSetter_float_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Single param0) {
            func.BeginPCall();
            func.Push((double)param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Single param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push((double)param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_float(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the value it is handed.
            DG.Tweening.Core.DOSetter<System.Single> ret = delegate (System.Single param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_float_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.Single>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_float_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.Single>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;double&gt;: CheckNumber's result is assigned to double with no cast, so no
    /// narrowing happens, unlike the float getter.
    /// </summary>
    class DG_Tweening_Core_DOGetter_double_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.Double Call() {
            func.BeginPCall();
            func.PCall();
            System.Double __o = func.CheckNumber();         
            func.EndPCall();
            return __o;
        }

        public System.Double CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.Double __o = func.CheckNumber();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_double(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns 0.0.
            DG.Tweening.Core.DOGetter<System.Double> ret = delegate  { return default(System.Double); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_double_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.Double>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_double_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.Double>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;double&gt;: param0 is pushed as is, with no widening step as the float
    /// setter has.
    /// </summary>
    class DG_Tweening_Core_DOSetter_double_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Double param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Double param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_double(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores its double argument.
            DG.Tweening.Core.DOSetter<System.Double> ret = delegate (System.Double param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_double_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.Double>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_double_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.Double>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;int&gt;: the cast truncates toward zero, so a Lua return of 2.9 gives 2
    /// and -2.9 gives -2; a value outside Int32 range gives an unspecified result under C#'s
    /// default unchecked conversion.
    /// </summary>
    class DG_Tweening_Core_DOGetter_int_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.Int32 Call() {
            func.BeginPCall();
            func.PCall();
            System.Int32 __o = (Int32)func.CheckNumber();         
            func.EndPCall();
            return __o;
        }

        public System.Int32 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.Int32 __o = (Int32)func.CheckNumber();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_int(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns 0.
            DG.Tweening.Core.DOGetter<System.Int32> ret = delegate  { return default(System.Int32); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_int_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.Int32>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_int_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.Int32>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;int&gt;: the Int32 is pushed through the Push overload for its type, with
    /// no conversion on the C# side.
    /// </summary>
    class DG_Tweening_Core_DOSetter_int_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Int32 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Int32 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_int(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores its int argument.
            DG.Tweening.Core.DOSetter<System.Int32> ret = delegate (System.Int32 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_int_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.Int32>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_int_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.Int32>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;uint&gt;: the cast truncates like the int getter, so 3.7 gives 3; a
    /// negative value or one above 4294967295 gives an unspecified result.
    /// </summary>
    class DG_Tweening_Core_DOGetter_uint_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.UInt32 Call() {
            func.BeginPCall();
            func.PCall();
            System.UInt32 __o = (UInt32)func.CheckNumber();         
            func.EndPCall();
            return __o;
        }

        public System.UInt32 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.UInt32 __o = (UInt32)func.CheckNumber();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_uint(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns 0u.
            DG.Tweening.Core.DOGetter<System.UInt32> ret = delegate  { return default(System.UInt32); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_uint_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.UInt32>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_uint_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.UInt32>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;uint&gt;: the UInt32 is pushed through its own Push overload, so it is not
    /// first cast to int or double here.
    /// </summary>
    class DG_Tweening_Core_DOSetter_uint_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.UInt32 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.UInt32 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_uint(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores its uint argument.
            DG.Tweening.Core.DOSetter<System.UInt32> ret = delegate (System.UInt32 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_uint_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.UInt32>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_uint_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.UInt32>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;long&gt;: reads with CheckLong rather than casting CheckNumber's result,
    /// as the int and uint getters do.
    /// </summary>
    class DG_Tweening_Core_DOGetter_long_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.Int64 Call() {
            func.BeginPCall();
            func.PCall();
            System.Int64 __o = func.CheckLong();         
            func.EndPCall();
            return __o;
        }

        public System.Int64 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.Int64 __o = func.CheckLong();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_long(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns 0L.
            DG.Tweening.Core.DOGetter<System.Int64> ret = delegate  { return default(System.Int64); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_long_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.Int64>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_long_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.Int64>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;long&gt;: the Int64 is pushed with its own Push overload and no cast on
    /// this side.
    /// </summary>
    class DG_Tweening_Core_DOSetter_long_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Int64 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Int64 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_long(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores its long argument.
            DG.Tweening.Core.DOSetter<System.Int64> ret = delegate (System.Int64 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_long_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.Int64>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_long_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.Int64>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;ulong&gt;: reads with CheckULong, keeping the unsigned type rather than
    /// going through CheckNumber.
    /// </summary>
    class DG_Tweening_Core_DOGetter_ulong_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.UInt64 Call() {
            func.BeginPCall();
            func.PCall();
            System.UInt64 __o = func.CheckULong();         
            func.EndPCall();
            return __o;
        }

        public System.UInt64 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.UInt64 __o = func.CheckULong();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_ulong(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns 0UL.
            DG.Tweening.Core.DOGetter<System.UInt64> ret = delegate  { return default(System.UInt64); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_ulong_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.UInt64>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_ulong_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.UInt64>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;ulong&gt;: the UInt64 goes to its own Push overload, with no conversion on
    /// this side.
    /// </summary>
    class DG_Tweening_Core_DOSetter_ulong_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.UInt64 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.UInt64 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_ulong(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores its ulong argument.
            DG.Tweening.Core.DOSetter<System.UInt64> ret = delegate (System.UInt64 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_ulong_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.UInt64>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_ulong_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.UInt64>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;string&gt;: the Lua result is read with CheckString after the call.
    /// </summary>
    class DG_Tweening_Core_DOGetter_string_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public System.String Call() {
            func.BeginPCall();
            func.PCall();
            System.String __o = func.CheckString();         
            func.EndPCall();
            return __o;
        }

        public System.String CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            System.String __o = func.CheckString();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_string(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter returning default(string), which is null, so string
            // tweens driven by it start from null.
            DG.Tweening.Core.DOGetter<System.String> ret = delegate  { return default(System.String); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_string_Event(func);
            var d = new DG.Tweening.Core.DOGetter<System.String>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_string_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<System.String>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;string&gt;: param0, including null, is handed to Push unchanged.
    /// </summary>
    class DG_Tweening_Core_DOSetter_string_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.String param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.String param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_string(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the string.
            DG.Tweening.Core.DOSetter<System.String> ret = delegate (System.String param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_string_Event(func);
            var d = new DG.Tweening.Core.DOSetter<System.String>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_string_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<System.String>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;Vector2&gt;: the Lua result is read with CheckVector2.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.Vector2 Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Vector2 __o = func.CheckVector2();         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.Vector2 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.Vector2 __o = func.CheckVector2();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns (0, 0).
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> ret = delegate  { return default(UnityEngine.Vector2); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;Vector2&gt;: the struct goes to Push's Vector2 overload, while Rect uses
    /// PushValue below.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Vector2 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Vector2 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the vector.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> ret = delegate (UnityEngine.Vector2 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;Vector3&gt;: the Lua result is read with CheckVector3.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.Vector3 Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Vector3 __o = func.CheckVector3();         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.Vector3 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.Vector3 __o = func.CheckVector3();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns (0, 0, 0).
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> ret = delegate  { return default(UnityEngine.Vector3); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;Vector3&gt;: pushes the vector, after self when one is bound.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Vector3 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Vector3 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the vector.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> ret = delegate (UnityEngine.Vector3 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;Vector4&gt;: the Lua result is read with CheckVector4.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.Vector4 Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Vector4 __o = func.CheckVector4();         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.Vector4 CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.Vector4 __o = func.CheckVector4();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter that always returns (0, 0, 0, 0).
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> ret = delegate  { return default(UnityEngine.Vector4); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;Vector4&gt;: pushes the four-component vector through Push.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Vector4 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Vector4 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the vector.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> ret = delegate (UnityEngine.Vector4 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;Quaternion&gt;: the Lua result is read with CheckQuaternion.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.Quaternion Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Quaternion __o = func.CheckQuaternion();         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.Quaternion CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.Quaternion __o = func.CheckQuaternion();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // default(Quaternion) is (0, 0, 0, 0), not the identity rotation (0, 0, 0, 1), so the
            // null-func getter returns an all-zero quaternion.
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> ret = delegate  { return default(UnityEngine.Quaternion); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;Quaternion&gt;: pushes the rotation through Push, after self when bound.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Quaternion param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Quaternion param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the rotation.
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> ret = delegate (UnityEngine.Quaternion param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;Color&gt;: the Lua result is read with CheckColor.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.Color Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Color __o = func.CheckColor();         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.Color CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.Color __o = func.CheckColor();         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // default(Color) is (0, 0, 0, 0), transparent black, which the null-func getter always
            // returns.
            DG.Tweening.Core.DOGetter<UnityEngine.Color> ret = delegate  { return default(UnityEngine.Color); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;Color&gt;: pushes the color through Push.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Color param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Color param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the color.
            DG.Tweening.Core.DOSetter<UnityEngine.Color> ret = delegate (UnityEngine.Color param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;Rect&gt;: Rect goes through CheckObject with typeof(Rect) and an unboxing
    /// cast, so the value must come back as a boxed Rect; unboxing null would throw
    /// NullReferenceException.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.Rect Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Rect __o = (UnityEngine.Rect)func.CheckObject(typeof(UnityEngine.Rect));         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.Rect CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.Rect __o = (UnityEngine.Rect)func.CheckObject(typeof(UnityEngine.Rect));         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter returning a Rect with position and size all zero.
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> ret = delegate  { return default(UnityEngine.Rect); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;Rect&gt;: uses PushValue for the Rect struct, whereas the vector,
    /// quaternion and color setters use Push.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Rect param0) {
            func.BeginPCall();
            func.PushValue(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Rect param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushValue(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the Rect.
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> ret = delegate (UnityEngine.Rect param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOGetter&lt;RectOffset&gt;: RectOffset is a class, so the cast is a reference cast and
    /// a null result stays null instead of throwing.
    /// </summary>
    class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event : LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public UnityEngine.RectOffset Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.RectOffset __o = (UnityEngine.RectOffset)func.CheckObject(typeof(UnityEngine.RectOffset));         
            func.EndPCall();
            return __o;
        }

        public UnityEngine.RectOffset CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();
            UnityEngine.RectOffset __o = (UnityEngine.RectOffset)func.CheckObject(typeof(UnityEngine.RectOffset));         
            func.EndPCall();
            return __o;
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a getter returning null, the default for the RectOffset reference
            // type.
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> ret = delegate  { return default(UnityEngine.RectOffset); };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func);
            var d = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func, self);
            var d_self = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Backs DOSetter&lt;RectOffset&gt;: the reference is pushed with PushObject, like NotiData and
    /// MovingJoystick below.
    /// </summary>
    class DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event : LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func) { }
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.RectOffset param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.RectOffset param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a setter that ignores the RectOffset.
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> ret = delegate (UnityEngine.RectOffset param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func);
            var d = new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func, self);
            var d_self = new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Camera.CameraCallback wrapper: the Camera the engine hands over is pushed with Push, after
    /// self when bound.
    /// </summary>
    class UnityEngine_Camera_CameraCallback_Event : LuaDelegate {
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Camera param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Camera param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a callback that ignores the camera; otherwise flag picks Call or
    /// CallWithSelf.
    /// </summary>
    public static System.Delegate UnityEngine_Camera_CameraCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Camera.CameraCallback ret = delegate (UnityEngine.Camera param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Camera_CameraCallback_Event(func);
            var d = new UnityEngine.Camera.CameraCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Camera_CameraCallback_Event(func, self);
            var d_self = new UnityEngine.Camera.CameraCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// LowMemoryCallback has no parameters, so Call uses func.Call() and CallWithSelf pushes only
    /// self, as in the Action wrapper.
    /// </summary>
    class UnityEngine_Application_LowMemoryCallback_Event : LuaDelegate {
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call() {
            func.Call();
        }

        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a no-op LowMemoryCallback; a non-null one is wrapped and its bound
    /// MethodInfo stored.
    /// </summary>
    public static System.Delegate UnityEngine_Application_LowMemoryCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Application.LowMemoryCallback ret = delegate  { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Application_LowMemoryCallback_Event(func);
            var d = new UnityEngine.Application.LowMemoryCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Application_LowMemoryCallback_Event(func, self);
            var d_self = new UnityEngine.Application.LowMemoryCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Three arguments are pushed in declared order, string, bool, string, so the Lua function
    /// receives them as its first three parameters, or second to fourth when self is pushed first.
    /// </summary>
    class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaDelegate {
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.String param0,System.Boolean param1,System.String param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.String param0,System.Boolean param1,System.String param2) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a callback that ignores all three arguments.
    /// </summary>
    public static System.Delegate UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Application.AdvertisingIdentifierCallback ret = delegate (System.String param0, System.Boolean param1, System.String param2) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
            var d = new UnityEngine.Application.AdvertisingIdentifierCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func, self);
            var d_self = new UnityEngine.Application.AdvertisingIdentifierCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Application.LogCallback wrapper: two strings then the LogType enum are pushed in the
    /// delegate's order, message, stack trace, log type.
    /// </summary>
    class UnityEngine_Application_LogCallback_Event : LuaDelegate {
        public UnityEngine_Application_LogCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_LogCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.String param0,System.String param1,UnityEngine.LogType param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.String param0,System.String param1,UnityEngine.LogType param2) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a LogCallback that ignores the log entry.
    /// </summary>
    public static System.Delegate UnityEngine_Application_LogCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Application.LogCallback ret = delegate (System.String param0, System.String param1, UnityEngine.LogType param2) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Application_LogCallback_Event(func);
            var d = new UnityEngine.Application.LogCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Application_LogCallback_Event(func, self);
            var d_self = new UnityEngine.Application.LogCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// PCMReaderCallback wrapper: the float array the engine passes is pushed with Push.
    /// </summary>
    class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaDelegate {
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Single[] param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Single[] param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a callback that leaves the array untouched.
    /// </summary>
    public static System.Delegate UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.AudioClip.PCMReaderCallback ret = delegate (System.Single[] param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
            var d = new UnityEngine.AudioClip.PCMReaderCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_AudioClip_PCMReaderCallback_Event(func, self);
            var d_self = new UnityEngine.AudioClip.PCMReaderCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// PCMSetPositionCallback wrapper: the Int32 argument is pushed unchanged.
    /// </summary>
    class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaDelegate {
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Int32 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Int32 param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a callback that ignores the position.
    /// </summary>
    public static System.Delegate UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.AudioClip.PCMSetPositionCallback ret = delegate (System.Int32 param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
            var d = new UnityEngine.AudioClip.PCMSetPositionCallback(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func, self);
            var d_self = new UnityEngine.AudioClip.PCMSetPositionCallback(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// RectTransform.ReapplyDrivenProperties wrapper: the RectTransform argument is pushed with
    /// Push.
    /// </summary>
    class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : LuaDelegate {
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func) : base(func) { }
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.RectTransform param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.RectTransform param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a callback that ignores the transform.
    /// </summary>
    public static System.Delegate UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.RectTransform.ReapplyDrivenProperties ret = delegate (UnityEngine.RectTransform param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
            var d = new UnityEngine.RectTransform.ReapplyDrivenProperties(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func, self);
            var d_self = new UnityEngine.RectTransform.ReapplyDrivenProperties(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Action&lt;NotiData&gt; wrapper: the NotiData argument is pushed with PushObject rather than
    /// Push.
    /// </summary>
    class System_Action_NotiData_Event : LuaDelegate {
        public System_Action_NotiData_Event(LuaFunction func) : base(func) { }
        public System_Action_NotiData_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(NotiData param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(NotiData param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives an Action&lt;NotiData&gt; that ignores its argument.
    /// </summary>
    public static System.Delegate System_Action_NotiData(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            Action<NotiData> ret = delegate (NotiData param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new System_Action_NotiData_Event(func);
            var d = new Action<NotiData>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new System_Action_NotiData_Event(func, self);
            var d_self = new Action<NotiData>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Action&lt;UnityEngine.Object[]&gt; wrapper: the array is pushed with Push as one value, not
    /// element by element.
    /// </summary>
    class System_Action_UnityEngine_Objects_Event : LuaDelegate {
        public System_Action_UnityEngine_Objects_Event(LuaFunction func) : base(func) { }
        public System_Action_UnityEngine_Objects_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Object[] param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Object[] param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives an action that ignores the array.
    /// </summary>
    public static System.Delegate System_Action_UnityEngine_Objects(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            Action<UnityEngine.Object[]> ret = delegate (UnityEngine.Object[] param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new System_Action_UnityEngine_Objects_Event(func);
            var d = new Action<UnityEngine.Object[]>(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new System_Action_UnityEngine_Objects_Event(func, self);
            var d_self = new Action<UnityEngine.Object[]>(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// System.EventHandler wrapper: the sender goes through Push and the EventArgs through
    /// PushObject, in that order.
    /// </summary>
    class System_EventHandler_Event : LuaDelegate {
        public System_EventHandler_Event(LuaFunction func) : base(func) { }
        public System_EventHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Object param0,System.EventArgs param1) {
            func.BeginPCall();
            func.Push(param0);
            func.PushObject(param1);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Object param0,System.EventArgs param1) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PushObject(param1);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a handler that ignores sender and arguments.
    /// </summary>
    public static System.Delegate System_EventHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            System.EventHandler ret = delegate (System.Object param0, System.EventArgs param1) { };
            return ret;
        }

        if(!flag) {
            var fn = new System_EventHandler_Event(func);
            var d = new System.EventHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new System_EventHandler_Event(func, self);
            var d_self = new System.EventHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// GiveOutProgress wrapper: the float is widened to double, which is exact (0.5f arrives as
    /// 0.5), then the string follows.
    /// </summary>
    class DynamicDownloadAssetManager_GiveOutProgress_Event : LuaDelegate {
        public DynamicDownloadAssetManager_GiveOutProgress_Event(LuaFunction func) : base(func) { }
        public DynamicDownloadAssetManager_GiveOutProgress_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(System.Single param0,System.String param1) {
            func.BeginPCall();
            func.Push((double)param0);
            func.Push(param1);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(System.Single param0,System.String param1) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push((double)param0);
            func.Push(param1);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a progress callback that ignores both arguments.
    /// </summary>
    public static System.Delegate DynamicDownloadAssetManager_GiveOutProgress(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            DynamicDownloadAssetManager.GiveOutProgress ret = delegate (System.Single param0, System.String param1) { };
            return ret;
        }

        if(!flag) {
            var fn = new DynamicDownloadAssetManager_GiveOutProgress_Event(func);
            var d = new DynamicDownloadAssetManager.GiveOutProgress(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new DynamicDownloadAssetManager_GiveOutProgress_Event(func, self);
            var d_self = new DynamicDownloadAssetManager.GiveOutProgress(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// Canvas.WillRenderCanvases has no parameters, so Call uses func.Call() and CallWithSelf
    /// pushes only self.
    /// </summary>
    class UnityEngine_Canvas_WillRenderCanvases_Event : LuaDelegate {
        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call() {
            func.Call();
        }

        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a no-op WillRenderCanvases delegate.
    /// </summary>
    public static System.Delegate UnityEngine_Canvas_WillRenderCanvases(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Canvas.WillRenderCanvases ret = delegate  { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Canvas_WillRenderCanvases_Event(func);
            var d = new UnityEngine.Canvas.WillRenderCanvases(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Canvas_WillRenderCanvases_Event(func, self);
            var d_self = new UnityEngine.Canvas.WillRenderCanvases(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickMoveStartHandler wrapper: the MovingJoystick argument is pushed with PushObject.
    /// </summary>
    class EasyJoystick_JoystickMoveStartHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickMoveStartHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickMoveStartHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a move-start handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickMoveStartHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickMoveStartHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickMoveStartHandler_Event(func);
            var d = new EasyJoystick.JoystickMoveStartHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickMoveStartHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickMoveStartHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickMoveHandler wrapper: same push sequence as move start, as a separate class because
    /// the delegate type differs.
    /// </summary>
    class EasyJoystick_JoystickMoveHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickMoveHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickMoveHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a move handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickMoveHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickMoveHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickMoveHandler_Event(func);
            var d = new EasyJoystick.JoystickMoveHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickMoveHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickMoveHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickMoveEndHandler wrapper: pushes the MovingJoystick with PushObject, after self when
    /// bound.
    /// </summary>
    class EasyJoystick_JoystickMoveEndHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickMoveEndHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickMoveEndHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a move-end handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickMoveEndHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickMoveEndHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickMoveEndHandler_Event(func);
            var d = new EasyJoystick.JoystickMoveEndHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickMoveEndHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickMoveEndHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickTouchStartHandler wrapper: the MovingJoystick goes to Lua through PushObject.
    /// </summary>
    class EasyJoystick_JoystickTouchStartHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickTouchStartHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickTouchStartHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a touch-start handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickTouchStartHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickTouchStartHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickTouchStartHandler_Event(func);
            var d = new EasyJoystick.JoystickTouchStartHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickTouchStartHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickTouchStartHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickTapHandler wrapper: one MovingJoystick argument, pushed with PushObject.
    /// </summary>
    class EasyJoystick_JoystickTapHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickTapHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickTapHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a tap handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickTapHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickTapHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickTapHandler_Event(func);
            var d = new EasyJoystick.JoystickTapHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickTapHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickTapHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickDoubleTapHandler wrapper: pushes the MovingJoystick with PushObject like the
    /// single-tap wrapper.
    /// </summary>
    class EasyJoystick_JoystickDoubleTapHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickDoubleTapHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickDoubleTapHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a double-tap handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickDoubleTapHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickDoubleTapHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickDoubleTapHandler_Event(func);
            var d = new EasyJoystick.JoystickDoubleTapHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickDoubleTapHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickDoubleTapHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// JoystickTouchUpHandler wrapper: pushes the MovingJoystick with PushObject, after self when
    /// bound.
    /// </summary>
    class EasyJoystick_JoystickTouchUpHandler_Event : LuaDelegate {
        public EasyJoystick_JoystickTouchUpHandler_Event(LuaFunction func) : base(func) { }
        public EasyJoystick_JoystickTouchUpHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(MovingJoystick param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(MovingJoystick param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.PushObject(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a touch-up handler that ignores its argument.
    /// </summary>
    public static System.Delegate EasyJoystick_JoystickTouchUpHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            EasyJoystick.JoystickTouchUpHandler ret = delegate (MovingJoystick param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new EasyJoystick_JoystickTouchUpHandler_Event(func);
            var d = new EasyJoystick.JoystickTouchUpHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new EasyJoystick_JoystickTouchUpHandler_Event(func, self);
            var d_self = new EasyJoystick.JoystickTouchUpHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// VideoPlayer.EventHandler wrapper: the player that raised the event is pushed with Push.
    /// </summary>
    class UnityEngine_Video_VideoPlayer_EventHandler_Event : LuaDelegate {
        public UnityEngine_Video_VideoPlayer_EventHandler_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Video_VideoPlayer_EventHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Video.VideoPlayer param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Video.VideoPlayer param0) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a handler that ignores the player.
    /// </summary>
    public static System.Delegate UnityEngine_Video_VideoPlayer_EventHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Video.VideoPlayer.EventHandler ret = delegate (UnityEngine.Video.VideoPlayer param0) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Video_VideoPlayer_EventHandler_Event(func);
            var d = new UnityEngine.Video.VideoPlayer.EventHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Video_VideoPlayer_EventHandler_Event(func, self);
            var d_self = new UnityEngine.Video.VideoPlayer.EventHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// VideoPlayer.ErrorEventHandler wrapper: the player then the message string are pushed in that
    /// order.
    /// </summary>
    class UnityEngine_Video_VideoPlayer_ErrorEventHandler_Event : LuaDelegate {
        public UnityEngine_Video_VideoPlayer_ErrorEventHandler_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Video_VideoPlayer_ErrorEventHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Video.VideoPlayer param0,System.String param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Video.VideoPlayer param0,System.String param1) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.Push(param1);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives an error handler that ignores both arguments.
    /// </summary>
    public static System.Delegate UnityEngine_Video_VideoPlayer_ErrorEventHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Video.VideoPlayer.ErrorEventHandler ret = delegate (UnityEngine.Video.VideoPlayer param0, System.String param1) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Video_VideoPlayer_ErrorEventHandler_Event(func);
            var d = new UnityEngine.Video.VideoPlayer.ErrorEventHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Video_VideoPlayer_ErrorEventHandler_Event(func, self);
            var d_self = new UnityEngine.Video.VideoPlayer.ErrorEventHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }

    /// <summary>
    /// VideoPlayer.FrameReadyEventHandler wrapper: the player then the Int64 frame index are
    /// pushed, the index through Push's long overload.
    /// </summary>
    class UnityEngine_Video_VideoPlayer_FrameReadyEventHandler_Event : LuaDelegate {
        public UnityEngine_Video_VideoPlayer_FrameReadyEventHandler_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Video_VideoPlayer_FrameReadyEventHandler_Event(LuaFunction func, LuaTable self) : base(func,self) { }
        public void Call(UnityEngine.Video.VideoPlayer param0,System.Int64 param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();             
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Video.VideoPlayer param0,System.Int64 param1) {
            func.BeginPCall();
            func.Push(self);  /*self*/
            func.Push(param0);
            func.Push(param1);
            func.PCall();             
            func.EndPCall();
        }
    }
            

    /// <summary>
    /// Null func gives a frame-ready handler that ignores both arguments; otherwise flag picks Call
    /// or CallWithSelf.
    /// </summary>
    public static System.Delegate UnityEngine_Video_VideoPlayer_FrameReadyEventHandler(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            UnityEngine.Video.VideoPlayer.FrameReadyEventHandler ret = delegate (UnityEngine.Video.VideoPlayer param0, System.Int64 param1) { };
            return ret;
        }

        if(!flag) {
            var fn = new UnityEngine_Video_VideoPlayer_FrameReadyEventHandler_Event(func);
            var d = new UnityEngine.Video.VideoPlayer.FrameReadyEventHandler(fn.Call);
            fn.method = d.Method;
            return d;
        }
        else {
            var fn_self = new UnityEngine_Video_VideoPlayer_FrameReadyEventHandler_Event(func, self);
            var d_self = new UnityEngine.Video.VideoPlayer.FrameReadyEventHandler(fn_self.CallWithSelf);
            fn_self.method = d_self.Method;
            return d_self;
        }        
    }
}
