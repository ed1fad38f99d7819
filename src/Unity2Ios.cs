/*
 * Pushes model details from the scene to the Lua UI, calling Lua panel functions by name through
 * Util.CallMethod. ShowModelInfo opens the info panel and sets the change-material button from the
 * model's texture data, while MoveModelInfo only refreshes the panel and button position.
 */
using System;
using UnityEngine;
using LuaInterface;
using LuaFramework;

public static class Unity2Ios {

    private static GameObject uiObj = null;

    //It updata the Model infomation from unity to UI .
    public static void ShowModelInfo(string modelName, Vector2 UIScreenPos = default(Vector2), Vector3 buttonScreenPos = default(Vector3))
    {
        // Only the trailing "_ar" is removed, so "x_arm_ar" becomes "x_arm".
        if (modelName.EndsWith("_ar"))
        {
            modelName = modelName.Substring(0, modelName.Length - "_ar".Length);
        }
        Util.CallMethod("SceneCtrl", "ShowModelInfoAndDeleteButtons");

        //检查是否有替换贴图获取贴图资源
        ModelData md = UIData.Instance.GetModelData("Icon_" + modelName);
        // The model data is looked up under "Icon_" plus the trimmed name; the button is shown
        // when that data lists at least one texture.
        if (md.texDatas.Count > 0)
            Util.CallMethod("SceneCtrl", "ShowChangeMatButton");
        else
            Util.CallMethod("SceneCtrl", "HideChangeMatButton");

        Util.CallMethod("ModelInfoPanel", "UpdateView", modelName, UIScreenPos);
        Util.CallMethod("ChangeMatCtrl", "UpdateView", modelName);
        Util.CallMethod("ChangeMatCtrl", "UpdatePosition", UIScreenPos);
    }

    public static void MoveModelInfo(string modelName, int modelID, Vector2 UIScreenPos = default(Vector2), Vector3 buttonScreenPos = default(Vector3))
    {
        if (modelName.EndsWith("_ar"))
        {
            modelName = modelName.Substring(0, modelName.Length - "_ar".Length);
        }
        // Unlike ShowModelInfo, this does not redo the texture check or button visibility.
        Util.CallMethod("ModelInfoPanel", "UpdateView", modelName, UIScreenPos);
        Util.CallMethod("ChangeMatCtrl", "UpdatePosition", UIScreenPos);

    }

    public static void SlamTrackerState(int state)
    {
    }
}
