using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Tests that run frames share the engine's static state, so they run one at a time.
    [CollectionDefinition("engine")]
    public class EngineCollection
    {
    }
}
