using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Facilities.Tests
{
    /// <summary>
    /// The caches are shared by the whole process, so every test runs in this one collection.
    /// </summary>
    [CollectionDefinition("Servidor")]
    public class ColecaoDoServidor : ICollectionFixture<Ambiente>
    {
    }
}
