/*
 * End-to-end tests of model picking in the scene named "main": each opens it through SceneTest,
 * places box models, and drives them from C#, from Lua and from simulated touches. The checks
 * cover picks, transforms, size labels, Lua panel calls, LQScene saving and loading, and placement
 * inside a room. OpenMain is the shared setup. It writes a sofa bundle, opens the scene, sets a
 * camera pose 3 units up and pitched 30° down, and caches the LuaManager that the Lua-driven tests
 * use. Everything Lua prints is read back through the Lua list from SceneTest.
 */
using System;
using System.IO;
using System.Linq;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using S = SeldeRa.InsightAR.InsightARState;

namespace Game.Tests
{
    /// <summary>
    /// Runs a callback from its own Update, so a test can make calls in the middle of a frame,
    /// while that frame's touches are live.
    /// </summary>
    public class UpdateProbe : MonoBehaviour
    {
        /// <summary>
        /// Assigned after AddComponent; the null-conditional invoke lets frames that run before the
        /// assignment pass without a call.
        /// </summary>
        public Action Run;
        void Update() => Run?.Invoke();
    }

    public class PickingTests : SceneTest
    {
        /// <summary>
        /// Set only by OpenMain, so it stays null in any test that does not call it.
        /// </summary>
        LuaManager lua;

        /// <summary>
        /// Shared setup; the scene names must be changed before Open, because Open serialises the
        /// scene field into the activity message at that moment.
        /// </summary>
        void OpenMain()
        {
            scene.sceneName = "main";
            scene.sceneUIName = "MainUI";
            // Writes the bundle as JSON text under ui: asset "sofa" gets a 2×1×1 box raised 0.5
            // and a renderer with material Fabric; the LQScene test later loads it by asset name.
            File.WriteAllText(Path.Combine(content, "ui", "sofa.unity3d"),
                "{\"assets\":[{\"name\":\"sofa\",\"components\":[{\"type\":\"BoxCollider\",\"size\":[2,1,1],\"center\":[0,0.5,0]}," +
                "{\"type\":\"MeshRenderer\",\"sharedMaterial\":\"Fabric\"}]}]}");
            Open();
            // A height of 3 and a 30° pitch make the centre ray meet the floor at z = 3 / tan 30°
            // ≈ 5.196, which is where SofaAtCentre puts the sofa.
            Pose(new Vector3(0, 3, 0), Quaternion.Euler(30, 0, 0));
            lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
        }

        // The tracked camera pose, given in Unity's frame (the device's frame mirrors z).
        static void Pose(Vector3 p, Quaternion q)
        {
            // Position z and quaternion z and w are negated, so (0,3,0) passes unchanged; the
            // frame that follows lets the camera take the pose before any ray is cast.
            ARDevice.PushFrame((int)S.InsightARState_Tracking, new Vector3(p.x, p.y, -p.z), new Quaternion(q.x, q.y, -q.z, -q.w));
            Engine.Frame();
        }

        /// <summary>
        /// Builds a bare pickable box whose collider centre is raised by half the height, e.g. size
        /// (2,1,1) gives centre (0,0.5,0), so the box stands on its position; the layer defaults to
        /// 11.
        /// </summary>
        static GameObject Model(string name, Vector3 position, Vector3 size, int layer = 11)
        {
            var go = new GameObject(name) { layer = layer };
            go.transform.position = position;
            var box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.center = new Vector3(0, size.y / 2, 0);
            return go;
        }

        // A sofa where the camera's centre ray meets the floor.
        static GameObject SofaAtCentre() => Model("sofa", new Vector3(0, 0, 3 / Mathf.Tan(30 * Mathf.Deg2Rad)), new Vector3(2, 1, 1));

        [Fact]
        public void LuaPicksMovesAndTurnsModels()
        {
            OpenMain();
            GameObject sofa = SofaAtCentre();
            GameObject plate = new GameObject("plate");
            // The script reports through printed lines: the stored modelID (4) and base object;
            // that CurrentPickObject takes a PickObject made in Lua and takes nil; and that bad
            // argument lists fail under pcall. Touch returns a closure that calls the named method
            // on PickModelManager.Instance.
            lua.State.DoString(@"
                Picks = {}
                function Picks.Setup(sofa, plate)
                  local mgr = PickModelManager.Instance
                  mgr:Init()
                  mgr:AddPickObject(sofa, plate, 4)
                  local pick = mgr:FindPickObject(sofa)
                  print('pick ' .. pick.modelID .. ' ' .. tostring(pick.GameObjectDipan))
                  pick.modelID = 5
                  local other = PickObject.New(plate)
                  other.modelID = 9
                  mgr.CurrentPickObject = other
                  print('current ' .. mgr.CurrentPickObject.modelID)
                  local ok, err = pcall(mgr.AddPickObject, mgr, sofa)
                  print('bad ' .. tostring(ok) .. ' ' .. err)
                  ok, err = pcall(PickObject.New, 7)
                  print('bad ' .. tostring(ok))
                  local fresh = PickModelManager.New()
                  fresh:AddPickObject(plate, 1)
                  mgr.CurrentPickObject = nil
                end
                function Picks.Touch(name) return function(sender, args) PickModelManager.Instance[name](PickModelManager.Instance, sender, args) end end", "picks");
            Util.CallMethod("Picks", "Setup", sofa, plate);
            Assert.Contains("pick 4 plate (UnityEngine.GameObject)", Lua);
            Assert.Contains("current 9", Lua);
            Assert.Contains("bad false invalid arguments to method: PickModelManager.AddPickObject", Lua);
            // Exactly two failures: AddPickObject given only the sofa, and PickObject.New given a
            // number.
            Assert.Equal(2, Lua.Count(l => l.StartsWith("bad false")));
            // The modelID set to 5 inside Lua is seen from C#, so the Lua edit reached the stored
            // pick.
            Assert.Equal(5, PickModelManager.Instance.FindPickObject(sofa).modelID);
            // Only the sofa is listed: the failed add changed nothing, and the plate added to the
            // freshly made manager did not land in Instance's list.
            Assert.Single(PickModelManager.Instance.pickObjectList);

            // Wraps the Lua closure from Picks.Touch in an EventHandler, so each manager method is
            // invoked like a C# event against the touches of the last frame.
            EventHandler Handler(string name) =>
                (EventHandler)DelegateFactory.CreateDelegate(typeof(EventHandler), (LuaInterface.LuaFunction)Util.CallMethod("Picks", "Touch", name)[0]);
            // A Began touch at (540,960) selects the sofa, the same point the HelperPicks test
            // names the centre.
            Engine.SetTouches(T(TouchPhase.Began, 540, 960));
            Engine.Frame();
            Handler("TouchBegin")(this, EventArgs.Empty);
            Assert.Same(sofa, PickModelManager.Instance.CurrentPickObject.GameObjectPick);
            Assert.Equal(PickState.Selected, PickModelManager.Instance.CurrentPickObject.State);

            Engine.SetTouches(T(TouchPhase.Moved, 640, 700));
            Engine.Frame();
            Handler("MovePick")(this, EventArgs.Empty);
            // The expected spot is where the Moved touch's ray meets y = 0: origin − direction ·
            // (origin.y / direction.y); e.g. origin y 3 and direction y −0.5 give the point 6
            // units along the ray.
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(640, 700, 0));
            Vector3 expected = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
            Assert.True((sofa.transform.position - expected).magnitude < 1e-3f);
            // RotPick runs on the same Moved touch; the resulting yaw is checked to 2 decimals.
            Handler("RotPick")(this, EventArgs.Empty);
            Assert.Equal(310f, sofa.transform.eulerAngles.y, 2);

            // A stationary touch at (5,5) followed by DelayPickModel leaves no current pick;
            // RemovePickObject then empties the list.
            Engine.SetTouches(T(TouchPhase.Stationary, 5, 5));
            Engine.Frame();
            Handler("DelayPickModel")(this, EventArgs.Empty);
            Assert.Null(PickModelManager.Instance.CurrentPickObject);
            PickModelManager.Instance.RemovePickObject(sofa);
            Assert.Empty(PickModelManager.Instance.pickObjectList);
        }

        [Fact]
        public void HelperPicksSkipTheUIAndFindRoots()
        {
            OpenMain();
            GameObject sofa = SofaAtCentre();
            GameObject table = new GameObject("table");
            // The table has no collider of its own; its only one is on the child "leg", on layer
            // 0, 3 wide and at the sofa's position.
            Model("leg", sofa.transform.position, new Vector3(3, 1, 1), layer: 0).transform.SetParent(table.transform);
            PickModelManager.Instance.AddPickObject(sofa, 1);
            PickModelManager.Instance.AddPickObject(table, 2);
            Vector2 centre = new Vector2(540, 960);
            // At the centre, Pick and PickModel return the sofa, while PickObject returns the
            // table, the registered root of the leg.
            Assert.Same(sofa, Helper.Pick(centre).GameObjectPick);
            Assert.Same(sofa, Helper.PickModel(centre).GameObjectPick);
            Assert.Same(table, Helper.PickObject(centre).GameObjectPick);
            // Near the corner nothing registered is hit, so the result is null.
            Assert.Null(Helper.PickModel(new Vector2(10, 10)));

            PickObject duringTouch = null;
            // The probe stores PickModel's result during Update of every later frame, overwriting
            // the previous value each time.
            new GameObject("Probe").AddComponent<UpdateProbe>().Run = () => duringTouch = Helper.PickModel(centre);
            Engine.SetTouches(T(TouchPhase.Began, 540, 960));
            Engine.Frame();
            Assert.Same(sofa, duringTouch.GameObjectPick);
            // A 400×400 panel with an Image is added; after the next touch at the same point the
            // probe stores null, so a pick under the UI returns nothing.
            var panel = new GameObject("Panel");
            panel.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
            panel.AddComponent<Image>();
            Engine.SetTouches(T(TouchPhase.Began, 540, 960));
            Engine.Frame();
            Assert.Null(duringTouch);
        }

        [Fact]
        public void SizeLabelsShowTheModelsSize()
        {
            OpenMain();
            // The bed box is 1.2 wide, 0.8 high and 0.5 deep, placed at z 6.
            GameObject bed = Model("bed", new Vector3(0, 0, 6), new Vector3(1.2f, 0.8f, 0.5f));
            bed.AddComponent<ModelInfoConfig>();
            bed.AddComponent<PickSizeShow>();
            // Makes a child label carrying a TextMesh and the label component T; SetParent with
            // false keeps its local transform unchanged.
            GameObject Label<T>(GameObject parent) where T : SizeFont
            {
                var go = new GameObject(typeof(T).Name);
                go.transform.SetParent(parent.transform, false);
                go.AddComponent<TextMesh>();
                go.AddComponent<T>();
                return go;
            }
            TextMesh height = Label<SizeFont>(bed).GetComponent<TextMesh>();
            TextMesh length = Label<LenFont>(bed).GetComponent<TextMesh>();
            TextMesh width = Label<WidFont>(bed).GetComponent<TextMesh>();
            // Before any pick the label is empty and its font size is 64.
            Assert.Equal("", height.text);
            Assert.Equal(64, height.fontSize);

            PickModelManager.Instance.AddPickObject(bed, 3);
            PickModelManager.Instance.CurrentPickObject = PickModelManager.Instance.FindPickObject(bed);
            PickModelManager.Instance.ShowInfo();
            // Sizes are shown in hundredths: y 0.8 → "80" for height, x 1.2 → "120" for length, z
            // 0.5 → "50" for width.
            Assert.Equal(("80", "120", "50"), (height.text, length.text, width.text));
            // The height label sits at local y = (0.8 − 0.5)/2 + 0.06 = 0.21.
            Assert.Equal((0.8f - 0.5f) / 2 + 0.06f, height.transform.localPosition.y, 4);
            Assert.Contains("SceneCtrl.ShowModelInfoAndDeleteButtons", Lua);
            // Making another object current clears the labels.
            PickModelManager.Instance.CurrentPickObject = new PickObject(new GameObject("chair"));
            Assert.Equal("", length.text);

            // A group tagged Combine with its collider on the group itself; SetFontPos is called
            // directly without any pick.
            var group = new GameObject("group") { tag = "Combine" };
            group.AddComponent<BoxCollider>().size = new Vector3(2.345f, 0.999f, 1);
            group.AddComponent<PickSizeShow>();
            group.AddComponent<ModelInfoConfig>();
            TextMesh groupHeight = Label<SizeFont>(group).GetComponent<TextMesh>();
            TextMesh groupLength = Label<LenFont>(group).GetComponent<TextMesh>();
            groupHeight.GetComponent<SizeFont>().SetFontPos();
            groupLength.GetComponent<LenFont>().SetFontPos();
            // Values are truncated, not rounded: 0.999 → 99.9 → "99" and 2.345 → 234.5 → "234".
            Assert.Equal(("99", "234"), (groupHeight.text, groupLength.text));
        }

        [Fact]
        public void ModelInfoGoesToTheLuaPanels()
        {
            OpenMain();
            // UIData.json lists one model with the icon Icon_sofa and one texture, "oak".
            File.WriteAllText(Path.Combine(content, "ui", "UIData.json"), "{\"models\":[{\"iconName\":\"Icon_sofa\",\"texDatas\":[\"oak\"]}]}");
            Unity2Ios.ShowModelInfo("sofa_ar", new Vector2(100, 200));
            Unity2Ios.ShowModelInfo("chair", new Vector2(10, 20));
            Unity2Ios.MoveModelInfo("chair_ar", 2, new Vector2(30, 40));
            // Per ShowModelInfo call: buttons, panel view, material view and position; "sofa_ar"
            // is reported as sofa with ShowChangeMatButton and "chair" with HideChangeMatButton.
            // MoveModelInfo only moves the panel and the material view. The filter skips earlier
            // output and drops "UpdateView sofa_ar" lines and lines ending in " 0 0".
            Assert.Equal(new[] {
                "SceneCtrl.ShowModelInfoAndDeleteButtons", "SceneCtrl.ShowChangeMatButton", "ModelInfoPanel.UpdateView sofa 100 200",
                "ChangeMatCtrl.UpdateView sofa", "ChangeMatCtrl.UpdatePosition 100 200",
                "SceneCtrl.ShowModelInfoAndDeleteButtons", "SceneCtrl.HideChangeMatButton", "ModelInfoPanel.UpdateView chair 10 20",
                "ChangeMatCtrl.UpdateView chair", "ChangeMatCtrl.UpdatePosition 10 20",
                "ModelInfoPanel.UpdateView chair 30 40", "ChangeMatCtrl.UpdatePosition 30 40" },
                Lua.SkipWhile(l => !l.StartsWith("SceneCtrl.ShowModelInfo")).Where(l => !l.StartsWith("ModelInfoPanel.UpdateView sofa_ar") && !l.Contains(" 0 0")));
        }

        [Fact]
        public void LuaEditsAnLQScene()
        {
            // Set before OpenMain so that Save writes under this test's own folder.
            Application.streamingAssetsPath = Path.Combine(content, "streaming");
            Directory.CreateDirectory(Application.streamingAssetsPath);
            OpenMain();
            File.WriteAllText(Path.Combine(content, "ui", "texture.png"), "");
            // The script builds room1 by adding the sofa three ways, prints m_id and Name, renames
            // the scene to room2, saves it, removes the sofa once, and checks that a numeric name
            // fails under pcall.
            lua.State.DoString(@"
                Edit = {}
                function Edit.Build()
                  scene = LQScene.New('room1')
                  scene:AddGameObject('sofa', Vector3.New(1, 0, 4), Quaternion.New(0, 0, 0, 1))
                  scene:AddPickObjectLua('sofa', Vector3.New(-1, 0, 4))
                  scene:AddSceneStaticObject('sofa', nil, 2, Vector3.New(0, 0, 8), Vector3.New(1, 1, 1), Quaternion.New(0, 0, 0, 1), 20, false)
                  print('objects ' .. scene.m_id .. ' ' .. scene.Name)
                  scene.Name = 'room2'
                  scene:Save()
                  scene:RemoveGameObject('sofa')
                  print('after remove ' .. scene.m_id)
                  local ok, err = pcall(scene.RemoveGameObject, scene, 3)
                  print('bad ' .. tostring(ok))
                end", "edit");
            Util.CallMethod("Edit", "Build");
            // After the three adds, m_id is 21 and the name is still room1.
            Assert.Contains("objects 21 room1", Lua);
            Assert.Contains("bad false", Lua);
            // Reads back the global scene that the script assigned.
            LQScene scene = (LQScene)lua.State.DoString("return scene", "s")[0];
            // Three adds minus one RemoveGameObject leave 2 objects.
            Assert.Equal(2, scene.ObjList.Count);
            string saved = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "room2.json"));
            // The save came before the removal, so the file holds three "assetName" entries.
            Assert.Equal(3, saved.Split("\"assetName\"").Length - 1);
            Assert.Single(PickModelManager.Instance.pickObjectList);

            GameObject left = scene.ObjList[0].gameObject;
            PickModelManager.Instance.CurrentPickObject = PickModelManager.Instance.FindPickObject(left);
            // Combining the current pick parents it under a new object "set" tagged Combine.
            scene.AddCombineObject("set", true);
            Assert.Equal("set", left.transform.parent.name);
            Assert.Equal("Combine", left.transform.parent.tag);
            File.WriteAllText(Path.Combine(content, "ui", "table.unity3d"), "{\"assets\":[{\"name\":\"table\",\"components\":[{\"type\":\"MeshRenderer\",\"sharedMaterial\":\"Wood\"}]}]}");
            scene.AddGameObject("table", Vector3.zero, Quaternion.identity);
            GameObject table = scene.ObjList.Last().gameObject;
            PickModelManager.Instance.CurrentPickObject = PickModelManager.Instance.FindPickObject(table);
            // A second combine under the same name makes the table use the very same material
            // object as the sofa.
            scene.AddCombineObject("set", true);
            Assert.Same(left.GetComponent<Renderer>().sharedMaterial, table.GetComponent<Renderer>().sharedMaterial);
            PickModelManager.Instance.CurrentPickObject = PickModelManager.Instance.FindPickObject(left);
            scene.RemoveCurrentPickObj();
            // The destroy takes effect only after a frame; the == null check uses Unity's
            // overloaded equality, which treats destroyed objects as null.
            Engine.Frame();
            Assert.True(left == null);

            scene.RemoveAll();
            // After RemoveAll, loading room2.json brings back all 3 saved objects, including the
            // static one at (0,0,8) on WallLeft.
            scene.Load(Path.Combine(Application.streamingAssetsPath, "room2.json"));
            Assert.Equal(3, scene.ObjList.Count);
            Assert.Equal(new Vector3(0, 0, 8), scene.ObjList.Single(o => o.isStatic).gameObject.transform.position);
            Assert.Equal(TargetPlane.WallLeft, scene.ObjList.Single(o => o.isStatic).plane);

            // The new camera is not yet main; ChangeCamera makes it main and disables the old one.
            var second = new GameObject("Second").AddComponent<Camera>();
            Camera first = Camera.main;
            scene.ChangeCamera();
            Assert.Same(second, Camera.main);
            Assert.False(first.enabled);
        }

        [Fact]
        public void ModelsArePlacedInTheRoomWhereTheCameraLooks()
        {
            OpenMain();
            Room room = Room.Instance;
            // Bounds centre (0,1.5,5) and size (6,3,10) give x from −3 to 3, y from 0 to 3 and z
            // from 0 to 10.
            room.CreateRoom(new Bounds(new Vector3(0, 1.5f, 5), new Vector3(6, 3, 10)));
            // The marker height of 0.2 becomes the lamp's height once placed on the ground.
            Marker.Instance.transform.position = new Vector3(0, 0.2f, 0);
            Pose(new Vector3(0, 1.5f, 0), Quaternion.Euler(20, 0, 0));
            GameObject lamp = Model("lamp", Vector3.zero, new Vector3(1, 1, 1));
            lamp.AddComponent<ProcessCollision>();
            lamp.AddComponent<ModelInfoConfig>();
            Vector3 hit;
            RoomPlane plane = Helper.PickRoomPlane(out hit);
            Assert.Equal(TargetPlane.Ground, plane.planeType);
            // Places the lamp where the view meets the ground: y 0.2 from the marker and z equal
            // to the ground hit.
            var placed = Helper.GetCameraViewPos(lamp);
            Assert.Equal(TargetPlane.Ground, placed.Key);
            Assert.Equal(0.2f, lamp.transform.position.y, 3);
            Assert.Equal(hit.z, lamp.transform.position.z, 3);
            // The unit-high lamp's collision sphere ends 0.5 above its position, i.e. it followed
            // the move to the box centre.
            Assert.True((lamp.transform.position + new Vector3(0, 0.5f, 0) - lamp.GetComponent<ProcessCollision>().Sphere.center).magnitude < 1e-4f);

            // The camera stands mid-room facing −x, so the hit lies on the left wall at the bound
            // x = −3.
            Pose(new Vector3(0, 1.5f, 5), Quaternion.Euler(0, -90, 0));
            Assert.Equal(TargetPlane.WallLeft, Helper.PickWallRoomPlane(new Vector2(540, 960), out hit).planeType);
            Assert.Equal(-3f, hit.x, 3);

            // A 2×2 ground square from 0 to 2 has its centre at (1,0,1); Get3DCameraViewPos
            // returns that point and moves the lamp there.
            Room3D.Instance.CreateGroundPlane(new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2) });
            Assert.Equal(new Vector3(1, 0, 1), Helper.Get3DCameraViewPos(lamp).Value);
            Assert.Equal(new Vector3(1, 0, 1), lamp.transform.position);
        }
    }
}
