/*
 * Drives the marker AR scene end to end through the scene test harness. Each fact opens a scene
 * and feeds the fake AR device a run of tracking states and poses with Frame. It then checks the
 * camera pose, the placed models, the Lua call log and the calls sent to the host activity. The
 * shared scene entry is edited before Open to choose a scene name, Lua mode or UI controller, and
 * facts that open more than once call Engine.Reset and dispose the facade first. A second class
 * checks that each Callback helper reaches the Android activity under the expected Java method
 * name and argument order.
 */
using System.Linq;
using LuaFramework;
using SeldeRa.InsightAR;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using S = SeldeRa.InsightAR.InsightARState;

namespace Game.Tests
{
    /// <summary>
    /// Logs its object's name when enabled, so the loading scene fact can tell from the engine log
    /// that the portrait loading icon was shown.
    /// </summary>
    public class ShownProbe : MonoBehaviour
    {
        void OnEnable() => Debug.Log("shown " + name);
    }

    public class MarkerTests : SceneTest
    {
        /// <summary>
        /// Looked up by name on each access, so it yields null before the robot model is placed and
        /// after it is destroyed.
        /// </summary>
        static GameObject Robot => GameObject.Find("Robot");

        [Fact]
        public void TheMessageOpensTheSceneThroughTheLoadingScene()
        {
            // A model whose bundle does not exist is put first; the later single ObjectCom and
            // empty error list show that it is skipped without an error.
            scene.models.Insert(0, Model("missing.unity3d", Vector3.zero));
            // The host starts from the directory written by WriteMessage. The checks below show
            // the current scene is already the marker ARScene before any frame runs, while the
            // loading scene's builder only takes effect during Engine.Run.
            Example.Host.Start(WriteMessage());
            Engine.RegisterScene(LoadingSceneManager.loadingSceneName, () =>
            {
                Example.Host.BuildLoading();
                // The probe goes on the icon inside the loading canvas, so its enable log proves
                // the portrait icon became visible.
                GameObject.Find("Canvas").transform.Find("Loading/IconPortrait").gameObject.AddComponent<ShownProbe>();
            });
            Assert.IsType<ARScene>(ARSceneManager.Instance.CurrentScene);
            Assert.Equal("Marker", LoadingSceneManager.lastSceneName);
            Engine.Run(4);
            Assert.Contains("Log: shown IconPortrait", Engine.Logs);
            Assert.NotNull(Object.FindObjectOfType(typeof(InsightARManager)));
            // So far only the main script and the scene UI have run; the model and its UI wait for
            // tracking.
            Assert.Equal(new[] { "Main.Init", "SceneCtrl.CreateUI" }, Lua);

            // Two detecting frames followed by three tracking frames are enough to place the robot
            // model.
            Frame(S.InsightARState_Detecting, frames: 2);
            Frame(S.InsightARState_Tracking, frames: 3);
            Assert.NotNull(Robot);
            Assert.Single(Object.FindObjectsOfType(typeof(ObjectCom)));
            // Even after twenty more frames, UnityFinishLoad must have been reported exactly once.
            Engine.Run(20);
            Assert.Single(Activity("UnityFinishLoad"));
            Assert.Empty(Engine.Errors);

            // The same scene entry, renamed to Preview and sent through OpenScene, switches the
            // current scene to an ARPreviewScene.
            scene.sceneName = "Preview";
            Engine.RegisterScene("Preview", () => Example.Host.BuildARScene("Preview"));
            NativeMessageCtrl.Instance.OpenScene(JsonUtility.ToJson(new ResourcePathsJSONiOS { scenes = { scene } }));
            Assert.IsType<ARPreviewScene>(ARSceneManager.Instance.CurrentScene);
            Engine.Run(4);
            ((CtrlMgr)Object.FindObjectOfType(typeof(CtrlMgr))).uiManager.PlayAudio("click");
            Assert.Same(AssetManager.Instance, AppFacade.Instance.GetManager<AssetManager>(ManagerName.Resource));
        }

        /// <summary>
        /// Serialises a message with the shared scene, index 0 and orientation 1 into scene.json
        /// under the content directory, and returns that directory for Host.Start.
        /// </summary>
        string WriteMessage()
        {
            var message = new ResourcePathsJSONiOS { index = 0, orientation = 1, scenes = { scene } };
            System.IO.File.WriteAllText(System.IO.Path.Combine(content, "scene.json"), JsonUtility.ToJson(message));
            return content;
        }

        [Fact]
        public void ConfirmLeavesOrReplaysTheScene()
        {
            Open();
            Frame(S.InsightARState_Detecting);
            Frame(S.InsightARState_Tracking, frames: 3);
            // The reference is kept so a later check can see that Replay destroyed this instance;
            // Unity's overloaded == reports a destroyed object as null.
            GameObject robot = Robot;
            var confirm = (ConfirmCom)Object.FindObjectOfType(typeof(ConfirmCom));

            // Replay removes the robot after one frame and runs Main.Init a second time while the
            // device keeps running. The robot returns after fresh detecting and tracking frames.
            confirm.Replay();
            Engine.Frame();
            Assert.True(robot == null);
            Assert.Equal(2, Lua.Count(l => l == "Main.Init"));
            Frame(S.InsightARState_Detecting);
            Frame(S.InsightARState_Tracking, frames: 3);
            Assert.NotNull(Robot);
            Assert.True(ARDevice.Running);

            // Exit stops the AR device, sends one button press whose JSON has use set to exit, and
            // logs a back_cartoon track event.
            confirm.Exit();
            Assert.False(ARDevice.Running);
            string exitJson = (string)Activity("unityCallButtonPressEvent").Single()[0];
            Assert.Contains("\"use\":\"exit\"", exitJson);
            Assert.Contains(Activity("trackEvent"), a => (string)a[0] == "back_cartoon" && (string)a[1] == "AR浏览");
        }

        [Fact]
        public void MarkerTrackingMovesTheCameraAndPlacesTheModels()
        {
            // With camera access set to 1 the scene opens, but the device never runs and no model
            // is placed, even under tracking frames.
            ARDevice.SetCameraAccess(1);
            Open();
            Frame(S.InsightARState_Tracking, frames: 3);
            Assert.False(ARDevice.Running);
            Assert.Null(Robot);

            // The engine and facade are torn down so that the second Open builds the scene afresh.
            Engine.Reset();
            AppFacade.Instance.Dispose();
            Open();
            Camera cam = Camera.main;
            // A detecting pose of (0, 1, -1) puts the camera at (0, 1, 1), with the z sign
            // flipped, and sets the field of view to 45.
            Frame(S.InsightARState_Detecting, new Vector3(0, 1, -1));
            Assert.Equal(45f, cam.fieldOfView);
            Assert.Equal(new Vector3(0, 1, 1), cam.transform.position);
            // The field of view is changed by hand before tracking, which shows that later frames
            // leave it at 30 instead of setting it back to 45.
            cam.fieldOfView = 30;
            Frame(S.InsightARState_Tracking, new Vector3(0, 1, -2), frames: 3);
            Assert.Equal(30f, cam.fieldOfView);
            Assert.Equal(new Vector3(0, 1, 2), cam.transform.position);
            Assert.Single(Activity("trackEvent"), a => (string)a[0] == "track_sucess");
            // After tracking, the robot sits at (0, 0, 2) at half scale and RobotCtrl.CreateUI is
            // the latest Lua call.
            Assert.Equal(new Vector3(0, 0, 2), Robot.transform.position);
            Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Robot.transform.localScale);
            Assert.Equal("RobotCtrl.CreateUI", Lua.Last());

            // Two separate losses, split by one tracking frame, still produce a single track_lost
            // event.
            Frame(S.InsightARState_Track_Lost, new Vector3(0, 1, -2), frames: 2);
            Frame(S.InsightARState_Tracking, new Vector3(0, 1, -2));
            Frame(S.InsightARState_Track_Lost, new Vector3(0, 1, -2));
            Assert.Single(Activity("trackEvent"), a => (string)a[0] == "track_lost");

            // After ResetAR, tracking frames no longer move the camera, which stays at (0, 1, 2);
            // two detecting frames at (5, 5, 5) then move it to (5, 5, -5).
            InsightARManager.Instance.ResetAR();
            Frame(S.InsightARState_Tracking, new Vector3(5, 5, 5), frames: 2);
            Assert.Equal(new Vector3(0, 1, 2), cam.transform.position);
            Frame(S.InsightARState_Detecting, new Vector3(5, 5, 5));
            Frame(S.InsightARState_Detecting, new Vector3(5, 5, 5));
            Assert.Equal(new Vector3(5, 5, -5), cam.transform.position);
        }

        [Fact]
        public void SceneTypes11And12PlaceTheModelAtTheCentreHit()
        {
            Open();
            // A centre hit at (1, 0, 3) is set before the frames, so scene type 11 places the
            // robot exactly there.
            ARDevice.SetHit(new Vector3(1, 0, 3), true);
            Frame(S.InsightARState_Detecting, sceneType: 11);
            Frame(S.InsightARState_Tracking, sceneType: 11, frames: 3);
            Assert.Equal(new Vector3(1, 0, 3), Robot.transform.position);

            // LoadResources is called twice more and there is still one ObjectCom, so repeated
            // loads do not add duplicate models.
            ARSceneManager.Instance.CurrentScene.LoadResources(Vector3.zero, 0, null);
            ARSceneManager.Instance.CurrentScene.LoadResources(Vector3.zero, 0, null);
            Engine.Run(3);
            Assert.Single(Object.FindObjectsOfType(typeof(ObjectCom)));
        }

        [Fact]
        public void LuaModeOneSendsStateAndPoseToTheSceneUI()
        {
            // Lua mode 1 makes the scene forward tracking state and pose to SceneCtrl: the pose
            // (1, 2, -3) with scene type 7 is reported as 1.0 2.0 3.0 7, again with z negated.
            scene.luaMode = 1;
            Open();
            Frame(S.InsightARState_Tracking, new Vector3(1, 2, -3), sceneType: 7);
            Assert.Contains("SceneCtrl.UpdateTrackState 1 0", Lua);
            Assert.Contains("SceneCtrl.UpdateTrackPos 1.0 2.0 3.0 7", Lua);
            // A frame carrying exposure data comes before the screenshot callback. The callback
            // then sends one algorithmRequest whose second argument holds that frame's aperture,
            // exposure time and ISO.
            ARDevice.PushFrame((int)S.InsightARState_Tracking, Vector3.zero, Quaternion.identity, aperture: 1.8f, exposure: 0.01f, iso: 200);
            Engine.Frame();
            Callback.UnityScreenShotCallback("/shot.jpg", null);
            Assert.Equal("{n=1.8, t=0.01, iso=200}", Activity("algorithmRequest").Single()[1].ToString());
        }

        [Fact]
        public void TheCameraMaskCountsDownALossThenResets()
        {
            Open();
            // The mask item is found once, and its flags are read as the frames advance.
            var mask = (CameraMaskItem)Object.FindObjectOfType(typeof(CameraMaskItem));
            Frame(S.InsightARState_Detecting);
            Frame(S.InsightARState_Tracking, frames: 2);
            // Two tracking frames show the success overlay; after 56 tracking frames it has faded
            // to alpha 0 while the camera mask sits at alpha 0.8.
            Assert.True(mask.bSuccess);
            Assert.True(mask.bCameraMask);
            Frame(S.InsightARState_Tracking, frames: 54);
            Assert.False(mask.bSuccess);
            Assert.Equal(0f, mask.imgSuccess.color.a, 3);
            Assert.Equal(0.8f, mask.imgCameramask.color.a, 3);
            // The robot's scale is saved so that the fact can check it comes back when tracking
            // resumes.
            Vector3 scale = Robot.transform.localScale;

            // Five lost frames start the countdown text at 3. By fifteen lost frames the robot is
            // scaled to zero and its UI closed, and by 65 the text reads 2.
            Frame(S.InsightARState_Track_Lost, frames: 5);
            Assert.True(mask.bLost);
            Assert.Equal("将在3秒后重新开始扫描", mask.strLost);
            Frame(S.InsightARState_Track_Lost, frames: 10);
            Assert.Equal(Vector3.zero, Robot.transform.localScale);
            Assert.Contains("RobotCtrl.CloseUI", Lua);
            Frame(S.InsightARState_Track_Lost, frames: 50);
            Assert.Equal("将在2秒后重新开始扫描", mask.strLost);
            // Two tracking frames in the middle of the countdown restore the saved scale.
            Frame(S.InsightARState_Tracking, frames: 2);
            Assert.Equal(scale, Robot.transform.localScale);
            // Further loss brings the countdown to 1. After 25 more frames and one extra frame the
            // robot is removed and Main.Init runs again, so the scene restarted.
            Frame(S.InsightARState_Track_Lost, frames: 130);
            Assert.Equal("将在1秒后重新开始扫描", mask.strLost);
            Frame(S.InsightARState_Track_Lost, frames: 25);
            Engine.Frame();
            Assert.Null(Robot);
            Assert.Equal(2, Lua.Count(l => l == "Main.Init"));
        }

        [Fact]
        public void TheCameraMaskHintsFailuresAndRestarts()
        {
            Open();
            var mask = (CameraMaskItem)Object.FindObjectOfType(typeof(CameraMaskItem));
            // 590 detecting frames show no failure hint, 605 do, and by 720 the mask is back in
            // its normal state.
            Frame(S.InsightARState_Detecting, frames: 590);
            Assert.False(mask.bFailure);
            Frame(S.InsightARState_Detecting, frames: 15);
            Assert.True(mask.bFailure);
            Frame(S.InsightARState_Detecting, frames: 115);
            Assert.True(mask.bNormal);

            // Init_Fail restarts the scene only after more than 140 frames; Main.Init runs a
            // second time by frame 155.
            Frame(S.InsightARState_Init_Fail, frames: 140);
            Assert.True(mask.bNormal);
            Assert.Equal(1, Lua.Count(l => l == "Main.Init"));
            Frame(S.InsightARState_Init_Fail, frames: 15);
            Assert.Equal(2, Lua.Count(l => l == "Main.Init"));
            // Track_Fail coming right after detecting restarts the scene on its first frame,
            // giving a third Main.Init.
            Frame(S.InsightARState_Detecting, frames: 2);
            Frame(S.InsightARState_Track_Fail);
            Assert.Equal(3, Lua.Count(l => l == "Main.Init"));
        }

        [Fact]
        public void ModelUIBranchesRunAsWritten()
        {
            // Each pass resets the engine and disposes the facade, so the next Open builds the
            // scene with a different model UI controller.
            foreach (string ui in new[] { "CarCtrl", "ChuangyiCtrl", "PineappleCtrl" })
            {
                Engine.Reset();
                AppFacade.Instance.Dispose();
                scene.modelUIName = ui;
                Open();
                Frame(S.InsightARState_Detecting);
                Frame(S.InsightARState_Tracking, frames: 3);
                // The first two Lua calls are Main.Init and SceneCtrl.CreateUI, so Skip(2) looks
                // only at what tracking triggered; the order of the animation and CreateUI differs
                // per controller.
                if (ui == "CarCtrl")
                {
                    Assert.Equal(new[] { "car_anim_1.PlayAnim", "CarCtrl.CreateUI" }, Lua.Skip(2));
                    // The car UI closes itself after 30 more tracking frames.
                    Frame(S.InsightARState_Tracking, frames: 30);
                    Assert.Equal("CarCtrl.CloseUI", Lua.Last());
                }
                else if (ui == "ChuangyiCtrl")
                    Assert.Equal(new[] { "ChuangyiCtrl.CreateUI", "huanxing_anim.PlayAnim" }, Lua.Skip(2));
                else
                    Assert.Equal(new[] { "PineappleCtrl.CreateUI", "PineappleCtrl.FirstShowModel " }, Lua.Skip(2));
            }

            Engine.Reset();
            AppFacade.Instance.Dispose();
            scene.modelUIName = "RobotCtrl";
            // With RecognitionImuCtrl as the scene UI, tracking alone does not place the robot. It
            // appears only after StartTracking is set to 1 and more tracking frames run.
            scene.sceneUIName = "RecognitionImuCtrl";
            Open();
            Frame(S.InsightARState_Detecting);
            Frame(S.InsightARState_Tracking, frames: 3);
            Assert.Null(Robot);
            InsightARManager.Instance.StartTracking = 1;
            Frame(S.InsightARState_Tracking, frames: 3);
            Assert.NotNull(Robot);
        }

        [Fact]
        public void TheVideoBackgroundIsCroppedAndTurnedForTheOrientation()
        {
            Open();
            var arCamera = Camera.main.GetComponent<InsightARCamera>();
            Material video = arCamera._videoMaterial0;
            // No video texture is bound before the first detecting frame.
            Engine.Frame();
            Assert.Null(video.GetTexture("_MainTex"));
            Frame(S.InsightARState_Detecting, frames: 3);
            // Three detecting frames add one command buffer before forward opaque rendering, bind
            // the camera texture and trigger render events on the device.
            Assert.Single(Camera.main.GetCommandBuffers(UnityEngine.Rendering.CameraEvent.BeforeForwardOpaque));
            Assert.NotNull(video.GetTexture("_MainTex"));
            Assert.True(ARDevice.RenderEvents > 0);
            // In the default portrait setup the horizontal texture scale is 0.75, the vertical
            // scale is 1, and the rotation matrix holds -1 at [1, 0].
            Assert.Equal(0.75f, video.GetFloat("_texCoordScaleX"), 3);
            Assert.Equal(1f, video.GetFloat("_texCoordScaleY"));
            Assert.Equal(-1f, video.GetMatrix("_TextureRotation")[1, 0], 3);
            // When rendering into an 8 by 8 target with a red background, the camera's own render
            // texture must read back red at (0, 0).
            Camera.main.targetTexture = new RenderTexture(8, 8, 0);
            Camera.main.backgroundColor = new Color(1, 0, 0, 1);
            Engine.Frame();
            var copy = new Texture2D(8, 8);
            // ReadPixels reads from the active render texture, so it is set to the camera's
            // texture and then cleared.
            RenderTexture.active = arCamera.CameraRenderTexture;
            copy.ReadPixels(new Rect(0, 0, 8, 8), 0, 0, false);
            RenderTexture.active = null;
            Assert.Equal(new Color(1, 0, 0, 1), copy.GetPixel(0, 0));

            Engine.Reset();
            AppFacade.Instance.Dispose();
            // A 1920 by 1080 screen with orientation 4 moves the 0.75 crop to the vertical axis
            // and leaves 0 at [1, 0] of the rotation.
            Engine.SetScreen(1920, 1080);
            Open(orientation: 4);
            Frame(S.InsightARState_Detecting, frames: 3);
            video = Camera.main.GetComponent<InsightARCamera>()._videoMaterial0;
            Assert.Equal(1f, video.GetFloat("_texCoordScaleX"));
            Assert.Equal(0.75f, video.GetFloat("_texCoordScaleY"), 3);
            Assert.Equal(0f, video.GetMatrix("_TextureRotation")[1, 0], 3);
        }

        [Fact]
        public void APanelsLuaHandlesItsButtons()
        {
            Open();
            LuaManager lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            // A fake bundle is written under ui with a Dialog holding two buttons, a long-press
            // trigger and a toggle, for LoadAsset to read by bundle and asset name.
            System.IO.File.WriteAllText(System.IO.Path.Combine(content, "ui", "dialog.unity3d"), "{\"assets\":[{\"name\":\"Dialog\",\"children\":[" +
                "{\"name\":\"Ok\",\"components\":[{\"type\":\"Button\"}]},{\"name\":\"Share\",\"components\":[{\"type\":\"Button\"}]}," +
                "{\"name\":\"Hold\",\"components\":[{\"type\":\"LongPressEventTrigger\"}]},{\"name\":\"Sound\",\"components\":[{\"type\":\"Toggle\"}]}]}]}");
            // The Lua table Dialog receives Awake and Start for the object named Dialog. Awake
            // wires each control to Dialog.Clicked and stores in twice whether registering Ok a
            // second time succeeded.
            lua.State.DoString(@"
                Dialog = {}
                function Dialog.Awake(go)
                  print('Dialog.Awake ' .. tostring(go))
                  panel = go:GetComponent('LuaBehaviour')
                  local t = go.transform
                  panel:AddClick(t:Find('Ok').gameObject, function(ok) Dialog.Clicked(ok) end)
                  panel:AddClick(t:Find('Share').gameObject, Dialog.Clicked, 'share')
                  panel:AddLongPress(t:Find('Hold').gameObject, Dialog.Clicked)
                  panel:AddToggleClick(t:Find('Sound').gameObject, Dialog.Clicked)
                  twice = pcall(panel.AddClick, panel, t:Find('Ok').gameObject, Dialog.Clicked)
                end
                function Dialog.Clicked(go) print('clicked ' .. go.name) end
                function Dialog.Start() print('Dialog.Start') end
                function Dialog.OnDestroy() print('Dialog.OnDestroy') end", "dialog");
            var dialog = Object.Instantiate(AssetManager.Instance.LoadAsset<GameObject>("dialog.unity3d", "Dialog"));
            // Instantiate appends (Clone) to the name, so the object is renamed to match the Lua
            // table before LuaBehaviour is added.
            dialog.name = "Dialog";
            dialog.AddComponent<LuaBehaviour>();
            Engine.Frame();
            Assert.Equal(new[] { "Dialog.Awake Dialog (UnityEngine.GameObject)", "Dialog.Start" }, Lua.Skip(2));
            // pcall returned false, so a second click handler on the same button is rejected with
            // an error.
            Assert.False((bool)lua.State.DoString("return twice", "twice")[0]);

            Transform t = dialog.transform;
            t.Find("Ok").GetComponent<Button>().onClick.Invoke();
            t.Find("Share").GetComponent<Button>().onClick.Invoke();
            // The long press gets sixty frames to fire before the toggle changes, and the expected
            // log order puts Hold before Sound.
            t.Find("Hold").GetComponent<com.jalvator.alpha.LongPressEventTrigger>().OnPointerDown();
            Engine.Run(60);
            t.Find("Sound").GetComponent<Toggle>().isOn = true;
            Assert.Equal(new[] { "Ok", "Share", "Hold", "Sound" }, Lua.Where(l => l.StartsWith("clicked")).Select(l => l.Split(' ')[1]));
            // The Share handler was registered with the extra share argument, and its click also
            // sends a share track event.
            Assert.Contains(Activity("trackEvent"), a => (string)a[0] == "share");

            // After RemoveClick, invoking Ok again adds no log line, so clicked Ok stays single.
            lua.State.DoString("panel:RemoveClick(panel.transform:Find('Ok').gameObject)", "remove");
            t.Find("Ok").GetComponent<Button>().onClick.Invoke();
            Assert.Single(Lua, l => l == "clicked Ok");
            // Destroying the dialog runs Dialog.OnDestroy on the next frame.
            Object.Destroy(dialog);
            Engine.Frame();
            Assert.Equal("Dialog.OnDestroy", Lua.Last());
        }
    }

    public class ActivityBridgeTests : EngineTest
    {
        [Fact]
        public void EachCallReachesTheActivityByItsJavaName()
        {
            // Answers set the return values of the Java calls, and the getters pass them through
            // unchanged.
            AndroidJavaObject.Answers["getVideoStoragePath"] = "/sdcard/Movies";
            AndroidJavaObject.Answers["getOrientation"] = 2;
            Assert.Equal("/sdcard/Movies", Callback.getVideoDirectory());
            Assert.Equal(2, Callback.getDeviceOrientation());
            Callback.photoShareCallback(1, "title", "desc", "/img.png");
            Callback.showAndroidToastMessage("saved");
            Callback.isAppInstalled(3);
            Callback.UnityButtonClickCallback("replay");
            Callback.UnityVideoPreviewCallback("/v.mp4");
            Callback.goWebBrowser("http://localhost/");

            // HashMap calls are filtered out so the list holds only the ten calls expected in
            // order.
            var calls = AndroidJavaObject.Calls.Where(c => c.className != "java.util.HashMap").ToList();
            Assert.Equal(new[] { "getVideoStoragePath", "getOrientation", "sendSharingMessage", "runOnUiThread", "makeText", "show",
                "isAppInstalled", "trackEvent", "SaveVideoPath", "goBrowser" }, calls.Select(c => c.method));
            // sendSharingMessage receives the description before the title, the reverse of
            // photoShareCallback's parameter order.
            Assert.Equal(new object[] { 1, "desc", "title", "/img.png" }, calls[2].args);
            // The toast goes through runOnUiThread; makeText gets the text as its second argument,
            // and show is called on an android.widget.Toast.
            Assert.Equal("saved", calls[4].args[1]);
            Assert.Equal("android.widget.Toast", calls[5].className);
            // isAppInstalled is sent with no arguments even though 3 was passed.
            Assert.Empty(calls[6].args);
            // A button click becomes a trackEvent whose fourth argument is a map of uid, companyid
            // and optime. optime uses yyyy_MM_dd_HH_mm_ss and must fall within the last minute.
            Assert.Equal("replay", calls[7].args[0]);
            Assert.Matches("^{uid=[^,]*, companyid=[^,]*, optime=[^,]*}$", calls[7].args[3].ToString());
            string optime = calls[7].args[3].ToString().Split("optime=")[1].TrimEnd('}');
            Assert.InRange(System.DateTime.ParseExact(optime, "yyyy_MM_dd_HH_mm_ss", null), System.DateTime.Now.AddMinutes(-1), System.DateTime.Now);
        }
    }
}
