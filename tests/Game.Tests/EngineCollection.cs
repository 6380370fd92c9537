using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Tests that run frames share the engine's static state, so they run one at a time.
    [CollectionDefinition("engine")]
    public class EngineCollection
    {
    }

    // Each engine test starts from a fresh scene: every root object a test or a started game left
    // behind, kept across scene loads or not, is destroyed.
    [Collection("engine")]
    public abstract class EngineTest
    {
        protected const float Frame = 1f / 30;

        protected static void Wait(float seconds, float frame = Frame)
        {
            for (var time = 0f; time < seconds; time += frame) Frames.Step(frame);
        }

        protected EngineTest()
        {
            foreach (var transform in Object.FindObjectsOfType<Transform>())
                if (transform != null && transform.parent == null) Object.Destroy(transform.gameObject);
        }
    }
}
