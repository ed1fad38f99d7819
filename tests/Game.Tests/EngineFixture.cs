using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The engine stand-in is one static world: tests run one after another, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest() { Engine.Reset(); }
        public void Dispose() { Engine.Reset(); }

        protected static Touch T(TouchPhase phase, float x, float y, int finger = 0, float dx = 0, float dy = 0) =>
            new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
    }
}
