// The start: what the app's hosts do around it. The Android activity sends its scene message, the
// engine builds the scenes the app loads (the unwritten engine scenes), and the camera plays frames
// into the AR device. Run: dotnet run --project example -- <scene content folder> [frames file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LuaFramework;
using SeldeRa.InsightAR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: dotnet run --project example -- <scene content folder> [frames file]");
                Environment.Exit(2);
            }
            Engine.Echo = true;
            Start(args[0]);
            if (args.Length > 1) Play(File.ReadAllLines(args[1]));
        }

        /// <summary>
        /// The launch: the message receiver, the scenes' builders, then the activity's message for
        /// the content folder (its scene.json, with paths made absolute).
        /// </summary>
        public static void Start(string contentFolder)
        {
            string message = SceneMessage(contentFolder);
            var paths = JsonUtility.FromJson<ResourcePathsJSONiOS>(message);
            Engine.RegisterScene(LoadingSceneManager.loadingSceneName, BuildLoading);
            foreach (SceneInfo scene in paths.scenes)
            {
                string name = scene.sceneName;
                Engine.RegisterScene(name, () => BuildARScene(name));
            }
            Engine.RegisterScene("Launch", () => new GameObject("NativeMessageCtrl").AddComponent<NativeMessageCtrl>());
            Engine.LoadScene("Launch");
            Engine.Frame();
            NativeMessageCtrl.Instance.OpenScene(message);
        }

        public static string SceneMessage(string contentFolder)
        {
            string root = Path.GetFullPath(contentFolder);
            var paths = JsonUtility.FromJson<ResourcePathsJSONiOS>(File.ReadAllText(Path.Combine(root, "scene.json")));
            string Abs(string p) => string.IsNullOrEmpty(p) ? p : Path.Combine(root, p);
            foreach (SceneInfo s in paths.scenes)
            {
                s.uiPath = Abs(s.uiPath);
                s.renderPath = Abs(s.renderPath);
                s.algPath = Abs(s.algPath);
                s.globalConfigPath = Abs(s.globalConfigPath);
                foreach (ModelInfo m in s.models) m.path = Abs(m.path);
            }
            return JsonUtility.ToJson(paths);
        }

        /// <summary>
        /// Each line is one camera frame: the tracking state, then the camera's position (x y z) and
        /// rotation (x y z w) in the tracker's frame. Prints what happened in each frame.
        /// </summary>
        public static void Play(IEnumerable<string> frames)
        {
            int calls = AndroidJavaObject.Calls.Count, n = 0;
            foreach (string line in frames)
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#")) continue;
                var state = (InsightARState)Enum.Parse(typeof(InsightARState), "InsightARState_" + f[0]);
                float[] v = f.Skip(1).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                ARDevice.PushFrame((int)state, new Vector3(v[0], v[1], v[2]), new Quaternion(v[3], v[4], v[5], v[6]));
                Engine.Frame();
                Camera cam = Camera.main;
                Console.WriteLine($"frame {++n}: {f[0]}, " + (cam == null ? "no camera yet" : $"camera at {cam.transform.position} looking {cam.transform.forward}"));
                for (; calls < AndroidJavaObject.Calls.Count; calls++)
                {
                    var c = AndroidJavaObject.Calls[calls];
                    if (c.className == "java.util.HashMap") continue;
                    Console.WriteLine($"  activity: {c.method}({string.Join(", ", c.args.Select(a => a?.ToString() ?? "null"))})");
                }
            }
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        static GameObject Canvas()
        {
            var canvas = new GameObject("Canvas") { tag = AppStatic.strCanvasTag, layer = 5 };
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
            new GameObject("EventSystem").AddComponent<EventSystem>();
            return canvas;
        }

        /// <summary>The loading scene: the logo for portrait and for landscape.</summary>
        public static void BuildLoading()
        {
            GameObject canvas = Canvas();
            var loading = Child(canvas, "Loading").AddComponent<LoadingSceneCtrl>();
            loading.icon1 = Child(loading.gameObject, "IconPortrait", typeof(Image));
            loading.icon2 = Child(loading.gameObject, "IconLandscape", typeof(Image));
            loading.icon1.SetActive(false);
            loading.icon2.SetActive(false);
        }

        /// <summary>
        /// An AR scene: the camera with the video background, the scene's AR manager, the
        /// controller with its managers, and the canvas with the camera mask and the exit dialog.
        /// </summary>
        public static void BuildARScene(string sceneName)
        {
            var camera = new GameObject("Main Camera") { tag = AppStatic.strMainCameraTag };
            camera.AddComponent<Camera>();
            camera.AddComponent<InsightARCamera>()._videoMaterial0 = new Material(Shader.Find("VideoPlaneNoLight"));

            var manager = new GameObject("ARManager");
            if (sceneName == Scenes.Face.ToString()) manager.AddComponent<InsightARFaceManager>();
            else if (sceneName == Scenes.UnderWater.ToString() || sceneName == Scenes.Storm.ToString()) manager.AddComponent<InsightARKitManager>();
            else if (sceneName == Scenes.main.ToString()) manager.AddComponent<InsightARLQManager>();
            else if (sceneName == Scenes.Preview.ToString()) manager.AddComponent<InsightARPreviewManager>();
            else manager.AddComponent<InsightARManager>();

            GameObject canvas = Canvas();
            GameObject maskObject = Child(canvas, "CameraMask");
            maskObject.SetActive(false);
            var mask = maskObject.AddComponent<CameraMaskItem>();
            mask.imgCameramask = Child(maskObject, "CameraMaskImage", typeof(Image)).GetComponent<Image>();
            mask.imgPanel = Child(maskObject, "Panel", typeof(Image)).GetComponent<Image>();
            mask.imgBase = Child(maskObject, "Base", typeof(Image)).GetComponent<Image>();
            mask.transNormal = Child(maskObject, "Normal").transform;
            mask.imgNormal = Child(mask.transNormal.gameObject, "Image", typeof(Image)).GetComponent<Image>();
            mask.transSuccess = Child(maskObject, "Success").transform;
            mask.imgSuccess = Child(mask.transSuccess.gameObject, "Image", typeof(Image)).GetComponent<Image>();
            mask.tranFailure = Child(maskObject, "Failure").transform;
            mask.imgFailure = Child(mask.tranFailure.gameObject, "Image", typeof(Image)).GetComponent<Image>();
            mask.imgFaiureMask = Child(mask.tranFailure.gameObject, "Mask", typeof(Image)).GetComponent<Image>();
            mask.tranLost = Child(maskObject, "Lost").transform;
            mask.txtLost = Child(mask.tranLost.gameObject, "Text", typeof(Text)).GetComponent<Text>();
            mask.tranFileMissing = Child(maskObject, "FileMissing").transform;
            mask.txtFileMissing = Child(mask.tranFileMissing.gameObject, "Text", typeof(Text)).GetComponent<Text>();
            mask.tranCameraAllow = Child(maskObject, "CameraAllow").transform;
            mask.buttonItem = Child(maskObject, AppStatic.strExitItem, typeof(Button), typeof(ButtonItem)).GetComponent<ButtonItem>();
            // The hints overlay the view and let touches through; the exit button sits in a corner.
            foreach (Graphic g in maskObject.GetComponentsInChildren<Graphic>(true)) g.raycastTarget = false;
            mask.buttonItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(-500, -900);
            // The scan hint shows at first; the others, and the camera mask, wait for their state.
            foreach (Transform hidden in new[] { mask.imgCameramask.transform, mask.transSuccess, mask.tranFailure, mask.tranLost, mask.tranFileMissing, mask.tranCameraAllow })
                hidden.gameObject.SetActive(false);
            maskObject.SetActive(true);
            Child(canvas, "Confirm", typeof(ConfirmCom));
            Child(canvas, "InitLog", typeof(InitLogEvCom));

            new GameObject("CtrlMgr").AddComponent<CtrlMgr>();
        }
    }
}
