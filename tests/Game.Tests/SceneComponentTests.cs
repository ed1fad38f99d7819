/*
 * Unit tests of single scene components on the bare engine, without the scene host. Each test
 * builds its GameObjects by hand, runs frames, and checks transforms, rigidbody velocities, light
 * and particle values, raised touch events, logs and room geometry. MainCamera gives a camera the
 * MainCamera tag so that Camera.main, and with it ScreenPointToRay and camera-relative components,
 * can find it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityStandardAssets.Effects;
using Xunit;

namespace Game.Tests
{
    public class SceneComponentTests : EngineTest
    {
        /// <summary>
        /// Without the tag Camera.main would not return this camera.
        /// </summary>
        static Camera MainCamera(Vector3 position)
        {
            var go = new GameObject("Main Camera") { tag = "MainCamera" };
            go.transform.position = position;
            return go.AddComponent<Camera>();
        }

        [Fact]
        public void FlockSpawnsInsideItsBoxAndKeepsFishWithinTheirSpeeds()
        {
            // The prefab is registered as an asset; its FlockCtrl is disabled there.
            var prefab = Engine.MakeAsset(new GameObject("Fish"));
            prefab.AddComponent<FlockCtrl>().enabled = false;
            var flock = new GameObject("Flock").AddComponent<FlockManager>();
            flock.fishePrefabs = new[] { prefab };
            flock.fishCount = 12;
            flock.spawnAreaMin = new Vector3(0, 0, 0);
            flock.spawnAreaMax = new Vector3(2, 1, 2);
            // An empty separator list, so no separators are in play.
            flock.separators = new Transform[0];

            Engine.Frame();
            FlockCtrl[] fish = flock.GetComponentsInChildren<FlockCtrl>();
            Assert.Equal(12, fish.Length);
            // Spawned fish may have moved for a tick: with a fixedDeltaTime of 0.02 the slack is
            // 0.1.
            float slack = 5f * Time.fixedDeltaTime;
            // The spawn box (0,0,0)-(2,1,2) is grown by the slack on every side, e.g. to size
            // 2.2×1.2×2.2.
            var box = new Bounds(new Vector3(1, 0.5f, 1), new Vector3(2, 1, 2) + Vector3.one * (2 * slack));
            Assert.All(fish, f => Assert.True(box.Contains(f.transform.position)));
            Assert.True(box.Contains(flock.flockCenter));
            // The first sample is taken before the fish start swimming; the next one sees them.
            Assert.Equal(Vector3.zero, flock.flockVelocity);
            Engine.Run(15);
            Assert.NotEqual(Vector3.zero, flock.flockVelocity);

            Engine.Run(150);
            Assert.Empty(Engine.Errors);
            foreach (FlockCtrl f in fish)
            {
                Vector3 v = f.GetComponent<Rigidbody>().velocity;
                // Speeds must stay between each fish's minVelocity and maxVelocity, allowing 1e-3
                // for float error.
                Assert.InRange(v.magnitude, f.minVelocity - 1e-3f, f.maxVelocity + 1e-3f);
                // Each fish faces close to its direction of travel (cosine above 0.9, about 25°).
                Assert.True(Vector3.Dot(f.transform.forward, v.normalized) > 0.9f);
            }
        }

        [Fact]
        public void SquidFollowsTouchesAndInksOnlyOverTheAttractor()
        {
            MainCamera(Vector3.zero);
            var wall = new GameObject("Wall");
            wall.transform.position = new Vector3(0, 0, 3);
            // The unit box at z 3 has its near face at z 2.5, which the centre touch ray hits.
            wall.AddComponent<BoxCollider>();

            var attractor = new GameObject("Attractor") { layer = 8 };
            attractor.transform.position = new Vector3(-5, 0, 0);
            attractor.AddComponent<SphereCollider>();
            var smoke = new GameObject("Smoke").AddComponent<ParticleSystem>();

            var body = new GameObject("Squid") { layer = 8 };
            body.transform.position = new Vector3(5, 0, 0);
            body.AddComponent<Rigidbody>();
            body.AddComponent<SphereCollider>().isTrigger = true;
            var squid = body.AddComponent<SquidCtrl>();
            squid.animator = body.GetComponent<Animator>();
            squid.attractor = attractor.transform;
            squid.smoke = smoke;

            Engine.Run(100);
            float speed = body.GetComponent<Rigidbody>().velocity.magnitude;
            Assert.InRange(speed, squid.minVelocity - 1e-3f, squid.maxVelocity + 1e-3f);
            // Animator speed is 1 plus the speed times animSpeedMultiplier.
            Assert.Equal(1f + speed * squid.animSpeedMultiplier, squid.animator.speed, 3);
            // With the attractor far away the smoke emits nothing.
            Assert.Equal(0f, smoke.emission.rateOverTime.constant);

            Engine.SetTouches(T(TouchPhase.Began, 540, 960));
            Engine.Frame();
            // The Began touch at the centre puts the attractor on the wall face at (0,0,2.5).
            Assert.True((attractor.transform.position - new Vector3(0, 0, 2.5f)).magnitude < 1e-3f);

            Engine.SetTouches(T(TouchPhase.Moved, 0, 960));
            Engine.Frame();
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(0, 960, 0));
            // The Moved touch at the left edge puts the attractor 4 units along its ray.
            Assert.True((attractor.transform.position - ray.GetPoint(4f)).magnitude < 1e-3f);
            Engine.Run(60);
            // While following a touch, the top speed is onClickMaxVelocity instead of maxVelocity.
            Assert.InRange(body.GetComponent<Rigidbody>().velocity.magnitude, squid.minVelocity - 1e-3f, squid.onClickMaxVelocity + 1e-3f);

            // Putting the attractor on the squid makes it emit 100; moving it to x 50 stops the
            // emission again.
            attractor.transform.position = body.transform.position;
            Engine.Frame();
            Assert.Equal(100f, smoke.emission.rateOverTime.constant);
            attractor.transform.position = new Vector3(50, 0, 0);
            Engine.Frame();
            Assert.Equal(0f, smoke.emission.rateOverTime.constant);
        }

        [Fact]
        public void FireLightFlickersUntilExtinguished()
        {
            var go = new GameObject("Fire");
            var light = go.AddComponent<Light>();
            var fire = go.AddComponent<FireLight>();
            // Collects distinct intensities, to show that the value really varies.
            var seen = new System.Collections.Generic.HashSet<float>();
            for (int i = 0; i < 20; i++)
            {
                Engine.Frame();
                Assert.InRange(light.intensity, 0f, 2f);
                seen.Add(light.intensity);
            }
            // More than 10 distinct values in 20 frames.
            Assert.True(seen.Count > 10);
            fire.Extinguish();
            float last = light.intensity;
            Engine.Run(5);
            Assert.False(light.enabled);
            // Once extinguished, the light turns off and its intensity stays frozen at the last
            // value.
            Assert.Equal(last, light.intensity);
        }

        [Fact]
        public void ReflectionCameraMirrorsTheMainCameraAboutTheWater()
        {
            Camera main = MainCamera(new Vector3(1, 1.5f, 2));
            main.transform.rotation = Quaternion.Euler(20, 30, 0);
            main.fieldOfView = 45;
            var reflection = new GameObject("Reflection").AddComponent<ReflectionCamCtrl>();
            reflection.waterPosY = 0.5f;
            Engine.Frame();
            // Mirroring y 1.5 about the water at 0.5 gives 2·0.5 − 1.5 = −0.5; x and z are kept.
            Assert.Equal(new Vector3(1, -0.5f, 2), reflection.transform.position);
            Vector3 f = main.transform.forward, r = reflection.transform.forward;
            // The forward vector has its y negated; the field of view is copied.
            Assert.True((r - new Vector3(f.x, -f.y, f.z)).magnitude < 1e-4f);
            Assert.Equal(45f, reflection.GetComponent<Camera>().fieldOfView);
        }

        [Fact]
        public void TouchManagerRaisesEventsOnTheTouchedObject()
        {
            MainCamera(Vector3.zero);
            var target = new GameObject("Target");
            target.transform.position = new Vector3(0, 0, 5);
            // The target is 100×100 wide, so every touch ray in the test hits it.
            target.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            var touches = new GameObject("Touch").AddComponent<TouchManager>();
            var events = new System.Collections.Generic.List<string>();
            touches.onTouchBegan += go => events.Add("began " + go.name);
            touches.onTouchMoved += (go, d) => events.Add("moved " + go.name + " " + d);
            touches.onTouchEnded += go => events.Add("ended " + go.name);
            touches.onClick += go => events.Add("click " + go.name);
            touches.onDoubleTouchBegan += go => events.Add("2began " + go.name);
            touches.onDoubleTouchMoved += (go, c) => events.Add("2moved " + go.name + " " + c);
            touches.onDoubleTouchEnded += go => events.Add("2ended " + go.name);

            Engine.SetTouches(T(TouchPhase.Began, 500, 900));
            Engine.Frame();
            // The last two arguments give the move delta, reported as (3.0, 4.0).
            Engine.SetTouches(T(TouchPhase.Moved, 500, 900, 0, 3, 4));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Ended, 503, 904));
            Engine.Frame();
            // The click follows ended, as the third event of the single-touch sequence; this call
            // starts a two-finger touch.
            Engine.SetTouches(T(TouchPhase.Began, 100, 200), T(TouchPhase.Began, 300, 400, 1));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Moved, 100, 200), T(TouchPhase.Moved, 300, 400, 1));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Moved, 100, 200), T(TouchPhase.Ended, 300, 400, 1));
            Engine.Frame();
            // The two-finger move reports the midpoint of (100,200) and (300,400), i.e. (200,300);
            // lifting either finger ends it.
            Assert.Equal(new[] { "began Target", "moved Target (3.0, 4.0)", "ended Target", "click Target",
                "2began Target", "2moved Target (200.0, 300.0)", "2ended Target" }, events);
        }

        [Fact]
        public void CullComReportsTheVerticesTheCameraSees()
        {
            Camera cam = MainCamera(Vector3.zero);
            var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.transform.position = new Vector3(0, 0, 5);
            var cull = cube.AddComponent<CullCom>();
            // Null is passed as the last Init argument.
            cull.Init(cam, cube, null);
            cull.UpdateVisiblePoints();
            // Nearest first: the front face is seen, the back face is behind the cube's own collider.
            Assert.Contains("Log: Unity Call 1,1,1,1,0,0,0,0", Engine.Logs);
            cam.transform.rotation = Quaternion.Euler(0, 180, 0);
            // After turning the camera away, GetVisibleVertices reports all eight as hidden
            // without a new UpdateVisiblePoints call.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0 }, cull.GetVisibleVertices());
        }

        [Fact]
        public void Room3DKeepsWallsAndAGroundToPlaceOn()
        {
            Room3D room = Room3D.Instance;
            // Two points are rejected and three make a wall, leaving a single plane.
            room.CreateWallPlane(new[] { Vector3.zero, Vector3.up });
            room.CreateWallPlane(new[] { Vector3.zero, Vector3.up, Vector3.right });
            Assert.Single(room.m_planeList);
            room.CreateGroundPlane(new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(0, 0, 4) });
            // The centre of the 4×4 ground square starting at the origin.
            Assert.Equal(new Vector3(2, 0, 2), room.GetGroundCenter());
            var bound = new Bounds(Vector3.zero, Vector3.one);
            for (int i = 0; i < 20; i++)
            {
                Vector3 p = room.GetGroundPlaneRanPosition(bound);
                // A unit bound is kept fully on the ground: its centre stays within 0.5 of each
                // edge, so 0.5 to 3.5.
                Assert.InRange(p.x, 0.5f, 3.5f);
                Assert.InRange(p.z, 0.5f, 3.5f);
                Assert.Equal(0f, p.y, 4);
            }
            var model = new GameObject("Model");
            model.transform.position = new Vector3(2, 0, 2);
            model.AddComponent<BoxCollider>();
            model.AddComponent<ProcessCollision>();
            Assert.True(room.m_GroundPlane.IsInRoomPlane(model));
            model.transform.position = new Vector3(3.5f, 0, 2);
            // The sphere and bound are refreshed after the move; at x 3.5 the unit box reaches the
            // edge at 4 and counts as outside.
            model.GetComponent<ProcessCollision>().UpdateSphereAndBound();
            Assert.False(room.m_GroundPlane.IsInRoomPlane(model));
        }

        [Fact]
        public void RoomBuildsItsPlanesAndKeepsThingsInside()
        {
            var shell = new GameObject("Room");
            new GameObject("Up").transform.SetParent(shell.transform);
            Room room = shell.AddComponent<Room>();
            Assert.Equal(0f, room.GetPlane((int)TargetPlane.Ground).dis);
            // Adding Room gives the child "Up" a BoxCollider centred 30 above it.
            Assert.Equal(new Vector3(0, 30, 0), shell.transform.Find("Up").GetComponent<BoxCollider>().center);

            // The bounds are taken from these points, giving 0–4, 0–3 and 0–5, so centre
            // (2,1.5,2.5) and size (4,3,5).
            room.CreateRoom(new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 0, 5), new Vector3(0, 3, 0),
                new Vector3(4, 3, 5), Vector3.zero, Vector3.zero, Vector3.zero });
            Assert.Equal(new Vector3(2, 1.5f, 2.5f), room.BoundBox.center);
            Assert.Equal(new Vector3(4, 3, 5), room.BoundBox.size);
            RoomPlane ceiling = room.GetPlane((int)TargetPlane.Ceiling);
            Assert.Equal(TargetPlane.Ceiling, ceiling.planeType);
            // The ceiling lies 3 up, spans (0,0)-(4,5), and has a vertical normal.
            Assert.Equal(3f, ceiling.dis);
            Assert.Equal(new Vector2(4, 5), ceiling.rect.max);
            Assert.Equal(1f, Mathf.Abs(ceiling.plane.normal.y));

            // Three numbers do not form a room, so the earlier bounds stay.
            room.CreateRoom("1 2 3");
            Assert.Equal(new Vector3(4, 3, 5), room.BoundBox.size);
            // A bracketed list of 24 numbers builds a 2×2×2 room centred at (1,1,1).
            room.CreateRoom("[0,0,0, 2,0,0, 0,0,2, 0,2,0, 2,2,2, 0,0,0, 0,0,0, 0,0,0]");
            Assert.Equal(new Vector3(1, 1, 1), room.BoundBox.center);
            Assert.True(room.isInRoom(new Bounds(new Vector3(1, 1, 1), Vector3.one)));
            // A unit bound at x 1.8 reaches 2.3, past the wall at 2.
            Assert.False(room.isInRoom(new Bounds(new Vector3(1.8f, 1, 1), Vector3.one)));

            var chair = new GameObject("Chair");
            chair.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            chair.AddComponent<ProcessCollision>();
            var pick = new PickObject(chair);
            // The 0.5-wide chair fits at x 1; at 1.8 it reaches 2.05 and is rejected.
            Assert.True(room.IsInRoom(pick, new Vector3(1, 1, 1)));
            Assert.False(room.IsInRoom(pick, new Vector3(1.8f, 1, 1)));
        }

        [Fact]
        public void SlamPoseStringsPlaceTheMainCamera()
        {
            Camera cam = MainCamera(Vector3.zero);
            // Fifteen strings make up one pose.
            string[] pose = { "0", "0", "1", "0", "0", "0", "1", "0", "0", "0", "1", "0", "1", "2", "3" };
            SLAMResultProcessor.GetSLAMResultProcessor().UpdateUnityCameraSetup(pose);
            // The pose puts the camera at (-2,-3,1), looking along +y with its up along −x.
            Assert.True((cam.transform.position - new Vector3(-2, -3, 1)).magnitude < 1e-4f);
            Assert.True((cam.transform.forward - Vector3.up).magnitude < 1e-4f);
            Assert.True((cam.transform.up - Vector3.left).magnitude < 1e-4f);
        }
    }
}
