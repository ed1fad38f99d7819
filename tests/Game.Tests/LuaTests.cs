/*
 * Tests that start the Lua framework through UIManager over content in a fresh temporary folder.
 * They call into Lua with DoString and Util.CallMethod and read globals back with Eval. They cover
 * start-up, re-entry and shutdown through AppFacade, widgets built from Lua, Lua functions turned
 * into .NET delegates, and audio clips loaded from a bundle file. Bundle and demo files are
 * written after Start and still found when they are used later.
 */
using System;
using System.IO;
using System.Linq;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Each test starts the framework the way the app does (UIManager.Init) over Lua content it writes.
    public class LuaTests : EngineTest
    {
        /// <summary>
        /// A unique temporary folder for each test, so no test sees another test's files.
        /// </summary>
        readonly string content;
        UIManager ui;

        public LuaTests()
        {
            // Disposing AppFacade first drops managers left over from an earlier test, so Start
            // registers new ones.
            AppFacade.Instance.Dispose();
            content = Path.Combine(Path.GetTempPath(), "luacontent-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(content, "UIDemo"));
            // Main counts how often its chunk runs and how often Init is called; the 'or 0' keeps
            // each count going when the chunk runs again in the same Lua state.
            Write("Main", "Main = {} entered = (entered or 0) + 1 function Main.Init() inited = (inited or 0) + 1 end");
        }

        void Write(string chunk, string lua) => File.WriteAllText(Path.Combine(content, chunk + ".lua"), lua);

        LuaManager Start()
        {
            ui = new GameObject("UI").AddComponent<UIManager>();
            // The content path is set before Init, which loads Main from that folder.
            ui.SetContentPath(content);
            ui.Init();
            return AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
        }

        /// <summary>
        /// Prefixes 'return' and takes the first result. Lua numbers come back as double, hence 1.0
        /// in the asserts.
        /// </summary>
        static object Eval(LuaManager lua, string expr) => lua.State.DoString("return " + expr, "eval")[0];

        [Fact]
        public void StartUpRunsTheContentThenReEntersAndShutsDown()
        {
            LuaManager lua = Start();
            Assert.NotNull(ui.PanelMangager);
            Assert.NotNull(ui.GameMangager);
            Assert.Same(AssetManager.Instance, ui.ResManager);
            Assert.Equal(1.0, Eval(lua, "inited"));
            // A second Init runs Main again in the same state, so both counters reach 2.
            ui.Init();
            Assert.Equal(2.0, Eval(lua, "entered"));
            Assert.Equal(2.0, Eval(lua, "inited"));

            // Dispose removes all five named managers and logs the shutdown.
            AppFacade.Instance.Dispose();
            foreach (string name in new[] { ManagerName.Lua, ManagerName.Panel, ManagerName.Sound, ManagerName.Resource, ManagerName.Game })
                Assert.Null(AppFacade.Instance.GetManager<object>(name));
            Assert.Contains("Log: Unity Call ShutDown Command", Engine.Logs);
        }

        [Fact]
        public void LuaBuildsWidgetsAndRunsTheDemos()
        {
            // The canvas exists before Start; the demo text later ends up under it.
            var canvas = new GameObject("Canvas");
            LuaManager lua = Start();
            var scroll = new GameObject("Scroll").AddComponent<ScrollCom>();
            for (int i = 0; i < 3; i++) new GameObject("View" + i).transform.SetParent(scroll.transform);
            // A bundle file here is JSON listing its assets; this one holds a 64x32 texture named
            // logo.
            File.WriteAllText(Path.Combine(content, "pics.unity3d"), "{\"assets\":[{\"type\":\"Texture2D\",\"name\":\"logo\",\"width\":64,\"height\":32}]}");
            Write("UIDemo/TextDemo", "TextDemo = {} function TextDemo.Init() demo = UISystemCreator.Instance:createText(Vector2.New(5, 5)) end");

            // With ui_screen_rate 1.5, sizes and positions are scaled when they are set: 100x40 at
            // (10, 20) becomes 150x60 at (15, 30). Setting the rate back to 1 before reading does
            // not undo this, so the image reads 150x75 at (45, 60).
            lua.State.DoString(@"
                Test = {}
                function Test.Run(scroll)
                  local ui = UISystemCreator.Instance
                  ui.ui_screen_rate = 1.5
                  group = ui:createRadioGroup(Vector2.New(10, 20), Vector2.New(100, 40))
                  for i = 1, 3 do UnityEngine_UI_RadioGroupWrap.AddRadioItem(group) end
                  drop = ui:createDropdown(Vector2.New(10, 20))
                  img = ui:createRawImage():GetComponent('RawImage')
                  img:SetSize(Vector2.New(100, 50))
                  img:SetPosition(Vector2.New(30, 40))
                  ui.ui_screen_rate = 1
                  size, pos = img:GetSize(), img:GetPostion()
                  img.color = Color.New(1, 0, 0, 0.5)
                  red = img.color.r
                  img:SetTexture('pics.unity3d', 'logo')
                  scroll.id = 7
                  id = scroll.id
                  scroll:SetViewCom(1)
                end", "test");
            Util.CallMethod("Test", "Run", scroll);

            GameObject group = (GameObject)Eval(lua, "group");
            RawImage image = (RawImage)Eval(lua, "img");
            Assert.Equal(new Vector2(150, 60), group.GetComponent<RectTransform>().sizeDelta);
            Assert.Equal(new Vector2(15, 30), group.GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(new Vector2(15, 30), ((GameObject)Eval(lua, "drop")).GetComponent<RectTransform>().anchoredPosition);
            Toggle[] toggles = group.GetComponentsInChildren<Toggle>();
            // Radio items stack downwards 50 apart. The first starts on, and switching on the
            // third turns the others off.
            Assert.Equal(new[] { -50f, -100f, -150f }, toggles.Select(t => t.GetComponent<RectTransform>().anchoredPosition.y));
            Assert.Equal(new[] { true, false, false }, toggles.Select(t => t.isOn));
            toggles[2].isOn = true;
            Assert.Equal(new[] { false, false, true }, toggles.Select(t => t.isOn));
            Assert.Equal(new Vector2(150, 75), (Vector2)Eval(lua, "size"));
            Assert.Equal(new Vector2(45, 60), (Vector2)Eval(lua, "pos"));
            Assert.Equal(1.0, Eval(lua, "red"));
            Assert.Equal(0.5f, image.color.a);
            Assert.Equal(64, image.texture.width);
            Assert.Equal(7.0, Eval(lua, "id"));
            // SetViewCom(1) leaves only child 1 of the scroll active.
            Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => scroll.transform.GetChild(i).gameObject.activeSelf));

            // A missing texture name gives a 4-pixel-wide texture instead of keeping logo.
            // ShowDemo(2) destroys the earlier group, which shows after a frame, and runs
            // TextDemo, whose text sits two levels below the canvas.
            lua.State.DoString("img:SetTexture('pics.unity3d', 'missing') UISystemCreator.Instance:ShowDemo(2)", "t2");
            Assert.Equal(4, image.texture.width);
            Engine.Frame();
            Assert.True(group == null);
            var text = (GameObject)Eval(lua, "demo");
            Assert.Equal(new Vector2(5, 5), text.GetComponent<RectTransform>().anchoredPosition);
            Assert.Same(canvas.transform, text.transform.parent.parent);
        }

        [Fact]
        public void LuaFunctionsBecomeDelegates()
        {
            LuaManager lua = Start();
            lua.State.DoString("calls = 0 function f() calls = calls + 1 end obj = {} function obj:m() calls = calls + 10 end", "d");
            LuaFunction f = lua.State.GetFunction("f");
            var a = (Action)DelegateFactory.CreateDelegate(typeof(Action), f);
            var b = (Action)DelegateFactory.CreateDelegate(typeof(Action), lua.State.GetFunction("f"));
            // The same Lua function gives delegates that share one target, and so does the same
            // function bound to the same self table.
            Assert.Same(a.Target, b.Target);
            // a adds 1 and m adds 10, so calls reaches 11.
            a();
            LuaTable self = (LuaTable)Eval(lua, "obj");
            var m = (Action)DelegateFactory.CreateDelegate(typeof(Action), lua.State.GetFunction("obj.m"), self);
            Assert.Same(m.Target, DelegateFactory.CreateDelegate(typeof(Action), lua.State.GetFunction("obj.m"), self).Target);
            m();
            Assert.Equal(11.0, Eval(lua, "calls"));
            // A delegate type with no registration throws, and the message names the type.
            Assert.Equal("Delegate System.Action<System.Int32> not register",
                Assert.Throws<LuaException>(() => DelegateFactory.CreateDelegate(typeof(Action<int>), f)).Message);
            Action both = a + m;
            // Removing by f leaves only m, so one more call adds 10 and reaches 21.
            both = (Action)DelegateFactory.RemoveDelegate(both, f);
            both();
            Assert.Equal(21.0, Eval(lua, "calls"));
        }

        [Fact]
        public void AudioPlaysClipsFromTheContentsBundle()
        {
            Start();
            // Audio clips come from this bundle, written after Start.
            File.WriteAllText(Path.Combine(content, "gamescene_asset_audio.unity3d"),
                "{\"assets\":[{\"type\":\"AudioClip\",\"name\":\"click\"},{\"type\":\"AudioClip\",\"name\":\"theme\"}]}");
            // PlayAudio uses the first AudioSource and plays once without looping; PlayBgm uses
            // the second and loops.
            ui.PlayAudio("click", 0.5f, 1.2f);
            AudioSource[] sources = AudioManager.Instance.GetComponents<AudioSource>();
            AudioSource sound = sources[0], bgm = sources[1];
            Assert.Equal(("click", 0.5f, 1.2f, false, true), (sound.clip.name, sound.volume, sound.pitch, sound.loop, sound.isPlaying));
            ui.PlayBgm("theme");
            Assert.Equal(("theme", true, true), (bgm.clip.name, bgm.loop, bgm.isPlaying));
            // An unknown clip name leaves the previous clip in place.
            ui.PlayAudio("nothing");
            Assert.Equal("click", sound.clip.name);
            // Pause and resume act on the music source.
            ui.PauseBgm();
            Assert.False(bgm.isPlaying);
            ui.ResumeBgm();
            Assert.True(bgm.isPlaying);
        }
    }
}
