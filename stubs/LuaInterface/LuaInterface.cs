// Stand-in for the ToLua runtime (LuaInterface), handing on to real Lua 5.4 through the NuGet
// package KeraLua. Classes registered with BeginClass / RegFunction / RegVar / EndClass become Lua
// tables reached by the type's name; C# objects travel as userdata that keep their identity;
// Unity's value types as Lua tables (Vector2.New(x, y)...). No Lua error is ever raised from inside
// a C# callback: the callback returns a marker and the Lua side raises it.
// Written for this project from its callers; not ToLua's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using KeraLua;
using UnityEngine;
using Lua = KeraLua.Lua;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class NoToLuaAttribute : Attribute { }

    public class LuaException : Exception
    {
        public LuaException(string msg) : base(msg) { }
    }

    public enum EventOp { None = 0, Add = 1, Sub = 2 }

    // What Lua's `obj.event = obj.event + fn` (or `- fn`) hands to an event setter.
    public class EventObject
    {
        public EventOp op = EventOp.None;
        public LuaFunction func;
        public string name;

        public EventObject(string name) { this.name = name; }
    }

    public abstract class LuaBaseRef : IDisposable
    {
        public int reference = -1;
        protected LuaState luaState;
        // One LuaFunction stands for one Lua function: each holder counts, as in ToLua.
        internal int m_Count = 1;

        public LuaState GetLuaState() => luaState;
        public bool IsAlive => reference > 0;

        internal void PushSelf(Lua lua) => lua.RawGetInteger((int)LuaRegistry.Index, reference);

        public virtual void Dispose()
        {
            if (--m_Count > 0) return;
            if (reference > 0 && luaState != null && !luaState.m_Closed)
            {
                luaState.Forget(this);
                luaState.m_Lua.Unref(LuaRegistry.Index, reference);
            }
            reference = -1;
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        public LuaFunction GetLuaFunction(string key)
        {
            Lua lua = luaState.m_Lua;
            PushSelf(lua);
            lua.PushString(key);
            lua.GetTable(-2);
            LuaFunction f = lua.Type(-1) == LuaType.Function ? luaState.NewFunction(lua, -1) : null;
            lua.SetTop(-3);
            return f;
        }

        /// <summary>
        /// Only reading by string key exists here, and the read is raw, without metatables. ToLua's
        /// LuaTable indexer also takes integer keys and can set a value, so code that writes
        /// through it does not compile against this class.
        /// </summary>
        public object this[string key]
        {
            get
            {
                Lua lua = luaState.m_Lua;
                int top = lua.GetTop();
                PushSelf(lua);
                lua.PushString(key);
                lua.RawGet(-2);
                object v = ToLua.ToVarObject(lua.Handle, -1);
                lua.SetTop(top);
                return v;
            }
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        int m_OldTop = -1, m_ArgCount, m_Result;

        internal LuaFunction(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        Lua L => luaState.m_Lua;

        public virtual int BeginPCall()
        {
            m_OldTop = L.GetTop();
            L.GetGlobal("tolua");
            L.GetField(-1, "traceback");
            L.Remove(-2);
            PushSelf(L);
            m_ArgCount = 0;
            return m_OldTop;
        }

        public void PCall()
        {
            LuaStatus status = L.PCall(m_ArgCount, -1, m_OldTop + 1);
            if (status != LuaStatus.OK)
            {
                string error = L.ToString(-1);
                L.SetTop(m_OldTop);
                m_OldTop = -1;
                throw new LuaException(error);
            }
            m_Result = m_OldTop + 2;
        }

        public void EndPCall()
        {
            if (m_OldTop >= 0) L.SetTop(m_OldTop);
            m_OldTop = -1;
        }

        public void Call()
        {
            BeginPCall();
            PCall();
            EndPCall();
        }

        public void Call<T1>(T1 arg1)
        {
            BeginPCall();
            PushGeneric(arg1);
            PCall();
            EndPCall();
        }

        /// <summary>Calls with the arguments and returns the function's results.</summary>
        public object[] Call(params object[] args)
        {
            BeginPCall();
            PushArgs(args);
            PCall();
            var results = new List<object>();
            for (int i = m_Result; i <= L.GetTop(); i++) results.Add(ToLua.ToVarObject(L.Handle, i));
            EndPCall();
            return results.ToArray();
        }

        void PushGeneric(object o)
        {
            ToLua.Push(L.Handle, o);
            m_ArgCount++;
        }

        public void Push(double num) => PushGeneric(num);
        public void Push(int n) => PushGeneric(n);
        public void Push(uint un) => PushGeneric(un);
        public void Push(long num) => PushGeneric(num);
        public void Push(ulong un) => PushGeneric(un);
        public void Push(bool b) => PushGeneric(b);
        public void Push(string str) => PushGeneric(str);
        public void Push(LuaBaseRef lbr) => PushGeneric(lbr);
        public void Push(object o) => PushGeneric(o);
        public void Push(Object o) => PushGeneric(o);
        public void Push(Enum e) => PushGeneric(e);
        public void Push(Array array) => PushGeneric(array);
        public void Push(Vector3 v3) => PushGeneric(v3);
        public void Push(Vector2 v2) => PushGeneric(v2);
        public void Push(Vector4 v4) => PushGeneric(v4);
        public void Push(Quaternion quat) => PushGeneric(quat);
        public void Push(Color clr) => PushGeneric(clr);
        public void PushValue<T>(T value) where T : struct => PushGeneric(value);
        public void PushObject(object o) => PushGeneric(o);

        public void PushArgs(object[] args)
        {
            if (args == null) return;
            foreach (object a in args) PushGeneric(a);
        }

        object Next(Type type) => ToLua.CheckObject(L.Handle, m_Result++, type);

        public double CheckNumber() => (double)Next(typeof(double));
        public string CheckString() => (string)Next(typeof(string));
        public Vector3 CheckVector3() => (Vector3)Next(typeof(Vector3));
        public Quaternion CheckQuaternion() => (Quaternion)Next(typeof(Quaternion));
        public Vector2 CheckVector2() => (Vector2)Next(typeof(Vector2));
        public Vector4 CheckVector4() => (Vector4)Next(typeof(Vector4));
        public Color CheckColor() => (Color)Next(typeof(Color));
        public long CheckLong() => (long)Next(typeof(long));
        public ulong CheckULong() => (ulong)Next(typeof(ulong));
        public object CheckObject(Type t) => Next(t);
        public LuaTable CheckLuaTable() => (LuaTable)Next(typeof(LuaTable));
    }

    // A Lua function (and its self table) behind a C# delegate; DelegateFactory's wrappers derive from it.
    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;
        public MethodInfo method;

        public LuaDelegate(LuaFunction func) { this.func = func; }
        public LuaDelegate(LuaFunction func, LuaTable self) { this.func = func; this.self = self; }
    }

    public class LuaState : IDisposable
    {
        static readonly Dictionary<IntPtr, LuaState> s_States = new Dictionary<IntPtr, LuaState>();

        internal readonly Lua m_Lua;
        internal bool m_Closed;
        readonly List<object> m_Objects = new List<object> { null };
        readonly Dictionary<object, int> m_Handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, int> m_Classes = new Dictionary<Type, int>();
        readonly List<Delegate> m_Keep = new List<Delegate>();
        readonly Dictionary<(IntPtr, IntPtr), LuaDelegate> m_Delegates = new Dictionary<(IntPtr, IntPtr), LuaDelegate>();
        readonly List<LuaBaseRef> m_PendingDispose = new List<LuaBaseRef>();
        int m_ClassRef = -1;
        Type m_ClassType;
        string m_ClassName;

        /// <summary>
        /// The value types defined in this chunk carry only New, tostring and ==. ToLua's Lua-side
        /// Vector3, Quaternion and Color also have operators such as + and methods such as
        /// Normalize or Lerp, so here v1 + v2 raises an arithmetic error on a table and
        /// v:Normalize() finds nil. The tolua table likewise holds only the helpers this file uses,
        /// not ToLua's tolua.typeof and the like.
        /// </summary>
        const string Bootstrap = @"
local rawget, rawset, getmetatable, setmetatable, error, tostring, type = rawget, rawset, getmetatable, setmetatable, error, tostring, type
tolua = { traceback = debug.traceback, ubox = {} }
local function check(ok, ...)
  if ok then return ... end
  error((...), 2)
end
function tolua.wrap(cf) return function(...) return check(cf(...)) end end
local function special(key) return type(key) == 'string' and key:sub(1, 2) == '__' end
function tolua.index(obj, key)
  local cls = getmetatable(obj)
  while cls do
    local v = rawget(cls, key)
    if v ~= nil and not special(key) then return v end
    local get = rawget(cls, '__get')[key]
    if get then return get(obj) end
    cls = rawget(cls, '__base')
  end
  error('field or property ' .. tostring(key) .. ' does not exist', 2)
end
function tolua.newindex(obj, key, value)
  local cls = getmetatable(obj)
  while cls do
    local set = rawget(cls, '__set')[key]
    if set then return set(obj, value) end
    cls = rawget(cls, '__base')
  end
  error('field or property ' .. tostring(key) .. ' does not exist', 2)
end
tolua.static = {
  __index = function(cls, key)
    local c = cls
    while c do
      local v = rawget(c, key)
      if v ~= nil then return v end
      local get = rawget(c, '__get')[key]
      if get then return get() end
      c = rawget(c, '__base')
    end
  end,
  __newindex = function(cls, key, value)
    local c = cls
    while c do
      local set = rawget(c, '__set')[key]
      if set then return set(nil, value) end
      c = rawget(c, '__base')
    end
    rawset(cls, key, value)
  end,
}
function tolua.class(name)
  local cls = { __name = name, __get = {}, __set = {} }
  cls.__index = tolua.index
  cls.__newindex = tolua.newindex
  return cls
end
tolua.object = tolua.class('object')
tolua.array = { __name = 'array' }
tolua.event = { __name = 'event' }
local function value(name, fields)
  local mt = { __name = name }
  mt.__index = mt
  mt.__tostring = function(v)
    local parts = {}
    for i, f in ipairs(fields) do parts[i] = tostring(v[f]) end
    return name .. '(' .. table.concat(parts, ', ') .. ')'
  end
  mt.__eq = function(a, b)
    for _, f in ipairs(fields) do if a[f] ~= b[f] then return false end end
    return true
  end
  mt.New = function(...)
    local v, args = {}, { ... }
    for i, f in ipairs(fields) do v[f] = args[i] or (f == 'a' and 1 or 0) end
    return setmetatable(v, mt)
  end
  _G[name] = mt
end
value('Vector2', { 'x', 'y' })
value('Vector3', { 'x', 'y', 'z' })
value('Vector4', { 'x', 'y', 'z', 'w' })
value('Quaternion', { 'x', 'y', 'z', 'w' })
value('Color', { 'r', 'g', 'b', 'a' })
function print(...)
  local parts = {}
  for i = 1, select('#', ...) do parts[i] = tostring((select(i, ...))) end
  tolua.log(table.concat(parts, '\t'))
end
";

        public LuaState()
        {
            m_Lua = new Lua { Encoding = Encoding.UTF8 };
            // OpenLibs gives Lua 5.4's standard libraries, not the LuaJIT (Lua 5.1) that ToLua
            // runs on. Globals such as unpack, setfenv and module do not exist here, and numbers
            // keep 5.4's integer and float subtypes, so print(3.0) shows 3.0 where ToLua shows 3.
            m_Lua.OpenLibs();
            s_States[m_Lua.Handle] = this;
            if (m_Lua.LoadString(Bootstrap, "tolua") != LuaStatus.OK || m_Lua.PCall(0, 0, 0) != LuaStatus.OK)
                throw new LuaException(m_Lua.ToString(-1));
            m_Lua.GetGlobal("tolua");
            m_Lua.GetField(-1, "object");
            Push(m_Lua, ToLua.op_ToString);
            m_Lua.SetField(-2, "__tostring");
            Push(m_Lua, CallDelegate);
            m_Lua.SetField(-2, "__call");
            m_Lua.SetTop(0);
            // C# arrays index from 0, as in ToLua, and know their Length.
            m_Lua.GetGlobal("tolua");
            m_Lua.GetField(-1, "array");
            Push(m_Lua, ArrayIndex);
            m_Lua.SetField(-2, "__index");
            m_Lua.SetTop(0);
            // event + func and event - func, for the event setters.
            m_Lua.GetGlobal("tolua");
            m_Lua.GetField(-1, "event");
            Push(m_Lua, ptr => EventOperation(ptr, EventOp.Add));
            m_Lua.SetField(-2, "__add");
            Push(m_Lua, ptr => EventOperation(ptr, EventOp.Sub));
            m_Lua.SetField(-2, "__sub");
            m_Lua.SetTop(0);
            // Lua's print goes to the engine's log, as ToLua sends it to Debug.Log.
            m_Lua.GetGlobal("tolua");
            Push(m_Lua, ptr => { Debug.Log("LUA: " + LuaOf(ptr).ToString(1, false)); return 0; });
            m_Lua.SetField(-2, "log");
            m_Lua.SetTop(0);
        }

        static int EventOperation(IntPtr L, EventOp op)
        {
            var ev = (EventObject)ToLua.ToObject(L, 1);
            ev.op = op;
            ev.func = ToLua.CheckLuaFunction(L, 2);
            ToLua.Push(L, ev);
            return 1;
        }

        static int ArrayIndex(IntPtr L)
        {
            Lua lua = LuaOf(L);
            var array = (Array)ToLua.ToObject(L, 1);
            if (lua.Type(2) == LuaType.String && lua.ToString(2, false) == "Length") ToLua.Push(L, array.Length);
            else ToLua.Push(L, array.GetValue((int)LuaDLL.luaL_checknumber(L, 2)));
            return 1;
        }

        // Lua calls a C# delegate as a function: delegate(args...).
        static int CallDelegate(IntPtr L)
        {
            Lua lua = LuaOf(L);
            if (!(ToLua.ToObject(L, 1) is Delegate d)) throw new LuaException("attempt to call a non-delegate object");
            ParameterInfo[] ps = d.Method.GetParameters();
            var args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) args[i] = ToLua.CheckObject(L, i + 2, ps[i].ParameterType);
            object result;
            try { result = d.DynamicInvoke(args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            if (d.Method.ReturnType == typeof(void)) return 0;
            ToLua.Push(L, result);
            return 1;
        }

        public static LuaState Get(IntPtr ptr)
        {
            if (s_States.TryGetValue(ptr, out LuaState state)) return state;
            return s_States.TryGetValue(Lua.FromIntPtr(ptr).MainThread.Handle, out state) ? state : null;
        }

        internal static Lua LuaOf(IntPtr ptr)
        {
            Lua lua = Lua.FromIntPtr(ptr);
            lua.Encoding = Encoding.UTF8;
            return lua;
        }

        public IntPtr L => m_Lua.Handle;

        // ---- running chunks ----

        /// <summary>Runs a chunk and returns what it returns.</summary>
        public object[] DoString(string chunk, string chunkName)
        {
            int top = m_Lua.GetTop();
            m_Lua.GetGlobal("tolua");
            m_Lua.GetField(-1, "traceback");
            m_Lua.Remove(-2);
            if (m_Lua.LoadBuffer(Encoding.UTF8.GetBytes(chunk), "@" + chunkName) != LuaStatus.OK ||
                m_Lua.PCall(0, -1, top + 1) != LuaStatus.OK)
            {
                string error = m_Lua.ToString(-1);
                m_Lua.SetTop(top);
                throw new LuaException(error);
            }
            var results = new List<object>();
            for (int i = top + 2; i <= m_Lua.GetTop(); i++) results.Add(ToLua.ToVarObject(L, i));
            m_Lua.SetTop(top);
            return results.ToArray();
        }

        /// <summary>The function at a dotted path of globals ("Module.Func"), or null.</summary>
        public LuaFunction GetFunction(string path)
        {
            int top = m_Lua.GetTop();
            string[] parts = path.Split('.');
            m_Lua.PushGlobalTable();
            foreach (string part in parts)
            {
                if (m_Lua.Type(-1) != LuaType.Table) { m_Lua.SetTop(top); return null; }
                m_Lua.PushString(part);
                m_Lua.RawGet(-2);
                m_Lua.Remove(-2);
            }
            LuaFunction f = m_Lua.Type(-1) == LuaType.Function ? NewFunction(m_Lua, -1) : null;
            m_Lua.SetTop(top);
            return f;
        }

        public void Dispose()
        {
            if (m_Closed) return;
            m_Closed = true;
            s_States.Remove(m_Lua.Handle);
            m_Lua.Close();
        }

        // ---- classes ----

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            m_ClassType = t;
            m_ClassName = name ?? t.Name;
            if (!m_Classes.TryGetValue(t, out m_ClassRef))
            {
                m_Lua.GetGlobal("tolua");
                m_Lua.GetField(-1, "class");
                m_Lua.PushString(m_ClassName);
                m_Lua.Call(1, 1);
                m_Lua.Remove(-2);
                m_ClassRef = m_Lua.Ref(LuaRegistry.Index);
                m_Classes[t] = m_ClassRef;
            }
            if (baseType != null && ClassOf(baseType, out int baseRef) && baseRef != m_ClassRef)
            {
                PushClass(m_ClassRef);
                PushClass(baseRef);
                m_Lua.SetField(-2, "__base");
                m_Lua.Pop(1);
            }
            return m_ClassRef;
        }

        void PushClass(int reference) => m_Lua.RawGetInteger((int)LuaRegistry.Index, reference);

        internal bool ClassOf(Type t, out int reference)
        {
            for (Type x = t; x != null; x = x.BaseType)
                if (m_Classes.TryGetValue(x, out reference)) return true;
            reference = -1;
            return false;
        }

        // A C# function as a Lua function: the wrapper raises the callback's error marker in Lua.
        void Push(Lua lua, LuaCSFunction func)
        {
            KeraLua.LuaFunction adapter = ptr =>
            {
                Lua l = LuaOf(ptr);
                int n;
                try { n = func(ptr); }
                catch (Exception e)
                {
                    l.PushString(e.Message);
                    n = -1;
                }
                if (n < 0)
                {
                    l.PushBoolean(false);
                    l.Insert(-2);
                    return 2;
                }
                l.PushBoolean(true);
                l.Insert(-(n + 1));
                return n + 1;
            };
            m_Keep.Add(adapter);
            lua.GetGlobal("tolua");
            lua.GetField(-1, "wrap");
            lua.Remove(-2);
            lua.PushCFunction(adapter);
            lua.Call(1, 1);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushClass(m_ClassRef);
            Push(m_Lua, func);
            m_Lua.SetField(-2, name);
            m_Lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushClass(m_ClassRef);
            if (get != null)
            {
                m_Lua.GetField(-1, "__get");
                Push(m_Lua, get);
                m_Lua.SetField(-2, name);
                m_Lua.Pop(1);
            }
            if (set != null)
            {
                m_Lua.GetField(-1, "__set");
                Push(m_Lua, set);
                m_Lua.SetField(-2, name);
                m_Lua.Pop(1);
            }
            m_Lua.Pop(1);
        }

        public void EndClass()
        {
            PushClass(m_ClassRef);
            m_Lua.GetGlobal("tolua");
            m_Lua.GetField(-1, "static");
            m_Lua.Remove(-2);
            m_Lua.SetMetaTable(-2);
            // The class becomes a global of its bare name, or the name given to BeginClass. ToLua
            // nests classes in module tables opened with BeginModule, so they are reached as
            // UnityEngine.GameObject; there is no BeginModule here, and two classes registered
            // under one name overwrite each other's global.
            m_Lua.SetGlobal(m_ClassName);
            m_ClassType = null;
        }

        // ---- objects ----

        internal void PushObject(Lua lua, object o)
        {
            // Each object gets a handle the first time it is pushed and keeps it, and tolua.ubox
            // holds its userdata strongly, so every object pushed stays referenced until the
            // LuaState is disposed. ToLua instead frees an object's slot when Lua collects its
            // userdata, and its userdata cache is weak.
            if (!m_Handles.TryGetValue(o, out int handle))
            {
                handle = m_Objects.Count;
                m_Objects.Add(o);
                m_Handles[o] = handle;
            }
            lua.GetGlobal("tolua");
            lua.GetField(-1, "ubox");
            lua.Remove(-2);
            if (lua.RawGetInteger(-1, handle) != LuaType.UserData)
            {
                lua.Pop(1);
                IntPtr block = lua.NewUserData(sizeof(int));
                System.Runtime.InteropServices.Marshal.WriteInt32(block, handle);
                if (ClassOf(o.GetType(), out int cls)) PushClass(cls);
                else
                {
                    lua.GetGlobal("tolua");
                    lua.GetField(-1, o is Array ? "array" : o is EventObject ? "event" : "object");
                    lua.Remove(-2);
                }
                lua.SetMetaTable(-2);
                lua.PushCopy(-1);
                lua.RawSetInteger(-3, handle);
            }
            lua.Remove(-2);
        }

        internal object ObjectAt(Lua lua, int index)
        {
            IntPtr block = lua.ToUserData(index);
            if (block == IntPtr.Zero) return null;
            int handle = System.Runtime.InteropServices.Marshal.ReadInt32(block);
            return handle > 0 && handle < m_Objects.Count ? m_Objects[handle] : null;
        }

        readonly Dictionary<IntPtr, LuaFunction> m_Functions = new Dictionary<IntPtr, LuaFunction>();

        internal LuaFunction NewFunction(Lua lua, int index)
        {
            IntPtr key = lua.ToPointer(index);
            if (m_Functions.TryGetValue(key, out LuaFunction known) && known.IsAlive)
            {
                known.m_Count++;
                return known;
            }
            lua.PushCopy(index);
            var f = new LuaFunction(lua.Ref(LuaRegistry.Index), this);
            m_Functions[key] = f;
            return f;
        }

        internal void Forget(LuaBaseRef r)
        {
            foreach (var pair in m_Functions.Where(p => p.Value == r).ToArray()) m_Functions.Remove(pair.Key);
        }

        internal LuaTable NewTable(Lua lua, int index)
        {
            lua.PushCopy(index);
            return new LuaTable(lua.Ref(LuaRegistry.Index), this);
        }

        // ---- delegates ----

        (IntPtr, IntPtr) Key(LuaFunction func, LuaTable self)
        {
            func.PushSelf(m_Lua);
            IntPtr f = m_Lua.ToPointer(-1);
            IntPtr s = IntPtr.Zero;
            if (self != null)
            {
                self.PushSelf(m_Lua);
                s = m_Lua.ToPointer(-1);
                m_Lua.Pop(1);
            }
            m_Lua.Pop(1);
            return (f, s);
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func) => GetLuaDelegate(func, null);

        public LuaDelegate GetLuaDelegate(LuaFunction func, LuaTable self)
        {
            var key = Key(func, self);
            if (m_Delegates.TryGetValue(key, out LuaDelegate d) && d.func.IsAlive) return d;
            return null;
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func) => AddLuaDelegate(target, func, null);
        public void AddLuaDelegate(LuaDelegate target, LuaFunction func, LuaTable self) => m_Delegates[Key(func, self)] = target;

        /// <summary>Disposed at the next Collect, once no call can still be using it.</summary>
        public void DelayDispose(LuaBaseRef br)
        {
            if (br != null) m_PendingDispose.Add(br);
        }

        public void Collect()
        {
            foreach (LuaBaseRef br in m_PendingDispose.ToArray())
            {
                foreach (var pair in m_Delegates.Where(p => p.Value.func == br || p.Value.self == br).ToArray()) m_Delegates.Remove(pair.Key);
                br.Dispose();
            }
            m_PendingDispose.Clear();
        }
    }

    public static class LuaMisc
    {
        public static string GetTypeName(Type t)
        {
            if (t.IsArray) return GetTypeName(t.GetElementType()) + "[]";
            string name = (t.FullName ?? t.Name).Replace('+', '.');
            if (!t.IsGenericType) return name;
            name = name.Substring(0, name.IndexOf('`'));
            return name + "<" + string.Join(",", t.GetGenericArguments().Select(GetTypeName)) + ">";
        }

        /// <summary>The delegate behind an event: the field of that name (static when obj is null).</summary>
        public static Delegate GetEventHandler(object obj, Type t, string eventName)
        {
            FieldInfo field = t.GetField(eventName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (Delegate)field?.GetValue(obj);
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr luaState) => LuaState.LuaOf(luaState).GetTop();
        public static int lua_isuserdata(IntPtr luaState, int stackPos) => LuaState.LuaOf(luaState).IsUserData(stackPos) ? 1 : 0;
        public static double lua_tonumber(IntPtr luaState, int idx) => LuaState.LuaOf(luaState).ToNumber(idx);
        public static void lua_pushnumber(IntPtr luaState, double number) => LuaState.LuaOf(luaState).PushNumber(number);
        public static void lua_pushinteger(IntPtr L, int n) => LuaState.LuaOf(L).PushInteger(n);
        public static void lua_pushstring(IntPtr luaState, string str) => LuaState.LuaOf(luaState).PushString(str);
        public static void lua_pushboolean(IntPtr luaState, bool value) => LuaState.LuaOf(luaState).PushBoolean(value);

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            double? n = lua.ToNumberX(stackPos);
            if (n == null) throw ToLua.ArgError(lua, stackPos, "number");
            return n.Value;
        }

        public static bool luaL_checkboolean(IntPtr luaState, int index)
        {
            Lua lua = LuaState.LuaOf(luaState);
            if (lua.Type(index) != LuaType.Boolean) throw ToLua.ArgError(lua, index, "boolean");
            return lua.ToBoolean(index);
        }

        /// <summary>Puts the message on the stack and returns the error marker the caller returns.</summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.LuaOf(L).PushString(message);
            return -1;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null) => luaL_throw(L, msg ?? e.Message);
    }

    public static class ToLua
    {
        internal static LuaException ArgError(Lua lua, int pos, string expected) =>
            new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, lua.TypeName(lua.Type(pos))));

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaState.LuaOf(L).PushString(o == null ? "null" : o.ToString());
            return 1;
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            return lua.IsStringOrNumber(stackPos) ? lua.ToString(stackPos, false) : null;
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            return lua.Type(stackPos) == LuaType.UserData ? LuaState.Get(L).ObjectAt(lua, stackPos) : null;
        }

        static float Field(Lua lua, int pos, string name)
        {
            lua.PushString(name);
            lua.RawGet(pos < 0 ? pos - 1 : pos);
            float f = (float)lua.ToNumber(-1);
            lua.Pop(1);
            return f;
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos) { Lua l = LuaState.LuaOf(L); return new Vector3(Field(l, stackPos, "x"), Field(l, stackPos, "y"), Field(l, stackPos, "z")); }
        public static Vector2 ToVector2(IntPtr L, int stackPos) { Lua l = LuaState.LuaOf(L); return new Vector2(Field(l, stackPos, "x"), Field(l, stackPos, "y")); }
        public static Vector4 ToVector4(IntPtr L, int stackPos) { Lua l = LuaState.LuaOf(L); return new Vector4(Field(l, stackPos, "x"), Field(l, stackPos, "y"), Field(l, stackPos, "z"), Field(l, stackPos, "w")); }
        public static Quaternion ToQuaternion(IntPtr L, int stackPos) { Lua l = LuaState.LuaOf(L); return new Quaternion(Field(l, stackPos, "x"), Field(l, stackPos, "y"), Field(l, stackPos, "z"), Field(l, stackPos, "w")); }
        public static Color ToColor(IntPtr L, int stackPos) { Lua l = LuaState.LuaOf(L); return new Color(Field(l, stackPos, "r"), Field(l, stackPos, "g"), Field(l, stackPos, "b"), Field(l, stackPos, "a")); }

        static string ValueName(Lua lua, int pos)
        {
            if (lua.Type(pos) != LuaType.Table || !lua.GetMetaTable(pos)) return null;
            lua.GetField(-1, "__name");
            string name = lua.ToString(-1);
            lua.Pop(2);
            return name;
        }

        /// <summary>Any Lua value as C#: numbers as double, tables as LuaTable (or a Unity value), functions as LuaFunction.</summary>
        public static object ToVarObject(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            switch (lua.Type(stackPos))
            {
                case LuaType.Number: return lua.ToNumber(stackPos);
                case LuaType.String: return lua.ToString(stackPos, false);
                case LuaType.Boolean: return lua.ToBoolean(stackPos);
                case LuaType.UserData: return LuaState.Get(L).ObjectAt(lua, stackPos);
                case LuaType.Function: return LuaState.Get(L).NewFunction(lua, stackPos);
                case LuaType.Table:
                    switch (ValueName(lua, stackPos))
                    {
                        case "Vector2": return ToVector2(L, stackPos);
                        case "Vector3": return ToVector3(L, stackPos);
                        case "Vector4": return ToVector4(L, stackPos);
                        case "Quaternion": return ToQuaternion(L, stackPos);
                        case "Color": return ToColor(L, stackPos);
                        default: return LuaState.Get(L).NewTable(lua, stackPos);
                    }
                default: return null;
            }
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos) => (LuaFunction)CheckObject(L, stackPos, typeof(LuaFunction));
        public static LuaTable CheckLuaTable(IntPtr L, int stackPos) => (LuaTable)CheckObject(L, stackPos, typeof(LuaTable));
        public static string CheckString(IntPtr L, int stackPos) => (string)CheckObject(L, stackPos, typeof(string));
        public static Object CheckUnityObject(IntPtr L, int stackPos, Type type) => (Object)CheckObject(L, stackPos, type);

        // The value at stackPos as the type, or a LuaException naming the position and the types.
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            Lua lua = LuaState.LuaOf(L);
            if (Fits(lua, stackPos, type, out object value)) return value;
            throw ArgError(lua, stackPos, LuaMisc.GetTypeName(type));
        }

        internal static bool Fits(Lua lua, int pos, Type type, out object value)
        {
            value = null;
            LuaType t = lua.Type(pos);
            if (t == LuaType.Nil || t == LuaType.None) return !type.IsValueType;
            object v = ToVarObject(lua.Handle, pos);
            if (v is double d && type != typeof(object))
            {
                if (type.IsEnum) { value = Enum.ToObject(type, (long)d); return true; }
                if (type.IsPrimitive && type != typeof(bool)) { value = Convert.ChangeType(d, type); return true; }
                if (type == typeof(string)) { value = lua.ToString(pos, false); return true; }
                return false;
            }
            if (v is LuaBaseRef r && !type.IsInstanceOfType(v))
            {
                r.Dispose();
                return false;
            }
            if (!type.IsInstanceOfType(v)) return false;
            value = v;
            return true;
        }

        public static void Push(IntPtr L, Vector2 v2) => Push(L, (object)v2);
        public static void Push(IntPtr L, Color clr) => Push(L, (object)clr);
        public static void Push(IntPtr L, Delegate ev) => Push(L, (object)ev);
        public static void Push(IntPtr L, EventObject ev) => Push(L, (object)ev);
        public static void Push(IntPtr L, Enum e) => Push(L, (object)e);
        public static void Push(IntPtr L, Object obj) => Push(L, (object)obj);
        public static void PushValue<T>(IntPtr L, T v) where T : struct => Push(L, (object)v);
        public static void PushObject(IntPtr L, object o) => Push(L, o);

        static void PushValueTable(Lua lua, string name, params (string, float)[] fields)
        {
            lua.CreateTable(0, fields.Length);
            foreach ((string f, float v) in fields)
            {
                lua.PushNumber(v);
                lua.SetField(-2, f);
            }
            lua.GetGlobal(name);
            lua.SetMetaTable(-2);
        }

        /// <summary>Any C# value onto the Lua stack (a destroyed Unity object as nil).</summary>
        public static void Push(IntPtr L, object o)
        {
            Lua lua = LuaState.LuaOf(L);
            switch (o)
            {
                case null: lua.PushNil(); break;
                case Object u when u == null: lua.PushNil(); break;
                case string s: lua.PushString(s); break;
                case bool b: lua.PushBoolean(b); break;
                // Enums become plain Lua integers, whereas ToLua pushes them as userdata of the
                // enum type. Here Lua code can compare an enum value with a number directly, while
                // a method call made on the value, as ToLua scripts do with e:ToInt(), fails on a
                // number. Coming back, Fits turns the number into the enum with Enum.ToObject.
                case Enum e: lua.PushInteger(Convert.ToInt64(e)); break;
                case double _: case float _: lua.PushNumber(Convert.ToDouble(o)); break;
                // Integral values become Lua 5.4 integers, whereas ToLua pushes long and ulong as
                // its own int64 and uint64 objects. On the way back ToVarObject reads every number
                // as a double, so a long above 2^53 loses its low bits: 9007199254740993 comes
                // back as 9007199254740992.
                case int _: case uint _: case long _: case ulong _: case short _: case ushort _: case byte _: case sbyte _:
                    lua.PushInteger(Convert.ToInt64(o)); break;
                case LuaBaseRef r: r.PushSelf(lua); break;
                case Vector2 v: PushValueTable(lua, "Vector2", ("x", v.x), ("y", v.y)); break;
                case Vector3 v: PushValueTable(lua, "Vector3", ("x", v.x), ("y", v.y), ("z", v.z)); break;
                case Vector4 v: PushValueTable(lua, "Vector4", ("x", v.x), ("y", v.y), ("z", v.z), ("w", v.w)); break;
                case Quaternion q: PushValueTable(lua, "Quaternion", ("x", q.x), ("y", q.y), ("z", q.z), ("w", q.w)); break;
                case Color c: PushValueTable(lua, "Color", ("r", c.r), ("g", c.g), ("b", c.b), ("a", c.a)); break;
                default: LuaState.Get(L).PushObject(lua, o); break;
            }
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaState.LuaOf(L).GetTop();
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }
    }

    public static class TypeChecker
    {
        static bool Check(IntPtr L, int begin, params Type[] types)
        {
            Lua lua = LuaState.LuaOf(L);
            for (int i = 0; i < types.Length; i++)
            {
                // Overloads are told apart strictly: a number is no string here.
                if (types[i] == typeof(string) && lua.Type(begin + i) == LuaType.Number) return false;
                if (!ToLua.Fits(lua, begin + i, types[i], out object v)) return false;
                (v as LuaBaseRef)?.Dispose();
            }
            return true;
        }

        public static bool CheckTypes(IntPtr L, int begin, Type type0, Type type1) => Check(L, begin, type0, type1);
        public static bool CheckTypes(IntPtr L, int begin, Type type0, Type type1, Type type2) => Check(L, begin, type0, type1, type2);
        public static bool CheckTypes(IntPtr L, int begin, Type type0, Type type1, Type type2, Type type3) => Check(L, begin, type0, type1, type2, type3);
    }
}
