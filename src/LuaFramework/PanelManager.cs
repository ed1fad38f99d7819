using System;

namespace LuaFramework
{
    /// <summary>
    /// Reaches the Lua UI: each member calls the function of its own name on the Lua module its
    /// first argument names, with the remaining arguments.
    /// </summary>
    public class PanelManager : Manager
    {
        public static PanelManager Instance
        {
            get { return AppFacade.Instance.GetManager<PanelManager>(ManagerName.Panel); }
        }

        public void CreateUI(string name)
        {
            Util.CallMethod(name, "CreateUI");
        }

        public void CloseUI(string name)
        {
            Util.CallMethod(name, "CloseUI");
        }

        public void ClosePanel(string name)
        {
            Util.CallMethod(name, "ClosePanel");
        }

        public void PlayAnim(string animName)
        {
            Util.CallMethod(animName, "PlayAnim");
        }

        /// <summary>
        /// The Lua side calls ev when the animation has played.
        /// </summary>
        public void PlayAnim(string animName, Action ev)
        {
            Util.CallMethod(animName, "PlayAnim", ev);
        }

        public void FirstShowModel(string uiName, string animName)
        {
            Util.CallMethod(uiName, "FirstShowModel", animName);
        }

        public void UpdateTrackState(string uiName, int state, int reason)
        {
            Util.CallMethod(uiName, "UpdateTrackState", state, reason);
        }

        public void UpdateTrackPos(string uiName, float[] m0, float[] m1, float[] m2, int sceneType)
        {
            Util.CallMethod(uiName, "UpdateTrackPos", m0, m1, m2, sceneType);
        }
    }
}
