/*
 * Gives every scene test a fresh temporary content folder and cleared global state, and provides
 * helpers to open the scene, push AR frames, and read back what Lua printed and what was sent to
 * the activity. xUnit builds a new instance per test, so the constructor's reset runs before each
 * one. Tests change the scene field before calling Open, which serialises it at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using SeldeRa.InsightAR;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests
{
    // Opens a scene as the program does: the example host's builders and the activity's message for a
    // content folder the test writes; frames go through the AR device stand-in.
    public abstract class SceneTest : EngineTest
    {
        /// <summary>
        /// A new folder under the temp path for each test, named with a GUID.
        /// </summary>
        protected readonly string content;
        protected readonly SceneInfo scene;

        /// <summary>
        /// Defines Main.Init and a set of stub modules whose functions print their module and
        /// function names plus their arguments, so tests can assert on the Lua calls made.
        /// </summary>
        protected const string ModulesLua = @"
Main = {} function Main.Init() print('Main.Init') end
local function module(name)
  local m = {} _G[name] = m
  for _, f in ipairs({ 'CreateUI', 'CloseUI', 'ClosePanel', 'StartLoading', 'StartUI', 'StopRecordHandler',
      'ShowModelInfoAndDeleteButtons', 'ShowChangeMatButton', 'HideChangeMatButton' }) do
    m[f] = function() print(name .. '.' .. f) end
  end
  m.PlayAnim = function(ev) print(name .. '.PlayAnim') if ev then ev() end end
  m.FirstShowModel = function(anim) print(name .. '.FirstShowModel ' .. tostring(anim)) end
  m.UpdateTrackState = function(state, reason) print(name .. '.UpdateTrackState ' .. state .. ' ' .. reason) end
  m.UpdateTrackPos = function(a, b, c, t) print(string.format('%s.UpdateTrackPos %.1f %.1f %.1f %d', name, a[0], a[1], a[2], t)) end
  m.UpdateView = function(model, pos) print(name .. '.UpdateView ' .. model .. (pos and string.format(' %.0f %.0f', pos.x, pos.y) or '')) end
  m.UpdatePosition = function(pos) print(string.format('%s.UpdatePosition %.0f %.0f', name, pos.x, pos.y)) end
  m.UpdateMouthAndEyeOpen = function(mouth, eye) print(name .. '.UpdateMouthAndEyeOpen ' .. mouth .. ' ' .. eye) end
  m.UpdateModelPos = function(go, pos, rot, rect) print(string.format('%s.UpdateModelPos %.2f %.2f %.2f %.0f', name, pos.x, pos.y, pos.z, rect.z)) end
end
for _, n in ipairs({ 'SceneCtrl', 'RobotCtrl', 'CarCtrl', 'PineappleCtrl', 'ChuangyiCtrl', 'RecognitionImuCtrl', 'car_anim_1', 'huanxing_anim',
  'ScenePanel', 'ScanImageCtrl', 'ScanImagePanel', 'ModelInfoPanel', 'ChangeMatCtrl', 'Sticker1Ctrl' }) do module(n) end
";

        protected SceneTest()
        {
            // Resets globals left over from earlier tests: the content path, the facade's managers
            // and the picks held by the shared PickModelManager.
            LuaFramework.Util.AppContentsPath = null;
            AppFacade.Instance.Dispose();
            PickModelManager.Instance.CurrentPickObject = null;
            PickModelManager.Instance.pickObjectList.Clear();
            content = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(content, "ui"));
            Directory.CreateDirectory(Path.Combine(content, "models"));
            File.WriteAllText(Path.Combine(content, "ui", "Main.lua"), ModulesLua);
            File.WriteAllText(Path.Combine(content, "models", "robot.unity3d"),
                "{\"assets\":[{\"name\":\"Robot\",\"components\":[{\"type\":\"BoxCollider\",\"size\":[1,2,1]}],\"children\":[{\"name\":\"Body\",\"components\":[{\"type\":\"Animator\"}]}]}]}");
            // The default scene: Marker, with one robot model 2 units ahead and the SceneCtrl and
            // RobotCtrl stubs.
            scene = new SceneInfo
            {
                sceneName = "Marker", uiPath = "ui", algPath = "alg", globalConfigPath = "ui", sceneAlg = 0, luaMode = 0,
                sceneUIName = "SceneCtrl", modelUIName = "RobotCtrl", animTime = 0.5f,
                models = new List<ModelInfo> { Model("robot.unity3d", new Vector3(0, 0, 2)) }
            };
        }

        /// <summary>
        /// Every model points at asset "Robot" in the given bundle under models.
        /// </summary>
        protected static ModelInfo Model(string bundle, Vector3 position) => new ModelInfo
        {
            path = "models/" + bundle, assetName = "Robot", modelID = "1", name = "robot",
            position = position, rotation = new Vector3(0, 180, 0), size = new Vector3(0.5f, 0.5f, 0.5f)
        };

        /// <summary>Sends the activity's message and runs until the AR scene has started.</summary>
        protected void Open(int orientation = 1)
        {
            var message = new ResourcePathsJSONiOS { index = 0, orientation = orientation, scenes = new List<SceneInfo> { scene } };
            File.WriteAllText(Path.Combine(content, "scene.json"), JsonUtility.ToJson(message));
            Host.Start(content);
            // Four frames are enough for the scene to start.
            Engine.Run(4);
        }

        protected static void Frame(InsightARState state, Vector3 position = default, int sceneType = 0, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                // Each pushed frame has identity rotation and is followed by a frame of its own.
                ARDevice.PushFrame((int)state, position, Quaternion.identity, sceneType: sceneType);
                Engine.Frame();
            }
        }

        /// <summary>
        /// Keeps only the Lua print lines and strips the 10-character "Log: LUA: " prefix.
        /// </summary>
        protected static List<string> Lua => Engine.Logs.Where(l => l.StartsWith("Log: LUA: ")).Select(l => l.Substring(10)).ToList();

        /// <summary>
        /// Argument lists of every recorded AndroidJavaObject call to the given method, in call
        /// order.
        /// </summary>
        protected static List<object[]> Activity(string method) =>
            AndroidJavaObject.Calls.Where(c => c.method == method).Select(c => c.args).ToList();
    }
}
