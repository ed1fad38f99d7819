/*
 * Holds shared string values used across the program: resource folder prefixes, JSON keys for
 * command messages, and tag and object names. The three const members are compile-time constants.
 * Every other member is a mutable static field, so any code can reassign it at runtime and every
 * later reader then sees the new value.
 */
using UnityEngine;

public static class AppStatic
{
    public const string STR_MAIN_CAMERA = "MainCamera";
    public const string STR_MODEL = "Model";
    public const string STR_PANEL_MASK = "PanelCameraMask";

    /// <summary>
    /// Each folder prefix ends with a slash, so appending a name gives a path such as
    /// "Models/name".
    /// </summary>
    public static string strModel = "Models/";
    public static string strAnim = "Animations/";
    public static string strEffect = "Effects/";
    public static string strController = "Controller/";

    public static string strJsonCommandType = "type";
    public static string strJsonFov = "fov";
    public static string strJsonRect = "rect";
    public static string strJsonModels = "models";
    public static string strJsonModelName = "name";
    public static string strJsonModelPath = "path";
    public static string strJsonModelID = "modelID";
    /// <summary>
    /// Holds the same text, "startPose", as strJsonCameraPose below; the two are separate fields,
    /// so changing one leaves the other as it was.
    /// </summary>
    public static string strJsonModelInitPose = "startPose";
    public static string strJsonCameraTimeStamp = "timeStamp";
    public static string strJsonCameraPose = "startPose";
    public static string strJsonCommandOption = "option";
    public static string strJsonCommandPlayStep = "playStepN";
    public static string strJsonCommandStep = "step";

    public static string strTestObj = "clean_hood";

    public static string strCullCameraTag = "CullCamera";
    /// <summary>
    /// Same text as the STR_MAIN_CAMERA constant, but kept in a separate, reassignable field.
    /// </summary>
    public static string strMainCameraTag = "MainCamera";
    public static string strShadowCameraTag = "ShadowCamera";
    public static string strButtonItem = "ButtonItem";
    public static string strExitItem = "ExitItem";
    public static string strCanvasTag = "Canvas";
    public static string strBtnGroupTag = "BtnGroup";

    public static string strReflectionProbe = "ReflectionProbe";
    public static string strCubelight = "cubelight";
    public static string strMainCube = "__MainCube";
    public static string strCubeMap = "EnvCubemap";
    public static string strModelCubeMap = "ModelCubemap";
}
