/*
 * Binds Unity UI events on a GameObject to Lua functions and forwards the object's lifecycle to
 * Lua. AddClick, AddToggleClick and AddLongPress store each LuaFunction under the target object's
 * name and attach a listener that calls it with that object. RemoveClick, ClearClick and
 * ClearLongPress dispose the stored functions. OnDestroy runs the Lua hook first and then clears
 * both containers, so Lua can still use its handlers while it tears down.
 */
using com.jalvator.alpha;
using DG.Tweening;
using LuaFramework;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace LuaFramework
{
    /// <summary>
    /// 当前为统一的界面使用的脚本，用于绑定按钮事件
    /// </summary>
    public class LuaBehaviour : View
    {
        private string data = null;
        /// <summary>
        /// 按钮监听容器
        /// </summary>
        private Dictionary<string, LuaFunction> buttons = new Dictionary<string, LuaFunction>();
        /// <summary>
        /// 长按按钮监听容器
        /// </summary>
        private Dictionary<string, LuaFunction> longpressbuttons = new Dictionary<string, LuaFunction>();

        /// <summary>
        /// 按钮的监听事件
        /// </summary>
        public enum BtnEvent
        {
            click,
            press,
            release
        }

        /// <summary>
        /// 当物体唤醒的时候调用
        /// </summary>
        protected void Awake()
        {
            // The GameObject's own name and the hook name go to Util.CallMethod, and the object
            // itself is the extra argument; Start and the OnClick hooks below use the same name.
            Util.CallMethod(name, "Awake", gameObject);
        }

        /// <summary>
        /// 初始化脚本的时候调用
        /// </summary>
        protected void Start()
        {
            Util.CallMethod(name, "Start");
        }

        /// <summary>
        /// 点击时调用
        /// </summary>
        protected void OnClick()
        {
            //调用lua中的OnClick函数
            Util.CallMethod(name, "OnClick");
        }

        /// <summary>
        /// Differs from OnClick only in passing the clicked object on to Lua.
        /// </summary>
        protected void OnClickEvent(GameObject go)
        {
            //调用lua中的OnClick函数，并传递点击的物体
            Util.CallMethod(name, "OnClick", go);
        }
        /// <summary>
        /// 增加Button事件
        /// </summary>
        /// <param name="go">Button对象</param>
        /// <param name="luafunc">LuaFunction事件</param>
        public void AddClick(GameObject go, LuaFunction luafunc)
        {
            //检查物体不为空
            if (go == null || luafunc == null) return;
            //将按钮对象添加到容器中
            buttons.Add(go.name, luafunc);
            //给按钮添加点击监听
            go.GetComponent<Button>().onClick.AddListener(
                //当按钮点击时，将按钮的 GameObject 传递给lua函数
                () =>
                {
                    if (luafunc != null)
                    {
                        luafunc.Call(go);
                    }
                }
                );
        }

        /// <summary>
        /// 增加LongPress事件
        /// </summary>
        /// <param name="go">Button对象</param>
        /// <param name="luafunc">LuaFunction事件</param>
        public void AddLongPress(GameObject go, LuaFunction luafunc)
        {
            //检查物体不为空
            if (go == null || luafunc == null) return;
            //将按钮对象添加到长按容器中
            longpressbuttons.Add(go.name, luafunc);
            //给LongPressEventTrigger组件添加长按监听
            go.GetComponent<LongPressEventTrigger>().onLongPress.AddListener(
                //当按钮长按时，将按钮的 GameObject 传递给lua函数
                () =>
                {
                    if (luafunc != null)
                    {
                        luafunc.Call(go);
                    }
                }
                );
        }

        /// <summary>
        /// 增加LongPress事件
        /// </summary>
        /// <param name="go">Button对象</param>
        /// <param name="luafunc">LuaFunction事件</param>
        public void AddLongPress(GameObject go, LuaFunction luafunc, string use)
        {
            //检查物体不为空
            if (go == null || luafunc == null) return;
            //将按钮对象添加到长按容器中
            longpressbuttons.Add(go.name, luafunc);
            //给LongPressEventTrigger组件添加长按监听
            go.GetComponent<LongPressEventTrigger>().onLongPress.AddListener(
                //当按钮长按时，将按钮的 GameObject 传递给lua函数
                () =>
                {
                    if (luafunc != null)
                    {
                        luafunc.Call(go);
                        Callback.UnityButtonClickCallback(use);
                    }
                }
                );
        }

        /// <summary>
        /// Same as the two-argument AddClick, except that after the Lua function runs, the use
        /// string is reported through Callback.UnityButtonClickCallback. That report happens only
        /// inside the non-null branch, so it always follows the Lua call.
        /// </summary>
        public void AddClick(GameObject go, LuaFunction luafunc, string use)
        {
            //检查物体不为空
            if (go == null || luafunc == null) return;
            //将按钮对象添加到容器中
            buttons.Add(go.name, luafunc);
            //给按钮添加点击监听
            go.GetComponent<Button>().onClick.AddListener(
                //当按钮点击时，将按钮的 GameObject 传递给lua函数
                () =>
                {
                    if (luafunc != null)
                    {
                        luafunc.Call(go);
                        Callback.UnityButtonClickCallback(use);
                    }
                }
                );
        }

        /// <summary>
        /// Toggles share the click container, so a Button and a Toggle with the same object name
        /// collide, and the second Add throws. The listener drops the isOn value, so Lua gets only
        /// the object and must read the toggle's state itself.
        /// </summary>
        public void AddToggleClick(GameObject go, LuaFunction luafunc)
        {
            //检查物体不为空
            if (go == null || luafunc == null) return;
            //将按钮对象添加到容器中
            buttons.Add(go.name, luafunc);
            //给Toggle添加值变化监听
            go.GetComponent<Toggle>().onValueChanged.AddListener(
                //当Toggle值变化时，将 GameObject 传递给lua函数
                (isOn) =>
                {
                    if (luafunc != null)
                    {
                        luafunc.Call(go);
                    }
                }
                );
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        /// <param name="go">Button对象</param>
        public void RemoveClick(GameObject go)
        {
            // Only the click container is searched, so functions added through AddLongPress are
            // not removed here.
            if (go == null) return;
            LuaFunction luafunc = null;
            //移除Button事件
            if (buttons.TryGetValue(go.name, out luafunc))
            {
                // The listener holds the function itself, so it is removed before the function
                // is disposed; toggles share this container.
                if (go.GetComponent<Button>() != null)
                    go.GetComponent<Button>().onClick.RemoveAllListeners();
                else
                    go.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
                //清理
                luafunc.Dispose();
                // This clears only the local variable; the dictionary entry is dropped by name on
                // the next line.
                luafunc = null;
                buttons.Remove(go.name);
            }
        }

        /// <summary>
        /// 清理单击
        /// </summary>
        public void ClearClick()
        {
            // The functions are disposed during enumeration, and the dictionary is emptied once
            // afterwards, because changing a Dictionary while enumerating it throws.
            var buttor = buttons.GetEnumerator();
            while (buttor.MoveNext())
            {
                var func = buttor.Current.Value;
                if (func != null)
                {
                    func.Dispose();
                }
            }
            buttons.Clear();
        }

        /// <summary>
        /// 清理长按
        /// </summary>
        public void ClearLongPress()
        {
            // Same pattern as ClearClick, applied to the long-press container.
            var buttor = longpressbuttons.GetEnumerator();
            while (buttor.MoveNext())
            {
                var func = buttor.Current.Value;
                if (func != null)
                {
                    func.Dispose();
                }
            }
            longpressbuttons.Clear();
        }

        /// <summary>
        /// 当物体被销毁时调用
        /// </summary>
        protected void OnDestroy()
        {
            // Lua's OnDestroy runs before both containers are cleared, so the registered functions
            // are still undisposed while it runs.
            Util.CallMethod(name, "OnDestroy");
            ClearClick();
            ClearLongPress();
            Util.ClearMemory();
        }
    }
}
