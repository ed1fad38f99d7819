/*
 * Scene tests for the joysticks, their Lua bindings and the collectible-matching UI, built on
 * SceneTest. Each test creates the GameObjects it needs and feeds touches through
 * Engine.SetTouches. It advances time with Engine.Frame or Engine.Run and checks state after each
 * step, so the order of touch phases and frames is part of what is tested. The collectible test
 * drives AR tracking states through Frame and scores through UpdateMatchScore, and follows three
 * items from locked to all finished.
 */
using System.Linq;
using LanlerelAnimations;
using LuaFramework;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using S = SeldeRa.InsightAR.InsightARState;

namespace Game.Tests
{
    public class JoystickCreativeTests : SceneTest
    {
        [Fact]
        public void TheMoveJoystickDrivesEveryAnimal()
        {
            // Two animals make the check show that input reaches each one, not just one of them.
            var animals = Enumerable.Range(0, 2).Select(i => new GameObject("Animal" + i).AddComponent<LanlerelInput>()).ToArray();
            var look = new GameObject("LookJoystick").AddComponent<EasyJoystick>();
            look.JoyAnchor = EasyJoystick.JoystickAnchor.LowerRight;
            // The move joystick keeps the default anchor. JoystickCom is added after both
            // joysticks exist, and one frame runs before any touch.
            new GameObject("MoveJoystick").AddComponent<EasyJoystick>();
            var com = new GameObject("Joystick").AddComponent<JoystickCom>();
            Engine.Frame();

            // Dragging 50 pixels right from (150, 150) reads as 0.5 on x for every animal, and
            // ending the touch sets the input back to zero.
            Engine.SetTouches(T(TouchPhase.Began, 150, 150));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Moved, 200, 150));
            Engine.Frame();
            Assert.All(animals, a => Assert.Equal(new Vector2(0.5f, 0), a._animal.input));
            Engine.SetTouches(T(TouchPhase.Ended, 200, 150));
            Engine.Frame();
            Assert.All(animals, a => Assert.Equal(Vector2.zero, a._animal.input));

            // A drag on the lower-right joystick's side leaves the movement input at zero; only
            // the move joystick feeds it.
            Engine.SetTouches(T(TouchPhase.Began, 1080 - 150, 150));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Moved, 1080 - 150, 230));
            Engine.Frame();
            Assert.All(animals, a => Assert.Equal(Vector2.zero, a._animal.input));

            // Attack and Jump reach each animal at once, without a frame in between.
            com.Attack();
            Assert.All(animals, a => Assert.True(a._animal.Attack1));
            com.Jump();
            Assert.All(animals, a => Assert.True(a._animal.Jump));
        }

        [Fact]
        public void LuaSetsTheJoysticksFieldsAndHandlesItsEvents()
        {
            Open();
            var joy = new GameObject("MoveJoystick").AddComponent<EasyJoystick>();
            LuaManager lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            // The script changes fields through the binding and reads the position offset back. It
            // adds the tap handler with +, and Bad tries plain assignment to the event inside
            // pcall.
            lua.State.DoString(@"
                Joy = {}
                function onTap(move) print('tap') end
                function Joy.Setup(joy)
                  joy.deadZone = 5
                  joy.inverseXAxis = true
                  print('deadZone ' .. joy.deadZone .. ' offset ' .. joy.JoystickPositionOffset.x)
                  joy.On_JoystickTap = joy.On_JoystickTap + onTap
                end
                function Joy.Off(joy) joy.On_JoystickTap = joy.On_JoystickTap - onTap end
                function Joy.Bad(joy) return pcall(function() joy.On_JoystickTap = onTap end) end", "joy");
            Util.CallMethod("Joy", "Setup", joy);
            Assert.Equal(5f, joy.deadZone);
            Assert.True(joy.inverseXAxis);
            // The printed line shows deadZone as 5.0 and an offset x of 150, the same spot the
            // taps below use.
            Assert.Contains("deadZone 5.0 offset 150.0", Lua);

            // Began followed by Ended at the same point counts as a tap and runs the handler once.
            Engine.SetTouches(T(TouchPhase.Began, 150, 150));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Ended, 150, 150));
            Engine.Frame();
            Assert.Single(Lua, l => l == "tap");
            // After the handler is removed with - and 20 frames have run, a second tap prints
            // nothing more.
            Util.CallMethod("Joy", "Off", joy);
            Engine.Run(20);
            Engine.SetTouches(T(TouchPhase.Began, 150, 150));
            Engine.Frame();
            Engine.SetTouches(T(TouchPhase.Ended, 150, 150));
            Engine.Frame();
            Assert.Single(Lua, l => l == "tap");
            // Assigning a plain function to the event raises an error, so pcall's first result is
            // false.
            Assert.Equal(false, Util.CallMethod("Joy", "Bad", joy)[0]);
        }

        /// <summary>
        /// Builds one collectible under the canvas with every image, text and effect field filled.
        /// Each child gets a RectTransform before it is parented, and each name ends in id, so
        /// several items never share names.
        /// </summary>
        static CreativeCom Collectible(GameObject canvas, int id)
        {
            GameObject Ui(string name, params System.Type[] types)
            {
                var go = new GameObject(name + id);
                go.AddComponent<RectTransform>();
                go.transform.SetParent(canvas.transform);
                foreach (var t in types) go.AddComponent(t);
                return go;
            }
            var item = Ui("Item").AddComponent<CreativeCom>();
            item.id = id;
            item.imgObj = Ui("Obj", typeof(Image)).GetComponent<Image>();
            item.imgObjOn = Ui("ObjOn", typeof(Image)).GetComponent<Image>();
            item.imgMystery = Ui("Mystery", typeof(Image)).GetComponent<Image>();
            item.imgMysteryOn = Ui("MysteryOn", typeof(Image)).GetComponent<Image>();
            item.imgCircleOn = Ui("CircleOn", typeof(Image)).GetComponent<Image>();
            // Five rotation images; the last one is shown once the item is all finished.
            item.imgRots = Enumerable.Range(0, 5).Select(i => Ui("Rot" + i, typeof(Image)).GetComponent<Image>()).ToArray();
            item.txtSuccess = Ui("Success", typeof(Text)).GetComponent<Text>();
            item.txtTip = Ui("Tip", typeof(Text)).GetComponent<Text>();
            item.effectMove = Ui("EffectMove");
            item.effectSuccess = Ui("EffectSuccess");
            return item;
        }

        [Fact]
        public void CollectiblesUnlockFillAndFinish()
        {
            // The model UI name is chosen before Open is called.
            scene.modelUIName = "ChuangyiCtrl";
            Open();
            GameObject canvas = GameObject.Find("Canvas");
            CreativeCom diamond = Collectible(canvas, 1), slipper = Collectible(canvas, 2), mystery = Collectible(canvas, 3);
            var uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            // One detecting frame, then three tracking frames with the position (0, 0, -1), put
            // the first item into unlocking with its object image hidden.
            Frame(S.InsightARState_Detecting);
            Frame(S.InsightARState_Tracking, new Vector3(0, 0, -1), frames: 3);
            Assert.False(diamond.imgObj.gameObject.activeSelf);
            Assert.True(diamond.bInUnlock);

            // A score does not fill at once: the fill stays 0 until tracking frames run. After 20
            // of them it sits between 0.01 and 0.2, with the circle matching it.
            diamond.UpdateMatchScore(0.9f);
            Assert.Equal(0f, diamond.imgObjOn.fillAmount);
            Frame(S.InsightARState_Tracking, new Vector3(0, 0, -1), frames: 20);
            Assert.True(diamond.bUnlock);
            Assert.InRange(diamond.imgObjOn.fillAmount, 0.01f, 0.2f);
            Assert.Equal(diamond.imgObjOn.fillAmount, diamond.imgCircleOn.fillAmount);

            // A score of 1 finishes the item and starts its named animation on the current model.
            // A lower score afterwards leaves the fill at 1.
            diamond.UpdateMatchScore(1f);
            Assert.True(diamond.bFinished && diamond.bInAnim);
            Animator animator = CreatureModel.Instance.GetCurrentObjCom().GetComponentInChildren<Animator>();
            Assert.Equal("Diamond_anim", animator.playedState);
            Assert.True(diamond.txtSuccess.gameObject.activeSelf);
            Assert.True(diamond.effectMove.activeSelf);
            diamond.UpdateMatchScore(0.5f);
            Assert.Equal(1f, diamond.imgObjOn.fillAmount);
            // After 60 frames the item is all finished: the tip, the last rotation image and the
            // success effect are shown and the circle is cleared. The manager is still waiting on
            // the other two items.
            Engine.Run(60);
            Assert.True(diamond.bAllFinished);
            Assert.True(diamond.txtTip.gameObject.activeSelf);
            Assert.False(CtrlMgr.Instance.matchScoreManager.bAllFinished());
            Assert.Equal(0f, diamond.imgCircleOn.fillAmount);
            Assert.True(diamond.imgRots[4].gameObject.activeSelf);
            Assert.True(diamond.effectSuccess.activeSelf);

            // Tracking went on: the next item took the score.
            Assert.True(slipper.bUnlock);
            // Each remaining item plays its own animation when it reaches 1, and all three
            // finishing completes the manager.
            slipper.UpdateMatchScore(1f);
            Assert.Equal("Slipper_anim", animator.playedState);
            Engine.Run(60);
            mystery.UpdateMatchScore(1f);
            Assert.Equal("women_anim", animator.playedState);
            Engine.Run(60);
            Assert.True(CtrlMgr.Instance.matchScoreManager.bAllFinished());
            // Reset returns the item to its locked look: mystery image shown, object image hidden,
            // not finished.
            diamond.Reset();
            Assert.False(diamond.bFinished || diamond.imgObj.gameObject.activeSelf);
            Assert.True(diamond.imgMystery.gameObject.activeSelf);
        }
    }
}
