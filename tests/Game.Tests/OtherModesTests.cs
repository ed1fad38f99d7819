/*
 * Covers the scene modes other than marker tracking: SLAM, image scanning, preview templates, face
 * tracking, plane display and video recording. Each fact shapes the shared scene entry, or writes
 * fake bundle, config and Lua files into the content directory, before Open. It then drives the
 * fake AR device with Frame, PushFace or PushAnchor and checks camera poses, placed objects, the
 * Lua call log and messages sent to the host activity. In these facts, destroying a mode's manager
 * or stopping the scene stops the AR device.
 */
using System.IO;
using System.Linq;
using LuaFramework;
using SeldeRa.InsightAR;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using S = SeldeRa.InsightAR.InsightARState;

namespace Game.Tests
{
    public class OtherModesTests : SceneTest
    {
        [Fact]
        public void SlamTracksAndReportsToTheSceneUI()
        {
            // The UnderWater scene runs under InsightARKitManager. Detecting frames leave the
            // camera at the origin and report state 0, and from Track_Limited on the pose (0, 1,
            // -1) moves the camera to (0, 1, 1).
            scene.sceneName = "UnderWater";
            Open();
            Camera cam = Camera.main;
            Frame(S.InsightARState_Detecting, new Vector3(0, 1, -1));
            Assert.Equal(45f, cam.fieldOfView);
            Assert.Equal(Vector3.zero, cam.transform.position);
            Assert.Contains("SceneCtrl.UpdateTrackState 0 0", Lua);
            Frame(S.InsightARState_Track_Limited, new Vector3(0, 1, -1));
            Assert.Equal(new Vector3(0, 1, 1), cam.transform.position);
            Frame(S.InsightARState_Tracking, new Vector3(0, 2, -1), frames: 2);
            Assert.Equal(new Vector3(0, 2, 1), cam.transform.position);
            // The robot UI is created once across several tracking frames, and once more after
            // ResetAR.
            Assert.Single(Lua, l => l == "RobotCtrl.CreateUI");
            Assert.Contains("SceneCtrl.UpdateTrackState 1 0", Lua);

            InsightARKitManager.Instance.ResetAR();
            Frame(S.InsightARState_Tracking);
            Assert.Equal(2, Lua.Count(l => l == "RobotCtrl.CreateUI"));
            // Destroying the manager's GameObject stops the device by the next frame.
            Object.Destroy(InsightARKitManager.Instance.gameObject);
            Engine.Frame();
            Assert.False(ARDevice.Running);
        }

        [Fact]
        public void ImageScanShowsTheScanUIThenTheSceneAndFollowsThePick()
        {
            // The main scene with MainUI first closes the scene panel and opens the scan UI.
            // Tracking frames then create the scene UI and close the scan panel, once each.
            scene.sceneName = "main";
            scene.sceneUIName = "MainUI";
            Open();
            Assert.Equal(new[] { "Main.Init", "ScenePanel.ClosePanel", "ScanImageCtrl.CreateUI" }, Lua.Take(3));
            Frame(S.InsightARState_Tracking, frames: 2);
            Assert.Single(Lua, l => l == "SceneCtrl.CreateUI" );
            Assert.Single(Lua, l => l == "ScanImagePanel.ClosePanel");

            // A picked object with a collider and PickSizeShow sits in front of the camera. After
            // a frame, its screen position rounded to whole numbers reaches both the model info
            // and the material panels.
            var sofa = new GameObject("sofa_ar");
            sofa.AddComponent<BoxCollider>();
            sofa.AddComponent<PickSizeShow>();
            sofa.transform.position = new Vector3(0, 0, 3);
            PickModelManager.Instance.CurrentPickObject = new PickObject(sofa) { modelID = 4 };
            Engine.Frame();
            Vector3 at = Helper.GetPickObjectScreenPosition(sofa);
            Assert.NotEqual(Vector3.zero, at);
            Assert.Equal($"ModelInfoPanel.UpdateView sofa {at.x:F0} {at.y:F0}", Lua.Last(l => l.StartsWith("ModelInfoPanel")));
            Assert.Equal($"ChangeMatCtrl.UpdatePosition {at.x:F0} {at.y:F0}", Lua.Last(l => l.StartsWith("ChangeMatCtrl")));
            PickModelManager.Instance.CurrentPickObject = null;

            // A bundle holding an asset named sofa lets the Lua call place it at (0, 0, 2).
            File.WriteAllText(Path.Combine(content, "ui", "sofa.unity3d"), "{\"assets\":[{\"name\":\"sofa\"}]}");
            AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).State.DoString(
                "LQScene.New('main'):AddGameObject('sofa', Vector3.New(0, 0, 2), Quaternion.New(0, 0, 0, 1))", "place");
            GameObject placed = GameObject.Find("sofa");
            // Pausing stops the device and resuming restarts it; by the next frame the placed sofa
            // is gone.
            Engine.SendToAll("OnApplicationPause", true);
            Assert.False(ARDevice.Running);
            Engine.SendToAll("OnApplicationPause", false);
            Assert.True(ARDevice.Running);
            Engine.Frame();
            Assert.True(placed == null);

            // Escape requests quit and stops the device, after which a pause and resume no longer
            // restart it.
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            Assert.True(Application.quitRequested);
            Assert.False(ARDevice.Running);
            Engine.SendToAll("OnApplicationPause", true);
            Engine.SendToAll("OnApplicationPause", false);
            Assert.False(ARDevice.Running);
        }

        [Fact]
        public void PreviewRunsTheTemplatesLuaOnEachModel()
        {
            // Preview reads template1.json from ui. The shadow distance 12 goes to
            // QualitySettings, speeds 2 and 90 and acceleration 0.5 reach the template's Lua New,
            // and with rotateEnabled 0 the gesture flags come out as (1, 1, 0).
            scene.sceneName = "Preview";
            File.WriteAllText(Path.Combine(content, "ui", "template1.json"),
                "{\"clickScreenAction\":3,\"modelMoveSpeed\":2,\"modelRotateSpeed\":90,\"acceleration\":0.5,\"shadowDistance\":12,\"rotateEnabled\":0}");
            Directory.CreateDirectory(Path.Combine(content, "ui", "Model"));
            // The template's Update prints only once because of its updated flag, so the expected
            // log holds a single Update line.
            File.WriteAllText(Path.Combine(content, "ui", "Model", "ModelScreenMove.lua"), @"
                local Base = {}
                function Base:Start() print('Start') end
                function Base:Update() if not self.updated then self.updated = true print('Update') end end
                function Base:OnDestroy() print('OnDestroy') end
                local M = {}
                function M:New(go, move, rot, acc)
                  print(string.format('New %s %.1f %.0f %.1f', tostring(go), move, rot, acc))
                  return setmetatable({}, { __index = Base })
                end
                return M");
            Open();
            var preview = (ARPreviewScene)ARSceneManager.Instance.CurrentScene;
            // The template name matches the Lua file written under ui/Model, and the scene UI is
            // Sticker1Ctrl.
            Assert.Equal("ModelScreenMove", preview.GetPreviewTemplateName());
            Assert.Equal("Sticker1Ctrl", preview.GetSceneUIName());
            Assert.Equal(12f, QualitySettings.shadowDistance);
            Assert.Equal((1, 1, 0), (preview.m_globalConfig.oneFingerR, preview.m_globalConfig.twoFingerM, preview.m_globalConfig.twoFingerR));
            Assert.Contains("Sticker1Ctrl.CreateUI", Lua);

            // By the first detecting frame exactly two UnityFinishLoad reports exist.
            Frame(S.InsightARState_Detecting);
            Assert.Single(Activity("UnityFinishLoad").Skip(1));
            // Four tracking frames start loading and the UI, then build the template object for
            // the robot, running its Start and first Update in that order; the robot carries a
            // LuaRunner.
            Frame(S.InsightARState_Tracking, frames: 4);
            Assert.Equal(new[] { "Sticker1Ctrl.StartLoading", "Sticker1Ctrl.StartUI", "New Robot (UnityEngine.GameObject) 2.0 90 0.5", "Start", "Update" },
                Lua.SkipWhile(l => l != "Sticker1Ctrl.StartLoading"));
            var robot = GameObject.Find("Robot");
            Assert.NotNull(robot.GetComponent<LuaRunner>());

            // ReEnterScene creates the sticker UI again. StopScene destroys the robot, runs the
            // template's OnDestroy last and stops the device.
            ARSceneManager.Instance.ReEnterScene();
            Assert.Equal(2, Lua.Count(l => l == "Sticker1Ctrl.CreateUI"));
            ARSceneManager.Instance.CurrentScene.StopScene();
            Engine.Frame();
            Assert.True(robot == null);
            Assert.Equal("OnDestroy", Lua.Last());
            Assert.False(ARDevice.Running);
        }

        [Fact]
        public void FaceTrackingDrivesTheModelUIFromTheFace()
        {
            scene.sceneName = "Face";
            // The robot bundle is rewritten so the model has a Mask child using Unlit/FaceMask,
            // whose material the face data drives.
            File.WriteAllText(Path.Combine(content, "models", "robot.unity3d"),
                "{\"assets\":[{\"name\":\"Robot\",\"children\":[{\"name\":\"Mask\",\"components\":[{\"type\":\"MeshRenderer\",\"sharedMaterial\":\"Unlit/FaceMask\"}]}]}]}");
            Open();
            // Without any face, state 3 0 is reported and no robot is placed.
            Frame(S.InsightARState_Tracking);
            Assert.Contains("SceneCtrl.UpdateTrackState 3 0", Lua);
            Assert.Null(GameObject.Find("Robot"));

            // The first face has only a rect. The expected eye position comes from the second
            // face's left eye (180, 320), divided by 480 and 640 with y flipped: 0.375 and 0.5.
            const string faces = "{\"status\":0,\"faces\":[" +
                "{\"rect\":[0,0,10,10]}," +
                "{\"rect\":[100,200,240,320],\"leftEye\":[180,320],\"rightEye\":[300,320],\"nose\":[240,400],\"mouthOpen\":95,\"blink\":3}]}";
            ARDevice.PushFace(faces);
            Frame(S.InsightARState_Tracking, frames: 4);
            Assert.NotNull(GameObject.Find("Robot"));
            // Lua receives mouth and eye values 80 and 1 rather than the raw 95 and 3, and a model
            // position ending in 240.
            Assert.Contains("RobotCtrl.UpdateMouthAndEyeOpen 80 1", Lua);
            Assert.Contains(Lua, l => l.StartsWith("RobotCtrl.UpdateModelPos") && l.EndsWith(" 240"));
            Material mask = GameObject.Find("Robot").transform.Find("Mask").GetComponent<MeshRenderer>().material;
            Vector4 eyes = mask.GetVector("_EyePosition");
            Assert.Equal(180f / 480, eyes.x, 3);
            Assert.Equal(1 - 320f / 640, eyes.y, 3);
            Assert.Same(InsightARCamera.Instance.CameraRenderTexture, mask.GetTexture("_MainTex"));
            Assert.Single(Lua, l => l == "RobotCtrl.CreateUI");
            // ResetAR followed by the same faces gives the same eye position on the rebuilt mask.
            InsightARFaceManager.Instance.ResetAR();
            ARDevice.PushFace(faces);
            Frame(S.InsightARState_Tracking, frames: 4);
            Assert.Equal(180f / 480, GameObject.Find("Robot").transform.Find("Mask").GetComponent<MeshRenderer>().material.GetVector("_EyePosition").x, 3);

            // A status of -1 with no faces makes state 3 0 the latest Lua call again.
            ARDevice.PushFace("{\"status\":-1,\"faces\":[]}");
            Frame(S.InsightARState_Tracking);
            Assert.Equal("SceneCtrl.UpdateTrackState 3 0", Lua.Last());
            Object.Destroy(InsightARFaceManager.Instance.gameObject);
            Engine.Frame();
            Assert.False(ARDevice.Running);
        }

        [Fact]
        public void ASlamScenesLuaShowsTheDetectedPlanes()
        {
            scene.sceneName = "UnderWater";
            Open();
            // ShowPlanes is switched on from Lua, so added anchors get visible plane objects named
            // by anchor id.
            AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).State.DoString("InsightARPlaneManager.Instance.ShowPlanes = true", "planes");
            Engine.Frame();
            // An anchor at (1, 0, -2) with extent (2, 0, 3) gives a plane at (1, 0, 2), with z
            // negated, and scale (2, 1, 3), with y kept at 1.
            ARDevice.PushAnchor(ARDevice.AnchorEvent.Added, "plane-7", Matrix4x4.TRS(new Vector3(1, 0, -2), Quaternion.identity, Vector3.one), Vector3.zero, new Vector3(2, 0, 3));
            Engine.Frame();
            GameObject plane = GameObject.Find("plane-7");
            Assert.True(plane.activeSelf);
            Assert.Equal(new Vector3(1, 0, 2), plane.transform.position);
            Assert.Equal(new Vector3(2, 1, 3), plane.transform.localScale);

            // An update moves the same plane; removal destroys it and drops the count to 0.
            ARDevice.PushAnchor(ARDevice.AnchorEvent.Updated, "plane-7", Matrix4x4.TRS(new Vector3(4, 0, -2), Quaternion.identity, Vector3.one), Vector3.zero, new Vector3(2, 0, 3));
            Engine.Frame();
            Assert.Equal(new Vector3(4, 0, 2), plane.transform.position);
            ARDevice.PushAnchor(ARDevice.AnchorEvent.Removed, "plane-7", Matrix4x4.identity, Vector3.zero, Vector3.zero);
            Engine.Frame();
            Assert.True(plane == null);
            Assert.Equal(0, InsightARPlaneManager.Instance.GetCurrentPlaneCount());

            var planes = InsightARPlaneManager.Instance;
            // A second InsightARPlaneManager does not replace the first instance.
            new GameObject("Second").AddComponent<InsightARPlaneManager>();
            Engine.Frame();
            Assert.Same(planes, InsightARPlaneManager.Instance);
            // Adding, removing and re-adding the same id in one frame leaves one plane and no
            // errors.
            foreach (var kind in new[] { ARDevice.AnchorEvent.Added, ARDevice.AnchorEvent.Removed, ARDevice.AnchorEvent.Added })
                ARDevice.PushAnchor(kind, "plane-8", Matrix4x4.identity, Vector3.zero, Vector3.one);
            Engine.Frame();
            Assert.Equal(1, InsightARPlaneManager.Instance.GetCurrentPlaneCount());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RecordingFromLuaAndFromTheActivitySavesTheVideo()
        {
            // The shipped resources are copied to a writable folder so the logo can be swapped for
            // a solid red 93 by 20 PNG.
            string videos = Path.Combine(content, "videos"), resources = Path.Combine(content, "Resources"), shipped = Resources.Root;
            AndroidJavaObject.Answers["getVideoStoragePath"] = videos + "/";
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(resources, Path.GetRelativePath(shipped, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.WriteAllBytes(Path.Combine(resources, "Texture", "rec_insight_logo_93x20.png"), Png(93, 20, 255, 0, 0, 255));
            Resources.Root = resources;
            Open();
            Frame(S.InsightARState_Tracking, frames: 3);
            LuaManager lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            lua.State.DoString(@"
                Rec = {}
                function Rec.Start() InsightARCaptureRecordManager.Instance:StartRecording() end
                function Rec.Recording() return InsightARCaptureRecordManager.Instance.IsRecording end
                function Rec.Stop()
                  local recorder = InsightARCaptureRecordManager.Instance
                  recorder:StopRecording(function() print('saved ' .. recorder:GetVideoPath()) end)
                end", "rec");
            Util.CallMethod("Rec", "Start");
            // The recorder has loaded its logo and keeps it.
            Resources.Root = shipped;
            Engine.Run(5);
            Assert.True((bool)Util.CallMethod("Rec", "Recording")[0]);
            // Five engine frames record four or five video frames.
            Assert.InRange(ARDevice.RecordedFrames, 4, 5);
            Util.CallMethod("Rec", "Stop");
            Engine.Run(3);
            // The Lua stop callback prints the saved path, which lies in the video folder and
            // starts with insight_.
            string video = Lua.Single(l => l.StartsWith("saved ")).Substring(6);
            Assert.StartsWith(videos + "/insight_", video);
            // The file holds raw frames of 360 by 640 pixels at four bytes each; with 4 frames
            // that is 4 × 360 × 640 × 4 = 3,686,400 bytes.
            Assert.Equal(ARDevice.RecordedFrames * 360L * 640 * 4, new FileInfo(video).Length);
            byte[] frame = File.ReadAllBytes(video);
            // Rows are 360 pixels wide, so (15 × 360 + 20) × 4 is the pixel at row 15, column 20,
            // inside the red logo. The next check reads row 300, column 200, outside the logo.
            Assert.Equal(new byte[] { 255, 0, 0, 255 }, frame.Skip((15 * 360 + 20) * 4).Take(4));
            Assert.Equal(new byte[] { 48, 76, 120, 0 }, frame.Skip((300 * 360 + 200) * 4).Take(4));
            // Recording started from Lua triggers no scanFile.
            Assert.Empty(Activity("scanFile"));

            // Recording through NativeMessageCtrl reports SaveVideoPath and scans that same file.
            NativeMessageCtrl.Instance.StartRecording("");
            Engine.Run(3);
            NativeMessageCtrl.Instance.StopRecording("");
            Engine.Run(3);
            string appVideo = (string)Activity("SaveVideoPath").Single()[0];
            Assert.Equal(appVideo, Activity("scanFile").Single()[0]);
            Assert.Equal(ARDevice.RecordedFrames * 360L * 640 * 4, new FileInfo(appVideo).Length);

            // Pausing during a Lua recording leaves it running, and SceneCtrl.StopRecordHandler is
            // the latest Lua call.
            Util.CallMethod("Rec", "Start");
            Engine.Run(2);
            Engine.SendToAll("OnApplicationPause", true);
            Assert.True((bool)Util.CallMethod("Rec", "Recording")[0]);
            Assert.Equal("SceneCtrl.StopRecordHandler", Lua.Last());
        }
    }
}
