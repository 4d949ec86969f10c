// Stand-in for the Unity Services core package (not the real package): there is no cloud service here, so
// initialisation finishes at once and only keeps the environment name it was given.
using System.Threading.Tasks;

namespace Unity.Services.Core
{
    public class InitializationOptions
    {
        internal string EnvironmentName;
    }

    public static class UnityServices
    {
        internal static InitializationOptions Options;

        public static Task InitializeAsync(InitializationOptions options)
        {
            Options = options;
            return Task.CompletedTask;
        }
    }
}

namespace Unity.Services.Core.Environments
{
    public static class EnvironmentsOptionsExtensions
    {
        public static InitializationOptions SetEnvironmentName(this InitializationOptions self, string environmentName)
        {
            self.EnvironmentName = environmentName;
            return self;
        }
    }
}

namespace Unity.Services.Core.Internal
{
    // Marker of a component registered with the services runtime (implemented by the project's 001 part).
    public interface IServiceComponent
    {
    }
}

namespace Unity.Services.Core.Threading.Internal
{
    // Main-thread helper contract of the services runtime (implemented by the project's 001 part, with no members).
    public interface IUnityThreadUtils
    {
    }
}
