/*
 * Engine tests for three behaviours that start from assets, each building its scene in code and
 * driving it with Engine.Run, Engine.Frame and direct calls. The first checks an effect cloned
 * from a JSON bundle file that moves to a target and comes back. The second checks a GrabTexCom
 * that stamps a model matrix into the materials of one shader and fades a float only once. The
 * third checks a test component whose GUI click clones the first asset of the streaming-assets
 * bundle. Bundles are written as JSON text into fresh temp folders before the code under test
 * reads them.
 */
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class AssetTests : EngineTest
    {
        /// <summary>
        /// Each call makes a new folder named with a fresh GUID, so tests do not share bundle
        /// files.
        /// </summary>
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gametest-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void EffectPlaysFromABundleMovesAndReturns()
        {
            string bundle = Path.Combine(TempDir(), "effects.unity3d");
            // The bundle is JSON text listing one asset, Spark, with a SphereCollider of radius 2,
            // which the asserts below read back from the clone.
            File.WriteAllText(bundle, "{\"assets\":[{\"name\":\"Spark\",\"components\":[{\"type\":\"SphereCollider\",\"radius\":2}]}]}");
            var effects = new GameObject("Effects").AddComponent<EffectCom>();
            effects.PlayEffect(bundle);
            GameObject spark = effects.lstEffects[0];
            Assert.Equal("Spark(Clone)", spark.name);
            Assert.Equal(2f, spark.GetComponent<SphereCollider>().radius);

            Vector3 start = new Vector3(1, 0, 0), dest = new Vector3(1, 4, 0);
            spark.transform.position = start;
            effects.StartEffectIndex(3, dest);
            effects.StartEffectIndex(0, dest);
            // The timing is checked in three windows: no movement through the first 49 runs, at
            // dest by 101 in all, and inactive and back at start by 151.
            Engine.Run(49);
            Assert.True(spark.activeSelf);
            Assert.Equal(start, spark.transform.position);
            Engine.Run(52);
            Assert.Equal(dest, spark.transform.position);
            Engine.Run(50);
            Assert.False(spark.activeSelf);
            Assert.Equal(start, spark.transform.position);

            effects.RemoveEffects();
            Engine.Frame();
            // spark still references the destroyed object, so the check uses the engine's ==
            // against null rather than Assert.Null; the Frame above is what completes the removal.
            Assert.True(spark == null);
            Assert.Empty(effects.lstEffects);
        }

        [Fact]
        public void GrabTexStampsMatchingMaterialsAndFadesOnce()
        {
            var root = new GameObject("Model");
            // The root stays inactive until shaderName is set, so the GrabTexCom does not start up
            // while shaderName is still unset.
            root.SetActive(false);
            var glass = new GameObject("Glass");
            glass.transform.SetParent(root.transform);
            glass.transform.position = new Vector3(0, 2, 0);
            var glassRenderer = glass.AddComponent<MeshRenderer>();
            glassRenderer.sharedMaterial = new Material(Shader.Find("Custom/Grab"));
            var wood = new GameObject("Wood");
            wood.transform.SetParent(root.transform);
            var woodRenderer = wood.AddComponent<MeshRenderer>();
            woodRenderer.sharedMaterial = new Material(Shader.Find("Standard"));
            var grab = root.AddComponent<GrabTexCom>();
            grab.shaderName = "Custom/Grab";
            root.SetActive(true);

            // Element [1, 3] is the y translation of the saved matrix, so it holds the glass's
            // world y of 2; wood uses another shader and gets no such property.
            Assert.Equal(2f, glassRenderer.material.GetMatrix("_SavedModelMtx")[1, 3]);
            Assert.False(woodRenderer.material.HasProperty("_SavedModelMtx"));

            grab.bStartToDestroy = true;
            Engine.Run(3);
            float early = glassRenderer.material.GetFloat("_Float0");
            Assert.InRange(early, 1.9f, 1.98f);
            Engine.Run(120);
            float end = glassRenderer.material.GetFloat("_Float0");
            Assert.InRange(end, -1.05f, -0.95f);
            // A second request after the fade has finished must leave _Float0 where it ended,
            // which shows the fade runs only once.
            grab.bStartToDestroy = true;
            Engine.Run(3);
            Assert.Equal(end, glassRenderer.material.GetFloat("_Float0"));
        }

        [Fact]
        public void TestButtonClonesTheFirstObjectOfTheStreamingBundle()
        {
            Application.streamingAssetsPath = TempDir();
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "test.assetbundle"),
                "{\"assets\":[{\"name\":\"Robot\",\"tag\":\"Player\"}]}");
            new GameObject("Test").AddComponent<test>();
            // The log is checked straight after AddComponent, before any frame has run.
            Assert.Contains("Log: Unity Call 0", Engine.Logs);
            Engine.Frame();
            Assert.Null(GameObject.Find("Robot(Clone)"));
            // The clone is looked up after one more frame and must carry the Player tag given in
            // the bundle.
            Engine.ClickGUI(new Vector2(60, 150));
            Engine.Frame();
            Assert.Equal("Player", GameObject.Find("Robot(Clone)").tag);
            Assert.Contains(Engine.Logs, l => l.StartsWith("Log: Unity Call Clone == "));
        }
    }
}
