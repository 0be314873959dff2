/*
 * Current reads through IEnvironments as null on a new Environments object and as the value once
 * it is set.
 */
using Unity.Services.Core.Environments.Internal;
using Xunit;

namespace Tests
{
    public class EnvironmentsTests
    {
        [Fact]
        public void CurrentIsNullUntilItsAssemblySetsIt()
        {
            var environments = new Environments();
            Assert.Null(((IEnvironments)environments).Current);
            environments.Current = "staging";
            Assert.Equal("staging", ((IEnvironments)environments).Current);
        }
    }
}
