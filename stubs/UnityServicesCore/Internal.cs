// Stand-in for Unity Services Core's internal interfaces (Unity.Services.Core.Internal), as 001 uses them.
namespace Unity.Services.Core.Internal
{
    /// <summary>A component a service registers with the core.</summary>
    public interface IServiceComponent
    {
    }
}

namespace Unity.Services.Core.Environments.Internal
{
    /// <summary>The name of the environment the services run in.</summary>
    public interface IEnvironments : Unity.Services.Core.Internal.IServiceComponent
    {
        string Current { get; }
    }
}
