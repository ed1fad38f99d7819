using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// A message sent to a command: its name and body.
    /// </summary>
    public interface IMessage
    {
        string Name { get; }
        object Body { get; set; }
    }

    /// <summary>
    /// Handles one message by name; the facade makes a new one for each message sent.
    /// </summary>
    public class ControllerCommand
    {
        public virtual void Execute(IMessage message)
        {
        }
    }

    /// <summary>
    /// The framework's front: commands by message name, and managers by name. Managers that are
    /// components live on the one "GameManager" object, or on their own; all survive scene loads.
    /// </summary>
    public class Facade
    {
        class Message : IMessage
        {
            public Message(string name, object body)
            {
                Name = name;
                Body = body;
            }
            public string Name { get; private set; }
            public object Body { get; set; }
        }

        private readonly Dictionary<string, Type> m_commands = new Dictionary<string, Type>();
        private readonly Dictionary<string, object> m_managers = new Dictionary<string, object>();
        private GameObject m_gameManager;

        protected Facade()
        {
            InitFramework();
        }

        protected virtual void InitFramework()
        {
        }

        GameObject AppGameManager
        {
            get
            {
                if (m_gameManager == null)
                {
                    m_gameManager = GameObject.Find("GameManager") ?? new GameObject("GameManager");
                    UnityEngine.Object.DontDestroyOnLoad(m_gameManager);
                }
                return m_gameManager;
            }
        }

        public virtual void RegisterCommand(string commandName, Type commandType)
        {
            m_commands[commandName] = commandType;
        }

        public void RemoveMultiCommand(params string[] commandName)
        {
            foreach (string name in commandName)
            {
                m_commands.Remove(name);
            }
        }

        public void SendMessageCommand(string message, object body = null)
        {
            Type commandType;
            if (m_commands.TryGetValue(message, out commandType))
            {
                ((ControllerCommand)Activator.CreateInstance(commandType)).Execute(new Message(message, body));
            }
        }

        public void AddManager(string typeName, object obj)
        {
            m_managers[typeName] = obj;
            Component component = obj as Component;
            if (component != null)
            {
                UnityEngine.Object.DontDestroyOnLoad(component.gameObject);
            }
        }

        public T AddManager<T>(string typeName) where T : Component
        {
            T manager = GetManager<T>(typeName);
            if (manager == null)
            {
                manager = AppGameManager.AddComponent<T>();
                m_managers[typeName] = manager;
            }
            return manager;
        }

        /// <summary>
        /// The manager added under the name, or null (also once a component manager is destroyed).
        /// </summary>
        public T GetManager<T>(string typeName) where T : class
        {
            object manager;
            if (!m_managers.TryGetValue(typeName, out manager))
            {
                return null;
            }
            UnityEngine.Object unityObject = manager as UnityEngine.Object;
            if (unityObject is object && unityObject == null)
            {
                return null;
            }
            return manager as T;
        }

        public void RemoveManager(string typeName)
        {
            object manager;
            if (!m_managers.TryGetValue(typeName, out manager))
            {
                return;
            }
            m_managers.Remove(typeName);
            Component component = manager as Component;
            if (component != null)
            {
                UnityEngine.Object.Destroy(component);
            }
        }

        /// <summary>
        /// Shuts the framework down (the ShutDown command, when registered) and forgets everything.
        /// </summary>
        public virtual void Dispose()
        {
            SendMessageCommand("ShutDown");
            m_commands.Clear();
            m_managers.Clear();
        }
    }

    /// <summary>
    /// Starts the framework: adds the managers and enters the content's Lua.
    /// </summary>
    public class StartUpCommand : ControllerCommand
    {
        public override void Execute(IMessage message)
        {
            AppFacade facade = AppFacade.Instance;
            facade.RegisterCommand("ShutDown", typeof(ShutDownCommand));
            facade.AddManager(ManagerName.Resource, AssetManager.Instance);
            facade.AddManager(ManagerName.Sound, AudioManager.Instance);
            facade.AddManager<LuaManager>(ManagerName.Lua);
            facade.AddManager<PanelManager>(ManagerName.Panel);
            facade.AddManager<GameManager>(ManagerName.Game).Init();
        }
    }

    /// <summary>
    /// A manager reaches the others through the facade.
    /// </summary>
    public class Manager : MonoBehaviour
    {
        public PanelManager PanelMangager
        {
            get { return AppFacade.Instance.GetManager<PanelManager>(ManagerName.Panel); }
        }

        public GameManager GameMangager
        {
            get { return AppFacade.Instance.GetManager<GameManager>(ManagerName.Game); }
        }

        public AssetManager ResManager
        {
            get { return AppFacade.Instance.GetManager<AssetManager>(ManagerName.Resource); }
        }
    }

    /// <summary>
    /// Base of the components that show the Lua UI.
    /// </summary>
    public class View : MonoBehaviour
    {
    }
}
