using Xunit;

namespace Game.Tests
{
    // The engine stand-in and the game's singletons are global: test classes that use them run one at a time.
    [CollectionDefinition("engine", DisableParallelization = true)]
    public class EngineCollection : ICollectionFixture<ServerFixture>
    {
    }
}
