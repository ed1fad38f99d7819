using System;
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
    }
}
