/*
 * Attaches a Lua "class" to a GameObject. In Start, a Lua file is loaded either by name from
 * Model/ or from content supplied through Init. Its New function is called with the object and,
 * depending on the file name, with settings read from the current AR preview scene. The table that
 * New returns becomes the instance, and every Unity lifecycle hook is forwarded to the function of
 * the same name on it, with the instance as first argument. OnEnable runs before Start, so the
 * first activation reaches no Lua function.
 */
using UnityEngine;
using System;
using LuaInterface;

namespace LuaFramework
{
    public class LuaRunner : MonoBehaviour
    {

        public string m_luaFileName = string.Empty;
        private string m_luaFileContent;

        /// <summary>
        /// m_luaFileTable is the table the loaded file returns, and New is looked up on it;
        /// m_luaModelTable is the instance that New returns.
        /// </summary>
        LuaManager luamanager;
        LuaTable m_luaFileTable;
        LuaTable m_luaModelTable;


        #region 系统函数
        void Awake()
        {

        }

        /// <summary>
        /// 当对象激活时处理
        /// </summary>
        void OnEnable()
        {
            CallFunctions("OnEnable");
        }

        /// <summary>
        /// 当对象被隐藏时处理
        /// </summary>
        void OnDisable()
        {
            CallFunctions("OnDisable");
        }

        /// <summary>
        /// 初始化启动
        /// </summary>
        void Start()
        {
            // Empty content means the file is loaded by name; content set through Init means it is
            // compiled from that text.
            if (string.IsNullOrEmpty(m_luaFileContent))
            {
                CallFunctionParameters();
            }
            else
            {
                CallFunctionWithContent();
            }            
            CallFunctions("Start");
        }

        /// <summary>
        /// 更新
        /// </summary>
        void Update()
        {
            CallFunctions("Update");
        }
        
        /// <summary>
        /// 更新
        /// </summary>
        void FixedUpdate()
        {
            CallFunctions("FixedUpdate");
        }

        /// <summary>
        /// 更新
        /// </summary>
        void LateUpdate()
        {
            CallFunctions("LateUpdate");
        }

        /// <summary>
        /// 当销毁时调用
        /// </summary>
        void OnDestroy()
        {
            CallFunctions("OnDestroy");
        }

        #endregion



        /// <summary>
        /// 调用LUA方法并且传参
        /// </summary>
        private void CallFunctions(string name, params object[] args)
        {
            // Stays null until New has run and returned a table, so every hook before Start, or
            // after a failed load, does nothing.
            if (m_luaModelTable == null) return;

            // The function is fetched and disposed again on each call, Update included.
            LuaFunction func = m_luaModelTable.GetLuaFunction(name);

            if (func != null)
            {
                func.BeginPCall();
                func.Push(m_luaModelTable);
                func.PushArgs(args);
                func.PCall();
                func.EndPCall();
                func.Dispose();
                func = null;
            }
        }

        /// <summary>
        /// 调用LUA方法并且传参
        /// </summary>
        private void CallFunctionNew(string name, params object[] args)
        {
            if (m_luaFileTable == null) return;

            LuaFunction func = m_luaFileTable.GetLuaFunction(name);

            if (func != null)
            {
                func.BeginPCall();
                func.Push(m_luaFileTable);
                func.PushArgs(args);
                func.PCall();

                // The return value of New is read between PCall and EndPCall, while it is still on
                // the call's stack.
                m_luaModelTable = func.CheckLuaTable();

                func.EndPCall();
                func.Dispose();
                func = null;
            }
        }


        private void CallFunctionParameters()
        {
            luamanager = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (string.IsNullOrEmpty(m_luaFileName))
            {
                // With no file name set, a Preview scene supplies the template name; in any other
                // scene the name stays empty.
                if ((ARSceneManager.Instance.CurrentScene).GetSceneName() == Scenes.Preview.ToString())
                {
                    ARPreviewScene currentScene = (ARPreviewScene)ARSceneManager.Instance.CurrentScene;
                    m_luaFileName = currentScene.GetPreviewTemplateName();                    
                }
            }
            if (!string.IsNullOrEmpty(m_luaFileName))
            {
                // Loads "Model/" plus the name and keeps the first return value. If that value
                // isn't a table, the `as` cast yields null, and CallFunctionNew then returns at
                // once.
                m_luaFileTable = luamanager.DoFile("Model/" + m_luaFileName)[0] as LuaTable;
            }
            
            // Both this branch and the Env branch cast the current scene to ARPreviewScene, so
            // they require one. A name such as "ModelFoo", which contains "Model" but matches none
            // of the five names below, never calls New, and all hooks stay silent.
            if (m_luaFileName.Contains("Model"))
            {
                ARPreviewScene currentScene = (ARPreviewScene)ARSceneManager.Instance.CurrentScene;
                float instanceDuration = currentScene.m_imuModel.GetInstanceDuration();
                float lookAtCameraDuration = currentScene.m_imuModel.GetInstanceLookAtCamera();
                float moveSpeed = currentScene.m_imuModel.GetModelMoveSpeed();
                float rotateSpeed = currentScene.m_imuModel.GetModelRotateSpeed();
                float acceleration = currentScene.m_imuModel.GetAcceleration();

                if (m_luaFileName == "ModelClickAnimation")
                {
                    CallFunctionNew("New", gameObject);
                }
                else if (m_luaFileName == "ModelScreenAnimation")
                {
                    CallFunctionNew("New", gameObject);
                }
                else if (m_luaFileName == "ModelScreenMove")
                {
                    // The arguments reach Lua's New in this order after self: object, moveSpeed,
                    // rotateSpeed, acceleration.
                    CallFunctionNew("New", gameObject, moveSpeed, rotateSpeed, acceleration);
                }
                else if (m_luaFileName == "ModelScreenInstance")
                {
                    CallFunctionNew("New", gameObject, instanceDuration, lookAtCameraDuration);
                }
                else if (m_luaFileName == "ModelScreenInstanceMove")
                {
                    CallFunctionNew("New", gameObject, instanceDuration, lookAtCameraDuration,
                            moveSpeed, rotateSpeed, acceleration);
                }
            }
            else if (m_luaFileName.Contains("Env"))
            {
                ARPreviewScene currentScene = (ARPreviewScene)ARSceneManager.Instance.CurrentScene;
                float groundDistance = currentScene.m_envModel.GetGroundDistance();
                float instanceDuration = currentScene.m_envModel.GetInstanceDuration();
                float lookAtCameraDuration = currentScene.m_envModel.GetInstanceLookAtCamera();
                float cameraDuration = currentScene.m_envModel.GetCameraDistance();

                if (m_luaFileName == "EnvScreenObject")
                {
                    CallFunctionNew("New", gameObject);
                }
                else if (m_luaFileName == "EnvClickObject")
                {
                    CallFunctionNew("New", gameObject);
                }
                else if (m_luaFileName == "EnvLookAtObject")
                {
                    CallFunctionNew("New", gameObject);
                }
                else if (m_luaFileName == "EnvScreenInstanceGround")
                {
                    // Arguments after the object: groundDistance, instanceDuration,
                    // lookAtCameraDuration; the Space variant adds cameraDuration after these.
                    CallFunctionNew("New", gameObject, groundDistance, instanceDuration, lookAtCameraDuration);
                }
                else if (m_luaFileName == "EnvScreenInstanceSpace")
                {
                    CallFunctionNew("New", gameObject, groundDistance, instanceDuration, lookAtCameraDuration,
                            cameraDuration);
                }               
            }
            else
            {
                // Any other name, including an empty one, gets New with only the object. With an
                // empty name, no file table was loaded, so this returns at once.
                CallFunctionNew("New", gameObject);
            }
        }

        private void CallFunctionWithContent()
        {
            luamanager = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            // The name is passed as given, without the "Model/" prefix. New always receives only
            // the object, never the scene settings.
            m_luaFileTable = luamanager.DoFile(m_luaFileName, m_luaFileContent)[0] as LuaTable;

            CallFunctionNew("New", gameObject);
        }

        /// <summary>
        /// Must run before Start for the content path to be taken.
        /// </summary>
        public void Init(string filename, string filecontent)
        {
            m_luaFileName = filename;
            m_luaFileContent = filecontent;
        }
    }
}
